/*
 * Carries one unsigned 32-bit loginUin, four bytes when marshaled.
 */
namespace RenviNor
{
    public struct T2UMsgSetLoginUin
    {
        public uint loginUin;
    }
}
