/*
 * Declares a class without state whose constructor does nothing.
 */
namespace ValviDor.Logic
{
    public class LogicDebug
    {
        public LogicDebug()
        {
        }
    }
}
