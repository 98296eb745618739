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
        // The anti-cheat manager is made once per process; an earlier in-process run destroyed it.
        typeof(TssUnityManager).GetField("_already_created", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Session = new Session();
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

    // The daily bonus opens the lucky wheel with the free spin; the spin shows the server's pick.
    [Fact]
    public void LuckyWheelSpinShowsTheServersPick()
    {
        Server.Self.Diamonds = 100;
        CGIManager.GetDiamondNumber();
        f.Session.Run("wait 1");
        int spins = Server.WheelSpinsToday;

        f.Session.Click("UI Root/LuckyWheelNew(Clone)/Content/LuckyWheel/wheel/go");
        f.Session.Run("wait 10");

        Assert.Equal(spins + 1, Server.WheelSpinsToday);
        Assert.Equal(0, Server.WheelFreeSpins);
        string receive = f.Session.Run("tree \"UI Root/LuckyWheelNew(Clone)/Content/Receive\"");
        Assert.Matches("(Beans|Diamonds|Card counter)×[0-9]+", receive);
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

    // The lobby's activity entry opens the activity centre on its first activity; its finished
    // mission's award is claimed by a click, once.
    [Fact]
    public void ActivityCentreAwardClaimedByClick()
    {
        long beans = Server.Self.Beans;
        f.Session.Click("UI Root/EntriesBase/Entries/Activity");
        f.Session.Run("wait 2");
        string page = f.Session.Run("tree \"UI Root/Activity(Clone)/GamePanel/Web_Content\"");
        Assert.Contains("Title_Text  [UILabel \"Daily games\"]", page);
        Assert.Contains("Label  [UILabel \"领取奖励\"]", page);

        f.Session.Click("UI Root/Activity(Clone)/GamePanel/Web_Content/Bottom_Texture/Btn");
        f.Session.Run("wait 3");

        Assert.Equal(beans + 2000, Server.Self.Beans);
        Assert.Equal(Server.Self.Beans, LocalStorage.Coin);
        Assert.Contains("Btn_Dis", f.Session.Run("tree \"UI Root/Activity(Clone)/GamePanel/Web_Content/Bottom_Texture\""));
        UIManager.GetInstance().HideWindow(WindowID.WindowID_ActivityUI);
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

    // A skin held is put in use from the shop's skin tab; the server keeps it.
    [Fact]
    public void SceneSkinPutInUseFromTheShop()
    {
        OpenShop("sceneSkinTab", 243020001, 1);
        f.Session.Click("UI Root/StoreNew(Clone)/btn_skinState");
        f.Session.Run("wait 2");

        Assert.Equal("243020001&1", Server.Skin);
        Assert.Equal(243020001u, LocalStorage.currentUsingSceneSkin);
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        f.Session.Run("wait 1");
    }

    // The missions window lists the daily missions with their progress; a finished mission's award
    // button, swapped in for the old one, claims the award by a click.
    [Fact]
    public void FinishedMissionAwardClaimedByClick()
    {
        Server.Self.GameCount = 3;
        Singleton<UIEventManager>.Instance.ShowMissionSystemGUI();
        f.Session.Run("wait 2");
        string window = f.Session.Run("tree \"UI Root/MissionSystemGUI(Clone)\"");
        Assert.Contains("missionTitleLable  [UILabel \"每日胜利\"]", window);
        Assert.Contains("ProgressLabel  [UILabel \"0/1\"]", window);
        long beans = Server.Self.Beans;

        f.Session.Click("UI Root/MissionSystemGUI(Clone)/grid/00/MissionCommonButtonGo");
        f.Session.Run("wait 2");

        Assert.Equal(beans + 1000, Server.Self.Beans);
        Assert.Single(Server.MissionsAwarded);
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
    public static Session Login()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "offers-tests-" + Guid.NewGuid().ToString("N")));
        typeof(TssUnityManager).GetField("_already_created", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Session s = new Session();
        // The table's message centres are made once per process: made again for this run's SDK.
        ValviDor.Model.GameMsgCenter.Instance.Destory();
        ValviDor.Model.OtherMsgCenter.Instance.Destory();
        ValviDor.Model.GameMsgCenter center = ValviDor.Model.GameMsgCenter.Instance;
        ValviDor.Model.OtherMsgCenter other = ValviDor.Model.OtherMsgCenter.Instance;
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/GuestButton");
        s.Run("wait 8");
        return s;
    }

    // Closes each popup of the chain in turn: the daily bonus's wheel, the guest notice, the login
    // notices, the return bonus, the mascot; returns what the chain showed.
    public static string EndPopupChain(Session s)
    {
        string shown = "";
        foreach (string close in new[] { "LuckyWheelNew(Clone)/Content/LuckyWheel/bg/close", "GuestGuideInGame(Clone)/CloseButton", "Notice_Board(Clone)/_confirmButton", "Notice_Board(Clone)/_cancelButton", "ReturnBonus.Panel(Clone)/CloseButton", "MammonPanle(Clone)/Close" })
        {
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
    // The chain shows its popups one after another; once closed, the lobby shows the activity
    // icons, and the first charge's offer ends unpaid.
    [Fact]
    public void PopupChainThenActivityIconsAndFirstChargeUnpaid()
    {
        Session s = LobbySession.Login();
        try
        {
            string shown = LobbySession.EndPopupChain(s);
            Assert.Contains("Welcome back", shown);
            Assert.Contains("ReturnBonus.Panel(Clone)  [Panel, Destroy, Lifetime]", shown);
            Assert.Contains("MammonPanle(Clone)  [MammonScript]", shown);
            Assert.Null(s.Find("PopupsController"));
            string icons = s.Run("tree \"UI Root/Activity/Activities/ActivitiesGrid\"");
            Assert.Contains("ActBtnLucky", icons);
            long diamonds = Server.Self.Diamonds;

            s.Click("UI Root/Activity/Activities/ActivitiesGrid/ActBtn4");
            s.Run("wait 2");
            Assert.Contains("_clickButtonLabel  [UILabel \"立即充值\"]", s.Run("tree \"UI Root/RechargeActivity(Clone)\""));
            s.Click("UI Root/RechargeActivity(Clone)/ClickButton");
            s.Run("wait 2");
            Assert.Equal(1, Server.FirstChargeStatus);
            Assert.Equal(diamonds, Server.Self.Diamonds);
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
            s.Click("UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room1");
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
