using Xunit;

[Collection("Session")]
public class RankingTests : IClassFixture<SocialFixture>
{
    const string Grid = "UI Root/Partitions/RankingPanel/RankingBase/OpenRanking/BG/Ranking Normal Face(Clone)/Ranking Scroll Face/ViewUIGrid";
    readonly SocialFixture f;
    public RankingTests(SocialFixture fixture) { f = fixture; }

    // The lobby ranking, opened by its button, shows a row for each player of the server's
    // ranking (the player and its friends); the first row's head icon opens that player's profile,
    // in place of the player's own profile (with its honours and card tracker) shown and closed
    // before.
    [Fact]
    public void LobbyRankingShowsTheRowsAndOpensAProfile()
    {
        Assert.Contains("Number  [UILabel \"" + LocalStorage.Uin + "\"]", f.Click("UI Root/avatarFrame") + f.Session.Run("tree \"UI Root/PersonalInfoPanel\""));
        Assert.Equal("x0", f.Session.Find("UI Root/PersonalInfoPanel/Box/propBg/Self/Honor/Cup1/Count").GetComponent<UILabel>().text);
        f.Click("UI Root/PersonalInfoPanel/Box/CloseButton");
        Assert.Null(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_PersonalInfo));
        string rows = f.Click("UI Root/Partitions/RankingPanel/RankingBase/OpenRanking", 2) + f.Session.Run("tree \"" + Grid + "\"");
        Assert.True(LocalStorage.RankingList.Count > 1);
        Assert.Contains(LocalStorage.RankingList, item => item.Uin == LocalStorage.Uin);
        Assert.Equal(LocalStorage.RankingList.Count, f.Session.Find(Grid).GetComponentsInChildren<RankingRowFace>().Length);
        Assert.Contains("RankIcon  [UISprite sprite=iconlobby1]", rows);
        string profile = f.Click(Grid + "/Ranking Row Face(Clone)/HeadIcon") + f.Session.Run("tree \"UI Root/PersonalInfoPanel\"");
        Assert.Contains("Number  [UILabel \"" + LocalStorage.RankingList[0].Uin + "\"]", profile);
        Assert.Contains("NicknameField  [UILabel \"" + LocalStorage.RankingList[0].Name + "\"]", profile);
    }
}

// The lobby reached as by a new process: the login notices show once for each player signed in.
public class RecallFixture : SocialFixture
{
    // (a field initializer runs before the base constructor starts the program)
    readonly bool noticesShown = ShowNoticesAgain();

    static bool ShowNoticesAgain()
    {
        typeof(Lobby.NoticeBoard.PopupController).GetField("lastUin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0u);
        return true;
    }
}

[Collection("Session")]
public class RecallTests : IClassFixture<RecallFixture>
{
    const string Panel = "UI Root/InviteRewardPanel(Clone)";
    readonly RecallFixture f;
    public RecallTests(RecallFixture fixture) { f = fixture; }

    // The recall notice's link opens the recall window, which lists the lapsed friend of the lobby
    // ranking (not opened) with the reward of a recall; recalling the friend shows the reward and the
    // progress, then the reward for the first recall made.
    [Fact]
    public void RecallsALapsedFriendFromTheNotice()
    {
        f.Click("UI Root/LuckyWheelNew(Clone)/Content/LuckyWheel/bg/close", 3);
        f.Click("UI Root/Notice_Board(Clone)/_confirmButton", 3);
        string rows = f.Click("UI Root/Notice_Board(Clone)/_skipButton", 2) + f.Session.Run("tree \"" + Panel + "/Scroll View/Grid\"");
        Assert.Contains("name  [UILabel \"小红\"]", rows);
        Assert.Contains("num  [UILabel \"x 500\"]", rows);
        string shown = f.Click(Panel + "/Scroll View/Grid/ItemPrefab(Clone)/InviteBtn", 2) + f.Session.Run("tree \"UI Root\"");
        Assert.Contains("ItemNum  [UILabel \"X 500个\"]", shown);
        Assert.Contains("Label  [UILabel \"邀请（1/3）个好友\"]", shown);
        string next = f.Click("UI Root/Receive(Clone)/Confirm", 2) + f.Session.Run("tree \"UI Root/Receive(Clone)\"");
        Assert.Contains("ContinueReward", next);
        Assert.Contains("ItemNum  [UILabel \"X 1000个\"]", next);
    }
}
