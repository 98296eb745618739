/*
 * Carries one 32-bit iStatus value, four bytes when marshaled.
 */
namespace RenviNor
{
    public struct T2UReconnectMainsvr
    {
        public int iStatus;
    }
}
