/*
 * Persistent singleton that holds inspector-assigned prefab and panel references for the PC UI:
 * web view, rankings, diamond panels, room, match lobby, friend play and ranking, and result, task
 * and wheel extras. instance is set in Start, so it is still null during other objects' Awake.
 */
using UnityEngine;

public class PC_ResManager : MonoBehaviour
{
    public static PC_ResManager instance;
    public GameObject PC_WebView;
    public GameObject Ranking_Normal;
    public GameObject Ranking_Scroll;
    public GameObject Ranking_Row;
    public GameObject BlueDiamodPanle;
    public GameObject YellowDiamodPanle;
    public GameObject Room;
    public GameObject Match_LobbyPanle;
    public GameObject Match_listItem;
    public GameObject Match_ScrollRoll;
    public GameObject FriendToPlayRoot;
    public GameObject FriendToPlayRoomRow;
    public GameObject FriendToPlayScoreRank;
    public GameObject FriendRanking_Scroll;
    public GameObject FriendToRankingRow;
    public GameObject FriendToPlayRoom;

	public GameObject GameResultPanleCloseButton;
    public GameObject TaskPanleAdd;
    public GameObject LuckWheelAdd;
    void Start()
    {
        DontDestroyOnLoad(this);
        instance = this;
    }
}
