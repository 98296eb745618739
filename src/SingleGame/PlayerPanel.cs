/*
 * Shows each seat's name and score on four player nodes ordered by local seat. Start subscribes
 * InitPlayerInfo to the local player's OnInitlizeUI before asking the manager for InitializeUI, so
 * the handler is in place when the event is raised. GamePanel reads these nodes to place effects
 * and calls RefreshScore at the end of a hand.
 */
using UnityEngine;

namespace SingleGame
{
    /// <summary>
    /// 负责玩家显示
    /// </summary>
    public class PlayerPanel : MonoBehaviour
    {
        SingleGameManager _GameManager;

        [Header("指定4个玩家的节点，以本地座位号排序")]
        public Transform[] player = new Transform[4];

        private void Awake()
        {
            _GameManager = SingleGameManager.Instance;
            UIRoot uiRoot = UIManager.GetInstance().uiroot;
        }

        // Use this for initialization
        void Start()
        {
            _GameManager.GetPlayerManager().GetMySelf().OnInitlizeUI += InitPlayerInfo;
            _GameManager.OnPanelToData(StateEnum.InitializeUI);
        }

        // 初始化 玩家信息
        public void InitPlayerInfo()
        {
            if (player != null)
            {
                // Node i shows player i from the player manager, so the array order must match
                // local seat order.
                for (int i = 0; i < player.Length; i++)
                {
                    player[i].Find("Label(name)").GetComponent<UILabel>().text = _GameManager.GetPlayerManager().GetPlayer(i).Name;
                    player[i].Find("Label(dou)").GetComponent<UILabel>().text = string.Empty + _GameManager.GetPlayerManager().GetPlayer(i).Score;
                    player[i].gameObject.SetActive(true);
                }
            }
        }

        //刷新分数
        public void RefreshScore()
        {
            for (int i = 0; i < player.Length; i++)
            {
                player[i].Find("Label(dou)").GetComponent<UILabel>().text = string.Empty + _GameManager.GetPlayerManager().GetPlayer(i).Score;
            }
        }
    }
}
