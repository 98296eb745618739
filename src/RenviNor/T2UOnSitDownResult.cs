/*
 * Carries one 32-bit dwResultID, four bytes under default sequential layout.
 */
namespace RenviNor
{
    public struct T2UOnSitDownResult
    {
        public int dwResultID;
    }
}
