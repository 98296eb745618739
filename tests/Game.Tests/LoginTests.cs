using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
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
        // A new start of the program: the anti-cheat manager is made again, as in a new process.
        typeof(TssUnityManager).GetField("_already_created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    static Session SignIn(string button)
    {
        Session s = new Session();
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

    [Theory]
    [InlineData("onQQButtonClick", ApolloPlatform.QQ)]
    [InlineData("onWeChatButtonClick", ApolloPlatform.Wechat)]
    public void PlatformLoginSignsInAndPassesTheRealNameCheck(string button, ApolloPlatform platform)
    {
        SignIn(button);
        Assert.Equal("XuanChang", Application.loadedLevelName);
        Assert.Equal(platform, LoginManager.GetAccountInfo().Platform);
        Assert.Equal(Server.Self.Nick, LocalStorage.NickString);
        Assert.Equal(1, LocalStorage.IsRealName);
    }

    // A start by the QQ game center's wake-up link, after a QQ sign-in: the quick-login notify gets
    // it, the lobby opens the match lobby on the tab it names and reports the game-center privilege.
    [Fact]
    public void AWakeUpLinkOpensTheMatchTabItNamesAndReportsThePrivilege()
    {
        SignIn("onQQButtonClick");
        // a new start of the program: no one signed in yet
        LocalStorage.AcceptUserAgreement = 1;
        LocalStorage.Uin = 0;
        typeof(TssUnityManager).GetField("_already_created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Session s = new Session(null, null, "qq:gamedata=jumpType_0_x_2&launchfrom=sq_gamecenter");
        s.Run("wait 8");
        Assert.Contains("TstClickArea  [UIToggle =on", s.Run("tree \"UI Root/MatchLobbyPanel/MatchTypeTab\""));
        Assert.Equal(1, Server.GameCenterPrivilege[Server.Self.Uin]);
    }

    [Fact]
    public void SecondStartLogsInAgainFromTheKeptRecord()
    {
        SignIn("onQQButtonClick");
        LocalStorage.AcceptUserAgreement = 1;
        ProcessStartInfo p = new ProcessStartInfo("dotnet", "host.dll");
        p.WorkingDirectory = AppContext.BaseDirectory;
        p.Environment["GAME_DATA_DIR"] = data;
        p.RedirectStandardInput = true;
        p.RedirectStandardOutput = true;
        using (Process host = Process.Start(p))
        {
            host.StandardInput.WriteLine("wait 3");
            host.StandardInput.WriteLine("quit");
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            Assert.Contains("NotifyLoginUin:" + LocalStorage.Uin, output);
            Assert.Contains("Load Scene Name = : XuanChang", output);
        }
    }

    [Fact]
    public void LogoutReturnsToLoginAndSignsOut()
    {
        Session s = SignIn("onGuestButtonClick");
        GameManager.GetTsdkManager().Logout(true);
        s.Run("wait 2");
        Assert.Equal("Login", Application.loadedLevelName);
        Assert.Null(LoginManager.GetAccountInfo());
    }

    [Fact]
    public void VersionCheckGetsItsAnswer()
    {
        Session s = new Session();
        Assert.Contains("RspVersionUpdateInfo success.", s.Output);
        Assert.Null(s.Find("Update"));
    }

    [Fact]
    public void LoginEndWithoutReplyFailsAfterItsTimeLimit()
    {
        Session s = new Session();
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
