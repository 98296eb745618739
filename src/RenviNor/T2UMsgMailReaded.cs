/*
 * Carries a single 32-bit result, four bytes under default sequential layout.
 */
namespace RenviNor
{
    public struct T2UMsgMailReaded
    {
        public int result;
    }
}
