using System;
using System.IO;
using System.Linq;
using Host;
using UnityAdapterShared;
using Xunit;

// The store, as the host runs it: the agreement, a guest login, the lobby.
public class StoreFixture : IDisposable
{
    public readonly Session Session;

    public StoreFixture()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N")));
        Session = NewProcess.Start();
        Session.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        Session.Click("LoginManager/LoginBariAndroid/GuestButton");
        Session.Run("wait 8");
    }

    // Later runs in the process start signed out, as a fresh process does.
    public void Dispose()
    {
        LoginManager.CurrentPlatform = Apollo.ApolloPlatform.None;
        LocalStorage.Uin = 0;
    }
}

[Collection("Session")]
public class StoreTests : IClassFixture<StoreFixture>
{
    readonly StoreFixture f;
    public StoreTests(StoreFixture fixture) { f = fixture; }

    // An item the player holds (the bag refreshed), then the shop opened by the top bar's button
    // on one of its tabs or buttons.
    void OpenShop(string tab, int item, int count)
    {
        Server.Self.Items[item] = count;
        MyBag.Data.Refresh();
        f.Session.Run("wait 1");
        f.Session.Click("UI Root/topBar/Add Coin Button");
        f.Session.Run("wait 2");
        f.Session.Click("UI Root/StoreNew(Clone)/" + tab);
        f.Session.Run("wait 2");
    }

    static GoodsItem Goods(string name, string platform = "", string version = "", string onShelf = "", string offShelf = "")
    {
        return new GoodsItem { Name = name, Type = "coin", Platform = platform, Version = version, MaxVersion = "", OnShelf = onShelf, OffShelf = offShelf };
    }

    // Goods are listed for this platform, from their version on and between their shelf dates.
    [Fact]
    public void ShopListsOnlyGoodsForThisPlatformVersionAndDate()
    {
        Apollo.ApolloPlatform platform = LoginManager.CurrentPlatform;
        LoginManager.CurrentPlatform = Apollo.ApolloPlatform.QQ;
        string past = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
        string future = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
        StorePlatformConfig config = new StorePlatformConfig();
        config.ItemSet = new[] { Goods("any"), Goods("qq", "qq"), Goods("weixin", "weixin"), Goods("new version", "", "9.0.0"),
            Goods("on shelf", "", "", past, future), Goods("not yet", "", "", future), Goods("gone", "", "", "", past) };

        string[] listed = config.GetActiveItemSet("coin").Select(g => g.Name).ToArray();
        LoginManager.CurrentPlatform = platform;

        Assert.Equal(new[] { "any", "qq", "on shelf" }, listed);
    }

    // Beans bought with diamonds the server no longer holds (spent since the client last asked):
    // the server refuses and the balances stay.
    [Fact]
    public void BeansPurchaseRefusedWhenDiamondsAreShort()
    {
        Server.Self.Diamonds = 100;
        CGIManager.GetDiamondNumber();
        f.Session.Run("wait 1");
        Server.Self.Diamonds = 5;
        StoreNew.CheckExchangeItem(StoreNew.StoreType.NORMAL_SHOP, "goodsindex=243000001&buycount=1", "10");
        f.Session.Run("wait 1");
        Assert.Equal(100, LocalStorage.Diamond);
        Assert.Equal(5, Server.Self.Diamonds);
        string tree = f.Session.Run("tree");
        Assert.Contains("余额不足", tree);
    }

    // From the lobby by clicks: the shop's coin tab lists the goods; beans bought with diamonds.
    [Fact]
    public void ShopOpenedByClickSellsBeansForDiamonds()
    {
        Server.Self.Diamonds = 100;
        CGIManager.GetDiamondNumber();
        f.Session.Run("wait 1");
        long beans = Server.Self.Beans;

        f.Session.Click("UI Root/topBar/Add Coin Button");
        f.Session.Run("wait 2");
        string tile = f.Session.Run("tree \"UI Root/StoreNew(Clone)/goodsGrid/243000001/Buy Button/Price\"");
        int shown = int.Parse(System.Text.RegularExpressions.Regex.Match(tile, "\"([0-9]+)\"").Groups[1].Value);
        f.Session.Click("UI Root/StoreNew(Clone)/goodsGrid/243000001/Buy Button");
        f.Session.Run("wait 1");
        f.Session.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        f.Session.Run("wait 2");

        Assert.Equal(beans + 10000, Server.Self.Beans);
        Assert.Equal(100 - shown, Server.Self.Diamonds);
        Assert.Equal(Server.Self.Diamonds, LocalStorage.Diamond);
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        f.Session.Run("wait 1");
    }

    // With tickets held, the shop shows its exchange tab; the personal info form is saved and a
    // ticket is exchanged for a phone top-up, which the records list.
    [Fact]
    public void ExchangeTabSavesPersonalInfoAndExchangesATicket()
    {
        OpenShop("exchangeTab", 6, 2);
        f.Session.Click("UI Root/ExchangeNoticePopup(Clone)/CloseButton");
        f.Session.Click("UI Root/StoreNew(Clone)/ExchangeInterfaceInStore(Clone)/PersonalInfoButton");
        f.Session.Run("wait 2");
        f.Session.Run("type \"UI Root/ExchangePersonalInfoPopup(Clone)/PhoneInput\" 13800138000");
        f.Session.Run("type \"UI Root/ExchangePersonalInfoPopup(Clone)/QQNumInput\" 10001");
        f.Session.Run("type \"UI Root/ExchangePersonalInfoPopup(Clone)/IDCardInput\" 110101199001011234");
        f.Session.Click("UI Root/ExchangePersonalInfoPopup(Clone)/SaveButton");
        f.Session.Run("wait 2");
        Assert.Contains("个人信息已保存", f.Session.Run("tree \"UI Root/Alert(Clone)\""));
        f.Session.Click("UI Root/Alert(Clone)/AlertBox/CenterButton");

        f.Session.Click("UI Root/StoreNew(Clone)/goodsGrid/ExchangeItemInStore(Clone)/Btn_Exchange");
        f.Session.Run("wait 2");
        Assert.Contains("UIInput \"13800138000\"", f.Session.Run("tree \"UI Root/ExchangeConfirmPhoneQQPopup(Clone)\""));
        f.Session.Click("UI Root/ExchangeConfirmPhoneQQPopup(Clone)/ExchangeButton");
        f.Session.Run("wait 2");
        f.Session.Click("UI Root/Alert(Clone)/AlertBox/CenterButton");
        f.Session.Click("UI Root/StoreNew(Clone)/ExchangeInterfaceInStore(Clone)/RecordButton");
        f.Session.Run("wait 2");

        Assert.Equal(1, Server.Self.Items[6]);
        string records = f.Session.Run("tree \"UI Root/ExchangeRecordPopup(Clone)\"");
        Assert.Contains("GetItemNameLabel  [UILabel \"10元话费\"]", records);
        Assert.Contains("RecipientNameLabel  [UILabel \"13800138000\"]", records);
        f.Session.Click("UI Root/ExchangeRecordPopup(Clone)/CloseButton");
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        f.Session.Run("wait 1");
    }

    // The shop's bag button opens the bag, which lists the game tools and skins held.
    [Fact]
    public void BagListsTheItemsHeld()
    {
        Server.Self.Items[3] = 2;
        OpenShop("myBagButton", 243020001, 1);

        string bag = f.Session.Run("tree \"UI Root/MyBagPopup(Clone)/ScrollView/Grid\"");
        Assert.Equal(2, bag.Split("MyBagItem(Clone)").Length - 1);
        Assert.Contains("lab_skinName  [UILabel \"绿野场景\"]", bag);
        UIManager.GetInstance().HideWindow(WindowID.WindowID_MyBag);
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        f.Session.Run("wait 1");
    }

    // A skin held is put in use from the shop's skin tab, then the default one again; the server
    // keeps each.
    [Fact]
    public void SceneSkinPutInUseFromTheShop()
    {
        const string Tiles = "UI Root/StoreNew(Clone)/sceneSkinPanel/sceneSkinScrollView/Goods Grid/Goods SceneSkin Item(Clone)";
        OpenShop("sceneSkinTab", 243020001, 1);
        f.Session.Click(Tiles + "#2");
        f.Session.Click("UI Root/StoreNew(Clone)/sceneSkinPanel/btn_skinState");
        f.Session.Run("wait 2");

        Assert.Equal("243020001&1", Server.Self.Skin);
        Assert.Equal(243020001u, LocalStorage.currentUsingSceneSkin);
        Assert.Equal(0f, f.Session.Find(Tiles + "/selectSign").GetComponent<UISprite>().alpha);
        f.Session.Click(Tiles);
        f.Session.Click("UI Root/StoreNew(Clone)/sceneSkinPanel/btn_skinState");
        f.Session.Run("wait 2");
        Assert.Equal("243040002&0", Server.Self.Skin);
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        f.Session.Run("wait 1");
    }

    // Customer service: the shop's button opens the page of the tab shown, the feedback window's
    // entry its own; the lobby's more button shows the more options (closed at the start), whose
    // service entry opens the lobby's page, and closes them with their entries; the bottom bar
    // hides in the match lobby and, back from it, shows the entries again.
    [Fact]
    public void CustomerServiceOpensFromTheShopFeedbackAndMoreOptions()
    {
        f.Session.Click("UI Root/topBar/Add Diamond Button");
        f.Session.Run("wait 2");
        Assert.Contains("open url http://service.localhost/diamond", f.Session.Run("click \"UI Root/StoreNew(Clone)/Service\""));
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        f.Session.Click("UI Root/topBar/SettingButton");
        f.Session.Click("UI Root/SetingPanel(Clone)/Bg/tanchuang2/fankui");
        f.Session.Run("wait 1");
        Assert.Contains("open url http://service.localhost/feedback", f.Session.Run("click \"UI Root/fankuiPanel/ServiceContainer\""));
        f.Session.Click("UI Root/fankuiPanel/CloseButton");
        f.Session.Click("UI Root/SetingPanel(Clone)/Bg/CloseButton");

        Assert.Null(f.Session.Find("UI Root/moreOption"));
        f.Session.Click("UI Root/bottomBar/More");
        Assert.NotNull(f.Session.Find("UI Root/moreOption/Mail"));
        Assert.Null(f.Session.Find("UI Root/moreOption/BtnGrid/BuluoContainer"));
        Assert.Contains("open url http://service.localhost/lobby", f.Session.Run("click \"UI Root/moreOption/BtnGrid/ServiceContainer\""));
        f.Session.Run("wait 1");
        f.Session.Click("UI Root/bottomBar/More");
        Assert.Null(f.Session.Find("UI Root/moreOption/BtnGrid/ServiceContainer"));
        f.Session.Click("UI Root/Partitions/EntriesGameObject/Entries/Match");
        f.Session.Run("wait 2");
        Assert.Null(f.Session.Find("UI Root/bottomBar"));
        f.Session.Click("UI Root");
        f.Session.Run("wait 2");
        f.Session.Click("UI Root/bottomBar/More");
        Assert.NotNull(f.Session.Find("UI Root/moreOption/BtnGrid/ServiceContainer"));
        f.Session.Click("UI Root/bottomBar/More");
    }
}

// The runs of this process keep their data in a folder of their own unless a test names one: the
// client's config cache is fixed at its first run, and the default folder outlives the process.
static class DataFolder
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
    }
}

// The lobby's popup chain and offers, each test on its own guest login (it may leave the lobby).
public static class LobbySession
{
    // A guest login by clicks (or on the platform's button named), or a sign-in by the platform's
    // kept record (ApolloAccount.txt lines).
    public static Session Login(string record = null, string button = "GuestButton")
    {
        string dir = Path.Combine(Path.GetTempPath(), "offers-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        if (record != null)
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "ApolloAccount.txt"), record);
            File.WriteAllText(Path.Combine(dir, "playerprefs.txt"), "AcceptUserAgreement\ti1\n");
        }
        Session s = NewProcess.Start();
        if (record == null)
        {
            s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
            s.Click("LoginManager/LoginBariAndroid/" + button);
        }
        s.Run("wait 8");
        return s;
    }

    // The mailbox, from the more options (opened first when they are closed).
    public static void OpenMail(Session s)
    {
        if (s.Find("UI Root/moreOption") == null) s.Click("UI Root/bottomBar/More");
        s.Click("UI Root/moreOption/Mail");
    }

    // Closes each popup of the chain in turn: the daily bonus's wheel, the guest notice, the login
    // notices (text and picture), the return bonus, the mascot (up to the popup named "until"), and answers the
    // tutorial's popup with the button named (before it, skip; after it, learn again); returns what
    // the chain showed.
    public static string EndPopupChain(Session s, string tutorialButton = "Label_Neg", string until = null)
    {
        string shown = "";
        foreach (string close in new[] { "LuckyWheelNew(Clone)/Content/LuckyWheel/bg/close", "GuestGuideInGame(Clone)/CloseButton", "Notice_Board(Clone)/_confirmButton", "Notice_Board(Clone)/_cancelButton", "NoticePicBoard(Clone)/_confirmButton", "Activity(Clone)/GamePanel/Popwindow_bk/Btn_Close", "ReturnBonus.Panel(Clone)/CloseButton", "MammonPanle(Clone)/Close", "Tutorial_Entrance(Clone)/Guide_Board/" + tutorialButton })
        {
            if (until != null && close.StartsWith(until)) break;
            shown += s.Run("tree \"UI Root/" + close.Substring(0, close.IndexOf('/')) + "\"");
            s.Click("UI Root/" + close);
            s.Run("wait 3");
        }
        return shown;
    }

    public static void LogOut()
    {
        LoginManager.CurrentPlatform = Apollo.ApolloPlatform.None;
        LocalStorage.Uin = 0;
    }
}

[Collection("Session")]
public class PopupChainTests
{
    // The chain shows its popups one after another (the login notices, text and picture, the
    // activity centre, the return bonus's labels filled); once
    // closed, the lobby shows the activity icons (the activity page opens with the sign-in's
    // keys): the first charge's and the savings card's
    // offers, bought at the billing's rate, end unpaid; with no network the first charge's
    // refuses at once.
    [Fact]
    public void PopupChainThenActivityIconsAndFirstChargeUnpaid()
    {
        Session s = LobbySession.Login();
        try
        {
            Assert.Null(s.Find("UI Root/Activity(Clone)"));
            string shown = LobbySession.EndPopupChain(s);
            Assert.Contains("Welcome back", shown);
            Assert.Contains("NoticePicBoard(Clone)  [Destroy, NoticePicBoard]", shown);
            Assert.Contains("Title_Text  [UILabel \"Daily games\"]", shown);
            Assert.Contains("ReturnBonus.Panel(Clone)  [Panel, Destroy", shown);
            Assert.Matches("TopPrompt  \\[UILabel \"[^\"{}]+，欢迎回来！你已离开7天\"", shown);
            Assert.Contains("RequiredGamesPerDay  [UILabel \"每天完成3局对局\"]", shown);
            Assert.Contains("MammonPanle(Clone)  [MammonScript]", shown);
            Assert.Null(s.Find("PopupsController"));
            string icons = s.Run("tree \"UI Root/Activity/Activities/ActivitiesGrid\"");
            Assert.Contains("ActBtnLucky", icons);
            // the notices' reports were taken; the activity page carries the sign-in's keys
            Assert.Equal(6, Server.BehaviourReports[Server.Self.Uin + "@109"]);
            Assert.Matches("&skey=@[0-9a-f]{9}&webskey=[0-9a-f]{40}&", s.Run("click \"UI Root/Activity/Activities/ActivitiesGrid/ActBtn2\"") + s.Run("wait 1"));
            long diamonds = Server.Self.Diamonds;

            s.Click("UI Root/Activity/Activities/ActivitiesGrid/ActBtn3");
            s.Run("wait 2");
            Assert.Contains("_clickButtonLabel  [UILabel \"立即充值\"]", s.Run("tree \"UI Root/RechargeActivity(Clone)\""));
            // 6 at the rate of the shop's diamond packs
            Assert.Contains("buying 60 diamonds ends unpaid", s.Run("click \"UI Root/RechargeActivity(Clone)/ClickButton\""));
            s.Run("wait 2");
            s.Click("UI Root/Activity/Activities/ActivitiesGrid/ActBtn4");
            s.Run("wait 2");
            Assert.Contains("_clickButtonLabel  [UILabel \"立即前往\"]", s.Run("tree \"UI Root/RechargeActivity(Clone)\""));
            Assert.Contains("buying 300 diamonds ends unpaid", s.Run("click \"UI Root/RechargeActivity(Clone)/ClickButton\""));
            s.Run("wait 2");
            Assert.Equal(1, Server.Self.FirstChargeStatus);
            Assert.Equal(1, Server.Self.SavingsCardStatus);
            Assert.Equal(diamonds, Server.Self.Diamonds);
            s.Run("network off");
            s.Click("UI Root/Activity/Activities/ActivitiesGrid/ActBtn3");
            s.Run("wait 2");
            string refused = s.Run("click \"UI Root/RechargeActivity(Clone)/ClickButton\"");
            s.Run("network on");
            Assert.Contains("连接失败，请检查您的网络", refused);
            Assert.DoesNotContain("Pay stand-in", refused);
        }
        finally { LobbySession.LogOut(); }
    }
}

[Collection("Session")]
public class BrokeShopTests
{
    // A room the player can't afford offers the beans it needs at the broke-shop price; bought
    // with diamonds, the room is entered.
    [Fact]
    public void UnaffordableRoomOffersBeansAtTheBrokeShopPriceAndEnters()
    {
        Session s = LobbySession.Login();
        try
        {
            LobbySession.EndPopupChain(s);
            Server.Self.Beans = 1000;
            LocalStorage.Coin = 1000;
            Server.Self.Diamonds = 100;
            CGIManager.GetDiamondNumber();
            s.Run("wait 1");

            s.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
            s.Click("UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room2");
            s.Run("wait 1");
            Assert.Contains("Price  [UILabel \"80 兑换\"]", s.Run("tree \"UI Root/brokeShop(Clone)\""));
            s.Click("UI Root/brokeShop(Clone)/douzi0/btnBuy");
            s.Run("wait 3");

            Assert.Equal(20, Server.Self.Diamonds);
            Assert.Equal(121000, Server.Self.Beans);
            Assert.Equal("NewMainGame", UnityEngine.Application.loadedLevelName);
        }
        finally { LobbySession.LogOut(); }
    }
}

[Collection("Session")]
public class MissionTests
{
    const string Award = "UI Root/Activity(Clone)/GamePanel/Web_Content/Bottom_Texture/";

    // The missions window (the lobby's missions button) and the activity centre's "three games"
    // follow the hands played: unfinished, the activity's award is refused; after three hands at a
    // classic table, the return bonus's first day is done and both awards are claimed by clicks,
    // once (the missions button's dot and the activity entry's bubble tell of the award).
    [Fact]
    public void MissionsFinishedByPlayAreClaimed()
    {
        // a seed whose hands keep the beans within the first room's range (too many beans stop
        // the hands there)
        Environment.SetEnvironmentVariable("GAME_SERVER_SEED", "4");
        Session s = LobbySession.Login();
        try
        {
            LobbySession.EndPopupChain(s);
            long beans = Server.Self.Beans;
            s.Click("UI Root/EntriesBase/Entries/Activity");
            s.Run("wait 2");
            Assert.Contains("Title_Text  [UILabel \"Daily games\"]", s.Run("tree \"UI Root/Activity(Clone)/GamePanel/Web_Content\""));
            s.Click(Award + "Btn");
            s.Run("wait 2");
            Assert.Equal(beans, Server.Self.Beans);
            s.Click("UI Root/Activity(Clone)/GamePanel/Popwindow_bk/Btn_Close");
            s.Click("UI Root/bottomBar/Mission");
            s.Run("wait 2");
            string window = s.Run("tree \"UI Root/MissionSystemGUI(Clone)\"");
            Assert.Contains("missionTitleLable  [UILabel \"每日对局\"]", window);
            Assert.Contains("ProgressLabel  [UILabel \"0/3\"]", window);
            s.Click("UI Root/MissionSystemGUI(Clone)/Close");

            s.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
            s.Run("wait 1");
            s.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
            s.Run("wait 15");
            // each hand under trust, the next dealt from the result window
            for (int t = 0; t < 3000 && Server.Self.GameCount < 3; t++)
            {
                UnityEngine.GameObject result = s.Find("UI Root/GameWin(Clone)") ?? s.Find("UI Root/GameLose(Clone)");
                if (result != null) s.Click("UI Root/" + result.name + "/jixuBtn");
                else if (s.Find("UI Root/tuoguanPanel") == null)
                {
                    if (s.Find("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn") == null) s.Click("UI Root/topleft/XiaLaButton");
                    s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
                }
                s.Run("wait 1");
            }
            s.Run("wait 8");
            s.Click("UI Root/topleft/XiaLaButton");
            s.Click("UI Root/topleft/XiaLaButton/Panel/background1/exitBtn");
            s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
            s.Run("wait 5");
            Assert.Equal("XuanChang", UnityEngine.Application.loadedLevelName);
            LobbySession.EndPopupChain(s, until: "ReturnBonus");
            Assert.Equal(new[] { 1, 1, 0, 0 }, s.Find("ReturnBonus").GetComponent<ReturnBonus.Lifetime>().Data.TaskStatus);
            LobbySession.EndPopupChain(s);

            beans = Server.Self.Beans;
            // the back button (the root's) leaves the room list for the lobby
            s.Click("UI Root");
            Assert.NotNull(s.Find("UI Root/bottomBar/Mission/Dot"));
            s.Click("UI Root/bottomBar/Mission");
            s.Run("wait 2");
            s.Click("UI Root/MissionSystemGUI(Clone)/grid/00/MissionCommonButtonGo");
            s.Run("wait 2");
            Assert.Equal(beans + 1000, Server.Self.Beans);
            Assert.Equal("已领取", s.Find("UI Root/MissionSystemGUI(Clone)/grid/00/MissionCommonButtonGo/BtnLabel").GetComponent<UILabel>().text);
            Assert.Null(s.Find("UI Root/bottomBar/Mission/Dot"));
            s.Click("UI Root/MissionSystemGUI(Clone)/Close");
            s.Click("UI Root/EntriesBase/Entries/Activity");
            s.Run("wait 2");
            Assert.Contains("bubbleLab  [UILabel \"Daily games: award ready\"]", s.Run("tree \"UI Root/EntriesBase\""));
            s.Click(Award + "Btn");
            s.Run("wait 3");
            Assert.Equal(beans + 1000 + 2000, Server.Self.Beans);
            Assert.Equal(Server.Self.Beans, LocalStorage.Coin);
            Assert.Contains("Btn_Dis", s.Run("tree \"" + Award.TrimEnd('/') + "\""));
        }
        finally { LobbySession.LogOut(); }
    }
}

[Collection("Session")]
public class LuckyWheelTests
{
    const string Wheel = "UI Root/LuckyWheelNew(Clone)/Content/";

    // The daily bonus opens the lucky wheel with the day's free spin, which shows the server's
    // pick and the first login day's reward; then the diamond wheel: a spin the server's balance can't pay (the client counts 100)
    // is refused, one it can pay costs the wheel's price of 10. The wheel counts the days in a row
    // the player signed in on; its marquee tells the rewards won on it.
    [Fact]
    public void FreeSpinThenDiamondSpinsChargedOrRefused()
    {
        Session s = LobbySession.Login();
        try
        {
            Assert.Contains("ContinuousDay  [UILabel \"1\"]", s.Run("tree \"" + Wheel + "LuckyWheel/bg/ContinuousDay\""));
            Server.Self.Diamonds = 100;
            CGIManager.GetDiamondNumber();
            s.Run("wait 1");
            s.Click(Wheel + "LuckyWheel/wheel/go");
            s.Run("wait 10");
            string receive = s.Run("tree \"" + Wheel + "Receive\"");
            Assert.Matches("(Beans|Diamonds|Card counter)×[0-9]+", receive);
            Assert.Contains("LoginReward  [UITexture]\n      Label  [UILabel \"Beans×500\"]", receive);
            Assert.Equal(1, Server.WheelSpinsToday);
            Assert.Equal(receive.Contains("Diamonds×") ? 105 : 100, Server.Self.Diamonds);
            s.Click(Wheel + "Receive/Confirm");
            s.Run("wait 3");
            Assert.Contains("Label  [UILabel \"10\"]", s.Run("tree \"" + Wheel + "LuckyWheel/wheel/go\""));

            Server.Self.Diamonds = 5;
            s.Click(Wheel + "LuckyWheel/wheel/go");
            s.Run("wait 10");
            Assert.Equal(5, Server.Self.Diamonds);
            Assert.Equal(1, Server.WheelSpinsToday);
            Assert.Contains("连接失败", s.Run("tree \"UI Root/Alert(Clone)\""));
            s.Click("UI Root/Alert(Clone)/AlertBox/CenterButton");

            Server.Self.Diamonds = 100;
            LobbySession.EndPopupChain(s);
            Server.Self.LoginDays.UnionWith(new[] { DateTime.Today.AddDays(-1), DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-4) });
            s.Click("UI Root/Activity/Activities/ActivitiesGrid/ActBtnLucky");
            s.Run("wait 2");
            Assert.Contains("ContinuousDay  [UILabel \"3\"]", s.Run("tree \"" + Wheel + "LuckyWheel/bg/ContinuousDay\""));
            Assert.Contains("[FFFFFF]" + Server.Self.Nick + " won[-][DBBF54]", s.Run("tree \"" + Wheel + "LuckyWheel/bg/LedPanel\""));
            s.Click(Wheel + "LuckyWheel/wheel/go");
            s.Run("wait 10");
            Assert.Equal(2, Server.WheelSpinsToday);
            Assert.Equal(s.Run("tree \"" + Wheel + "Receive\"").Contains("Diamonds×") ? 95 : 90, Server.Self.Diamonds);
        }
        finally { LobbySession.LogOut(); }
    }
}

[Collection("Session")]
public class MemberPerkTests
{
    // Signed in with WeChat, the lobby's perk entry opens the WeChat members' perks with the game
    // centre's bonus of the config; its close button dismisses them.
    [Fact]
    public void WeChatPerksOpenFromTheLobbyAndClose()
    {
        Session s = LobbySession.Login("Platform=Wechat\nOpenId=5F1C0B7A2E9D4C3B8A6F0E1D2C3B4A59\nPf=wechat_m\nPfKey=1\nAccess=2\nPay=3\n");
        try
        {
            s.Click("UI Root/Container/Top Bar/PlayerInfo/WxTequan");
            Assert.Contains("percentLabel  [UILabel \"+5%\"]", s.Run("tree \"UI Root/WXMembersPrivillage(Clone)\""));
            s.Click("UI Root/WXMembersPrivillage(Clone)/CloseButton");
            s.Run("wait 1");
            Assert.Null(s.Find("UI Root/WXMembersPrivillage(Clone)"));
        }
        finally { LobbySession.LogOut(); }
    }
}
