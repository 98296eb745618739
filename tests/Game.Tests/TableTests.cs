using System.Linq;
using Host;
using RenviNor;
using ValviDor.Model;
using UnityEngine;
using Xunit;
using ZalnoMex;

// The online table (NewMainGame): its data layer as the SDK's pushes fill it.
[Collection("Session")]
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
        LocalStorage.Uin = 0;
    }

    // A hand from the host's NewMainGame scene: ready, the deal of 25, the call, the 30 s automatic
    // bury of 8, tricks under trust, the settlement with the score.
    [Fact]
    public void AHandIsPlayedFromTheQuickGameButtonToItsSettlement()
    {
        Session s = new Session("NewMainGame");
        s.Click("UI Root/QuickGameButton");
        PlaySceneData psd = PlaySceneData.Instance;
        UIButton call = null;
        for (int t = 0; t < 40 && call == null; t++)
        {
            s.Wait(0.5f);
            GameObject bar = s.Find("UI Root/QiangZhuGroup");
            if (bar != null) call = System.Array.Find(bar.GetComponentsInChildren<UIButton>(), b => b.isEnabled && b.name.StartsWith("btn"));
        }
        Assert.NotNull(call);
        s.Click("UI Root/QiangZhuGroup/" + call.name);
        s.Wait(13f);
        Assert.Equal(25 + 8, s.Find("UI Root/MainGameController/MyCard").GetComponentsInChildren<ValviDor.MainGame.UpCardGameObject>().Length);
        Assert.Equal(1, psd.whoIsBanker);
        Assert.Equal(33, psd.m_MySelfCards.Length);
        s.Wait(20f);
        Assert.Equal(25, psd.m_MySelfCards.Length);

        Assert.Equal(GAME_STATUS.GS_GIVE, psd.GameStatus);
        s.Click("UI Root/topleft/XiaLaButton");
        Assert.Contains("isTrust = TrustState.TRUST_ON", s.Run("click UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn"));
        for (int t = 0; t < 300 && psd.GameStatus != GAME_STATUS.GS_SETTLE; t++) s.Wait(1f);
        Assert.Equal(GAME_STATUS.GS_SETTLE, psd.GameStatus);
        s.Wait(8f);
        System.IO.File.WriteAllText("/tmp/t2_out.txt", s.Output);
        Assert.Contains("jixuBtn", s.Run("tree UI Root"));
        Assert.Equal(psd.TotalScore.ToString(), s.Find("UI Root/topRight/DuiJuBox/Label_this_score").GetComponent<UILabel>().text);
    }
}
