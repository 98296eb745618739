/*
 * Fills one row of the match ranking list. Awake finds the four child widgets, and Init sets them
 * from one player's record: ranks 1 to 3 show a medal sprite, and any other rank shows a number or
 * a fixed label.
 */
using UnityEngine;

public class InMatchGameRankItem : MonoBehaviour {
    private UISprite RankImage;
    private UILabel RankNum;
    private UILabel Name;
    private UILabel Score;

    /// <summary>
    /// The array is indexed directly by rank, and only indices 1 to 3 are read.
    /// </summary>
    private readonly string[] _rankIcons = { string.Empty, "first", "second", "third", string.Empty };

    private void Awake()
    {
        RankImage = transform.Find("rankimage").GetComponent<UISprite>();
        RankNum = transform.Find("ranknum").GetComponent<UILabel>();
        Name = transform.Find("name").GetComponent<UILabel>();
        Score = transform.Find("score").GetComponent<UILabel>();
    }

    public void Init(RenviNor.RspMatchPlayerRankInfo info)
    {
        Score.text = info.iTotalScore.ToString();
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
            // A rank of 0 or below shows fixed text instead of a number.
            RankNum.text = info.iRank > 0 ? info.iRank.ToString() : "未上榜";
        }

        // The nickname field is turned into text by TSDKWrapper.GetString.
        Name.text = TSDKWrapper.GetString(info.szNickNameStr);
    }
}
