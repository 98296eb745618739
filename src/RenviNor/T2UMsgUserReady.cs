/*
 * Carries one 32-bit playerId, four bytes under default sequential layout.
 */
namespace RenviNor
{
    public struct T2UMsgUserReady
    {
        public int playerId;
    }
}
