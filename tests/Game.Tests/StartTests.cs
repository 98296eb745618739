using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The start, as the host runs it: the Login scene with a fresh data folder (the agreement not yet
// accepted). The game keeps its managers in statics, so the class shares one run of the program.
public class StartFixture
{
    /// <summary>
    /// A new folder for each fixture, so the agreement starts unaccepted and no stored settings
    /// carry over from another run.
    /// </summary>
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
    public readonly Session Session;
    public readonly string StartScene;
    public readonly string StartTree;

    public StartFixture()
    {
        // This must be set before the Session is made, because the started program looks for its
        // data folder when it starts.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Session = new Session();
        // Taken right after start, before any test clicks or loads a scene, since every test of
        // this class changes the same run.
        StartScene = Application.loadedLevelName;
        StartTree = Session.Run("tree");
    }
}

/// <summary>
/// Tests in the "Session" collection never run in parallel with each other; the game's managers
/// live in statics that they all share.
/// </summary>
[Collection("Session")]
public class StartTests : IClassFixture<StartFixture>
{
    readonly StartFixture f;
    public StartTests(StartFixture fixture) { f = fixture; }

    static int Count(string name) { return Array.FindAll(GameObject.FindObjectsOfType<GameObject>(), g => g.name == name).Length; }

    [Fact]
    public void StartsIntoTheLoginScene()
    {
        Assert.Equal("Login", f.StartScene);
        Assert.Contains("GameManagerInstance  [GameManager, TSDKWrapper, AudioController, FriendManager, InviteFriendManager, ConfigProvider, ObjectPoolManager, GCloudVoiceManager", f.StartTree);
        string[] lines = f.StartTree.Replace("\r", "").Split('\n');
        Assert.Contains("LoginManager  [LoginManager]", lines);
        Assert.Contains("  LoginBariAndroid", lines);
        Assert.Contains(lines, l => l.StartsWith("  togSel  [UIToggle"));
        Assert.Contains("UI Root  [UIRoot, UIManager]", lines);
        // the SDK told the game's install path, where the log's config is looked for
        Assert.Equal(Path.Combine(f.DataDir, "Log243/LogConfig.xml"), SerializeCFGPath.GetPossibleWhiteListPath());
    }

    [Fact]
    public void AgreementOpensUntilAcceptedAndStaysAcceptedAfterARestart()
    {
        Assert.Contains("UserAgreement(Clone)  [UserAgreement]", f.StartTree);
        Assert.NotNull(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_UserAgreement));

        f.Session.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        Assert.Equal(1, LocalStorage.AcceptUserAgreement);
        Assert.Null(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_UserAgreement));
        Assert.Contains("togSel  [UIToggle =on]", f.Session.Run("tree LoginManager"));

        // A second start of the program on the same data.
        string output = NewProcess.Run(f.DataDir, "tree");
        Assert.Contains("togSel  [UIToggle =on]", output);
        Assert.DoesNotContain("UserAgreement", output);
    }

    [Fact]
    public void MessageBoxButtonRunsItsCallback()
    {
        bool ran = false;
        UIManager.GetInstance().ShowMessageBox("box text", () => ran = true);
        // The path is quoted because "UI Root" contains a space.
        Assert.Contains("TitleAndInfo  [UILabel \"box text\"]", f.Session.Run("tree \"UI Root/Alert(Clone)\""));

        f.Session.Click("UI Root/Alert(Clone)/AlertBox/CenterButton");
        Assert.True(ran);
        Assert.Null(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Message));
    }

    // The back key asks to quit; the box's cancel keeps the program running.
    [Fact]
    public void TheBackKeyAsksToQuit()
    {
        f.Session.Run("key Escape");
        Assert.Contains("确定要退出游戏？", f.Session.Run("tree \"UI Root/Alert(Clone)\""));
        f.Session.Click("UI Root/Alert(Clone)/AlertBox/CancelButton");
        Assert.Null(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Message));
    }

    [Fact]
    public void ManagersSurviveASceneSwitchAndReasonOneShowsTheSignedOutBox()
    {
        int begun = 0, finished = 0;
        EventCenter.StandardDelegate onBegin = a => begun++;
        EventCenter.StandardDelegate onFinish = a => finished++;
        EventCenter.AddEventHandler(EventID.Event_LoadLevelBegin, onBegin);
        EventCenter.AddEventHandler(EventID.Event_LoadLevelFinished, onFinish);
        GameObject manager = GameObject.Find("GameManagerInstance");

        ToolScene.LoadSceneAnsy(SceneNames.Loading, false, 1);
        f.Session.Wait(1);
        // Removed straight after the load, so later scene loads in this shared run do not keep
        // calling them and counting.
        EventCenter.RemoveEventHandler(EventID.Event_LoadLevelBegin, onBegin);
        EventCenter.RemoveEventHandler(EventID.Event_LoadLevelFinished, onFinish);

        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(1, begun);
        Assert.Equal(1, finished);
        Assert.Same(manager, GameObject.Find("GameManagerInstance"));
        // A second GameManagerInstance brought in by the new scene would make this count 2.
        Assert.Equal(1, Count("GameManagerInstance"));
        Assert.Single(manager.GetComponents<TSDKWrapper>());
        Assert.Single(manager.GetComponents<AudioController>());
        Assert.Single(manager.GetComponents<ConfigProvider>());
        Assert.NotNull(UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Message));
        Assert.Contains("您的帐号已在其他设备登录", f.Session.Run("tree \"UI Root/Alert(Clone)\""));

        // Back to the Login screen: still the one GameManager.
        ToolScene.LoadSceneAnsy(SceneNames.Login);
        f.Session.Wait(1);
        Assert.Equal("Login", Application.loadedLevelName);
        Assert.Equal(1, Count("GameManagerInstance"));
        // The wrapper GameManager hands out must be the one on the surviving object, not one on a
        // copy made by the scene load.
        Assert.Same(manager.GetComponent<TSDKWrapper>(), GameManager.GetTsdkManager());
    }
}
