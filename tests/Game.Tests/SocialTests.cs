using System.Linq;
using UnityAdapterShared;
using Xunit;

// The social jobs from the lobby: the program started with a kept sign-in record reaches the
// XuanChang lobby, and each job runs from there.
public class SocialFixture
{
    public readonly Host.Session Session;

    public SocialFixture() : this(null) { }

    // wakeup: the link the platform starts the program with
    internal SocialFixture(string wakeup)
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "social-tests-" + System.Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(dir);
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "ApolloAccount.txt"), "Platform=QQ\nOpenId=DE284BB613AD4AA5B2A0BE74258FC36A\nPf=qq_m\nPfKey=1\nAccess=2\nPay=3\n");
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "playerprefs.txt"), "AcceptUserAgreement\ti1\n62226109_62226109isGuide\ti1\n62226109_GuideTimes9\ti1\n62226109_GuideTimesBool9\ti1\n");
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Session = NewProcess.Start(null, wakeup);
        Session.Run("wait 6");
    }

    // A click and the frames after it, as the console's click and wait; what the game printed.
    public string Click(string path, float seconds = 1f)
    {
        return Session.Run("click \"" + path + "\"") + Session.Run("wait " + seconds);
    }
}

[Collection("Session")]
public class SocialGiftTests : IClassFixture<SocialFixture>
{
    readonly SocialFixture f;
    public SocialGiftTests(SocialFixture fixture) { f = fixture; }

    // Friends play opens with the day's room-card gift, whose button closes it.
    [Fact]
    public void FriendsPlayOpensWithTheDaysRoomCardGift()
    {
        Assert.Equal("XuanChang", UnityEngine.Application.loadedLevelName);
        Server.RoomCardGiftDays.Clear();
        f.Click("UI Root/Partitions/RankingPanel/RankingBase/Ranking/FriendToPlay");
        Assert.NotNull(f.Session.Find("UI Root/FriendToPlayRoot"));
        string gift = f.Session.Run("tree \"UI Root/FriendRoomCardGiftPanel(Clone)\"");
        Assert.Contains("Lab_tip  [UILabel \"今日赠送您1张房卡\"]", gift);
        Assert.Contains("Lab_CardNum  [UILabel \"X1\"]", gift);
        f.Click("UI Root/FriendRoomCardGiftPanel(Clone)/GamePanel/Btn_queding");
        Assert.Null(f.Session.Find("UI Root/FriendRoomCardGiftPanel(Clone)"));
    }
}

[Collection("Session")]
public class SocialMailTests : IClassFixture<SocialFixture>
{
    readonly SocialFixture f;
    public SocialMailTests(SocialFixture fixture) { f = fixture; }

    // The mailbox lists the system mail, the newest first (and no row but these): the reward
    // mail's button claims it (the reward shows, the row goes, the diamonds go up), then the text
    // mail's button opens it.
    [Fact]
    public void MailboxClaimsARewardAndReadsOne()
    {
        const string Button = "UI Root/MailPanel(Clone)/MailListGrid/MailItemPrefab(Clone)/BtnType";
        LobbySession.OpenMail(f.Session);
        string tree = f.Session.Run("wait 2") + f.Session.Run("tree \"UI Root/MailPanel(Clone)/MailListGrid\"");
        Assert.Contains("Name  [UILabel \"系统奖励\"]", tree);
        Assert.Contains("BtnType  [UILabel \"领取\"", tree);
        Assert.Equal(2, f.Session.Find("UI Root/MailPanel(Clone)").GetComponentsInChildren<Mail2.MailItemObject>().Length);
        Assert.DoesNotContain("好友赠送", f.Session.Run("tree \"UI Root/MailPanel(Clone)\""));
        long diamonds = long.Parse(f.Session.Find("UI Root/diamondLabel").GetComponent<UILabel>().text);
        f.Session.Run("click \"" + Button + "\"");
        f.Session.Run("wait 2");
        Assert.NotNull(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Receive));
        Assert.DoesNotContain("系统奖励", f.Session.Run("tree \"UI Root/MailPanel(Clone)/MailListGrid\""));
        Assert.Equal((diamonds + 20).ToString(), f.Session.Find("UI Root/diamondLabel").GetComponent<UILabel>().text);
        f.Session.Run("click \"UI Root/Receive(Clone)/Confirm\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"" + Button + "\"");
        Assert.Contains("Label  [UILabel \"欢迎来到好友同玩！\"]", f.Session.Run("wait 2") + f.Session.Run("tree \"UI Root/MailTextViewPanel(Clone)\""));
        f.Session.Run("click \"UI Root/MailTextViewPanel(Clone)/Contain/Close\"");
        f.Session.Run("click \"UI Root/MailPanel(Clone)/Panel/TopBar/CloseButton\"");
        f.Session.Run("wait 2");
    }

    // Joining a friend room by its 6-digit number from the friends-play lobby: a number no room
    // has is refused; a friend's room, its number keyed in, shows its owner and rules before the
    // player joins.
    [Fact]
    public void JoinsAFriendRoomByItsNumber()
    {
        f.Session.Run("click \"UI Root/Partitions/RankingPanel/RankingBase/Ranking/FriendToPlay\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/FriendToPlayRoot/PlayWay/Entries/JoinRoom\"");
        f.Session.Run("wait 1");
        f.Session.Run("type \"UI Root/JoinRoomPanel(Clone)/Content/InputObject/Input\" 999999");
        f.Session.Run("click \"UI Root/JoinRoomPanel(Clone)/Content/InputObject/SureBtn\"");
        string refused = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root\"");
        Assert.Contains("该房间已经关闭", refused);

        f.Session.Run("click \"UI Root/JoinRoomPanel(Clone)/Content/InputObject/Keyboard/Clear\"");
        foreach (char key in "100001") f.Session.Run("click \"UI Root/JoinRoomPanel(Clone)/Content/InputObject/Keyboard/" + key + "\"");
        f.Session.Run("click \"UI Root/JoinRoomPanel(Clone)/Content/InputObject/SureBtn\"");
        string found = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/JoinRoomPanel(Clone)/Content/SureJoinObject\"");
        Assert.Contains("Name  [UILabel \"小明\"]", found);
        Assert.Contains("ID  [UILabel \"100001\"]", found);
    }
}

[Collection("Session")]
public class SocialBeanTests : IClassFixture<SocialFixture>
{
    readonly SocialFixture f;
    public SocialBeanTests(SocialFixture fixture) { f = fixture; }

    // The friend mail tab lists the friends' gifts and claims them all; the friends who asked
    // for beans are listed, one is given beans (today's gifts counted first), the other is
    // refused while the player has no beans (it stays listed) and then ignored.
    [Fact]
    public void FriendMailClaimedAndBeanAskersGivenAndIgnored()
    {
        const string Row = "UI Root/GiveBeanPrefab(Clone)/GiveGrid/FriendPrefab(Clone)";
        LobbySession.OpenMail(f.Session);
        f.Session.Run("wait 2");
        f.Session.Run("click \"UI Root/MailPanel(Clone)/Panel/TopBar/FriendMailTab\"");
        string tree = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/MailPanel(Clone)/MailListGrid\"");
        Assert.Contains("Description  [UILabel \"送你1000欢乐豆\"]", tree);
        f.Session.Run("click \"UI Root/MailPanel(Clone)/Panel/FriendMailControls/Grid/GetAllFriendMailBtn\"");
        f.Session.Run("wait 2");
        Assert.Contains("今天还可以领取2次好友赠送的欢乐豆！", f.Session.Run("tree \"UI Root/MailPanel(Clone)/Panel/FriendMailControls/FriendMailChancesLeftLabel\""));
        Assert.NotNull(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Receive));

        f.Session.Run("click \"UI Root/MailPanel(Clone)/Panel/FriendMailControls/Grid/AskBean\"");
        tree = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/GiveBeanPrefab(Clone)\"");
        Assert.Contains("NameLabel  [UILabel \"小明\"]", tree);
        Assert.Contains("NameLabel  [UILabel \"小红\"]", tree);
        f.Session.Run("click \"" + Row + "/agree\"");
        tree = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root\"");
        Assert.Contains("成功赠送好友 [-][E0731B]小明[-] [834509]1000欢乐豆。", tree);
        Assert.Contains("FriendCount  [UILabel \"索豆好友：1个\"]", tree);
        Assert.Equal(4, LocalStorage.DonnerInfo.Value.leftNum);
        long beans = Server.Self.Beans;
        Server.Self.Beans = 0;
        f.Session.Run("click \"" + Row + "/agree\"");
        tree = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root\"");
        Server.Self.Beans = beans;
        Assert.DoesNotContain("成功赠送好友 [-][E0731B]小红", tree);
        Assert.Contains("FriendCount  [UILabel \"索豆好友：1个\"]", tree);
        f.Session.Run("click \"" + Row + "/ignore\"");
        Assert.Contains("FriendCount  [UILabel \"索豆好友：0个\"]", f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/GiveBeanPrefab(Clone)\""));
    }
}

[Collection("Session")]
public class SocialRequestTests : IClassFixture<SocialFixture>
{
    const string Row = "UI Root/FriendRequests(Clone)/RequestGrid/FriendRequestItem(Clone)";
    readonly SocialFixture f;
    public SocialRequestTests(SocialFixture fixture) { f = fixture; }

    // The own profile (the lobby's avatar) opens the friend requests window, which lists the
    // server's requests; returns the first row's nickname.
    string OpenRequests()
    {
        f.Session.Run("click \"UI Root/avatarFrame\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/PersonalInfoPanel/Box/ContentBackground/Friend/MyRequestsButton\"");
        f.Session.Run("wait 1");
        return f.Session.Find(Row + "/Container/Nickname").GetComponent<UILabel>().text;
    }

    // Accepting the first request takes its row and its request away; the other stays.
    [Fact]
    public void FriendRequestsListAndAcceptOne()
    {
        string first = OpenRequests();
        int count = GameManager.GetFriendManager().Requests.Count;
        f.Session.Run("click \"" + Row + "/Container/AcceptButton\"");
        f.Session.Run("wait 2");
        string tree = f.Session.Run("tree \"UI Root/FriendRequests(Clone)/RequestGrid\"");
        Assert.Equal(count - 1, GameManager.GetFriendManager().Requests.Count);
        Assert.Contains("您和" + first + "已经是游戏好友啦！", f.Session.Run("tree \"UI Root/UTips(Clone)\""));
        Assert.DoesNotContain("Nickname  [UILabel \"" + first + "\"]", tree);
        FriendRequestsUI.CloseExistingInstance();
    }

    // Declining the first request takes its row and its request away; the mask closes the window.
    [Fact]
    public void FriendRequestDeclined()
    {
        string first = OpenRequests();
        int count = GameManager.GetFriendManager().Requests.Count;
        f.Session.Run("click \"" + Row + "/Container/DeclineButton\"");
        string tree = f.Session.Run("wait 2") + f.Session.Run("tree \"UI Root/FriendRequests(Clone)/RequestGrid\"");
        Assert.Equal(count - 1, GameManager.GetFriendManager().Requests.Count);
        Assert.DoesNotContain(first, tree);
        f.Click("UI Root/FriendRequests(Clone)/Mask");
        Assert.Null(f.Session.Find("UI Root/FriendRequests(Clone)"));
    }

    // A friend's profile (opened as a ranking row opens it) offers removal; confirmed, the
    // friendship ends and the profile closes.
    [Fact]
    public void FriendRemovedFromTheProfile()
    {
        RankingPersonalInfoWrapper.Instantiate(20003, "小刚", "http://avatar.invalid/20003");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/PersonalInfoPanel/Box/ContentBackground/Friend/RemoveFriendButton\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        string shown = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root\"");
        Assert.Contains("解除好友成功，您与小刚不再是游戏好友。", shown);
        Assert.Null(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_PersonalInfo));
    }

    // The settings window's switch turns receiving friend requests off on the server and shows it.
    [Fact]
    public void ReceiveRequestsSwitchedOff()
    {
        const string Switch = "UI Root/SetingPanel(Clone)/Bg/tanchuang2/SwitchesGrid/FriendRequestSwitchContainer/friend_request_switch";
        f.Session.Run("click \"UI Root/topBar/SettingButton\"");
        f.Session.Run("wait 1");
        Assert.Contains("sprite=UI_Screen06_shezhi_on_01", f.Session.Run("tree \"" + Switch + "\""));
        f.Session.Run("click \"" + Switch + "\"");
        f.Session.Run("wait 1");
        Assert.Contains("sprite=UI_Screen06_shezhi_off_01", f.Session.Run("tree \"" + Switch + "\""));
        Assert.False(GameManager.GetFriendManager().EnableRequest.Value);
        f.Session.Run("click \"" + Switch + "\"");
        f.Session.Run("wait 1");
        f.Session.Find("UI Root/SetingPanel(Clone)").GetComponent<SettingPanel>().OnClose();
        f.Session.Run("wait 1");
    }
}

[Collection("Session")]
public class SocialRoomTests : IClassFixture<SocialFixture>
{
    const string Panel = "UI Root/FriendCreatRoomPanel(Clone)/GamePanel/PlayModeOptions";
    readonly SocialFixture f;
    public SocialRoomTests(SocialFixture fixture) { f = fixture; }

    void OpenCreatePanel(Host.Session s)
    {
        s.Run("click \"UI Root/Partitions/RankingPanel/RankingBase/Ranking/FriendToPlay\"");
        s.Run("wait 1");
        s.Run("click \"UI Root/FriendToPlayRoot/PlayWay/Entries/CreateRoom\"");
        s.Run("wait 2");
    }

    // A friend room of the second kind with 8 rounds (the day's gift of a room card): its table
    // loads with its number. The program started anew joins it by that number, and the join
    // panel reads the rules back from the option bytes the create panel packed. The kind's row
    // is one of two of the same name, so its click handler is called.
    [Fact]
    public void CreatedRoomsOptionsReadBackByTheJoinPanel()
    {
        OpenCreatePanel(f.Session);
        f.Session.Find("UI Root/FriendCreatRoomPanel(Clone)").GetComponentsInChildren<FriendCreatRoomItem>()[1].OnClick();
        f.Session.Run("click \"" + Panel + "/scrollview/FriendCreateOptionItem3(Clone)/CheckBox1\"");
        f.Session.Run("click \"" + Panel + "/Btn_Creat\"");
        f.Session.Run("wait 3");
        Assert.Equal("NewMainGame", UnityEngine.Application.loadedLevelName);
        string number = f.Session.Find("UI Root/Friend Function/Tips/RoomID").GetComponent<UILabel>().text.Replace("房间:", "");

        Host.Session again = new SocialFixture().Session;
        again.Run("click \"UI Root/Partitions/RankingPanel/RankingBase/Ranking/FriendToPlay\"");
        again.Run("wait 1");
        again.Run("click \"UI Root/FriendToPlayRoot/PlayWay/Entries/JoinRoom\"");
        again.Run("wait 1");
        again.Run("type \"UI Root/JoinRoomPanel(Clone)/Content/InputObject/Input\" " + number);
        again.Run("click \"UI Root/JoinRoomPanel(Clone)/Content/InputObject/SureBtn\"");
        string rules = again.Run("wait 1") + again.Run("tree \"UI Root/JoinRoomPanel(Clone)/Content/SureJoinObject\"");
        Assert.Contains("ID  [UILabel \"" + number + "\"]", rules);
        Assert.Contains("Label  [UILabel \"找朋友\"]", rules);
        Assert.Contains("Label  [UILabel \"随机先出\"]", rules);
    }

    // Rounds that need more room cards than the player has ask before buying the rest with
    // diamonds.
    [Fact]
    public void RoomCardShortfallAsksToBuy()
    {
        OpenCreatePanel(f.Session);
        f.Session.Run("click \"" + Panel + "/scrollview/FriendCreateOptionItem3(Clone)/CheckBox2\"");
        Assert.Contains("需要2张房卡", f.Session.Run("tree \"" + Panel + "/Lab_TicketNum\""));
        f.Session.Run("click \"" + Panel + "/Btn_Creat\"");
        Assert.Contains("您的房卡不足，确定要消耗", f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/Alert(Clone)\""));
        f.Session.Run("click \"UI Root/Alert(Clone)/AlertBox/CancelButton\"");
        f.Session.Find("UI Root/FriendCreatRoomPanel(Clone)").GetComponent<FriendCreatRoomPanel>().HideWindow(null);
        f.Session.Run("wait 1");
    }

    // Choices saved under an older config with one option more still open the panel with the
    // options of the current one.
    [Fact]
    public void ChoicesSavedWithMoreOptionsOpenThePanel()
    {
        PlayerPrefsHelper.SetString("_FriendCreateRoomOptions", "0,0,0,0,0,-1");
        OpenCreatePanel(f.Session);
        Assert.Equal(4, f.Session.Find(Panel + "/scrollview").transform.childCount);
        f.Session.Find("UI Root/FriendCreatRoomPanel(Clone)").GetComponent<FriendCreatRoomPanel>().HideWindow(null);
        f.Session.Run("wait 1");
    }
}

[Collection("Session")]
public class SocialRoomListTests : IClassFixture<SocialFixture>
{
    const string Tabs = "UI Root/FriendToPlayRoot/left/FriendToPlay/";
    readonly SocialFixture f;
    public SocialRoomListTests(SocialFixture fixture) { f = fixture; }

    // The rooms tab lists the friends' open rooms with their rule and seats; a room with a free
    // seat is entered from its row.
    [Fact]
    public void FriendsOpenRoomsListedAndOneEntered()
    {
        f.Click("UI Root/Partitions/RankingPanel/RankingBase/Ranking/FriendToPlay");
        string rows = f.Click(Tabs + "FriendPrivateTab") + f.Session.Run("tree \"" + Tabs + "FriendPrivateContent\"");
        Assert.Contains("Lab_RoomID  [UILabel \"房间号 100001\"]", rows);
        Assert.Contains("Lab_Num  [UILabel \"2/4\"]", rows);
        Assert.Contains("Lab  [UILabel \"升级\"]", rows);
        f.Click(Tabs + "FriendPrivateContent/FriendToPlayRoom(Clone)/Ranking Scroll/ViewUIGrid/FriendToPlayRoomRow(Clone)/Background/EnterBtn", 3);
        Assert.Equal("NewMainGame", UnityEngine.Application.loadedLevelName);
        Assert.Equal("房间:100001", f.Session.Find("UI Root/Friend Function/Tips/RoomID").GetComponent<UILabel>().text);
    }
}

[Collection("Session")]
public class SocialProfileTests : IClassFixture<SocialFixture>
{
    const string Gift = "UI Root/PersonalInfoPanel/Box/propBg/OtherContent/OtherInteraction/Grid/flower";
    readonly SocialFixture f;
    public SocialProfileTests(SocialFixture fixture) { f = fixture; }

    // A friend's profile in the lobby (opened as a ranking row opens it) shows the server's
    // figures, its gifts or (the other tab) its honours; its flower is sent (the profile closes)
    // and, opened again, the profile shows the friend's charm, and today's, grown by the flower's.
    [Fact]
    public void ProfileInTheLobbySendsAGift()
    {
        const string Charm = "UI Root/PersonalInfoPanel/Box/ContentBackground/ValueBg/ChamTotal";
        const string Today = "UI Root/PersonalInfoPanel/Box/ContentBackground/ValueBg/ChamOfToday";
        if (UnityEngine.Application.loadedLevelName != "XuanChang") { ToolScene.LoadSceneAnsy(SceneNames.XuanChang); f.Session.Run("wait 3"); }
        RankingPersonalInfoWrapper.Instantiate(20002, "小红", "http://avatar.invalid/20002");
        string profile = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/PersonalInfoPanel\"");
        Assert.Contains("Number  [UILabel \"20002\"]", profile);
        Assert.Contains("beanCost  [UILabel \"100\"]", profile);
        Assert.DoesNotContain("OtherHonor", profile);
        f.Session.Run("click \"UI Root/PersonalInfoPanel/Box/propBg/OtherContent/Honor\"");
        Assert.Null(f.Session.Find(Gift));
        Assert.NotNull(f.Session.Find("UI Root/PersonalInfoPanel/Box/propBg/OtherContent/OtherHonor/Cup1/Count"));
        f.Session.Run("click \"UI Root/PersonalInfoPanel/Box/propBg/OtherContent/Interaction\"");
        int charm = int.Parse(f.Session.Find(Charm).GetComponent<UILabel>().text);
        int today = int.Parse(f.Session.Find(Today).GetComponent<UILabel>().text.Trim('(', ')').Split(' ')[1]);
        f.Session.Run("click \"" + Gift + "\"");
        Assert.Contains("礼物赠送成功，魅力值+1", f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root\""));
        Assert.Null(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_PersonalInfo));
        RankingPersonalInfoWrapper.Instantiate(20002, "小红", "http://avatar.invalid/20002");
        f.Session.Run("wait 1");
        Assert.Equal((charm + 1).ToString(), f.Session.Find(Charm).GetComponent<UILabel>().text);
        Assert.Equal("(今日 " + (today + 1) + ")", f.Session.Find(Today).GetComponent<UILabel>().text);
        f.Session.Run("click \"UI Root/PersonalInfoPanel/Box/CloseButton\"");
        f.Session.Run("wait 1");
    }

    // At a classic table, another player's avatar opens the player's profile; the flower sent
    // from it flies across the table.
    [Fact]
    public void ProfileAtTheTableSendsAGift()
    {
        if (UnityEngine.Application.loadedLevelName != "XuanChang") { ToolScene.LoadSceneAnsy(SceneNames.XuanChang); f.Session.Run("wait 3"); }
        f.Session.Run("click \"UI Root/Partitions/EntriesGameObject/Entries/Classic\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton\"");
        string nick = "";
        for (int t = 0; t < 40 && nick == ""; t++) nick = f.Session.Run("wait 0.5") == null ? "" : f.Session.Find("UI Root/youbian/Label(name)").GetComponent<UILabel>().text;
        Assert.Contains("NicknameField  [UILabel \"" + nick + "\"]", f.Click("UI Root/youbian/Sprite") + f.Session.Run("tree \"UI Root/PersonalInfoPanel\""));
        f.Click(Gift);
        Assert.NotNull(f.Session.Find("UI Root/giftAnimationPrefab(Clone)"));
    }
}

[Collection("Session")]
public class SocialInviteTests : IClassFixture<SocialFixture>
{
    readonly SocialFixture f;
    public SocialInviteTests(SocialFixture fixture) { f = fixture; }

    // A friend's invitation waiting at sign-in shows on the lobby; its box names the friend and
    // its yes button enters the friend's room.
    [Fact]
    public void EntersAFriendsRoomFromAnInvitation()
    {
        f.Session.Run("click \"UI Root/friendToPlayInvite/bg\"");
        Assert.Contains("NickName  [UILabel \"小明\"]", f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/FriendToPlayInviteBox\""));
        f.Session.Run("click \"UI Root/FriendToPlayInviteBox/YesBtn\"");
        f.Session.Run("wait 3");
        Assert.Equal("NewMainGame", UnityEngine.Application.loadedLevelName);
        Assert.Equal("房间:100001", f.Session.Find("UI Root/Friend Function/Tips/RoomID").GetComponent<UILabel>().text);
    }
}

// The program started by a friend room invitation's link.
[Collection("Session")]
public class SocialInviteLinkTests
{
    // The link of a room that no longer stands: the loading goes and the closed-room box shows
    // over the lobby.
    [Fact]
    public void ALinkToAClosedRoomShowsTheClosedBoxOverTheLobby()
    {
        UnityAdapterShared.Server.Rooms.Clear();
        Host.Session s = new SocialFixture("qq:gamedata=gd_19243_100009_6_313030303039_6_20001").Session;
        Assert.Equal("XuanChang", UnityEngine.Application.loadedLevelName);
        Assert.NotNull(s.Find("UI Root/Partitions/EntriesGameObject/Entries"));
        Assert.Null(s.Find("UI Root/EnterRoomLoading(Clone)"));
        Assert.Contains("哎呀，这个房间已经关闭啦", s.Run("tree \"UI Root/Alert(Clone)/AlertBox/TitleAndInfo\""));
    }
}

[Collection("Session")]
public class GameCircleTests
{
    // Signed in with WeChat, the more options' game circle entry opens the circle's page.
    [Fact]
    public void WeChatGameCircleOpensItsPage()
    {
        Host.Session s = LobbySession.Login("Platform=Wechat\nOpenId=5F1C0B7A2E9D4C3B8A6F0E1D2C3B4A59\nPf=wechat_m\nPfKey=1\nAccess=2\nPay=3\n");
        try
        {
            Assert.Contains("open url https://game.weixin.qq.com/", s.Run("click \"UI Root/bottomBar/More\"") + s.Run("click \"UI Root/moreOption/BtnGrid/GameCircleContainer\"") + s.Run("wait 1"));
        }
        finally { LobbySession.LogOut(); }
    }
}

[Collection("Session")]
public class SocialAccountsTests
{
    // The requests, system mail and bean askers the player sees, by name.
    static string Lists(Host.Session s)
    {
        string lists = "";
        s.Click("UI Root/avatarFrame");
        s.Run("wait 1");
        s.Click("UI Root/PersonalInfoPanel/Box/ContentBackground/Friend/MyRequestsButton");
        s.Run("wait 1");
        lists += string.Join(",", s.Find("UI Root/FriendRequests(Clone)/RequestGrid").GetComponentsInChildren<UILabel>().Select(l => l.text)) + ";";
        s.Click("UI Root/FriendRequests(Clone)/Mask");
        LobbySession.OpenMail(s);
        s.Run("wait 2");
        s.Click("UI Root/MailPanel(Clone)/Panel/TopBar/SystemMailTab");
        s.Run("wait 1");
        lists += string.Join(",", s.Find("UI Root/MailPanel(Clone)/MailListGrid").GetComponentsInChildren<UILabel>().Select(l => l.text)) + ";";
        s.Click("UI Root/MailPanel(Clone)/Panel/TopBar/FriendMailTab");
        s.Click("UI Root/MailPanel(Clone)/Panel/FriendMailControls/Grid/AskBean");
        s.Run("wait 1");
        lists += string.Join(",", s.Find("UI Root/GiveBeanPrefab(Clone)/GiveGrid").GetComponentsInChildren<UILabel>().Select(l => l.text));
        s.Click("UI Root/GiveBeanPrefab(Clone)/CloseButton");
        s.Click("UI Root/MailPanel(Clone)/Panel/TopBar/CloseButton");
        s.Run("wait 2");
        return lists;
    }

    // The settings' log out, then a sign-in on the platform's button.
    static void SignInAgain(Host.Session s, string button)
    {
        s.Click("UI Root/topBar/SettingButton");
        s.Run("wait 1");
        s.Click("UI Root/SetingPanel(Clone)/Bg/tanchuang2/zhanghao");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Run("wait 5");
        s.Click("LoginManager/LoginBariAndroid/" + button);
        s.Run("wait 10");
        LobbySession.EndPopupChain(s);
    }

    // Signed in with QQ, a request is accepted, the reward mail claimed and an asker given beans;
    // after a log out, a WeChat sign-in shows its own lists, a new player's as QQ had them, none
    // of what the client showed QQ.
    [Fact]
    public void EachAccountSeesItsOwnRequestsMailAndAskers()
    {
        Host.Session s = LobbySession.Login(null, "QQButton");
        try
        {
            LobbySession.EndPopupChain(s);
            string first = Lists(s);
            s.Click("UI Root/avatarFrame");
            s.Run("wait 1");
            s.Click("UI Root/PersonalInfoPanel/Box/ContentBackground/Friend/MyRequestsButton");
            s.Run("wait 1");
            s.Click("UI Root/FriendRequests(Clone)/RequestGrid/FriendRequestItem(Clone)/Container/AcceptButton");
            s.Run("wait 2");
            s.Click("UI Root/FriendRequests(Clone)/Mask");
            LobbySession.OpenMail(s);
            s.Run("wait 2");
            s.Click("UI Root/MailPanel(Clone)/Panel/TopBar/SystemMailTab");
            s.Run("wait 1");
            s.Click("UI Root/MailPanel(Clone)/MailListGrid/MailItemPrefab(Clone)/BtnType");
            s.Run("wait 2");
            s.Click("UI Root/Receive(Clone)/Confirm");
            s.Click("UI Root/MailPanel(Clone)/Panel/TopBar/FriendMailTab");
            s.Click("UI Root/MailPanel(Clone)/Panel/FriendMailControls/Grid/AskBean");
            s.Run("wait 1");
            s.Click("UI Root/GiveBeanPrefab(Clone)/GiveGrid/FriendPrefab(Clone)/agree");
            s.Run("wait 2");
            s.Click("UI Root/GiveBeanPrefab(Clone)/CloseButton");
            s.Click("UI Root/MailPanel(Clone)/Panel/TopBar/CloseButton");
            s.Run("wait 2");
            Assert.NotEqual(first, Lists(s));

            SignInAgain(s, "WeChatButton");
            Assert.Equal(first, Lists(s));
        }
        finally { LobbySession.LogOut(); }
    }
}
