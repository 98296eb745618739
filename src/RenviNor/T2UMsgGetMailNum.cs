/*
 * Carries one unsigned 16-bit msgNum, marshaled as two bytes.
 */
namespace RenviNor
{
    public struct T2UMsgGetMailNum
    {
        public ushort msgNum;
    }
}
