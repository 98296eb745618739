using System.Linq;
using Host;
using RenviNor;
using ValviDor.MainGame;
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
        // A deal without a card to call with is dealt again, at a new start.
        Session s = null;
        UIButton call = null;
        for (int deal = 0; deal < 8 && call == null; deal++)
        {
            s = Table();
            s.Click("UI Root/QuickGameButton");
            for (int t = 0; t < 40 && call == null; t++)
            {
                s.Wait(0.5f);
                GameObject bar = s.Find("UI Root/QiangZhuGroup");
                if (bar != null) call = System.Array.Find(bar.GetComponentsInChildren<UIButton>(), b => b.isEnabled && b.name.StartsWith("btn"));
            }
        }
        Assert.NotNull(call);
        PlaySceneData psd = PlaySceneData.Instance;
        s.Click("UI Root/QiangZhuGroup/" + call.name);
        s.Wait(13f);
        Assert.Equal(25 + 8, Hand(s).Length);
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
        GameObject result = s.Find("UI Root/GameWin(Clone)") ?? s.Find("UI Root/GameLose(Clone)");
        string score = System.Math.Max(psd.TotalScore, psd.ResultTotal).ToString();
        Assert.Equal(score, s.Find("UI Root/topRight/DuiJuBox/Label_this_score").GetComponent<UILabel>().text);
        Assert.Equal(score, result.transform.Find("tiaofuSprite/ScoreLabel").GetComponent<UILabel>().text);

        // Continue: the next hand is dealt.
        s.Click("UI Root/" + result.name + "/jixuBtn");
        s.Wait(14f);
        Assert.Equal(25, Hand(s).Length);
    }

    // The host's NewMainGame scene. The message centres are the program's singletons, made once
    // for the whole run: they are made again here for this run's SDK wrapper.
    static Session Table()
    {
        Session s = new Session("NewMainGame");
        GameMsgCenter.Instance.Destory();
        OtherMsgCenter.Instance.Destory();
        GameMsgCenter center = GameMsgCenter.Instance;
        OtherMsgCenter other = OtherMsgCenter.Instance;
        return s;
    }

    static UpCardGameObject[] Hand(Session s) { return s.Find("UI Root/MainGameController/MyCard").GetComponentsInChildren<UpCardGameObject>(); }

    // The cards of the hand as the client shows them, and the deal of 25 waited for.
    static Session Deal()
    {
        Session s = Table();
        s.Click("UI Root/QuickGameButton");
        s.Wait(25f);
        return s;
    }

    // A follow of another kind than the lead while the hand holds the led kind: the client keeps
    // the play button disabled and a click on it plays nothing; a card of the led kind is played.
    [Fact]
    public void AnIllegalFollowIsRefusedByTheClient()
    {
        Session s = Deal();
        PlaySceneData psd = PlaySceneData.Instance;
        for (int t = 0; t < 300; t++)
        {
            s.Wait(0.5f);
            if (psd.GameStatus != GAME_STATUS.GS_GIVE || psd.whoisOnTurn != 1 || psd.whoIsFirst == 1 || psd.m_CurrentOutCards[psd.whoIsFirst] == null || psd.m_CurrentOutCards[psd.whoIsFirst].Length != 1) continue;
            UpCard lead = UpCardTools.SortCards(psd.Get_LVL(), new[] { UpCardTools.ByteToCard((byte)psd.m_CurrentOutCards[psd.whoIsFirst][0]) })[0];
            UpCardGameObject[] hand = Hand(s);
            UpCardGameObject other = System.Array.Find(hand, c => c.Card.m_Kind != lead.m_Kind);
            if (other == null || !System.Array.Exists(hand, c => c.Card.m_Kind == lead.m_Kind)) continue;
            foreach (UpCardGameObject c in hand) if (c.Card.bSelect) s.Click("UI Root/MainGameController/MyCard/" + c.name);
            s.Click("UI Root/MainGameController/MyCard/" + other.name);
            Assert.True(other.Card.bSelect);
            Assert.False(s.Find("UI Root/PlayCardBtn").GetComponent<UIButton>().isEnabled);
            s.Click("UI Root/PlayCardBtn");
            Assert.Equal(hand.Length, psd.m_MySelfCards.Length);
            Assert.Equal(1, psd.whoisOnTurn);

            // A card of the led kind instead is played.
            s.Click("UI Root/MainGameController/MyCard/" + other.name);
            UpCardGameObject legal = System.Array.Find(hand, c => c.Card.m_Kind == lead.m_Kind);
            s.Click("UI Root/MainGameController/MyCard/" + legal.name);
            Assert.True(s.Find("UI Root/PlayCardBtn").GetComponent<UIButton>().isEnabled);
            s.Click("UI Root/PlayCardBtn");
            s.Wait(0.5f);
            Assert.Equal(hand.Length - 1, psd.m_MySelfCards.Length);
            return;
        }
        Assert.Fail("no follow with a choice of kinds came");
    }

    // Chat: a stock phrase sent from the chat section comes back as a bubble; the menu's exit,
    // confirmed, leaves the room for the lobby.
    [Fact]
    public void ChatAndLeaveToTheLobby()
    {
        Session s = Table();
        s.Click("UI Root/QuickGameButton");
        s.Click("UI Root/Chat Button");
        s.Click("UI Root/chatPrefab(Clone)/Background/Word Content/Wordgrid/commonLanguagePrefab(Clone)");
        s.Wait(1f);
        Assert.Equal(ChatConfig.CommonLanguages[0], s.Find("UI Root/Bubble Left(Clone)/Bubble/Word").GetComponent<UILabel>().text);

        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(5f);
        Assert.Equal("XuanChang", Application.loadedLevelName);
    }
}
