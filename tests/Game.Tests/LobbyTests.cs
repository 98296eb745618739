using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The lobby, as the host runs it: the start, the agreement, a guest login into the XuanChang scene.
public class LobbyFixture
{
    public readonly Session Session;
    public readonly string Lobby;

    public LobbyFixture()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "lobby-tests-" + Guid.NewGuid().ToString("N")));
        Session = NewProcess.Start();
        Session.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        Session.Click("LoginManager/LoginBariAndroid/GuestButton");
        Session.Wait(5);
        Lobby = Session.Run("tree \"UI Root\"");
    }
}

[Collection("Session")]
public class LobbyTests : IClassFixture<LobbyFixture>
{
    readonly LobbyFixture f;
    public LobbyTests(LobbyFixture fixture) { f = fixture; }

    // The top bar and the modes; the casual mode's entry only where its config turns it on.
    [Fact]
    public void LobbyShowsTheTopBarAndTheModes()
    {
        Assert.Contains("coinLabel  [UILabel \"20000\"]", f.Lobby);
        Assert.Contains("diamondLabel  [UILabel \"0\"]", f.Lobby);
        Assert.Contains("nickLabel  [UILabel \"" + LocalStorage.NickString + "\"]", f.Lobby);
        Assert.Contains("Label  [UILabel \"积分赛开放中\"]", f.Lobby);
        Assert.DoesNotContain("Xiuxian", f.Lobby);
    }

    // The room list opens on the classic rooms, and the one for 20000 beans (0 to 20000) is marked;
    // quick game enters it and the table scene loads.
    [Fact]
    public void RoomListAndQuickGame()
    {
        f.Session.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
        string rooms = f.Session.Run("tree \"UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room0\"");
        Assert.Contains("breathingLight", rooms);
        Assert.DoesNotContain("breathingLight", f.Session.Run("tree \"UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room1\""));

        f.Session.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
        f.Session.Wait(3);
        Assert.Equal("NewMainGame", Application.loadedLevelName);
        Assert.Equal(14243u, LocalStorage.SceneId);
    }

    // Back, by the root's button: from the room list's way to the matches (its challenge tab) to the
    // room list, to the modes (the activity icons, hidden with them, again), then the box that asks
    // to go back to the sign-in, whose confirm loads the Login scene.
    [Fact]
    public void TheBackButtonStepsBackToTheSignIn()
    {
        Session s = LobbySession.Login();
        LobbySession.EndPopupChain(s);
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
        Assert.Null(s.Find("UI Root/Activity"));
        s.Click("UI Root/SelectScenePanel(Clone)/ToMatchBtn");
        s.Wait(2);
        Assert.True(s.Find("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/ChallengeClickArea").GetComponent<UIToggle>().value);
        s.Click("UI Root");
        Assert.Null(s.Find("UI Root/MatchLobbyPanel"));
        Assert.NotNull(s.Find("UI Root/SelectScenePanel(Clone)"));
        s.Click("UI Root");
        Assert.Null(s.Find("UI Root/SelectScenePanel(Clone)"));
        Assert.NotNull(s.Find("UI Root/Partitions/EntriesGameObject/Entries/Classic"));
        Assert.NotNull(s.Find("UI Root/Activity/Activities"));
        s.Click("UI Root");
        Assert.Contains("您确定要退出到登录选择界面么？", s.Run("tree \"UI Root/Alert(Clone)\""));
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(2);
        Assert.Equal("Login", Application.loadedLevelName);
    }

    // The best room for a balance: the first whose recommended range holds it, else the cheapest.
    [Fact]
    public void BestRoomFollowsTheBeanBalance()
    {
        System.Collections.Generic.List<NewSceneDetailItem> rooms = new System.Collections.Generic.List<NewSceneDetailItem>
        {
            new NewSceneDetailItem { SceneID = 1, RecommendMinBean = 0, RecommendMaxBean = 20000 },
            new NewSceneDetailItem { SceneID = 2, RecommendMinBean = 20000, RecommendMaxBean = 200000 },
            new NewSceneDetailItem { SceneID = 3, RecommendMinBean = 200000, RecommendMaxBean = -1 },
        };
        SelectScenePanel panel = (SelectScenePanel)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(SelectScenePanel));
        long? coin = LocalStorage.Coin;
        try
        {
            LocalStorage.Coin = 5000;
            Assert.Equal(1u, panel.GetBestSceneID(rooms));
            LocalStorage.Coin = 150000;
            Assert.Equal(2u, panel.GetBestSceneID(rooms));
            LocalStorage.Coin = 9000000;
            Assert.Equal(3u, panel.GetBestSceneID(rooms));
        }
        finally { LocalStorage.Coin = coin; }
    }

    // Matches are kept when the client's version lies in their range and the login's platform is
    // allowed; the kept ones are then split by type.
    [Fact]
    public void MatchFiltersByVersionAndType()
    {
        Config.Match.MatchItem Item(uint id, string type, string versions, string guest)
        {
            return new Config.Match.MatchItem { ID = id, _type = type, AndroidClientVersionString = versions, AvailableFor = new Config.Match.AvailableFor { _qq = "1", _wechat = "1", _guest = guest } };
        }
        Apollo.ApolloPlatform platform = LoginManager.CurrentPlatform;
        try
        {
            LoginManager.CurrentPlatform = Apollo.ApolloPlatform.Guest;
            Config.Match.Root root = new Config.Match.Root();
            root.Match = root.FilterMatches(new[]
            {
                Item(1, "olympic", "3.0.0~9.9.99", "1"),
                Item(2, "challenge", "3.0.0~9.9.99", "1"),
                Item(3, "olympic", "4.0.0~9.9.99", "1"),
                Item(4, "challenge", "3.0.0~9.9.99", "0"),
            });
            Assert.Equal(new uint[] { 1, 2 }, Array.ConvertAll(root.Match, m => m.ID));
            root.DispatchMatchesByType();
            Assert.Equal(1u, Assert.Single(root.OlympicMatch).ID);
            Assert.Equal(2u, Assert.Single(root.ChallengeMatch).ID);
        }
        finally { LoginManager.CurrentPlatform = platform; }
    }
}

// The bottom bar, on its own guest login (it leaves the lobby for a table).
[Collection("Session")]
public class BottomBarTests
{
    // The bottom bar's exchange red point follows the tickets at each bag refresh from the lobby's
    // start; back from a table (the bar hidden on the room list before its Start, shown by back) it
    // is on the bag once, so none is left when the scene goes.
    [Fact]
    public void ExchangeRedPointFollowsEachBagRefresh()
    {
        Session s = LobbySession.Login();
        try
        {
            LobbySession.EndPopupChain(s);
            GameObject point = UnityEngine.Object.FindObjectOfType<Lobby.BottomNavigationBar>().ExchangeRedPoint;
            foreach (int tickets in new[] { 0, 1 })
            {
                UnityAdapterShared.Server.Self.Items[6] = tickets;
                MyBag.Data.Refresh();
                s.Wait(1);
                Assert.Equal(tickets > 0, point.activeSelf);
            }
            s.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
            s.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
            s.Wait(3);
            s.Click("UI Root/topleft/XiaLaButton");
            s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
            s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
            s.Wait(5);
            LobbySession.EndPopupChain(s);
            s.Click("UI Root");
            s.Wait(1);
            Action handlers = (Action)typeof(MyBag.Data).GetField("onRefresh", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.Single(handlers.GetInvocationList(), d => d.Target is Lobby.BottomNavigationBar);
        }
        finally { LobbySession.LogOut(); }
    }
}

// The match lobby's jobs, each from a fresh start through the host's scenes and clicks: the Tst
// tab lists the stand-in's series.
[Collection("Session")]
public class MatchTests
{
    const string Row = "UI Root/MatchLobbyPanel/MatchLobbyListScrollObj/Grid/MatchListItem(Clone)";

    static Session MatchLobby()
    {
        Session s = LobbySession.Login();
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Match");
        s.Wait(3);
        return s;
    }

    // The first row's button signs up (the fee confirmed), then enters the match.
    static void SignUpAndEnter(Session s)
    {
        s.Click(Row + "/MajorButton");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(3);
        s.Click(Row + "/MajorButton");
    }

    static string Text(Session s, string path) { return s.Find(path).GetComponent<UILabel>().text; }

    // Plays on, a second at a time (up to 400), until the path shows (or, not shown, is gone).
    static bool Shows(Session s, string path, bool shown = true)
    {
        for (int t = 0; t < 400 && (s.Find(path) != null) != shown; t++) s.Wait(1);
        return (s.Find(path) != null) == shown;
    }

    // Rows of one name, as tree numbers them: the second match's row opens its own details, whose
    // prizes show in their tab.
    [Fact]
    public void TheSecondRowOpensTheSecondMatch()
    {
        Session s = MatchLobby();
        Assert.Contains("MatchListItem(Clone)#2  [", s.Run("tree \"UI Root/MatchLobbyPanel/MatchLobbyListScrollObj/Grid\""));
        s.Click(Row + "#2");
        const string Rows = "UI Root/MatchDetails(Clone)/MatchDetailsSprite/Tab3Details/RankingGrid/MatchRankingRow(Clone)";
        Assert.Null(s.Find(Rows));
        s.Click("UI Root/MatchDetails(Clone)/MatchDetailsSprite/Tab3");
        Assert.Equal("20000欢乐豆", Text(s, Rows + "/RewardLabel"));
        Assert.Equal("10000欢乐豆", Text(s, Rows + "#2/RewardLabel"));
    }

    // The details window's sign-up signs up through the row (the fee is taken); signing up again
    // before the row shows the new state is refused by the server. The joined match entered (the
    // seed deals a won match): the lobby's popup chain gone with the lobby, the HUD (its rule tells
    // the elimination points; no ticket tip nor life stars: the match plays for points; no friend
    // marks), the VS overlay at the start of a hand; after the first hand (played under trust) the
    // match's win window with the points won, the promotion and its animation, then the wait for
    // the next round, closed at the next round's table, whose ranking holds the points the first
    // hand moved; after the last round's win window the victory with its prize. Back in the lobby,
    // the beans moved by the fee and the prize only (the hands' points are no beans), the own
    // profile counts the gold trophy, the row offers the sign-up again, the details show the best
    // record in its tab only, the Tst ranking lists the player with their points, the Olympic tab's
    // marquee tells its prizes, and the breakthrough rows the player's level and life stars, not
    // the Olympic rows' labels nor their button's fee (the challenge rows no life stars). (One run:
    // the second tap on a row's button would meet the message box's caller trace through a
    // reflection stub of the engine stand-in.)
    [Fact]
    public void SignUpEnterAMatchAndItsRankingFromTheLobby()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "1");
        Session s = MatchLobby();
        s.Click(Row);
        Assert.Equal("报 名", Text(s, "UI Root/MatchDetails(Clone)/DetailsPanelSignupButton/TextCenter/Label"));
        s.Click("UI Root/MatchDetails(Clone)/DetailsPanelSignupButton/ButtonAction");
        Assert.Contains("确定消耗100豆子报名", Text(s, "UI Root/Alert(Clone)/AlertBox/TitleAndInfo"));
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        Assert.Contains("LabelFee  [UILabel \"报名费：100欢乐豆\"]", s.Run("tree \"UI Root/OlympicSignupSuccessAlert(Clone)\""));
        s.Click(Row + "/MajorButton");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(1);
        Assert.Equal("报名失败，请稍后再试。(1.16607)", Text(s, "UI Root/Alert(Clone)/AlertBox/TitleAndInfo"));
        Assert.Equal("19900", Text(s, "UI Root/coinLabel"));
        Assert.Equal("进入比赛", Text(s, Row + "/MajorButton/TextCenter/Label"));

        s.Click(Row + "/MajorButton");
        s.Wait(3);
        Assert.Equal("NewMainGame", Application.loadedLevelName);
        Assert.Null(s.Find("UI Root/GuestGuideInGame(Clone)"));
        Assert.Equal("1000", Text(s, "UI Root/competition/score"));
        Assert.Contains("淘汰分为[c][f8ea5b]1000[-]", Text(s, "UI Root/competition/topTips"));
        s.Wait(5);
        Assert.Null(s.Find("UI Root/Zhuang0/pengjia"));
        Assert.NotNull(s.Find("UI Root/competition/vs(Clone)"));
        Assert.Null(s.Find("UI Root/competition/bottomTips"));
        Assert.Null(s.Find("UI Root/competition/hearts"));
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        Assert.True(Shows(s, "UI Root/MatchGameWin(Clone)"));
        Assert.Equal("+ 10", Text(s, "UI Root/MatchGameWin(Clone)/tiaofuSprite/OlypicmatchScoreLabel"));
        Assert.True(Shows(s, "UI Root/PromotionRoot"));
        Assert.True(Shows(s, "UI Root/PromotionAni(Clone)"));
        Assert.True(Shows(s, "UI Root/MakeAmatchRoot"));
        Assert.True(Shows(s, "UI Root/MakeAmatchRoot", false));
        s.Click("UI Root/competition/banner");
        s.Wait(1);
        const string Ranked = "UI Root/MatchInGameRankPanel(Clone)/MatchDetailsSprite/Tab1Details/ScrollView/Grid/InGameRankItem(Clone)";
        Assert.Equal(new[] { "1010", "1010", "990", "990" }, Array.ConvertAll(new[] { "", "#2", "#3", "#4" }, n => Text(s, Ranked + n + "/score")));
        Assert.Null(s.Find("UI Root/VictoryRoot"));
        Assert.True(Shows(s, "UI Root/MatchGameWin(Clone)"));
        Assert.Null(s.Find("UI Root/VictoryRoot"));
        Assert.True(Shows(s, "UI Root/VictoryRoot"));
        Assert.Equal("第1名", Text(s, "UI Root/VictoryRoot/VictoryPanel/RankID_lab"));
        Assert.Equal("10000", Text(s, "UI Root/VictoryRoot/VictoryPanel/v_word_bg/ItemGroup1/Item_lab0/Label"));
        s.Click("UI Root/VictoryRoot/VictoryPanel/back_btn");
        s.Wait(5);
        Assert.Equal("XuanChang", Application.loadedLevelName);
        Assert.Equal("29900", Text(s, "UI Root/coinLabel"));
        s.Click("UI Root/avatarFrame");
        s.Wait(1);
        Assert.Equal("x1", Text(s, "UI Root/PersonalInfoPanel/Box/propBg/Self/Honor/Cup1/Count"));
        s.Click("UI Root/PersonalInfoPanel/Box/CloseButton");
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Match");
        s.Wait(3);
        Assert.Equal("list_signup", s.Find(Row + "/MajorButton/ButtonBackground").GetComponent<UISprite>().spriteName);
        s.Click(Row);
        Assert.DoesNotContain("recordTitle", s.Run("tree \"UI Root/MatchDetails(Clone)\""));
        s.Click("UI Root/MatchDetails(Clone)/MatchDetailsSprite/Tab4");
        Assert.Equal("第一次夺冠", Text(s, "UI Root/MatchDetails(Clone)/MatchDetailsSprite/Tab4Details/Content/recordTitle"));
        s.Click("UI Root/MatchLobbyPanel/TstRankButton");
        string rows = s.Run("tree \"UI Root/TSTRankPanel(Clone)/MatchDetailsSprite/Tab2Details_PC/ScrollView/Grid\"");
        Assert.Contains("Name  [UILabel \"" + LocalStorage.NickString + "\"]", rows);
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/OlympicClickArea");
        s.Wait(4);
        Assert.Equal("积分赛火热进行中，冠军奖励10000欢乐豆", Text(s, "UI Root/MatchLobbyPanel/Roll/RollText"));
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/ChallengeClickArea");
        s.Wait(3);
        Assert.Equal("当前级数: 2", Text(s, Row + "/Elements/ChallengeStyle/MatchTime"));
        Assert.Equal("energy", s.Find(Row + "/Elements/ChallengeStyle/Lifes/HeartNumber2").GetComponent<UISprite>().spriteName);
        Assert.Null(s.Find(Row + "/Elements/OlympicStyle"));
        Assert.Null(s.Find(Row + "/MajorButton/DescriptionFeeIcon"));
        Assert.Null(s.Find(Row + "#3/Elements/ChallengeStyle/Lifes"));
    }

    // A match of the Olympic tab signed up and entered by its row: the table is named by the match.
    [Fact]
    public void AnOlympicMatchsTableIsNamedByTheMatch()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "1");
        Session s = MatchLobby();
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/OlympicClickArea");
        s.Wait(3);
        SignUpAndEnter(s);
        s.Wait(3);
        Assert.Equal("积分赛", Text(s, "UI Root/topleft/Time/SceneLabel"));
    }

    // A match hand left by the menu's exit (the box: the robot plays on, the player is out at the
    // round's end): the row's button takes the player back to the hand as it stands; left again,
    // the round ends the match for the player, and the row offers the sign-up again.
    [Fact]
    public void AMatchHandLeftIsPlayedOnRejoinedAndEndsTheMatch()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "1");
        Session s = MatchLobby();
        SignUpAndEnter(s);
        s.Wait(10);
        Action leave = () =>
        {
            s.Click("UI Root/topleft/XiaLaButton");
            s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
            Assert.Contains("本轮结束被淘汰", Text(s, "UI Root/Alert(Clone)/AlertBox/TitleAndInfo"));
            s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
            s.Wait(6);
            Assert.Equal("XuanChang", Application.loadedLevelName);
        };
        leave();
        s.Wait(3);
        s.Click(Row + "/MajorButton");
        s.Wait(5);
        Assert.True(LocalStorage.IsInGame);
        Assert.Equal(ZalnoMex.GAME_STATUS.GS_GIVE, ValviDor.Model.PlaySceneData.Instance.GameStatus);
        leave();
        s.Wait(80);
        s.Click("UI Root");
        s.Wait(3);
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Match");
        s.Wait(3);
        Assert.Equal("list_signup", s.Find(Row + "/MajorButton/ButtonBackground").GetComponent<UISprite>().spriteName);
    }

    // A speed row asks for its ticket, taken when the room signs the player up; the match shows
    // its rule and rank, the speed promotion after the first hand won, and the victory with the
    // prize (the seed deals a won match).
    [Fact]
    public void SpeedMatchFromItsTicketToTheVictory()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "1");
        Session s = MatchLobby();
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/ChallengeClickArea");
        s.Wait(3);
        s.Click(Row + "#5/MajorButton");
        s.Wait(1);
        Assert.Contains("确定消耗100欢乐豆报名", Text(s, "UI Root/Alert(Clone)/AlertBox/TitleAndInfo"));
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(5);
        Assert.Equal(19900, LocalStorage.Coin);
        Assert.Equal("排名1/4", Text(s, "UI Root/competition/banner/Label"));
        Assert.True(Shows(s, "UI Root/SpeedPromotionRoot"));
        Assert.True(Shows(s, "UI Root/VictoryRoot"));
        Assert.Equal("10000", Text(s, "UI Root/VictoryRoot/VictoryPanel/v_word_bg/ItemGroup1/Item_lab0/Label"));
    }

    // A challenge row enters its match: the hand's start tells the ticket and the cap of the
    // match's bean settings and the deal takes the ticket; the players' ranking names the player as
    // the table does; the hand's window tells the ticket taken and the hand costs the base its HUD
    // tells (the seed deals a lost hand, one level, which ends the match).
    [Fact]
    public void AChallengeMatchTakesTheTicketItsHandsTell()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "4");
        Session s = MatchLobby();
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/ChallengeClickArea");
        s.Wait(3);
        s.Click(Row + "#3/MajorButton");
        for (int t = 0; t < 30 && s.Find("UI Root/competition/bottomTips") == null; t++) s.Wait(0.5f);
        Assert.Equal("本局门票消耗[c][f8ea5b]6[-][/c]豆，输赢封顶[c][f8ea5b]300000[-][/c]豆", Text(s, "UI Root/competition/bottomTips"));
        Assert.Equal(20000 - 6, LocalStorage.Coin);
        s.Click("UI Root/competition/banner");
        s.Wait(1);
        Assert.Equal(LocalStorage.NickString, Text(s, "UI Root/MatchInGameRankPanel(Clone)/MatchDetailsSprite/Tab1Details/ScrollView/Grid/InGameRankItem(Clone)/name"));
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        for (int t = 0; t < 200 && s.Find("UI Root/MatchGameLose(Clone)") == null; t++) s.Wait(1);
        Assert.Equal("本次消耗6豆", Text(s, "UI Root/MatchGameLose(Clone)/costBean"));
        Assert.Equal(20000 - 6 - 30, LocalStorage.Coin);
    }

    // The breakthrough row enters its room: three life stars, the level strip at level 2. The seed
    // deals a hand won two levels up (the win window and the next wait's strip at 4), then a lost
    // one (a life star lost). Back in the lobby the row shows level 4 and two life stars.
    [Fact]
    public void BreakthroughHandsMoveTheRowsLevelAndLifeStars()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "14");
        Session s = MatchLobby();
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/ChallengeClickArea");
        s.Wait(3);
        s.Click(Row + "/MajorButton");
        s.Wait(3);
        string Heart(int i) { return s.Find("UI Root/competition/hearts/ener" + i).GetComponent<UISprite>().spriteName; }
        // The strip's card of a level, big (1) at the player's level, else small.
        float Card(int level) { return s.Find("UI Root/competition/levelCardPanelPos").transform.Find("LevelCardPanel(Clone)/listCards/levelcards" + (level - 2)).localScale.x; }
        Assert.Equal("energy", Heart(2));
        Assert.Equal(new[] { 1f, 0.65f }, new[] { Card(2), Card(3) });
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        Assert.True(Shows(s, "UI Root/GameWin(Clone)"));
        s.Wait(3);
        Assert.Equal("4", Text(s, "UI Root/GameWin(Clone)/wenzi1_3/Level"));
        s.Click("UI Root/GameWin(Clone)/jixuBtn");
        Assert.Equal(new[] { 0.65f, 1f }, new[] { Card(2), Card(4) });
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        Assert.True(Shows(s, "UI Root/GameLose(Clone)"));
        s.Wait(3);
        Assert.Equal("energy3", Heart(2));
        Assert.Equal("energy", Heart(1));
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(5);
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Match");
        s.Wait(3);
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/ChallengeClickArea");
        s.Wait(3);
        Assert.Equal("当前级数: 4", Text(s, Row + "/Elements/ChallengeStyle/MatchTime"));
        Assert.Equal("energy", s.Find(Row + "/Elements/ChallengeStyle/Lifes/HeartNumber1").GetComponent<UISprite>().spriteName);
        Assert.Equal("energy2", s.Find(Row + "/Elements/ChallengeStyle/Lifes/HeartNumber2").GetComponent<UISprite>().spriteName);
    }

    // A speed match of the config without ticket options shows free entry; its button enters.
    [Fact]
    public void ASpeedMatchWithoutTicketsEntersFree()
    {
        Session s = MatchLobby();
        GameManager.GetConfigManager().GetConfig<Config.Match.Root>().SpeedMatch[0].TicketInfo = null;
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/ChallengeClickArea");
        s.Wait(3);
        Assert.Equal("免费进入", Text(s, Row + "#5/MajorButton/TextCenter/Label"));
        s.Click(Row + "#5/MajorButton");
        s.Wait(5);
        Assert.Equal("NewMainGame", Application.loadedLevelName);
    }

    // An Olympic match of the config without a series id: the Olympic tab lists the other one.
    [Fact]
    public void AnOlympicMatchWithoutASeriesIdLeavesTheOtherListed()
    {
        Session s = MatchLobby();
        GameManager.GetConfigManager().GetConfig<Config.Match.Root>().OlympicMatch[0].SeriesId = null;
        s.Click("UI Root/MatchLobbyPanel/MatchTypeTab/TabBackground/Grid/OlympicClickArea");
        s.Wait(3);
        Assert.Contains("Name  [UILabel \"周末积分赛\"]", s.Run("tree \"UI Root/MatchLobbyPanel/MatchLobbyListScrollObj/Grid\""));
    }
}
