using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The lobby, as the host runs it: the start, the agreement, a guest login into the XuanChang scene.
public class LobbyFixture
{
    public readonly Session Session;
    public readonly string Lobby;

    public LobbyFixture()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "lobby-tests-" + Guid.NewGuid().ToString("N")));
        // The anti-cheat manager is made once per process; an earlier in-process run destroyed it.
        typeof(TssUnityManager).GetField("_already_created", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Session = new Session();
        Session.Click("UI Root/UserAgreement(Clone)/AcceptButton");
        Session.Click("LoginManager/LoginBariAndroid/GuestButton");
        Session.Wait(5);
        Lobby = Session.Run("tree \"UI Root\"");
    }
}

[Collection("Session")]
public class LobbyTests : IClassFixture<LobbyFixture>
{
    readonly LobbyFixture f;
    public LobbyTests(LobbyFixture fixture) { f = fixture; }

    [Fact]
    public void LobbyShowsTheTopBarAndTheModes()
    {
        Assert.Contains("coinLabel  [UILabel \"20000\"]", f.Lobby);
        Assert.Contains("diamondLabel  [UILabel \"0\"]", f.Lobby);
        Assert.Contains("nickLabel  [UILabel \"" + LocalStorage.NickString + "\"]", f.Lobby);
        Assert.Contains("Label  [UILabel \"积分赛开放中\"]", f.Lobby);
    }

    // The room list opens on the classic rooms, and the one for 20000 beans (0 to 20000) is marked;
    // quick game enters it and the table scene loads.
    [Fact]
    public void RoomListAndQuickGame()
    {
        f.Session.Click("UI Root/Partitions/EntriesGameObject/Entries/Classic");
        string rooms = f.Session.Run("tree \"UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room0\"");
        Assert.Contains("breathingLight", rooms);
        Assert.DoesNotContain("breathingLight", f.Session.Run("tree \"UI Root/SelectScenePanel(Clone)/RoomScrollView/Grid/Room1\""));

        f.Session.Click("UI Root/SelectScenePanel(Clone)/QuickGamePanel/QuickGameButton");
        f.Session.Wait(3);
        Assert.Equal("NewMainGame", Application.loadedLevelName);
        Assert.Equal(14243u, LocalStorage.SceneId);
    }

    // The best room for a balance: the first whose recommended range holds it, else the cheapest.
    [Fact]
    public void BestRoomFollowsTheBeanBalance()
    {
        System.Collections.Generic.List<NewSceneDetailItem> rooms = new System.Collections.Generic.List<NewSceneDetailItem>
        {
            new NewSceneDetailItem { SceneID = 1, RecommendMinBean = 0, RecommendMaxBean = 20000 },
            new NewSceneDetailItem { SceneID = 2, RecommendMinBean = 20000, RecommendMaxBean = 200000 },
            new NewSceneDetailItem { SceneID = 3, RecommendMinBean = 200000, RecommendMaxBean = -1 },
        };
        SelectScenePanel panel = (SelectScenePanel)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(SelectScenePanel));
        long? coin = LocalStorage.Coin;
        try
        {
            LocalStorage.Coin = 5000;
            Assert.Equal(1u, panel.GetBestSceneID(rooms));
            LocalStorage.Coin = 150000;
            Assert.Equal(2u, panel.GetBestSceneID(rooms));
            LocalStorage.Coin = 9000000;
            Assert.Equal(3u, panel.GetBestSceneID(rooms));
        }
        finally { LocalStorage.Coin = coin; }
    }

    // Matches are kept when the client's version lies in their range and the login's platform is
    // allowed; the kept ones are then split by type.
    [Fact]
    public void MatchFiltersByVersionAndType()
    {
        Config.Match.MatchItem Item(uint id, string type, string versions, string guest)
        {
            return new Config.Match.MatchItem { ID = id, _type = type, AndroidClientVersionString = versions, AvailableFor = new Config.Match.AvailableFor { _qq = "1", _wechat = "1", _guest = guest } };
        }
        Apollo.ApolloPlatform platform = LoginManager.CurrentPlatform;
        try
        {
            LoginManager.CurrentPlatform = Apollo.ApolloPlatform.Guest;
            Config.Match.Root root = new Config.Match.Root();
            root.Match = root.FilterMatches(new[]
            {
                Item(1, "olympic", "3.0.0~9.9.99", "1"),
                Item(2, "challenge", "3.0.0~9.9.99", "1"),
                Item(3, "olympic", "4.0.0~9.9.99", "1"),
                Item(4, "challenge", "3.0.0~9.9.99", "0"),
            });
            Assert.Equal(new uint[] { 1, 2 }, Array.ConvertAll(root.Match, m => m.ID));
            root.DispatchMatchesByType();
            Assert.Equal(1u, Assert.Single(root.OlympicMatch).ID);
            Assert.Equal(2u, Assert.Single(root.ChallengeMatch).ID);
        }
        finally { LoginManager.CurrentPlatform = platform; }
    }
}
