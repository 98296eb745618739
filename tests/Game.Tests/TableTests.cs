using System.Linq;
using RenviNor;
using Xunit;

// The online table (NewMainGame): its data layer as the SDK's pushes fill it.
public class TableTests
{
    // The user list maps server seats to local seats: the player's own seat is local 1, the next
    // seats to play follow as 2, 3 and 0 counting down from the server's order.
    [Fact]
    public void UserListMapsServerSeatsToLocalSeats()
    {
        LocalStorage.Uin = 5000;
        T2UMsgUserList list = new T2UMsgUserList();
        list.playerNum = 4;
        list.userItem = new T2UMsgUserEnter[4];
        for (short seat = 0; seat < 4; seat++)
        {
            list.userItem[seat].playerUin = 4998u + (uint)seat;
            list.userItem[seat].seatId = seat;
            list.userItem[seat].Nick = new byte[64];
            list.userItem[seat].HeadUrl = new byte[256];
            list.userItem[seat].szOpenId = new byte[64];
        }
        PlayerDataMgr.Instance.AddUserListPlayer(list);

        Assert.Equal(new[] { 3, 0, 1, 2 }, new[] { 0, 1, 2, 3 }.Select(PlayerDataMgr.Instance.GetLocalSeatFrom));
        Assert.Equal(5000u, PlayerDataMgr.Instance.M_PlayerData[1].playerUin);
        Assert.Equal(4999u, PlayerDataMgr.Instance.M_PlayerData[0].playerUin);
        Assert.Equal(2, PlayerDataMgr.Instance.GetServerSeatFrom(1));
        PlayerDataMgr.Instance.Destory();
    }
}
