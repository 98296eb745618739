using Xunit;

[Collection("Session")]
public class RankingTests : IClassFixture<SocialFixture>
{
    const string Grid = "UI Root/Partitions/RankingPanel/RankingBase/OpenRanking/BG/Ranking Normal Face(Clone)/Ranking Scroll Face/ViewUIGrid";
    readonly SocialFixture f;
    public RankingTests(SocialFixture fixture) { f = fixture; }

    // The lobby ranking, opened by its button, shows a row for each player of the server's
    // ranking (the player and its friends); the first row's head icon opens that player's profile.
    [Fact]
    public void LobbyRankingShowsTheRowsAndOpensAProfile()
    {
        f.Session.Run("click \"UI Root/Partitions/RankingPanel/RankingBase/OpenRanking\"");
        string rows = f.Session.Run("wait 2") + f.Session.Run("tree \"" + Grid + "\"");
        Assert.True(LocalStorage.RankingList.Count > 1);
        Assert.Contains(LocalStorage.RankingList, item => item.Uin == LocalStorage.Uin);
        Assert.Equal(LocalStorage.RankingList.Count, f.Session.Find(Grid).GetComponentsInChildren<RankingRowFace>().Length);
        Assert.Contains("RankIcon  [UISprite sprite=iconlobby1]", rows);
        f.Session.Run("click \"" + Grid + "/Ranking Row Face(Clone)/HeadIcon\"");
        string profile = f.Session.Run("wait 1") + f.Session.Run("tree \"UI Root/PersonalInfoPanel\"");
        Assert.Contains("Number  [UILabel \"" + LocalStorage.RankingList[0].Uin + "\"]", profile);
        Assert.Contains("NicknameField  [UILabel \"" + LocalStorage.RankingList[0].Name + "\"]", profile);
    }
}
