/*
 * Three 32-bit ints, twelve bytes under default sequential layout.
 */
namespace RenviNor
{
    public struct T2UMsgUserExit
{
    public int playerID;
    public int nSeatId;
    public int nResultID;
}
}
