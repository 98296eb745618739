using System;
using System.IO;
using Host;
using UnityAdapterShared;
using UnityEngine;
using ValviDor.Model;
using Xunit;

// The scripted tutorial (StreamingAssets/Tutorial/tutorial.min.json), entered from the lobby's
// settings after a guest sign-in, as the player reaches it.
public class TutorialFixture
{
    public readonly Session Session;

    public TutorialFixture()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "tutorial-tests-" + Guid.NewGuid().ToString("N")));
        Session = new Session();
        Session.Wait(1);
        Session.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        GameObject.FindObjectOfType<LoginManager>().onGuestButtonClick(null);
        Session.Wait(8);
    }
}

[Collection("Session")]
public class TutorialTests : IClassFixture<TutorialFixture>
{
    const string Cards = "UI Root/MainGameController/MyCard/L_Card(Clone)";
    readonly Session s;
    public TutorialTests(TutorialFixture fixture) { s = fixture.Session; }

    TutorialPlaySceneData Enter()
    {
        if (Application.loadedLevelName != "XuanChang") { ToolScene.LoadSceneAnsy(SceneNames.XuanChang); s.Wait(3); }
        s.Click("UI Root/topBar/SettingButton");
        s.Wait(1);
        s.Click("UI Root/SetingPanel(Clone)/Bg/tanchuang2/Tutorial_E2");
        s.Wait(3);
        return GameObject.FindObjectOfType<TutorialPlaySceneData>();
    }

    // From the first tip to the first trick, the player waiting on the table.
    void ToFirstTrick()
    {
        s.Click("UI Root/zany/mask");        // tip 0
        s.Wait(6);
        s.Click("UI Root/zany/click5");      // the call, then the rest of the deal
        s.Wait(10);
        s.Click("UI Root/zany/mask");        // tip 51: the bottom taken
        s.Wait(1);
        s.Click(Cards + "17");               // one of the forced bury selects all eight
        s.Click("UI Root/zany/click90");
        s.Wait(1);
        s.Click("UI Root/Tip Box 01");
    }

    [Fact]
    public void StepsAdvanceOnTheScriptedMoves()
    {
        TutorialPlaySceneData psd = Enter();
        Assert.Equal("Tutorial", Application.loadedLevelName);
        Assert.Equal(0, psd.StepIndex);
        ToFirstTrick();
        Assert.Equal(ZalnoMex.GAME_STATUS.GS_GIVE, psd.GameStatus);
        Assert.Equal(new[] { 23, 22, 19, 38, 37, 54, 53, 52 }, psd.GetBeneathCards());
        Assert.Equal(25, psd.GetMySelfCards().Length);

        s.Click(Cards + "14");
        s.Click("UI Root/PlayCardBtn");
        s.Wait(5);
        Assert.Equal(21, psd.GetMySelfCards().Length);
        Assert.Equal(new[] { 26, 26, 25, 25 }, psd.GetCurrentOutCards()[1]);
        Assert.Equal(-1, psd.whoisOnTurn);
        Assert.True(s.Find("UI Root/Tip Box 11").activeSelf);
        s.Click("UI Root/Tip Box 11");
        s.Wait(1);
        Assert.Equal(ZalnoMex.GAME_STATUS.GS_SETTLE, psd.GameStatus);
    }

    [Fact]
    public void AWrongCardIsRefused()
    {
        TutorialPlaySceneData psd = Enter();
        ToFirstTrick();
        int step = psd.StepIndex;
        s.Click(Cards + "00");
        s.Click("UI Root/PlayCardBtn");
        s.Wait(2);
        Assert.Equal(step, psd.StepIndex);
        Assert.Equal(25, psd.GetMySelfCards().Length);
        Assert.Null(psd.GetCurrentOutCards()[1]);
        s.Click("UI Root/XiaLaButton");
        s.Wait(3);
    }

    [Fact]
    public void EndsWithItsResultAndTheRewardRequest()
    {
        TutorialPlaySceneData psd = Enter();
        ToFirstTrick();
        s.Click(Cards + "14");
        s.Click("UI Root/PlayCardBtn");
        s.Wait(5);
        s.Click("UI Root/Tip Box 11");
        s.Wait(8);
        Assert.Contains("shengjiLabel  [UILabel \"升1级\"]", s.Run("tree \"UI Root/TutorialGameWin(Clone)\""));
        Assert.Equal(2, LocalStorage.M81Stat);
        long beans = Server.Self.Beans;

        s.Click("UI Root/TutorialGameWin(Clone)/jixuBtn");
        s.Wait(1);
        s.Click("UI Root/TutorialAcceptAward(Clone)/Receive/AcceptAward");
        s.Wait(3);
        Assert.Equal(3, Server.TutorialStatus(Server.Self.Uin));
        Assert.Equal(beans + Server.TutorialReward, Server.Self.Beans);
        Assert.Equal("XuanChang", Application.loadedLevelName);
        Assert.True(LocalStorage.IsShowTutorialEnd);
    }

    [Fact]
    public void LeavingMidwayReportsTheGiveUp()
    {
        Enter();
        s.Click("UI Root/zany/mask");
        s.Wait(2);
        int before = Server.TutorialGiveUps.Count;
        s.Click("UI Root/XiaLaButton");
        s.Wait(3);
        Assert.Equal(before + 1, Server.TutorialGiveUps.Count);
        Assert.Equal(Server.Self.Uin, Server.TutorialGiveUps[before]);
        Assert.Equal("XuanChang", Application.loadedLevelName);
    }
}
