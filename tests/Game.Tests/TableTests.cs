using System.Linq;
using Host;
using RenviNor;
using ValviDor.MainGame;
using ValviDor.Model;
using ValviDor.Model.LocalSeat;
using UnityEngine;
using Xunit;
using ZalnoMex;

// The online table (NewMainGame): its data layer as the SDK's pushes fill it.
[Collection("Session")]
public class TableTests
{
    // The user list maps server seats to local seats: the player's own seat is local 1, the next
    // seats to play follow as 2, 3 and 0 counting down from the server's order. A list shorter
    // than the table (three players) wraps around its own entries: the player, listed second,
    // still finds the one listed first at its seat.
    [Fact]
    public void UserListMapsServerSeatsToLocalSeats()
    {
        LocalStorage.Uin = 5000;
        PlayerDataMgr.Instance.AddUserListPlayer(UserList(4, 4998));

        Assert.Equal(new[] { 3, 0, 1, 2 }, new[] { 0, 1, 2, 3 }.Select(PlayerDataMgr.Instance.GetLocalSeatFrom));
        Assert.Equal(5000u, PlayerDataMgr.Instance.M_PlayerData[1].playerUin);
        Assert.Equal(4999u, PlayerDataMgr.Instance.M_PlayerData[0].playerUin);
        Assert.Equal(2, PlayerDataMgr.Instance.GetServerSeatFrom(1));
        PlayerDataMgr.Instance.Destory();

        PlayerDataMgr.Instance.AddUserListPlayer(UserList(3, 4999));
        Assert.Equal(new uint[] { 4999, 5000, 5001 }, new[] { 0, 1, 2 }.Select(seat => PlayerDataMgr.Instance.M_PlayerData[PlayerDataMgr.Instance.GetLocalSeatFrom(seat)].playerUin));
        PlayerDataMgr.Instance.Destory();
        LocalStorage.Uin = 0;
    }

    static T2UMsgUserList UserList(int playerNum, uint firstUin)
    {
        T2UMsgUserList list = new T2UMsgUserList();
        list.playerNum = playerNum;
        list.userItem = new T2UMsgUserEnter[4];
        for (short seat = 0; seat < 4; seat++)
        {
            if (seat < playerNum)
            {
                list.userItem[seat].playerUin = firstUin + (uint)seat;
                list.userItem[seat].seatId = seat;
            }
            list.userItem[seat].Nick = new byte[64];
            list.userItem[seat].HeadUrl = new byte[256];
            list.userItem[seat].szOpenId = new byte[64];
        }
        return list;
    }

    // A hand from the host's NewMainGame scene (no friend room's or match's parts, nor the
    // multiple's details or a friend's mark, shown): ready, the deal of 25, the call, the bottom
    // cards face up and raised in the hand, the 30 s automatic bury of 8, the first lead by a tap,
    // tricks under trust, the settlement with the score.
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
        Assert.Null(s.Find("UI Root/Friend Function"));
        Assert.Null(s.Find("UI Root/competition"));
        Assert.Null(s.Find("UI Root/bottomRight/beishu/DetailTip"));
        PlaySceneData psd = PlaySceneData.Instance;
        s.Click("UI Root/QiangZhuGroup/" + call.name);
        s.Wait(13f);
        Assert.Equal(25 + 8, Hand(s).Length);
        Assert.Equal(1, psd.whoIsBanker);
        Assert.Null(s.Find("UI Root/Zhuang1/pengjia"));
        Assert.Equal(33, psd.m_MySelfCards.Length);
        UpCardGameObject[] bottom = System.Array.FindAll(Hand(s), c => c.Card.isBackCard);
        Assert.Equal(8, bottom.Length);
        Assert.All(bottom, c => Assert.Equal(c.Card.m_Shape + "_" + c.Card.m_Number, c.selfSprite.spriteName));
        Assert.All(bottom, c => Assert.Equal(UpCardGameObject.cardOffsetH, c.Card.offsetV));
        s.Wait(20f);
        Assert.Equal(25, psd.m_MySelfCards.Length);

        Assert.Equal(GAME_STATUS.GS_GIVE, psd.GameStatus);
        s.Click("UI Root/MainGameController/MyCard/" + Hand(s)[0].name);
        s.Click("UI Root/PlayCardBtn");
        s.Wait(0.5f);
        Assert.Equal(24, psd.m_MySelfCards.Length);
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

    // The host's NewMainGame scene, its deals seeded, its saved data new.
    static Session Table(int seed = 4)
    {
        System.Environment.SetEnvironmentVariable("GAME_SERVER_SEED", seed.ToString());
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "table-tests-" + System.Guid.NewGuid().ToString("N")));
        // the room type of a process that entered no room, the player the server knows (after the
        // start's reset of the session state)
        LocalStorage.RoomType = ROOM_TYPE.NORMAL;
        Session s = NewProcess.Start("NewMainGame");
        LocalStorage.Uin = UnityAdapterShared.Server.Self.Uin;
        return s;
    }

    static UpCardGameObject[] Hand(Session s) { return s.Find("UI Root/MainGameController/MyCard").GetComponentsInChildren<UpCardGameObject>(); }

    // The cards of the hand as the client shows them, and the deal of 25 waited for.
    static Session Deal(int seed = 4)
    {
        Session s = Table(seed);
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

    // Chat: the chat section's tabs show the stock phrases (first) or the faces; a stock phrase
    // sent comes back as a bubble; a seat's profile switches its own tabs, not the chat's; the
    // menu's exit, confirmed, leaves the room for the lobby.
    [Fact]
    public void ChatAndLeaveToTheLobby()
    {
        const string Chat = "UI Root/chatPrefab(Clone)/Background/";
        Session s = Table();
        s.Click("UI Root/bottomRight/Chat Button");
        Assert.Null(s.Find(Chat + "Expression Content"));
        s.Click(Chat + "Expression Tab");
        Assert.Null(s.Find(Chat + "Word Content"));
        Assert.NotNull(s.Find(Chat + "Expression Content/expressionPrefab(Clone)"));
        s.Click(Chat + "Word Tab");
        s.Click(Chat + "Word Content/Wordgrid/commonLanguagePrefab(Clone)");
        s.Wait(1f);
        Assert.Equal(ChatConfig.CommonLanguages[0], s.Find("UI Root/Bubble Left(Clone)/Bubble/Word").GetComponent<UILabel>().text);
        s.Click("UI Root/QuickGameButton");
        Until(s, () => PlaySceneData.Instance.GameStatus == GAME_STATUS.GS_GIVE);
        s.Click("UI Root/bottomRight/Chat Button");
        s.Click("UI Root/youbian/Sprite");
        s.Wait(1f);
        s.Click("UI Root/PersonalInfoPanel/Box/propBg/OtherContent/Honor");
        Assert.NotNull(s.Find(Chat + "Word Content"));

        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        Assert.DoesNotContain("NullReferenceException", s.Run("wait 5"));
        Assert.Equal("XuanChang", Application.loadedLevelName);
    }

    // Frames until the condition holds, at most the given seconds.
    static void Until(Session s, System.Func<bool> done, float seconds = 300f)
    {
        for (float t = 0; t < seconds && !done(); t += 0.5f) s.Wait(0.5f);
        Assert.True(done());
    }

    static bool MyTurn(PlaySceneData psd) { return psd.GameStatus == GAME_STATUS.GS_GIVE && psd.whoisOnTurn == 1 && !psd.IsFinishThisLound; }

    // The hand's cards of the kind led in this trick (none when the player leads).
    static UpCardGameObject[] LedKind(Session s, PlaySceneData psd)
    {
        if (psd.whoIsFirst == 1) return new UpCardGameObject[0];
        UpCard lead = UpCardTools.SortCards(psd.Get_LVL(), new[] { UpCardTools.ByteToCard((byte)psd.m_CurrentOutCards[psd.whoIsFirst][0]) })[0];
        return System.Array.FindAll(Hand(s), c => c.Card.m_Kind == lead.m_Kind);
    }

    // The player's turns are played by taps, a card of the led kind if any, until one is found
    // that the test wants.
    static void PlayUntil(Session s, System.Func<UpCardGameObject[], bool> wanted)
    {
        PlaySceneData psd = PlaySceneData.Instance;
        for (int t = 0; t < 600 && psd.GameStatus != GAME_STATUS.GS_SETTLE; t++)
        {
            s.Wait(0.5f);
            if (!MyTurn(psd)) continue;
            UpCardGameObject[] kind = LedKind(s, psd);
            if (wanted(kind)) return;
            foreach (UpCardGameObject c in Hand(s)) if (c.Card.bSelect) s.Click("UI Root/MainGameController/MyCard/" + c.name);
            s.Click("UI Root/MainGameController/MyCard/" + (kind.Length > 0 ? kind[0] : Hand(s)[0]).name);
            s.Click("UI Root/PlayCardBtn");
        }
        Assert.Fail("the wanted turn did not come");
    }

    // Trust on by the menu: the stand-in plays the player's turns as they come, one by one; trust
    // off by the trust panel's button: the next turn waits for the player, who plays it by taps.
    [Fact]
    public void TrustOnPlaysTheTurnsAsTheyComeAndTrustOffHandsThemBack()
    {
        Session s = Deal();
        PlaySceneData psd = PlaySceneData.Instance;
        Until(s, () => MyTurn(psd));
        // The turn goes round as the client counts the seats: from the leader down to the player.
        Assert.NotEqual(1, psd.whoIsFirst);
        for (int seat = psd.whoIsFirst, i = 0; i < 4; seat = seat.NextSeat(), i++)
            Assert.Equal(i < (psd.whoIsFirst + 3) % 4, psd.m_CurrentOutCards[seat] != null);
        int cards = psd.m_MySelfCards.Length;
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        s.Wait(0.5f);
        Assert.True(psd.IsTrust());
        Assert.Equal(cards, psd.m_MySelfCards.Length);
        Until(s, () => psd.m_MySelfCards.Length == cards - 2);
        Assert.Equal(GAME_STATUS.GS_GIVE, psd.GameStatus);

        s.Click("UI Root/tuoguanPanel/tuoguanBtn");
        s.Wait(0.5f);
        Assert.False(psd.IsTrust());
        Until(s, () => MyTurn(psd));
        int left = psd.m_MySelfCards.Length;
        s.Wait(5f);
        Assert.Equal(left, psd.m_MySelfCards.Length);
        PlayUntil(s, kind => true);
        foreach (UpCardGameObject c in Hand(s)) if (c.Card.bSelect) s.Click("UI Root/MainGameController/MyCard/" + c.name);
        UpCardGameObject[] led = LedKind(s, psd);
        s.Click("UI Root/MainGameController/MyCard/" + (led.Length > 0 ? led[0] : Hand(s)[0]).name);
        s.Click("UI Root/PlayCardBtn");
        s.Wait(0.5f);
        Assert.Equal(left - 1, psd.m_MySelfCards.Length);
    }

    // The hint: on the player's turn to follow, holding just one card of the kind led, the client
    // selects it by itself (the play is forced) and the play button takes it.
    [Fact]
    public void TheHintSelectsAForcedFollowThePlayButtonAccepts()
    {
        Session s = Deal();
        PlaySceneData psd = PlaySceneData.Instance;
        PlayUntil(s, kind => kind.Length == 1);
        UpCardGameObject[] forced = LedKind(s, psd);
        Assert.Equal(forced, System.Array.FindAll(Hand(s), c => c.Card.bSelect));
        Assert.True(s.Find("UI Root/PlayCardBtn").GetComponent<UIButton>().isEnabled);
        int cards = psd.m_MySelfCards.Length;
        s.Click("UI Root/PlayCardBtn");
        s.Wait(0.5f);
        Assert.Equal(cards - 1, psd.m_MySelfCards.Length);
    }

    // With the card-margin setting on (its default, as sign-in reads it), the kind led is spread
    // wider on the player's turn to follow; a tap on a card of it selects that card alone (the
    // one-tap select drops the card tapped before), and the play button takes it.
    [Fact]
    public void OneTapSelectsALegalFollowInTheWidenedKind()
    {
        Session s = Deal();
        PlaySceneData psd = PlaySceneData.Instance;
        PlayUntil(s, kind => kind.Length >= 2 && kind.Length < Hand(s).Length - 3);
        UpCardGameObject[] kind = LedKind(s, psd), hand = Hand(s);
        int other = 0;
        while (hand[other].Card.m_Kind == kind[0].Card.m_Kind || hand[other + 1].Card.m_Kind == kind[0].Card.m_Kind) other++;
        Assert.True(kind[1].Card.changeX - kind[0].Card.changeX > hand[other + 1].Card.changeX - hand[other].Card.changeX);

        s.Click("UI Root/MainGameController/MyCard/" + kind[0].name);
        s.Click("UI Root/MainGameController/MyCard/" + kind[1].name);
        Assert.Equal(new[] { kind[1] }, System.Array.FindAll(Hand(s), c => c.Card.bSelect));
        Assert.True(s.Find("UI Root/PlayCardBtn").GetComponent<UIButton>().isEnabled);
        s.Click("UI Root/PlayCardBtn");
        s.Wait(0.5f);
        Assert.Equal(hand.Length - 1, psd.m_MySelfCards.Length);
    }

    // The cards the played-card views show, by their codes.
    static int[] Shown(Session s)
    {
        return s.Find("UI Root").GetComponentsInChildren<OutCardGameObject>().Select(c => (int)c.Card.ToServerCardCode()).OrderBy(c => c).ToArray();
    }

    static int[] Codes(params int[][] plays) { return plays.SelectMany(p => p ?? new int[0]).OrderBy(c => c).ToArray(); }

    // The last trick by click: the played-card views show the trick before this one, and after
    // 2 s the current one again; the bottom cards by click: its 8 cards beside them, for 3 s.
    [Fact]
    public void TheLastTrickAndTheBottomCardsAreShownByClick()
    {
        Session s = Deal();
        PlaySceneData psd = PlaySceneData.Instance;
        PlayUntil(s, kind => psd.HasPastOneTurn);
        int[] current = Codes(psd.GetCurrentOutCards());
        Assert.Equal(current, Shown(s));
        s.Click("UI Root/bottomRight/ShangLunButton");
        Assert.Equal(4, Shown(s).Length);
        Assert.Equal(Codes(psd.GetLastOutCards()), Shown(s));
        s.Wait(2.5f);
        Assert.Equal(current, Shown(s));

        s.Click("UI Root/bottomRight/KanDiPaiButton");
        Assert.Equal(Codes(current, psd.GetBeneathCards().Take(8).ToArray()), Shown(s));
        s.Wait(3.5f);
        Assert.Equal(current, Shown(s));
    }

    // The network taken away at the player's turn in a room of the lobby: the card played meanwhile
    // does not reach the server; once the SDK's attempts end, the client offers to retry, and its
    // retry without the network ends the same way; given back, the SDK reports the reconnect in the
    // game (and the table's network icon its signal again), the client asks for the table's state
    // and the hand resumes as the server holds it: the card in hand, the turn open.
    [Fact]
    public void ADroppedConnectionResumesTheHandInProgress()
    {
        Session s = Room("Classic");
        PlaySceneData psd = PlaySceneData.Instance;
        Until(s, () => MyTurn(psd));
        int cards = psd.m_MySelfCards.Length;
        s.Run("network off");
        UpCardGameObject[] led = LedKind(s, psd);
        s.Click("UI Root/MainGameController/MyCard/" + (led.Length > 0 ? led[0] : Hand(s)[0]).name);
        s.Click("UI Root/PlayCardBtn");
        s.Wait(1f);
        Assert.Null(psd.m_RelayInfo);
        s.Wait(15f);
        Assert.Contains("网络已断开，是否继续尝试重连？", s.Run("tree \"UI Root/Alert(Clone)\""));
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        Assert.Null(s.Find("UI Root/Alert(Clone)"));
        s.Wait(16f);
        Assert.Contains("网络已断开，是否继续尝试重连？", s.Run("tree \"UI Root/Alert(Clone)\""));
        s.Run("network on");
        s.Wait(3f);
        Assert.Equal(ReconnectMainsvrStatus.eReconSuccessInGame, psd.MainsvrStatus);
        Assert.Equal("wifi4", s.Find("UI Root/topleft/Time/NetworkChange").GetComponent<UISprite>().spriteName);
        Assert.NotNull(psd.m_RelayInfo);
        Assert.True(MyTurn(psd));
        Assert.Equal(cards, Hand(s).Length);
        SignedOut();
    }

    // Levels: over two hands played under trust, the result window's level labels end at the
    // levels the settlement gives each side, a level won in the first hand is kept in the second,
    // and each hand here wins a level; the next banker is the banker's partner after a hand its side
    // won, else the next seat to play (the seed has the first banker lose, the second win); the
    // result has the player's rank among the players; the table's record button lists the two
    // hands, the last first.
    [Fact]
    public void TheResultWindowShowsTheLevelsEachSideReached()
    {
        Session s = Deal(8);
        PlaySceneData psd = PlaySceneData.Instance;
        int our = 2, other = 2;
        for (int hand = 0; hand < 2; hand++)
        {
            Until(s, () => MyTurn(psd), 60f);
            s.Click("UI Root/topleft/XiaLaButton");
            s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
            Until(s, () => s.Find("UI Root/GameWin(Clone)") != null || s.Find("UI Root/GameLose(Clone)") != null);
            s.Wait(4f);
            Transform result = (s.Find("UI Root/GameWin(Clone)") ?? s.Find("UI Root/GameLose(Clone)")).transform;
            Assert.Equal(Helper.NumberToCard(psd.OurLevel), result.Find("wenzi1_3/Level").GetComponent<UILabel>().text);
            Assert.Equal(Helper.NumberToCard(psd.OtherLevel), result.Find("wenzi0_2/Level").GetComponent<UILabel>().text);
            Assert.True(psd.OurLevel >= our && psd.OtherLevel >= other && psd.OurLevel + psd.OtherLevel > our + other);
            int banker = psd.whoPreviousBanker;
            Assert.Equal(hand == 1, psd.IsWinner(banker));
            Assert.Equal(psd.IsWinner(banker) ? (banker + 2) % 4 : banker.NextSeat(), psd.whoIsBanker);
            Assert.InRange(psd.PlayerExceedPercent, 1, 99);
            our = psd.OurLevel;
            other = psd.OtherLevel;
            s.Click("UI Root/" + result.name + "/jixuBtn");
        }
        s.Click("UI Root/topRight/GameRecordButton");
        Transform rows = s.Find("UI Root/GameRecord(Clone)/Game Record Scroll").transform;
        Assert.Equal(new[] { "1", "2" }, new[] { 0, 1 }.Select(i => rows.GetChild(i).Find("Index/Number").GetComponent<UILabel>().text));
        Assert.Equal(psd.IsWinner(1) ? "胜" : "败", rows.GetChild(0).Find("Result 0").GetComponent<UILabel>().text);
        Assert.Equal(0f, rows.GetChild(2).GetComponent<UIWidget>().alpha);
    }

    // Change table: after a hand whose settlement raised a level, the result window is closed
    // and the menu's change-table seats the player at a new table, dealt at level 2 with no banker.
    [Fact]
    public void ChangeTableFromTheMenuDealsAtANewTable()
    {
        Session s = Deal();
        PlaySceneData psd = PlaySceneData.Instance;
        Until(s, () => MyTurn(psd), 60f);
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        Until(s, () => s.Find("UI Root/GameWin(Clone)") != null || s.Find("UI Root/GameLose(Clone)") != null);
        Assert.True(psd.OurLevel + psd.OtherLevel > 4);
        s.Click("UI Root/" + (s.Find("UI Root/GameWin(Clone)") ?? s.Find("UI Root/GameLose(Clone)")).name + "/tuichuButton");
        s.Click("UI Root/topleft/XiaLaButton");
        Assert.True(s.Find("UI Root/topleft/XiaLaButton/Panel/background1/changTableBtn").GetComponent<UIButton>().isEnabled);
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/changTableBtn");
        Until(s, () => psd.GameStatus == GAME_STATUS.GS_ORDER, 30f);
        s.Wait(12f);
        Assert.Equal(25, Hand(s).Length);
        Assert.Equal(new[] { 2, 2, 4 }, new[] { psd.bankerTrumpNumber, psd.otherTrumpNumber, psd.whoIsBanker });
    }

    // The card tracker: at a deal its button stays hidden while the bag holds no tracker, and
    // shows when the bag holds one.
    [Fact]
    public void TheCardTrackerShowsOnlyWhenTheBagHoldsOne()
    {
        UnityAdapterShared.Server.Self.Items.Remove(3);
        Session s = Deal();
        Assert.Null(s.Find("UI Root/RemeberCardSprite"));
        UnityAdapterShared.Server.Self.Items[3] = 1;
        s = Deal();
        Assert.NotNull(s.Find("UI Root/RemeberCardSprite"));
        UnityAdapterShared.Server.Self.Items.Remove(3);
    }

    // A hand won at a classic table from the lobby's room list (the seed deals one): the deal takes
    // the room's ticket (2), the server pushes the new balance after the hand, too many beans for
    // the room to play on there, the player's profile
    // counts the win, and back from the table the room list marks the room for it. The room list
    // hides the lobby content; the table's menu has no stand-up (a friend room's).
    [Fact]
    public void BackFromAHandTheRoomListMarksTheRoomForThePushedBalance()
    {
        System.Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "1");
        Session s = LobbySession.Login();
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
        Assert.Null(s.Find("UI Root/Partitions"));
        Assert.Contains("breathingLight", s.Run("tree \"UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room0\""));
        s.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
        s.Wait(17f);
        Assert.Equal(20000 - 2, LocalStorage.Coin);
        s.Click("UI Root/topleft/XiaLaButton");
        Assert.Null(s.Find("UI Root/topleft/XiaLaButton/Panel/background1/standUpBtn"));
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        Until(s, () => s.Find("UI Root/GameWin(Clone)") != null);
        Assert.Equal(20000 - 2 + PlaySceneData.Instance.GetResultScoreOrMoneyByLocalSeatID(1), LocalStorage.Coin);
        s.Click("UI Root/GameWin(Clone)/jixuBtn");
        s.Wait(1f);
        Assert.Contains("您的豆子太多啦", s.Run("tree \"UI Root/Alert(Clone)\""));
        s.Click("UI Root/xiabian/Sprite");
        s.Wait(1f);
        Assert.Contains("WinRateField  [UILabel \"100.00%\"]", s.Run("tree \"UI Root/PersonalInfoPanel\""));
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
        s.Wait(6f);
        Assert.Contains("breathingLight", s.Run("tree \"UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room1\""));
    }

    // The find-friend mode from the lobby's entry, through its phases: the room's ticket, beans of a
    // multiple and cap told at the top (the tip goes with its fade), the ticket taken, a deal of 39 from three decks, the player
    // bids the highest score shown (100钩, four times the beans) and banks, names the trump and
    // takes the 6 bottom cards, the client buries 6 at the 30 s timeout, the player names the
    // friend card and plays under trust; the mode's result window shows the points the other side
    // took, and the banker's side, whose points are at least the rest of the 300, wins the bid (as
    // 100), with the bid's multiple (its details closed) and its beans, which the balance gains.
    [Fact]
    public void AFindFriendHandFromTheLobbyToItsResultWindow()
    {
        Session s = Lobby();
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/FindFriend");
        s.Wait(5f);
        PlaySceneData psd = PlaySceneData.Instance;
        Assert.True(psd.IsFindFriendRoom);
        s.Click("UI Root/QuickGameButton");
        float waited = 0f;
        for (; waited < 11f && s.Find("UI Root/UTips(Clone)") == null; waited += 0.5f) s.Wait(0.5f);
        Assert.Equal("本局门票[c][f8ea5b]2[-][/c]豆,底分[c][f8ea5b]10[-][/c],输赢封顶[c][f8ea5b]20000[-][/c]豆", s.Find("UI Root/UTips(Clone)/Parent/Transparent_BG/Tips").GetComponent<UILabel>().text);
        s.Wait(11f - waited);
        Assert.Equal(20000 - 2, LocalStorage.Coin);
        Assert.Equal(39, Hand(s).Length);
        Assert.Equal("80", s.Find("UI Root/FindFriendJiaoFen/FindFriendJiaoFenGroup/jiaofenBtn6/jiaofenLb6").GetComponent<UILabel>().text);
        Assert.Equal("100钩", s.Find("UI Root/FindFriendJiaoFen/FindFriendJiaoFenGroup/jiaofenBtn0/jiaofenLb0").GetComponent<UILabel>().text);
        s.Click("UI Root/FindFriendJiaoFen/FindFriendJiaoFenGroup/jiaofenBtn0");
        s.Wait(1f);
        Assert.Equal(120, psd.m_nScore);
        Assert.Equal(4f, psd.m_OrderAntiRatio);
        Assert.Equal(GAME_STATUS.GS_ORDER_TRUMP, psd.GameStatus);
        Assert.Equal(1, psd.whoIsBanker);
        s.Click("UI Root/FindFriendDingZhuGroup/btn0");
        s.Wait(1f);
        Assert.Equal(GAME_STATUS.GS_SET_BENEATH, psd.GameStatus);
        Assert.Equal(45, Hand(s).Length);
        Until(s, () => psd.GameStatus == GAME_STATUS.GS_SET_FRIEND, 35f);
        Assert.Equal(39, Hand(s).Length);
        s.Click("UI Root/SetFriendPanel(Clone)/Grid/cardPrefab(Clone)");
        s.Click("UI Root/SetFriendPanel(Clone)/surebtn");
        s.Wait(1f);
        Assert.Equal(GAME_STATUS.GS_GIVE_CARD_SF, psd.GameStatus);
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        Until(s, () => psd.GameStatus == GAME_STATUS.GS_SETTLE_SF);
        // the score box has counted the non-banker side's tricks after the friend showed
        Assert.Equal(psd.m_sfResultData.nNonBankerScore.ToString(), s.Find("UI Root/FindFriendDuiJuBox/Label_this_score").GetComponent<UILabel>().text);
        Until(s, () => s.Find("UI Root/SfGameWin(Clone)") != null || s.Find("UI Root/SfGameLose(Clone)") != null);
        GameObject result = s.Find("UI Root/SfGameWin(Clone)") ?? s.Find("UI Root/SfGameLose(Clone)");
        // the deal's tip has gone with its fade
        Assert.Null(s.Find("UI Root/UTips(Clone)"));
        Assert.True(300 - psd.m_sfResultData.nNonBankerScore >= 100);
        Assert.Equal("SfGameWin(Clone)", result.name);
        Assert.Equal(psd.m_sfResultData.nNonBankerScore.ToString(), result.transform.Find("tiaofuSprite/ScoreLabel").GetComponent<UILabel>().text);
        // The bid's multiple 4 (its own 1) and the beans that follow from it, in the player's row.
        Transform row = result.transform.Find("SfResultItem/PlayerResultItem1");
        Assert.False(row.Find("MultipleNum/DetailTip0").gameObject.activeSelf);
        Assert.Equal(new[] { "4", "1", "40" }, new[] { row.Find("MultipleNum/DetailTip0/titile/lastMultiple/num"), row.Find("MultipleNum/DetailTip0/item1/Lab_MineMultiple"), row.Find("Lab_Dou") }.Select(l => l.GetComponent<UILabel>().text));
        Assert.Equal(20000 - 2 + 40, LocalStorage.Coin);
        SignedOut();
    }

    // The find-friend result window is the same object hand after hand (two won hands): a hand
    // whose friend card no other seat plays (seed 13: the player, banker, holds all three big
    // jokers, the sixth choice) shows the friend marker beside the banker's, 26 to the left; the
    // next hand's friend, another seat, has its marker at its own place again.
    [Fact]
    public void TheFindFriendResultWindowPlacesTheFriendMarkerAnewEachHand()
    {
        Session s = Lobby(13);
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/FindFriend");
        s.Wait(5f);
        PlaySceneData psd = PlaySceneData.Instance;
        s.Click("UI Root/QuickGameButton");
        float[] x = new float[2];
        for (int hand = 0; hand < 2; hand++)
        {
            Until(s, () => Hand(s).Length == 39, 30f);
            s.Wait(1f);
            s.Click("UI Root/FindFriendJiaoFen/FindFriendJiaoFenGroup/jiaofenBtn0");
            s.Wait(1f);
            s.Click("UI Root/FindFriendDingZhuGroup/btn0");
            Until(s, () => psd.GameStatus == GAME_STATUS.GS_SET_FRIEND, 35f);
            s.Click("UI Root/SetFriendPanel(Clone)/Grid/cardPrefab(Clone)" + (hand == 0 ? "#6" : ""));
            s.Click("UI Root/SetFriendPanel(Clone)/surebtn");
            s.Wait(1f);
            s.Click("UI Root/topleft/XiaLaButton");
            s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
            Until(s, () => s.Find("UI Root/SfGameWin(Clone)") != null);
            Assert.Equal(hand == 0, psd.GetLocalSeatFrom(psd.m_nFriendSeatID) == psd.whoIsBanker);
            x[hand] = s.Find("UI Root/SfGameWin(Clone)/SfResultItem/Friend").transform.localPosition.x;
            s.Click("UI Root/SfGameWin(Clone)/jixuBtn");
        }
        Assert.Equal(x[0] + 26, x[1]);
        SignedOut();
    }

    // Leaving a lobby room's hand in progress by the menu's exit: the robot the exit box promises
    // plays on, the quick game finds the player locked at the room and brings back the hand as it
    // now stands (fewer cards, the start button hidden); left again, the hand ends in the lobby,
    // its beans moved, and the next quick game sits at a new table (its deal takes the ticket).
    [Fact]
    public void AHandLeftIsPlayedOnRejoinedAndSettled()
    {
        Session s = Lobby();
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
        s.Wait(2f);
        s.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
        s.Wait(20f);
        Assert.True(PlaySceneData.Instance.IsInGame());
        Leave(s);
        s.Wait(10f);
        s.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
        s.Wait(5f);
        Assert.True(LocalStorage.IsInGame);
        Assert.Equal(GAME_STATUS.GS_GIVE, PlaySceneData.Instance.GameStatus);
        Assert.InRange(Hand(s).Length, 1, 24);
        Assert.Null(s.Find("UI Root/QuickGameButton"));
        Leave(s);
        Until(s, () => LocalStorage.Coin != 20000 - 2);
        long? settled = LocalStorage.Coin;
        s.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
        s.Wait(5f);
        Assert.False(LocalStorage.IsInGame);
        // after a rejoin the client no longer starts a quick game's table by itself
        s.Click("UI Root/QuickGameButton");
        s.Wait(17f);
        Assert.Equal(settled - 2, LocalStorage.Coin);
        SignedOut();
    }

    // The same in the find-friend mode, left at the bid: the robot passes and plays on, the mode's
    // entry brings back the hand as it now stands (REPLAY_INFO_SF), left again it ends in the lobby.
    [Fact]
    public void AFindFriendHandLeftIsPlayedOnRejoinedAndSettled()
    {
        Session s = Lobby();
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/FindFriend");
        s.Wait(5f);
        s.Click("UI Root/QuickGameButton");
        s.Wait(13f);
        Assert.NotNull(s.Find("UI Root/FindFriendJiaoFen/FindFriendJiaoFenGroup/jiaofenBtn0"));
        Leave(s);
        s.Wait(30f);
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/FindFriend");
        s.Wait(5f);
        Assert.True(LocalStorage.IsInGame);
        Assert.Equal(GAME_STATUS.GS_GIVE_CARD_SF, PlaySceneData.Instance.GameStatus);
        Assert.InRange(Hand(s).Length, 1, 32);
        Assert.Null(s.Find("UI Root/QuickGameButton"));
        Leave(s);
        Until(s, () => LocalStorage.Coin != 20000 - 2);
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/FindFriend");
        s.Wait(5f);
        Assert.False(LocalStorage.IsInGame);
        SignedOut();
    }

    // The menu's exit from a hand in progress, confirmed: back in the lobby.
    static void Leave(Session s)
    {
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(6f);
        Assert.Equal("XuanChang", Application.loadedLevelName);
    }

    // The player signed in as a guest, in the lobby, its deals seeded.
    static Session Lobby(int seed = 4)
    {
        System.Environment.SetEnvironmentVariable("GAME_SERVER_SEED", seed.ToString());
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "table-tests-" + System.Guid.NewGuid().ToString("N")));
        Session s = NewProcess.Start();
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/GuestButton");
        s.Wait(5f);
        return s;
    }

    // After a test from the lobby: no platform signed in, no player, as a table started on its own.
    static void SignedOut()
    {
        LoginManager.CurrentPlatform = Apollo.ApolloPlatform.None;
        LocalStorage.Uin = 0;
    }

    // The first room of a lobby mode's room list, sat down at (unless sit is false); the player
    // does not call, so the next seat to play calls and banks.
    static Session Room(string mode, int seed = 4, bool sit = true)
    {
        Session s = Lobby(seed);
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/" + mode);
        s.Wait(2f);
        s.Click("UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room0");
        s.Wait(5f);
        if (sit)
            s.Click("UI Root/QuickGameButton");
        return s;
    }

    // Trust on once play has started, then the hand's result window.
    static GameObject TrustToResult(Session s)
    {
        PlaySceneData psd = PlaySceneData.Instance;
        Until(s, () => psd.GameStatus == GAME_STATUS.GS_GIVE, 60f);
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        Until(s, () => s.Find("UI Root/GameWin(Clone)") != null || s.Find("UI Root/GameLose(Clone)") != null);
        return s.Find("UI Root/GameWin(Clone)") ?? s.Find("UI Root/GameLose(Clone)");
    }

    // Reporting in a room of the lobby: a player's profile at the table (with the beans the table
    // shows, the deal's ticket taken) reports that player for the reason chosen, the sent box shows
    // and the server keeps the report; the result window's report button reports the others, whose
    // beans at the table moved by the hand's.
    [Fact]
    public void APlayerIsReportedFromItsProfileAndFromTheResultWindow()
    {
        Session s = Room("Classic");
        s.Wait(14f);
        s.Click("UI Root/youbian/Sprite");
        Assert.Equal("9998", s.Find("UI Root/youbian/Label(dou)").GetComponent<UILabel>().text);
        Assert.Equal("9998", s.Find("UI Root/PersonalInfoPanel/Box/ContentBackground/CreditField").GetComponent<UILabel>().text);
        s.Click("UI Root/PersonalInfoPanel/Box/ContentBackground/ReportButton");
        Assert.False(s.Find("UI Root/ReportPanle(Clone)/MainObj/buttom/submit").GetComponent<UIButton>().isEnabled);
        int sent = UnityAdapterShared.Server.Reports.Count;
        s.Click("UI Root/ReportPanle(Clone)/MainObj/buttom/submit");
        s.Wait(1f);
        Assert.Equal(sent, UnityAdapterShared.Server.Reports.Count);
        s.Click("UI Root/ReportPanle(Clone)/MainObj/Reasons/Reason2");
        s.Click("UI Root/ReportPanle(Clone)/MainObj/buttom/submit");
        s.Wait(1f);
        Assert.Equal("发送成功", s.Find("UI Root/Alert(Clone)/AlertBox/TitleAndInfo").GetComponent<UILabel>().text);
        UnityAdapterShared.Server.Report report = UnityAdapterShared.Server.Reports.Last();
        Assert.Equal(2, report.Reason);
        Assert.Equal(new[] { UnityAdapterShared.Server.Self.Uin + 3 }, report.Reported);
        s.Click("UI Root/Alert(Clone)/AlertBox/CenterButton");

        GameObject result = TrustToResult(s);
        s.Wait(1f);
        Assert.Equal(10000 - 2 + PlaySceneData.Instance.GetResultScoreOrMoneyByLocalSeatID(0), PlayerDataMgr.Instance.M_PlayerData[0].money);
        s.Click("UI Root/" + result.name + "/ReportButton");
        s.Click("UI Root/ReportPanle(Clone)/MainObj/Reasons/Reason0");
        s.Click("UI Root/ReportPanle(Clone)/MainObj/buttom/submit");
        s.Wait(1f);
        Assert.NotSame(report, UnityAdapterShared.Server.Reports.Last());
        Assert.Equal(0, UnityAdapterShared.Server.Reports.Last().Reason);
        Assert.Equal(3, UnityAdapterShared.Server.Reports.Last().Reported.Count);
        SignedOut();
    }

    // A 炒底 room: after the bury of the banker (the next seat to play, which called) the player is
    // offered the counter-bury, takes the
    // bottom with its pair of the level (the new trump), buries 8 at the timeout; the other seats
    // give it up, the doubling passes, and the hand goes to its result window.
    [Fact]
    public void TheCounterBuryIsOfferedInAChaodiRoomAndTakesTheBottom()
    {
        Session s = Room("Chaodi");
        PlaySceneData psd = PlaySceneData.Instance;
        Until(s, () => s.Find("UI Root/chaodi/btnGiveUp") != null, 60f);
        Assert.Equal(1.NextSeat(), psd.whoIsBanker);
        Assert.Equal(GAME_STATUS.GS_ANTIBENEATH, psd.GameStatus);
        s.Click("UI Root/QiangZhuGroup/btn2");
        s.Wait(1f);
        Assert.Equal(GAME_STATUS.GS_ANTIBENEATH_GETBENEATH, psd.GameStatus);
        Assert.Equal(3, psd.m_OrderShape);
        Assert.Equal(33, psd.m_MySelfCards.Length);
        Until(s, () => psd.GameStatus == GAME_STATUS.GS_DOUBLE, 40f);
        Assert.Equal(25, psd.m_MySelfCards.Length);
        Assert.Equal(1.NextSeat(), psd.whoIsBanker);
        Assert.NotNull(TrustToResult(s));
        Assert.True(psd.m_IsMoneyScene);
        Assert.Equal(10, psd.ScoreBaseNumber);
        SignedOut();
    }

    // A 510K room: the game starts at level 5; holding five trumps or fewer the player crosses five
    // cards to the partner, who gives five back; the player doubles, and the result window shows
    // the levels on the 5, 10, K steps.
    [Fact]
    public void A510KHandCrossesAndDoublesOnItsLevels()
    {
        Session s = Room("510K", 27);
        PlaySceneData psd = PlaySceneData.Instance;
        Until(s, () => s.Find("UI Root/FiveCross(Clone)/NoCross/cross") != null, 60f);
        Assert.Equal(new[] { 5, 5 }, new[] { psd.bankerTrumpNumber, psd.otherTrumpNumber });
        s.Wait(1f);
        s.Click("UI Root/FiveCross(Clone)/NoCross/cross");
        s.Wait(0.5f);
        Assert.Equal(SJ_CROSS_STAGE.STAGE_CROSS_FINISH, psd.CrossStage[3]);
        Assert.Equal(25, psd.m_MySelfCards.Length);
        Assert.Equal(5, psd.CrossSetCards.Length);
        Assert.Equal(GAME_STATUS.GS_DOUBLE, psd.GameStatus);
        s.Click("LibertyMultiple/btns/Btn_NormalMultiple");
        s.Wait(0.5f);
        Assert.Equal(2f, psd.m_OrderAntiRatio);
        GameObject result = TrustToResult(s);
        foreach (string side in new[] { "wenzi0_2", "wenzi1_3" })
            Assert.Contains(result.transform.Find(side + "/Level").GetComponent<UILabel>().text, new[] { "5", "10", "K" });
        SignedOut();
    }

    // A 连打 room of level type 0 (2起 至少打过5 in the room list, as the table's tip): the game
    // starts at level 2, its hands follow on their own (a small result between them) until a side
    // passes 5, and then the result window shows.
    [Fact]
    public void AContinuousGameGoesOnHandAfterHandUntilASidePassesItsRange()
    {
        Session s = Room("Lianda", sit: false);
        Assert.StartsWith("主牌从2打起，任意一方打过5才能中断游戏", s.Find("UI Root/SceneTip/Background/Label").GetComponent<UILabel>().text);
        s.Click("UI Root/QuickGameButton");
        PlaySceneData psd = PlaySceneData.Instance;
        Until(s, () => psd.GameStatus == GAME_STATUS.GS_ORDER, 30f);
        Assert.Equal(2, psd.bankerTrumpNumber);
        int hands = 0;
        for (int t = 0; t < 20 && s.Find("UI Root/GameWin(Clone)") == null && s.Find("UI Root/GameLose(Clone)") == null; t++)
        {
            Until(s, () => psd.GameStatus == GAME_STATUS.GS_GIVE, 60f);
            s.Click("UI Root/topleft/XiaLaButton");
            s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
            Until(s, () => psd.GameStatus == GAME_STATUS.GS_SETTLE);
            hands++;
            s.Wait(8f);
        }
        Assert.True(hands > 1);
        Assert.True(System.Math.Max(psd.OurLevel, psd.OtherLevel) > 5);
        SignedOut();
    }
}
