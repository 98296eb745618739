using System.Linq;
using UnityAdapterShared;
using Xunit;

// Beans between friends, from the lobby by clicks.
[Collection("Session")]
public class BeanAskTests : IClassFixture<SocialFixture>
{
    const string Ask = "UI Root/RequestBeanSprite(Clone)/RequestBeanSprite/";
    readonly SocialFixture f;
    public BeanAskTests(SocialFixture fixture) { f = fixture; }

    // A card counter the player's beans can't pay for offers asking friends for beans: the
    // friends are listed, the first is unticked, the others are asked and each sends beans by
    // friend mail.
    [Fact]
    public void TooFewBeansAsksTheTickedFriends()
    {
        long beans = Server.Self.Beans;
        Server.Self.Beans = 0;
        GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin);
        f.Session.Run("click \"UI Root/topBar/Add Coin Button\"");
        f.Session.Run("wait 2");
        f.Session.Run("click \"UI Root/StoreNew(Clone)/toolsTab\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/StoreNew(Clone)/goodsGrid/243010001/Buy Button\"");
        f.Session.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        Assert.Contains("欢乐豆不足了", f.Session.Run("tree \"UI Root/Alert(Clone)\""));
        f.Session.Run("click \"UI Root/Alert(Clone)/AlertBox/CancelButton\"");
        f.Session.Run("wait 1");
        string[] friends = f.Session.Find(Ask + "FriendListSprite/FriendListPanel/Grid").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
        Assert.Contains("小明", friends);
        Assert.Contains("小红", friends);
        f.Session.Run("click \"" + Ask + "FriendListSprite/FriendListPanel/Grid/FriendIconItem(Clone)\"");
        f.Session.Run("click \"" + Ask + "SendSprite\"");
        Assert.Null(f.Session.Find("UI Root/RequestBeanSprite(Clone)"));
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);

        LobbySession.OpenMail(f.Session);
        f.Session.Run("wait 2");
        f.Session.Run("click \"UI Root/MailPanel(Clone)/Panel/TopBar/FriendMailTab\"");
        f.Session.Run("wait 1");
        string[] justSent = f.Session.Find("UI Root/MailPanel(Clone)/MailListGrid").GetComponentsInChildren<Mail2.MailItemObject>()
            .Where(r => r.transform.Find("Time").GetComponent<UILabel>().text == "刚刚")
            .Select(r => r.transform.Find("Name").GetComponent<UILabel>().text).ToArray();
        Assert.Equal(friends.Skip(1).OrderBy(n => n), justSent.OrderBy(n => n));
        f.Session.Find("UI Root/MailPanel(Clone)").GetComponent<Mail2.MailPanel>().OnClick_CloseButton();
        f.Session.Run("wait 1");
        Server.Self.Beans = beans;
    }
}

[Collection("Session")]
public class BeanGiveAllTests : IClassFixture<SocialFixture>
{
    readonly SocialFixture f;
    public BeanGiveAllTests(SocialFixture fixture) { f = fixture; }

    // Two friends asked for beans: the give window's give-all (a button wired in the missing
    // prefab) gives to both, reports what went to how many and empties the list; the lobby shows
    // the new balance.
    [Fact]
    public void GiveAllGivesEveryAskerAndReports()
    {
        Server.Self.BeanAskers.Clear();
        Server.Self.BeanAskers.AddRange(new uint[] { 20001, 20002 });
        Server.Self.Today.PresentsLeft = 5;
        long beans = Server.Self.Beans;
        LobbySession.OpenMail(f.Session);
        f.Session.Run("wait 2");
        f.Session.Run("click \"UI Root/MailPanel(Clone)/Panel/TopBar/FriendMailTab\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/MailPanel(Clone)/Panel/FriendMailControls/Grid/AskBean\"");
        Assert.Contains("FriendCount  [UILabel \"索豆好友：2个\"]", f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/GiveBeanPrefab(Clone)\""));
        f.Session.Run("click \"UI Root/GiveBeanPrefab(Clone)/GiveAllButton\"");
        string tree = f.Session.Run("wait 2") + f.Session.Run("tree \"UI Root\"");
        Assert.Contains("TitleAndInfo  [UILabel \"成功将2000欢乐豆赠送给2位好友\"]", tree);
        Assert.Contains("FriendCount  [UILabel \"索豆好友：0个\"]", tree);
        Assert.Equal(beans - 2000, Server.Self.Beans);
        Assert.Equal((beans - 2000).ToString(), f.Session.Find("UI Root/coinLabel").GetComponent<UILabel>().text);
        f.Session.Run("click \"UI Root/Alert(Clone)/AlertBox/CenterButton\"");
        f.Session.Run("click \"UI Root/GiveBeanPrefab(Clone)/CloseButton\"");
        f.Session.Run("wait 1");
    }
}

[Collection("Session")]
public class ShareTests : IClassFixture<SocialFixture>
{
    readonly SocialFixture f;
    public ShareTests(SocialFixture fixture) { f = fixture; }

    // A hand won at a classic table (played under trust; a lost hand is followed by the next)
    // offers to show it off: the result is captured into the share window, whose QQ share the SNS
    // stand-in reports done, and the day's share reward is shown. Back in the lobby the share
    // mission's diamonds are taken and show.
    [Fact]
    public void WonHandSharedAndItsRewardShown()
    {
        // Not shared today (the lobby asks the day's share status).
        Server.ShareRewardDays.Clear();
        Singleton<UIEventManager>.Instance.RequestShareStatus();
        f.Session.Run("click \"UI Root/Partitions/EntriesGameObject/Entries/Classic\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton\"");
        f.Session.Run("wait 15");
        f.Session.Run("click \"UI Root/topleft/XiaLaButton\"");
        f.Session.Run("click \"UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn\"");
        for (int t = 0; t < 3000 && f.Session.Find("UI Root/GameWin(Clone)") == null; t++)
        {
            f.Session.Run("wait 1");
            if (f.Session.Find("UI Root/GameLose(Clone)") != null) f.Session.Run("click \"UI Root/GameLose(Clone)/jixuBtn\"");
        }
        f.Session.Run("click \"UI Root/GameWin(Clone)/xuanyaoBtn\"");
        f.Session.Run("wait 1");
        f.Session.Run("click \"UI Root/share/Share Session\"");
        string shown = f.Session.Run("wait 2") + f.Session.Run("tree \"UI Root/Alert(Clone)\"");
        Assert.Contains("TitleAndInfo  [UILabel \"分享成功! 恭喜获得：200个欢乐豆。\"]", shown);
        Server.ShareRewardDays.Clear();
        f.Session.Run("click \"UI Root/Alert(Clone)/AlertBox/CenterButton\"");
        f.Session.Run("click \"UI Root/topleft/XiaLaButton\"");
        f.Session.Run("click \"UI Root/topleft/XiaLaButton/Panel/background1/exitBtn\"");
        f.Session.Run("click \"UI Root/Alert(Clone)/AlertBox/ConfirmButton\"");
        f.Session.Run("wait 5");
        LobbySession.EndPopupChain(f.Session);
        f.Session.Run("click \"UI Root\"");
        long diamonds = long.Parse(f.Session.Find("UI Root/diamondLabel").GetComponent<UILabel>().text);
        f.Session.Run("click \"UI Root/bottomBar/Mission\"");
        f.Session.Run("wait 2");
        f.Session.Run("click \"UI Root/MissionSystemGUI(Clone)/grid/02/MissionCommonButtonGo\"");
        f.Session.Run("wait 2");
        Assert.Equal((diamonds + 5).ToString(), f.Session.Find("UI Root/diamondLabel").GetComponent<UILabel>().text);
        f.Session.Run("click \"UI Root/MissionSystemGUI(Clone)/Close\"");
    }
}
