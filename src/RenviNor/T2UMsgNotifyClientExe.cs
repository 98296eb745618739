/*
 * Carries one 16-bit result value, marshaled as two bytes.
 */
namespace RenviNor
{
    public struct T2UMsgNotifyClientExe
    {
        public short result;
    }
}
