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

    // From the first tip to the first trick: the call, the opponent's pair over it and the joker
    // pair over that, the banker told, the bottom taken, the forced bury.
    static void ToFirstTrick(Session s)
    {
        s.Click("UI Root/zany/mask");        // tip 0
        s.Wait(6);
        s.Click("UI Root/zany/click5");      // the call, then the rest of the deal
        s.Wait(10);
        s.Click("UI Root/zany/tipBox20/tipBox20/button");
        s.Wait(1);
        s.Click("UI Root/zany/click30");     // the joker pair over the opponent's
        s.Wait(3);
        s.Click("UI Root/zany/mask");        // tip 40: the banker
        s.Wait(1);
        s.Click("UI Root/zany/mask");        // tip 51: the bottom taken
        s.Wait(1);
        s.Click(Cards + "17");               // one of the forced bury selects all eight
        s.Click("UI Root/zany/click90");
        s.Wait(1);
        s.Click("UI Root/zany/tipBox60/button");
        s.Wait(1);
        s.Click("UI Root/Tip Box 01");
    }

    // Each round's tap (it selects the round's play) and the tip box that ends the round.
    static readonly string[][] Rounds = { new[] { "14", "Tip Box 11" }, new[] { "09", null }, new[] { "12", "Tip Box 31" }, new[] { "07", null }, new[] { "04", null }, new[] { "01", "Tip Box 61" } };

    // A new guest's lobby offers the tutorial; its six rounds run by taps to the result and the
    // reward, and back in the lobby the closing popup offers it again.
    [Fact]
    public void ANewGuestIsGuidedThroughItsSixRoundsAndOfferedItAgain()
    {
        Session g = LobbySession.Login();
        Assert.Contains("Label  [UILabel \"立即开始\"]", LobbySession.EndPopupChain(g, "Button_Pos"));
        TutorialPlaySceneData psd = GameObject.FindObjectOfType<TutorialPlaySceneData>();
        Assert.Null(g.Find("UI Root/FullScreenMasker"));   // the bury's mask, not the deal's
        ToFirstTrick(g);
        Assert.Equal(new[] { 40, 39, 38, 55, 54, 71, 70, 68 }, psd.GetBeneathCards());
        int[] left = new int[Rounds.Length];
        for (int i = 0; i < Rounds.Length; i++)
        {
            g.Click(Cards + Rounds[i][0]);
            g.Click("UI Root/PlayCardBtn");
            g.Wait(6);
            left[i] = psd.GetMySelfCards().Length;
            if (Rounds[i][1] != null) g.Click("UI Root/" + Rounds[i][1]);
            g.Wait(4);
        }
        Assert.Equal(new[] { 21, 15, 13, 5, 4, 0 }, left);
        Assert.Equal(ZalnoMex.GAME_STATUS.GS_SETTLE, psd.GameStatus);
        g.Wait(7);
        string result = g.Run("tree \"UI Root/TutorialGameWin(Clone)\"");
        Assert.Contains("shengjiLabel  [UILabel \"升1级\"]", result);
        Assert.Contains("ScoreLabel  [UILabel \"70\"]", result);
        Assert.Contains("Level  [TweenNumber, UILabel \"3\"]", result);
        long beans = Server.Self.Beans;

        g.Click("UI Root/TutorialGameWin(Clone)/jixuBtn");
        g.Wait(1);
        g.Click("UI Root/TutorialAcceptAward(Clone)/Receive/AcceptAward");
        g.Wait(3);
        Assert.Equal(3, Server.TutorialStatus(Server.Self.Uin));
        Assert.Equal(beans + Server.TutorialReward, Server.Self.Beans);
        Assert.Contains("[u]没明白，再学一遍[/u]", LobbySession.EndPopupChain(g));
        Assert.Equal("Tutorial", Application.loadedLevelName);
    }

    [Fact]
    public void AWrongCardIsRefused()
    {
        TutorialPlaySceneData psd = Enter();
        ToFirstTrick(s);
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
