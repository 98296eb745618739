using System;
using System.IO;
using Apollo;
using Host;
using UnityAdapterShared;
using UnityEngine;
using Xunit;

// The login jobs from the host's Login scene, each on a fresh data folder. The login buttons are
// wired in the scene, which is not written: their handlers are called as that wiring does.
[Collection("Session")]
public class LoginTests : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N"));

    public LoginTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    static Session SignIn(string button)
    {
        Session s = NewProcess.Start();
        LoginManager login = s.Find("LoginManager").GetComponent<LoginManager>();
        login.togSel.value = true;
        typeof(LoginManager).GetMethod(button).Invoke(login, new object[] { null });
        s.Run("wait 3");
        return s;
    }

    [Fact]
    public void GuestLoginTakesTheFiveConfigsIntoTheLobby()
    {
        SignIn("onGuestButtonClick");
        Assert.Equal("XuanChang", Application.loadedLevelName);
        Assert.True(GameManager.GetConfigManager().IsAllDownload());
        Assert.NotNull(GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>());
        Assert.Equal(Server.Self.Uin, LocalStorage.Uin);
        Assert.Equal("V" + Server.Self.Uin, LocalStorage.NickString);
    }

    // The network lost as a guest signs in: the five config downloads fail, each still ends, and
    // the lobby loads with the client's own copies (it stayed on the loading for good).
    [Fact]
    public void NetworkLostDuringTheConfigDownloadsStillReachesTheLobby()
    {
        Session s = NewProcess.Start();
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/GuestButton");
        s.Run("network off");
        s.Run("wait 5");
        s.Run("network on");
        Assert.Equal("XuanChang", Application.loadedLevelName);
        Assert.NotNull(GameManager.GetConfigManager().GetConfig<CommonConfig>());
    }

    // The guest notice's QQ button leaves the popup chain, signs the guest out and signs in with
    // QQ; the chain's requests made as it ended go nowhere (a reply of the old session threw in
    // the Login scene).
    [Fact]
    public void GuestNoticeSwitchesToQQ()
    {
        Session s = NewProcess.Start();
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/GuestButton");
        s.Run("wait 5");
        s.Click("UI Root/LuckyWheelNew(Clone)/Content/LuckyWheel/bg/close");
        s.Run("wait 2");
        string switched = s.Run("click \"UI Root/GuestGuideInGame(Clone)/QQButton\"") + s.Run("wait 6");
        Assert.Equal("XuanChang", Application.loadedLevelName);
        Assert.Equal(ApolloPlatform.QQ, LoginManager.CurrentPlatform);
        Assert.DoesNotContain("Exception = ", switched);
    }

    // A QQ sign-in reaches the lobby under the platform's nick; the real-name check's flag shows on
    // the player's own profile.
    [Fact]
    public void PlatformLoginShowsTheNickAndTheRealNameFlag()
    {
        Session s = NewProcess.Start();
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/QQButton");
        s.Run("wait 6");
        Assert.Equal(Server.Self.Nick, s.Find("UI Root/nickLabel").GetComponent<UILabel>().text);
        s.Click("UI Root/avatarFrame");
        s.Run("wait 2");
        Assert.NotNull(s.Find("UI Root/PersonalInfoPanel/Box/realname_flag"));
    }

    // A start by the QQ game center's wake-up link, the first (signed in with QQ by its button: the
    // link's account, not another) and after a QQ sign-in: the quick-login notify gets it, the lobby
    // opens the match lobby on the tab it names and reports the game-center privilege.
    [Fact]
    public void AWakeUpLinkOpensTheMatchTabItNamesAndReportsThePrivilege()
    {
        Session s = NewProcess.Start(null, "qq:gamedata=jumpType_0_x_2&launchfrom=sq_gamecenter");
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/QQButton");
        s.Run("wait 8");
        Assert.Null(s.Find("UI Root/Alert(Clone)"));
        Assert.Contains("TstClickArea  [UIToggle =on", s.Run("tree \"UI Root/MatchLobbyPanel/MatchTypeTab\""));
        s = NewProcess.Start(null, "qq:gamedata=jumpType_0_x_2&launchfrom=sq_gamecenter");
        s.Run("wait 8");
        Assert.Contains("TstClickArea  [UIToggle =on", s.Run("tree \"UI Root/MatchLobbyPanel/MatchTypeTab\""));
        Assert.Equal(1, Server.GameCenterPrivilege[Server.Self.Uin]);
    }

    [Fact]
    public void SecondStartLogsInAgainFromTheKeptRecord()
    {
        SignIn("onQQButtonClick");
        LocalStorage.AcceptUserAgreement = 1;
        string output = NewProcess.Run(data, "wait 3");
        Assert.Contains("NotifyLoginUin:" + LocalStorage.Uin, output);
        Assert.Contains("Load Scene Name = : XuanChang", output);
    }

    // The guest button, as the QQ and WeChat ones, signs in only with the agreement toggle on.
    [Fact]
    public void GuestButtonWaitsForTheAgreement()
    {
        Session s = NewProcess.Start();
        s.Click("LoginManager/LoginBariAndroid/GuestButton");
        s.Run("wait 1");
        Assert.NotNull(s.Find("LoginManager/selTips"));
        Assert.Null(LoginManager.GetAccountInfo());
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/GuestButton");
        s.Run("wait 3");
        Assert.Equal("XuanChang", Application.loadedLevelName);
    }

    // The links beside the agreement toggle open its two pages, which close again.
    [Fact]
    public void AgreementPagesOpenFromTheLoginScreen()
    {
        Session s = NewProcess.Start();
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/Agreement2Button");
        Assert.NotNull(s.Find("UI Root/UserAgreement(Clone)/Agreement2"));
        Assert.Null(s.Find("UI Root/UserAgreement(Clone)/Agreement1"));
        s.Click("UI Root/UserAgreement(Clone)/CloseButton");
        s.Click("LoginManager/Agreement1Button");
        Assert.NotNull(s.Find("UI Root/UserAgreement(Clone)/Agreement1"));
        s.Click("UI Root/UserAgreement(Clone)/CloseButton");
        s.Run("wait 1");
        Assert.Null(s.Find("UI Root/UserAgreement(Clone)"));
    }

    // A newer version on the server: the lobby's popup chain opens with the update notice, its
    // text and download path; closing it goes on to the next popup.
    [Fact]
    public void NewerVersionShowsTheUpdateNoticeThatCloses()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", "3.10.0");
        try
        {
            Session s = SignIn("onGuestButtonClick");
            s.Run("wait 2");
            Assert.Contains("ShowUpdateNotice URL:http://cdn.localhost/update/3.10.0.apk", s.Output);
            Assert.Contains("ContentLabel  [UILabel \"Version 3.10.0 is out; this one is 3.9.33.\"", s.Run("tree \"UI Root/Update_Alternative(Clone)\""));
            Assert.DoesNotContain("Displaying popup #1.", s.Output);
            s.Click("UI Root/Update_Alternative(Clone)/CancelButton");
            s.Run("wait 2");
            Assert.Null(s.Find("UI Root/Update_Alternative(Clone)"));
            Assert.Contains("Displaying popup #1.", s.Output);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", null);
        }
    }

    // The update notice's download: the progress window follows the SDK's download to its end.
    [Fact]
    public void UpdateNoticeDownloadsTheNewVersion()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", "3.10.0");
        try
        {
            Session s = SignIn("onGuestButtonClick");
            s.Run("wait 2");
            s.Click("UI Root/Update_Alternative(Clone)/ConfirmButton");
            s.Run("wait 1");
            Assert.Null(s.Find("UI Root/Update_Alternative(Clone)"));
            Assert.Matches("Speed  \\[UILabel \"[1-9][0-9.]*M/48.0M\"", s.Run("tree \"UI Root/DownloadProgress(Clone)\""));
            s.Run("wait 4");
            Assert.Contains("UpdateApp success:1", s.Output);
            Assert.Contains("Speed  [UILabel \"48.0M/48.0M\"]", s.Run("tree \"UI Root/DownloadProgress(Clone)\""));
            Assert.Contains("Tips  [UILabel \"游戏正在解压，待会儿记得点安装哟！\"]", s.Run("tree \"UI Root/DownloadProgress(Clone)\""));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", null);
        }
    }

    // A QQ player buys a scene skin with diamonds and puts it in use; the settings window shows one
    // logout button, which signs out. The same QQ account then starts the game on another device
    // (a new data folder), so the lobby asks the server for the skin at the sign-in: the skin is in
    // use again.
    [Fact]
    public void SkinInUseComesBackFromTheServerAfterSignOutAndIn()
    {
        Session s = NewProcess.Start();
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/QQButton");
        s.Run("wait 3");
        Server.Self.Diamonds = 20;
        CGIManager.GetDiamondNumber();
        s.Run("wait 5");
        s.Click("UI Root/topBar/Add Coin Button");
        s.Run("wait 2");
        s.Click("UI Root/StoreNew(Clone)/sceneSkinTab");
        s.Run("wait 2");
        s.Click("UI Root/StoreNew(Clone)/sceneSkinPanel/sceneSkinScrollView/Goods Grid/Goods SceneSkin Item(Clone)#2");
        s.Click("UI Root/StoreNew(Clone)/sceneSkinPanel/btn_skinPay");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Run("wait 2");
        s.Click("UI Root/StoreNew(Clone)/sceneSkinPanel/btn_skinState");
        s.Click("UI Root/StoreNew(Clone)/Close Button");
        s.Run("wait 1");
        s.Click("UI Root/topBar/SettingButton");
        s.Run("wait 1");
        Assert.Null(s.Find("UI Root/SetingPanel(Clone)/Bg/tanchuang2/zhanghaoyouke"));
        s.Click("UI Root/SetingPanel(Clone)/Bg/tanchuang2/zhanghao");
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Run("wait 3");
        Assert.Equal("Login", Application.loadedLevelName);
        Directory.CreateDirectory(data + "-other");
        File.Copy(Path.Combine(data, "ApolloAccount.QQ.txt"), Path.Combine(data + "-other", "ApolloAccount.QQ.txt"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data + "-other");
        s = NewProcess.Start();
        s.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        s.Click("LoginManager/LoginBariAndroid/QQButton");
        s.Run("wait 6");
        Assert.Contains("UIEventManager:SceneSkinController:szData:243020001", s.Output);
        s.Click("UI Root/topBar/SettingButton");
        s.Run("wait 1");
        Assert.Contains("Lab_name  [UILabel \"绿野场景\"]", s.Run("tree \"UI Root/SetingPanel(Clone)/Bg/tanchuang2/CurrentSceneSkin\""));
    }

    // The PC lobby started on its own, as a signed-in player reaches the lobby: its banner carousel
    // (no template shown) turns to the next banner and back, one page dot on, a dot's click turns to its banner, a
    // banner's click opens its link, and the QQ-group link opens the group's page.
    [Fact]
    public void PCLobbyTurnsItsBannersAndOpensTheQQGroup()
    {
        Session s = NewProcess.Start("PCXuanChang");
        Assert.NotNull(s.Find("UI Root/Banner/content/banner1"));
        Assert.Null(s.Find("UI Root/Banner/DotPrefab"));
        Assert.Null(s.Find("UI Root/Banner/BannerPrefab"));
        s.Run("wait 5");
        Assert.True(s.Find("UI Root/Banner/ChangeButton/Grid/1").GetComponent<UIToggle>().value);
        s.Run("wait 5");
        Assert.True(s.Find("UI Root/Banner/ChangeButton/Grid/0").GetComponent<UIToggle>().value);
        Assert.False(s.Find("UI Root/Banner/ChangeButton/Grid/1").GetComponent<UIToggle>().value);
        s.Run("click \"UI Root/Banner/ChangeButton/Grid/1\"");
        s.Run("wait 2");
        Assert.Equal(-332f, s.Find("UI Root/Banner/content").transform.localPosition.x);
        Assert.Contains("open url http://service.localhost/news", s.Run("click \"UI Root/Banner/content/banner1\""));
        Assert.Contains("OpenURL: http://service.localhost/group", s.Run("click \"UI Root/Banner/QQGroupButton\""));
    }

    // A player below the relief line after a hand gets the relief beans: the tip shows at the
    // table and the table shows the new balance.
    [Fact]
    public void ReliefBeansAfterAHandBelowTheLine()
    {
        Session s = SignIn("onGuestButtonClick");
        Server.Self.Beans = 0;
        s.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
        s.Run("wait 2");
        s.Click("UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room0");
        s.Run("wait 4");
        s.Click("UI Root/QuickGameButton");
        s.Run("wait 14");
        s.Click("UI Root/topleft/XiaLaButton");
        s.Click("UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn");
        for (int t = 0; t < 300 && s.Find("UI Root/UTips(Clone)") == null; t++) s.Run("wait 1");
        s.Run("wait 2");

        Assert.Contains("Your beans fell below 1000: the relief gives you 2000.", s.Run("tree \"UI Root/UTips(Clone)\""));
        Assert.True(Server.Self.Beans >= Server.ReliefLine);
        Assert.Equal(Server.Self.Beans.ToString(), s.Find("UI Root/xiabian/Label(dou)").GetComponent<UILabel>().text);
    }

    [Fact]
    public void LoginEndWithoutReplyFailsAfterItsTimeLimit()
    {
        Session s = NewProcess.Start();
        object result = null;
        EventCenter.StandardDelegate got = args => result = args[0];
        EventCenter.AddEventHandler(EventID.Event_LoginEvent, got);
        GameManager.GetTsdkManager().PrepareLoginHandler();
        s.Run("wait 29");
        Assert.Null(result);
        s.Run("wait 2");
        EventCenter.RemoveEventHandler(EventID.Event_LoginEvent, got);
        Assert.Equal(ApolloResult.Timeout, result);
    }
}

