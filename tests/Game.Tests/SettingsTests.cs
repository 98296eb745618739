using System;
using System.IO;
using Host;
using UnityAdapterShared;
using UnityEngine;
using Xunit;

// The lobby's settings window and the windows it opens, by clicks, after a guest sign-in.
public class SettingsFixture : IDisposable
{
    public Session Session;
    public readonly string Data = Path.Combine(Path.GetTempPath(), "settings-tests-" + Guid.NewGuid().ToString("N"));

    public SettingsFixture()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Data);
        Session = NewProcess.Start();
        Session.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        Session.Click("LoginManager/LoginBariAndroid/GuestButton");
        Session.Wait(8);
    }

    // A new start on the same data folder that signs in again as a guest (a guest's record logs
    // in by its button).
    public void Restart()
    {
        Session = NewProcess.Start();
        Session.Wait(1);
        if (Application.loadedLevelName == "Login") Session.Click("LoginManager/LoginBariAndroid/GuestButton");
        Session.Wait(8);
    }

    public void Dispose()
    {
        LoginManager.CurrentPlatform = Apollo.ApolloPlatform.None;
        LocalStorage.Uin = 0;
    }
}

[Collection("Session")]
public class SettingsTests : IClassFixture<SettingsFixture>
{
    const string Panel = "UI Root/SetingPanel(Clone)/Bg/tanchuang2/";
    const string Music = Panel + "SwitchesGrid/MusicSwitchContainer/yinyueswitch";
    const string Sound = Panel + "SwitchesGrid/SFXSwitchContainer/yinxiaoswitch";
    readonly SettingsFixture f;
    Session s { get { return f.Session; } }

    public SettingsTests(SettingsFixture fixture)
    {
        f = fixture;
        if (Application.loadedLevelName != "XuanChang") f.Restart();
        s.Click("UI Root/topBar/SettingButton");
        s.Wait(1);
    }

    static AudioSource Background() { return Array.Find(GameManager.GetAudioManager().GetComponents<AudioSource>(), a => a.loop); }

    // Music and sound turned off stay off after a restart; music turned on again plays.
    [Fact]
    public void SoundSwitchesKeptAcrossARestart()
    {
        s.Click(Music);
        s.Click(Sound);
        Assert.True(Background().mute);

        f.Restart();
        Assert.Equal("XuanChang", Application.loadedLevelName);
        Assert.True(Background().mute);
        s.Click("UI Root/topBar/SettingButton");
        s.Wait(1);
        Assert.Contains("yinyueswitch  [UIButton, UISprite sprite=]", s.Run("tree \"" + Music + "\""));
        Assert.Contains("yinxiaoswitch  [UIButton, UISprite sprite=]", s.Run("tree \"" + Sound + "\""));

        s.Click(Music);
        s.Click(Sound);
        Assert.False(Background().mute);
        Assert.Contains("sprite=UI_Screen06_shezhi_on_01", s.Run("tree \"" + Music + "\""));
        s.Click("UI Root/SetingPanel(Clone)/Bg/CloseButton");
        s.Wait(1);
    }

    // The account button asks first, then signs out to the Login scene.
    [Fact]
    public void AccountButtonLogsOutToLogin()
    {
        s.Click(Panel + "zhanghaoyouke");
        s.Wait(1);
        Assert.Contains("确定要注销吗？", s.Run("tree \"UI Root/Alert(Clone)\""));
        s.Click("UI Root/Alert(Clone)/AlertBox/ConfirmButton");
        s.Wait(3);
        Assert.Equal("Login", Application.loadedLevelName);
        Assert.Null(LoginManager.GetAccountInfo());
    }

    // After a QQ sign-in the forum button opens the forum with the opencode, Base64 of "openid,
    // token,appid,1", escaped: its '+' (here from the token's '~') and '=' as %2B and %3D.
    [Fact]
    public void ForumButtonOpensTheForumWithTheOpencodeEscaped()
    {
        Session q = LobbySession.Login("Platform=QQ\nOpenId=DE284BB613AD4AA5B2A0BE74258FC36A\nPf=qq_m\nPfKey=1\nAccess=mF~9.B5f-4.1JqM\nPay=3\n");
        try
        {
            q.Click("UI Root/topBar/SettingButton");
            q.Wait(1);
            string opencode = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("DE284BB613AD4AA5B2A0BE74258FC36A,mF~9.B5f-4.1JqM,YOUR_QQ_APP_ID,1"));
            Assert.Contains("&opencode=" + opencode.Replace("+", "%2B").Replace("=", "%3D"), q.Run("click \"UI Root/SetingPanel(Clone)/Bg/luntanbg\""));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", f.Data);
            f.Restart();
        }
    }

    // About shows the version; help the official group's number; each closes back to settings.
    [Fact]
    public void AboutAndHelpShowTheirContentAndCloseBackToSettings()
    {
        s.Click(Panel + "guanyu");
        s.Wait(1);
        Assert.Null(s.Find("UI Root/SetingPanel(Clone)"));
        Assert.Contains("banbenhao  [UILabel \"版本号：V3.9.33\"]", s.Run("tree \"UI Root/guanyuPanel(Clone)\""));
        s.Click("UI Root/guanyuPanel(Clone)/CloseButton");
        s.Wait(1);
        Assert.Null(s.Find("UI Root/guanyuPanel(Clone)"));

        s.Click(Panel + "bangzhu");
        s.Wait(1);
        Assert.Contains("Label  [UILabel \"100000000\"]", s.Run("tree \"UI Root/bangzhuPanel(Clone)/QQqun\""));
        s.Click("UI Root/bangzhuPanel(Clone)/CloseButton");
        s.Wait(1);
        Assert.NotNull(s.Find("UI Root/SetingPanel(Clone)"));
        s.Click("UI Root/SetingPanel(Clone)/Bg/CloseButton");
        s.Wait(1);
    }

    // A feedback typed and sent: the server keeps it and the signed support record, the window says
    // it was sent and the log is uploaded.
    [Fact]
    public void FeedbackTypedAndSent()
    {
        int feedbacks = Server.Feedbacks.Count, records = Server.SupportMessages.Count, logs = Server.LogUploads;
        s.Click(Panel + "fankui");
        s.Wait(1);
        s.Run("type \"UI Root/fankuiPanel/content\" the cards are too small");
        s.Click("UI Root/fankuiPanel/submitbutton");
        s.Wait(2);

        Assert.Equal(feedbacks + 1, Server.Feedbacks.Count);
        Assert.StartsWith("the cards are too small\nNetwork: ", Server.Feedbacks[feedbacks].Text);
        Assert.Equal(939, Server.Feedbacks[feedbacks].ForumId);
        Assert.Equal(records + 1, Server.SupportMessages.Count);
        Assert.Contains("发送成功", s.Run("tree \"UI Root/PromptBox(Clone)\""));
        Assert.Equal(logs + 1, Server.LogUploads);
        s.Click("UI Root/fankuiPanel/CloseButton");
        s.Wait(1);
        s.Click("UI Root/SetingPanel(Clone)/Bg/CloseButton");
        s.Wait(1);
    }
}
