/*
 * Fills one olympic ranking row from a CTPlayerRankInfo: ranks 1 to 3 get their own sprite icon,
 * any other rank hides the icon, and the rank, converted nickname and score go into the labels.
 */
using UnityEngine;

public class DetailsOlympicRankingItem : MonoBehaviour
{
    public UISprite Icon;

    public UILabel Rank;

    public UILabel Name;

    public UILabel Score;

    public GameObject Separator;

    public void Set(ref RenviNor.CTPlayerRankInfo info)
    {
        switch (info.nRank) {
            case 1:
                Icon.gameObject.SetActive(true);
                Icon.spriteName = "iconlobby1";
                break;
            case 2:
                Icon.gameObject.SetActive(true);
                Icon.spriteName = "iconlobby2";
                break;
            case 3:
                Icon.gameObject.SetActive(true);
                Icon.spriteName = "iconlobby3";
                break;
            default:
                Icon.gameObject.SetActive(false);
                break;
        }

        Rank.text = string.Format("第{0}名", info.nRank);

        Name.text = TSDKWrapper.GetString(info.szNick);

        Score.text = info.nScore.ToString();

        // The first-ranked row hides its separator, and every other rank value shows it.
        Separator.SetActive(info.nRank != 1);
    }
}
