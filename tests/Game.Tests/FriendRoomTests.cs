using ValviDor.MainGame;
using ValviDor.Model;
using Xunit;
using ZalnoMex;

// Inside a friend room: the program started with a kept sign-in record enters a friend's room from
// the friends-play lobby's rooms tab; each test starts anew with the server's rooms seeded again.
[Collection("Session")]
public class FriendRoomTests : System.IDisposable
{
    // The rooms these tests filled are seeded again for the next client.
    public void Dispose() { UnityAdapterShared.Server.Rooms.Clear(); }

    const string Function = "UI Root/Friend Function/";
    const string Menu = "UI Root/topleft/XiaLaButton/Panel/background1/";
    const string History = "UI Root/FriendToPlayRoot/left/FriendToPlay/FriendRankContent/FriendToPlayScoreRank/Ranking Scroll/ViewUIGrid";

    // The friends-play lobby of a signed-in player, the rooms seeded anew.
    static Host.Session FriendsPlay()
    {
        UnityAdapterShared.Server.Rooms.Clear();
        UnityAdapterShared.Server.RoomCardGiftDays.Clear();
        // a process that signed in as no one yet (an earlier run's guest skips the kept record)
        LoginManager.CurrentPlatform = Apollo.ApolloPlatform.None;
        Host.Session s = new SocialFixture().Session;
        s.Run("click \"UI Root/Partitions/RankingPanel/RankingBase/Ranking/FriendToPlay\"");
        return s;
    }

    static Host.Session Enter()
    {
        System.Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "3");
        Host.Session s = FriendsPlay();
        s.Run("wait 1");
        s.Run("click \"UI Root/FriendToPlayRoot/left/FriendToPlay/FriendPrivateTab\"");
        s.Run("wait 1");
        s.Run("click \"UI Root/FriendToPlayRoot/left/FriendToPlay/FriendPrivateContent/FriendToPlayRoom(Clone)/Ranking Scroll/ViewUIGrid/FriendToPlayRoomRow(Clone)/Background/EnterBtn\"");
        s.Run("wait 5");
        return s;
    }

    // The first friend of the invite dialog not in the room is invited; gives the friend's name.
    static string Invite(Host.Session s)
    {
        s.Run("click \"" + Function + "Invite Online Friend\"");
        s.Run("wait 1");
        string nick = s.Find(Function + "Invite Friend Dialog/Firend Scroll/Friend Row(Clone)/NickName").GetComponent<UILabel>().text;
        s.Run("click \"" + Function + "Invite Friend Dialog/Firend Scroll/Friend Row(Clone)/btn\"");
        s.Run("wait 2");
        s.Run("click \"" + Function + "Invite Friend Dialog/Close Button\"");
        s.Run("wait 1");
        return nick;
    }

    // The start button deals once the room is full (or a result window's jixuBtn the next hand);
    // the hand's tricks are waited for.
    static void Start(Host.Session s, string button = Function + "StartGameButton")
    {
        s.Run("click \"" + button + "\"");
        for (int t = 0; t < 120 && PlaySceneData.Instance.GameStatus != GAME_STATUS.GS_GIVE; t++) s.Run("wait 0.5");
        Assert.Equal(GAME_STATUS.GS_GIVE, PlaySceneData.Instance.GameStatus);
    }

    // The hand played under trust to its result window.
    static void PlayTrusted(Host.Session s)
    {
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "tuoguanBtn\"");
        for (int t = 0; t < 300 && PlaySceneData.Instance.GameStatus != GAME_STATUS.GS_SETTLE; t++) s.Run("wait 1");
        s.Run("wait 8");
    }

    // The player's own new room, its seats filled by three invited friends, its first hand dealt.
    static Host.Session OwnFullRoom()
    {
        Host.Session s = FriendsPlay();
        s.Run("wait 2");
        s.Run("click \"UI Root/FriendToPlayRoot/PlayWay/Entries/CreateRoom\"");
        s.Run("wait 2");
        s.Run("click \"UI Root/FriendCreatRoomPanel(Clone)/GamePanel/PlayModeOptions/Btn_Creat\"");
        s.Run("wait 4");
        for (int i = 0; i < 3; i++) Invite(s);
        Start(s);
        return s;
    }

    // Sitting down beside the room's owner and a player already there; with an invited friend the
    // room is full, the start button deals and the hand, trusted, plays to its settlement, which
    // counts the room's first round, its score the player's in the room (the beans stay). Back in
    // the lobby, the room history lists this room alone (the other room was never entered) in
    // place of the rooms, with the player's score; its row opens the room's record on its totals,
    // the players ranked by their points, whose rules tab shows the room's rules (its random lead)
    // in their place, and the record is shared (the day's reward).
    [Fact]
    public void PlaysAHandThatTheRoomHistoryShows()
    {
        Host.Session s = Enter();
        string seats = s.Run("tree \"UI Root\"");
        Assert.Contains("Label(name)  [UILabel \"小明\"]", seats);
        Assert.Contains("Label(name)  [UILabel \"Player 2\"]", seats);
        Assert.Null(s.Find(Function + "StartGameButton"));
        Invite(s);
        long? beans = LocalStorage.Coin;
        Start(s);
        PlayTrusted(s);
        Assert.True(s.Find("UI Root/GameWin(Clone)") != null || s.Find("UI Root/GameLose(Clone)") != null);
        Assert.Equal(beans, LocalStorage.Coin);
        Assert.Equal(1, LocalStorage.FriendRecordRankInfo.roundNum);
        Assert.Equal("2/8", s.Find(Function + "RecordBtn/num").GetComponent<UILabel>().text);

        System.Collections.Generic.Dictionary<uint, int> scores = LocalStorage.FriendRecordRankInfo.recordItemInfo[0].playerScore;
        Assert.Equal(scores[LocalStorage.Uin].ToString(), s.Find("UI Root/xiabian/Label(dou)").GetComponent<UILabel>().text);
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "exitBtn\"");
        s.Run("wait 5");
        s.Run("click \"UI Root/FriendToPlayRoot/left/FriendToPlay/FriendRankTab\"");
        s.Run("wait 1");
        Assert.Null(s.Find("UI Root/FriendToPlayRoot/left/FriendToPlay/FriendPrivateContent"));
        Assert.Equal(1, s.Find(History).transform.childCount);
        Assert.Equal(scores[LocalStorage.Uin].ToString(), s.Find(History + "/FriendToRankingRow(Clone)/Lab_Score").GetComponent<UILabel>().text);
        s.Run("click \"" + History + "/FriendToRankingRow(Clone)\"");
        s.Run("wait 1");
        UnityEngine.Transform grid = s.Find("UI Root/RecordRankPanel/Content/Item/Item2/Scroll View/Grid").transform;
        System.Collections.Generic.List<int> ranked = new System.Collections.Generic.List<int>(scores.Values);
        ranked.Sort((a, b) => b - a);
        for (int i = 0; i < ranked.Count; i++) Assert.Equal(ranked[i].ToString(), grid.GetChild(i).Find("AllLabel/num").GetComponent<UILabel>().text);
        Assert.Null(s.Find("UI Root/RecordRankPanel/Content/Item/Item1"));
        s.Run("click \"UI Root/RecordRankPanel/Content/Tags/Tag_PlayMod\"");
        Assert.Null(s.Find("UI Root/RecordRankPanel/Content/Item/Item2"));
        Assert.Equal("升级", s.Find("UI Root/RecordRankPanel/Content/Item/Item3/BaseRule/Label").GetComponent<UILabel>().text);
        Assert.Equal("随机先出", s.Find("UI Root/RecordRankPanel/Content/Item/Item3/GameRule/Label").GetComponent<UILabel>().text);
        s.Run("click \"UI Root/RecordRankPanel/Content/Btn_RankShare\"");
        s.Run("wait 1");
        s.Run("click \"UI Root/FriendRankSharePanel(Clone)/BackGround/Share Session\"");
        Assert.Contains("TitleAndInfo  [UILabel \"分享成功! 恭喜获得：200个欢乐豆。\"]", s.Run("wait 2") + s.Run("tree \"UI Root/Alert(Clone)\""));
    }

    // The room played to its end: each hand (the next readied by the result window's jixuBtn, the
    // start button gone) adds its score to the player's total on the seat, and after the last
    // round the room's ranking shows that total.
    [Fact]
    public void PlaysTheRoomToItsEnd()
    {
        Host.Session s = Enter();
        Invite(s);
        Start(s);
        int total = 0;
        for (int round = 1; round <= LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum; round++)
        {
            if (round > 1)
                Start(s, "UI Root/" + (s.Find("UI Root/GameWin(Clone)") != null ? "GameWin" : "GameLose") + "(Clone)/jixuBtn");
            Assert.Null(s.Find(Function + "StartGameButton"));
            PlayTrusted(s);
            total += LocalStorage.FriendRecordRankInfo.recordItemInfo[round - 1].playerScore[LocalStorage.Uin];
            Assert.Equal(total.ToString(), s.Find("UI Root/xiabian/Label(dou)").GetComponent<UILabel>().text);
        }
        s.Run("wait 10");
        UnityEngine.Transform grid = s.Find("UI Root/RecordRankPanel/Content/Item/Item2/Scroll View/Grid").transform;
        string row = s.Run("tree \"UI Root/RecordRankPanel/Content/Item/Item2\"");
        Assert.Contains("name  [UILabel \"" + LocalStorage.NickString + "\"]", row);
        for (int i = 0; i < grid.childCount; i++)
            if (grid.GetChild(i).Find("PersonInfo/name").GetComponent<UILabel>().text == LocalStorage.NickString)
                Assert.Equal(total.ToString(), grid.GetChild(i).Find("AllLabel/num").GetComponent<UILabel>().text);
    }

    // The invite dialog lists the online friends, the owner already in the room last; the first
    // friend invited comes and sits down at the free seat.
    [Fact]
    public void InvitesAnOnlineFriendWhoSitsDown()
    {
        Host.Session s = Enter();
        string nick = Invite(s);
        Assert.NotEqual("", nick);
        Assert.NotEqual("小明", nick);
        Assert.Contains(nick + "[-][/c]在房间中坐下啦", s.Run("tree \"" + Function + "Tips\""));
        Assert.Contains("Label(name)  [UILabel \"" + nick + "\"]", s.Run("tree \"UI Root/youbian\""));
    }

    // Standing up before a hand leaves the player's seat, whose sit-down button takes it again;
    // the QQ friends are invited by a share that carries the room's link.
    [Fact]
    public void StandsUpSitsDownAndInvitesQQFriends()
    {
        Host.Session s = Enter();
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "standUpBtn\"");
        s.Run("wait 1");
        Assert.Equal("", s.Find("UI Root/xiabian/Label(name)").GetComponent<UILabel>().text);
        s.Run("click \"" + Function + "Sit Down 1\"");
        s.Run("wait 2");
        Assert.Equal(LocalStorage.NickString, s.Find("UI Root/xiabian/Label(name)").GetComponent<UILabel>().text);
        s.Run("click \"" + Function + "Invite Session Friend\"");
        s.Run("wait 1");
        Assert.Contains("share to QQ", s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"") + s.Run("wait 2"));
    }

    // The owner of a new room opens it to all and sends an invited friend away; leaving before the
    // first hand closes the room and gives its room card back.
    [Fact]
    public void OwnerOpensTheRoomKicksAFriendAndLeavingGivesTheCardBack()
    {
        const string Cards = "UI Root/FriendCreatRoomPanel(Clone)/GamePanel/PlayModeOptions/Lab_TicketNum";
        Host.Session s = FriendsPlay();
        s.Run("wait 2");
        s.Run("click \"UI Root/FriendToPlayRoot/PlayWay/Entries/CreateRoom\"");
        s.Run("wait 2");
        string before = s.Find(Cards).GetComponent<UILabel>().text;
        s.Run("click \"UI Root/FriendCreatRoomPanel(Clone)/GamePanel/PlayModeOptions/Btn_Creat\"");
        s.Run("wait 4");
        s.Run("click \"" + Function + "Btn_OneKey\"");
        Assert.Contains("房间已公开", s.Run("wait 1") + s.Run("tree \"" + Function + "Tips\""));
        string nick = Invite(s);
        string seat = System.Array.Find(new[] { "youbian", "zuobian", "shangbian" }, n => s.Find("UI Root/" + n + "/Label(name)").GetComponent<UILabel>().text == nick);
        s.Run("click \"UI Root/" + seat + "/Sprite\"");
        s.Run("wait 1");
        s.Run("click \"UI Root/PersonalInfoPanel/Box/ContentBackground/KickButton\"");
        s.Run("wait 1");
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        Assert.Contains(nick + "[-][/c]离开了房间", s.Run("wait 2") + s.Run("tree \"" + Function + "Tips\""));
        Assert.Equal("", s.Find("UI Root/" + seat + "/Label(name)").GetComponent<UILabel>().text);
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "exitBtn\"");
        s.Run("wait 1");
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        s.Run("wait 5");
        s.Run("click \"UI Root/FriendToPlayRoot/PlayWay/Entries/CreateRoom\"");
        s.Run("wait 2");
        Assert.Equal(before, s.Find(Cards).GetComponent<UILabel>().text);
    }

    // Asking to dismiss the room during a hand opens the vote; the owner refuses and the room
    // stays.
    [Fact]
    public void ADismissVoteTheOwnerRefuses()
    {
        Host.Session s = Enter();
        Invite(s);
        Start(s);
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "DismissObject/DismissBtn\"");
        s.Run("wait 0.5");
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        s.Run("wait 0.5");
        Assert.NotNull(s.Find("UI Root/DismissPanel(Clone)"));
        Assert.Contains("【小明】拒绝解散对局", s.Run("wait 1") + s.Run("tree"));
        Assert.Null(s.Find("UI Root/DismissPanel(Clone)"));
        Assert.Equal("NewMainGame", UnityEngine.Application.loadedLevelName);
    }

    // The player's own room, its seats filled by three invited friends: all agree to dismiss it
    // and the room closes back to the friends-play lobby.
    [Fact]
    public void ADismissVoteAllAgreeClosesTheRoom()
    {
        Host.Session s = OwnFullRoom();
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "DismissObject/DismissBtn\"");
        s.Run("wait 0.5");
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        Assert.Contains("房间已关闭！", s.Run("wait 4") + s.Run("tree \"UI Root/Alert(Clone)\""));
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/CenterButton\"");
        s.Run("wait 4");
        Assert.Equal("XuanChang", UnityEngine.Application.loadedLevelName);
        Assert.NotNull(s.Find("UI Root/FriendToPlayRoot/PlayWay/Entries/CreateRoom"));
    }

    // A room dismissed (all agree) after a round played ends with the room's ranking of that
    // round and its rules (its random lead), whose close returns to the lobby.
    [Fact]
    public void ADismissVoteAfterARoundShowsTheRoomsRanking()
    {
        Host.Session s = OwnFullRoom();
        PlayTrusted(s);
        int score = LocalStorage.FriendRecordRankInfo.recordItemInfo[0].playerScore[LocalStorage.Uin];
        Start(s, "UI Root/" + (s.Find("UI Root/GameWin(Clone)") != null ? "GameWin" : "GameLose") + "(Clone)/jixuBtn");
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "DismissObject/DismissBtn\"");
        s.Run("wait 0.5");
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        s.Run("wait 16");
        Assert.Contains("num  [UILabel \"" + score + "\"]", s.Run("tree \"UI Root/RecordRankPanel/Content/Item/Item2\""));
        Assert.Equal("随机先出", LocalStorage.FriendRecordRankInfo.playMethod.mainCardRule);
        s.Run("click \"UI Root/RecordRankPanel/Content/Close\"");
        s.Run("wait 5");
        Assert.Equal("XuanChang", UnityEngine.Application.loadedLevelName);
    }

    // Leaving the room in the middle of a hand and entering it again: the seat kept with the hand
    // is reported as an unfinished game, and going back the table's state restores the hand in
    // progress (the cards in hand, the trick, the points taken).
    [Fact]
    public void ReenteringMidHandRestoresTheHand()
    {
        Host.Session s = Enter();
        Invite(s);
        Start(s);
        s.Run("wait 20");
        s.Run("click \"UI Root/topleft/XiaLaButton\"");
        s.Run("click \"" + Menu + "exitBtn\"");
        s.Run("wait 0.5");
        PlaySceneData psd = PlaySceneData.Instance;
        int cards = psd.m_MySelfCards.Length;
        int score = psd.TotalScore;
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        s.Run("wait 5");
        Assert.Equal("XuanChang", UnityEngine.Application.loadedLevelName);

        s.Run("click \"UI Root/FriendToPlayRoot/left/FriendToPlay/FriendPrivateTab\"");
        s.Run("wait 1");
        s.Run("click \"UI Root/FriendToPlayRoot/left/FriendToPlay/FriendPrivateContent/FriendToPlayRoom(Clone)/Ranking Scroll/ViewUIGrid/FriendToPlayRoomRow(Clone)/Background/EnterBtn\"");
        Assert.Contains("有未完成的游戏，是否重回？", s.Run("wait 1") + s.Run("tree \"UI Root/Alert(Clone)\""));
        s.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        Assert.DoesNotContain("Exception", s.Run("wait 5"));
        psd = PlaySceneData.Instance;
        Assert.Equal(GAME_STATUS.GS_GIVE, psd.GameStatus);
        Assert.Equal(cards, psd.m_MySelfCards.Length);
        Assert.Equal(cards, s.Find("UI Root/MainGameController/MyCard").GetComponentsInChildren<UpCardGameObject>().Length);
        Assert.Equal(score, psd.TotalScore);
        Assert.Equal(score.ToString(), s.Find("UI Root/topRight/DuiJuBox/Label_this_score").GetComponent<UILabel>().text);
    }
}
