/*
 * Carries one 16-bit messageType value, marshaled as two bytes.
 */
namespace RenviNor
{
    public struct T2UMsgMessageChange
    {
        public short messageType;
    }
}
