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

    // Buying diamonds with money goes through the billing stand-in, which answers unpaid.
    [Fact]
    public void MoneyPurchaseEndsUnpaid()
    {
        bool bought = false;
        EventCenter.StandardDelegate onBought = args => bought = true;
        EventCenter.AddEventHandler(EventID.Event_BuyDiamondSucceed, onBought);
        long? diamonds = LocalStorage.Diamond;

        StoreNew.GetDiamond(new GoodsItem { Number = "60", Price = "6", Type = "diamond" });
        f.Session.Run("wait 1");
        EventCenter.RemoveEventHandler(EventID.Event_BuyDiamondSucceed, onBought);

        Assert.False(bought);
        Assert.Equal(diamonds, LocalStorage.Diamond);
    }

    // Beans bought with diamonds: the server's new balances come back; a short balance is refused.
    [Fact]
    public void BeansBoughtWithDiamondsAndRefusedWhenShort()
    {
        Server.Self.Diamonds = 100;
        long beans = Server.Self.Beans;
        CGIManager.GetDiamondNumber();
        f.Session.Run("wait 1");
        Assert.Equal(100, LocalStorage.Diamond);

        StoreNew.CheckExchangeItem(StoreNew.StoreType.NORMAL_SHOP, "goodsindex=243000001&buycount=1", "10");
        f.Session.Run("wait 1");
        Assert.Equal(90, LocalStorage.Diamond);
        Assert.Equal(beans + 10000, LocalStorage.Coin);

        Server.Self.Diamonds = 5;
        StoreNew.CheckExchangeItem(StoreNew.StoreType.NORMAL_SHOP, "goodsindex=243000001&buycount=1", "10");
        f.Session.Run("wait 1");
        Assert.Equal(90, LocalStorage.Diamond);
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

    // The missions window lists the daily missions with their progress; a finished one offers its award.
    [Fact]
    public void MissionsListedWithProgressAndAFinishedOneClaimable()
    {
        Server.Self.GameCount = 3;
        Singleton<UIEventManager>.Instance.ShowMissionSystemGUI();
        f.Session.Run("wait 2");
        string window = f.Session.Run("tree \"UI Root/MissionSystemGUI(Clone)\"");
        Assert.Contains("missionTitleLable  [UILabel \"每日胜利\"]", window);
        Assert.Contains("ProgressLabel  [UILabel \"0/1\"]", window);
        Assert.Contains("MissionCommonButtonGo  [UIButton, UISprite sprite=, AwardButton]", window);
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
        f.Session.Click("UI Root/StoreNew(Clone)/goodsGrid/243000001/Buy Button");
        f.Session.Run("wait 1");
        f.Session.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        f.Session.Run("wait 2");

        Assert.Equal(beans + 10000, Server.Self.Beans);
        Assert.True(Server.Self.Diamonds < 100);
        Assert.Equal(Server.Self.Diamonds, LocalStorage.Diamond);
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        f.Session.Run("wait 1");
    }

    // A finished mission's award button, swapped in for the old one, claims the award by a click.
    [Fact]
    public void FinishedMissionAwardClaimedByClick()
    {
        Server.Self.GameCount = 3;
        Singleton<UIEventManager>.Instance.ShowMissionSystemGUI();
        f.Session.Run("wait 2");
        long beans = Server.Self.Beans;

        f.Session.Click("UI Root/MissionSystemGUI(Clone)/grid/00/MissionCommonButtonGo");
        f.Session.Run("wait 2");

        Assert.Equal(beans + 1000, Server.Self.Beans);
        Assert.Single(Server.MissionsAwarded);
    }
}
