/*
 * Fills one leaderboard row, either from a TstRankInfo entry or from the player's own stored rank
 * data. Init shows an icon for ranks 1 to 3 and a number or fixed label otherwise, highlights the
 * player's own row, and picks the name and score to show. Rows are reused, so the first Init saves
 * the default colors and star sprite, and later calls restore them for rows that are no longer the
 * player's.
 */
using Tst;
using UnityEngine;


public class TstRankItem : MonoBehaviour
{
    public UISprite RankImage;  //排行图片
    public UILabel RankNum;     //排行数字
    public UILabel Name;        //名字
    public UILabel Score;       //得分
    public UISprite star;				//人为标记的星星

    /// <summary>
    /// Indexed by rank; only indices 1 to 3 are read.
    /// </summary>
    private readonly string[] _rankIcons = new[]
    {
        "",
        "iconlobby1",
        "iconlobby2",
        "iconlobby3",
        ""
    };

    private bool _defaultsSaved;
    private Color _scoreColor, _nameColor, _rankNumColor;
    private string _starSprite;

    public void Init(RenviNor.TstRankInfo info, bool isSelf = false)
    {
        Score.text = info.iBestScore.ToString();
        if (info.iRank > 0 && info.iRank < 4)
        {
            RankNum.gameObject.SetActive(false);
            RankImage.gameObject.SetActive(true);
            RankImage.spriteName = _rankIcons[info.iRank];
        }
        else
        {
            RankNum.gameObject.SetActive(true);
            RankImage.gameObject.SetActive(false);
            // A rank of 0 or below shows the fixed unranked label.
            RankNum.text = info.iRank > 0 ? info.iRank.ToString() : "未上榜";
        }
		//人为标记星星和名字变色
		if (!_defaultsSaved)
		{
			_scoreColor = Score.color;
			_nameColor = Name.color;
			_rankNumColor = RankNum.color;
			_starSprite = star.spriteName;
			_defaultsSaved = true;
		}
		// Only a matching uin triggers the highlight; isSelf alone changes the text but not the
		// colors.
		if(LocalStorage.Uin == info.dwUin)
		{
			Score.GetComponent<UILabel>().color = new Color32(235,93,43,255);
			Name.GetComponent<UILabel>().color = new Color32(235,93,43,255);
			RankNum.GetComponent<UILabel>().color = new Color32(235,93,43,255);
			star.GetComponent<UISprite>().spriteName = "star1";
		}
		else
		{
			Score.color = _scoreColor;
			Name.color = _nameColor;
			RankNum.color = _rankNumColor;
			star.spriteName = _starSprite;
		}
        if (info.dwUin == LocalStorage.Uin || isSelf)
        {
            Name.text = LocalStorage.NickString;
            // The player's own row shows the stored score instead of the iBestScore set above.
            Score.text = LocalStorage.TstRankInfo.iScore.ToString();
        }
        else
        {
            // Without extra info, the name falls back to the letter V followed by the uin.
            Name.text = info.nExtLen != 0 ? TSDKWrapper.GetString(info.szExtInfo, 0) : "V" + info.dwUin;
        }
    }

    public void InitSelf()
    {
        // Sets text only; visibility, the rank icon and the colors stay as they were.
        int num = LocalStorage.TstRankInfo.iMyGlobalRank;
        RankNum.text = num > 0 ? num.ToString() : "未上榜";
        Name.text = LocalStorage.NickString;

        Score.text = LocalStorage.TstRankInfo.iScore.ToString();
    }
}
