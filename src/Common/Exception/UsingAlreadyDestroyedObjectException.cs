/*
 * Defines an exception type with no message and no extra data.
 */
namespace Common.Exception
{
    public class UsingAlreadyDestroyedObjectException : System.Exception
    {
        public UsingAlreadyDestroyedObjectException()
        {
        }
    }
}
