/*
 * Holds editor-assigned UI references for ranking rows without logic; RankingRowFace keeps only
 * order, head icon and rank icon.
 */
using UnityEngine;using System.Collections.Generic;public class RankingRow:MonoBehaviour{public UILabel Order;public UITexture HeadIcon;public GameObject VIPMark;public UILabel Money;public UILabel NickName;public GameObject GiveButton;public GameObject InGameFriendIcon;public GameObject FromQQGameCenter;public GameObject RecallBtn;public GameObject RankIcon;}public class RankingRowFace : MonoBehaviour {
	public UILabel Order;
	public UITexture HeadIcon;
	public GameObject RankIcon;
}
