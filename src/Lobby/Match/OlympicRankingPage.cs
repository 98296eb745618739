/*
 * Fills the ranking tab of a match's details. SetMatchItem stores the match, and when the tab's
 * toggle turns on, OnValueChange clears any shown list, checks the match type and volatile status,
 * and either sets a prompt or sends a time-limited ranking request. A successful reply with
 * entries instantiates one list-zone prefab into the container and passes it the reply; empty
 * replies, errors and timeouts only change the prompt label.
 */
using UnityEngine;
using Config.Match;

namespace Lobby.Match
{
    using Error = OlympicRankingPage.Error;

    public class OlympicRankingPage : MonoBehaviour
    {
        const string LOG_PREFIX = "Olympic, Details, Ranking: ";

        /// <summary>
        /// Time limit for the ranking reply; expiry shows the failure prompt with no code appended.
        /// </summary>
        const int TIMEOUT = 10;

        public UILabel PromptLabel;

        public GameObject RankingListZoneContainer;

        public UIToggle ToggleTabButton;

        /// <summary>
        /// 加载排行榜所发生的错误的类型。
        /// </summary>
        public enum Error
        {
            NOT_SPECIFIED = 0,

            PARAMETER_ERROR = 1,

            /// <summary>
            /// 回应报错。
            /// </summary>
            RSP_FAILURE = 2,

            /// <summary>
            /// 请求超时。
            /// </summary>
            TIMEOUT
        }

        public UIScrollBar ScrollBar;
        /// <summary>
        /// Set through SetMatchItem; while it is null, opening the tab shows the PARAMETER_ERROR
        /// prompt.
        /// </summary>
        MatchItem item;

        /// <summary>
        /// Does nothing when the toggle turns off, leaving the list and prompt as they were.
        /// </summary>
        public void OnValueChange()
        {
            if (ToggleTabButton.value)
            {
                DestroyExistingListZone();
                if (item != null && item.Type == 0)
                {
                    var volatiled = Olympic.VolatileProvider.Get(item.SeriesId.Value);
                    // A volatile that is not loaded yet shows the failure prompt.
                    if (volatiled == null)
                    {
                        OnFailure(Error.NOT_SPECIFIED);
                        return;
                    }
                    // A request is sent only while the match is Running or after End; any other
                    // status shows the not-started text.
                    switch (volatiled.Status)
                    {
                        case Olympic.Status.Running:
                        case Olympic.Status.End:
                            SetPrompt("加载中……");
                            RequestRanking(volatiled);
                            break;
                        default:
                            SetPrompt("比赛尚未开始，请在比赛开始后查看排行榜");
                            break;
                    }
                }
                else
                {
                    OnFailure(Error.PARAMETER_ERROR);
                }
            }
        }

        public void SetMatchItem(MatchItem item)
        {
            this.item = item;
        }

        private void RequestRanking(Olympic.Volatile v)
        {
            // A zero result with nRankListLen 0 shows the no-ranking text and otherwise renders
            // the list; a non-zero result shows the failure prompt with that code appended.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.RspGameRank>(
                RenviNor.TSDKToUnity.OnNotifyGameRank, (ILen, message) =>
                {
                    if (message.nResultID == 0)
                    {
                        if (message.nRankListLen == 0)
                        {
                            SetPrompt("暂无排名");
                        }
                        else
                        {
                            RenderRanking(message);
                        }
                    }
                    else
                    {
                        Logger.Log(LOG_PREFIX + "Ranking response failure ({0})", (int)message.nResultID);
                        OnFailure(Error.RSP_FAILURE, message.nResultID);
                    }
                }, () =>
                {
                    OnFailure(Error.TIMEOUT);
                }, TIMEOUT);
            // The series id comes from the stored item and the game id from the volatile passed
            // in; the request asks for 30 entries from position 0.
            int seriesId = item.SeriesId.Value;
            RenviNor.ReqGameRank req = default(RenviNor.ReqGameRank);
            req.cmdId = (int)RenviNor.UnityToTSDK.ReqGameRank;
            req.nSeriesId = seriesId;
            req.nGameId = v.GameID;
            req.nStart = 0;
            req.nCount = 30;
            GameManager.GetTsdkManager().OnRenviNor(req);
        }

        private void RenderRanking(RenviNor.RspGameRank response)
        {
            SetPrompt(string.Empty);

            // Cleared again so the container keeps at most one list zone even if replies from
            // repeated toggles arrive.
            DestroyExistingListZone();
            var res = GameManager.GetResManager().LoadResource("Prefabs/Lobby/Match/DetailsOlympicRankingListZone");
            var listZoneGo = NGUITools.AddChild(RankingListZoneContainer.gameObject, res as GameObject);
            var scrollView = listZoneGo.GetComponent<UIScrollView>();
            scrollView.verticalScrollBar = ScrollBar;
            var listZone = listZoneGo.GetComponent<DetailsOlympicRankingListZone>();
            listZone.Render(response);
        }

        private void DestroyExistingListZone()
        {
            // The true argument also finds inactive zones; each is deactivated first because
            // Destroy only takes effect at the end of the frame.
            var listZones = RankingListZoneContainer.GetComponentsInChildren<DetailsOlympicRankingListZone>(true);
            var length = listZones.Length;
            for (int i = 0; i < length; i++)
            {
                listZones[i].gameObject.SetActive(false);
                Destroy(listZones[i].gameObject);
            }
        }

        private void OnFailure(Error err, int? errNo = null)
        {
            string prompt = "暂时不能显示排行榜";
            // Every err value falls to default, so the text is the same for each error and only a
            // non-null errNo is appended, e.g. result 5 adds (5).
            switch (err)
            {
                default:
                    break;
            }
            if (errNo != null)
            {
                prompt += string.Format("({0})", (int)errNo);
            }
            SetPrompt(prompt);
        }

        private void SetPrompt(string text = "")
        {
            PromptLabel.text = text;
        }
    }
}
