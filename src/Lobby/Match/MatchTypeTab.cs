/*
 * Handles the match type tab strip. A click, or an Event_MatchTabChange event carrying a
 * MatchType, writes MatchLobbyPanel.Type; the strip then syncs the toggles, re-renders the panel
 * and shows the info section for that type. Clicking the current type again does nothing. Start
 * fills the Tst score and rank labels and installs that method as TSDKWrapper.RefreshTstRankInfo,
 * which OnDestroy clears along with the event handler.
 */
using System;
using UnityEngine;
using Lobby.Match;

namespace Lobby.Match
{
    public class MatchTypeTab : MonoBehaviour
    {
        public MatchLobbyPanel Panel;
        public RollControl RollCon;
        public GameObject TstRankInfo;
        public GameObject OlympicInfo;
        public GameObject ChallengeInfo;
        UIToggle _btnOlympic;
        UIToggle _btnChallenge;
        UIToggle _btnTst;

        /// <summary>
        /// When not set in the inspector, Panel falls back to the parent panel and RollCon to the
        /// Roll child made by MatchLobbyPanel.createRollText. The three toggle paths must exist or
        /// Awake throws, and each toggle's listener passes its MatchType as the first parameter.
        /// </summary>
        void Awake()
        {
            if (Panel == null)
            {
                Panel = GetComponentInParent<MatchLobbyPanel>();
            }

            if (RollCon == null)
            {

                var ui = UIManager.GetInstance().uiroot;
                Transform tran = ui.transform.FindChild("MatchLobbyPanel/Roll");
                if (tran)
                {
                    RollCon = tran.gameObject.GetComponent<RollControl>();
                }
            }

            _btnOlympic = transform.Find("TabBackground/Grid/OlympicClickArea").GetComponent<UIToggle>();
            _btnChallenge = transform.Find("TabBackground/Grid/ChallengeClickArea").GetComponent<UIToggle>();
            _btnTst = transform.Find("TabBackground/Grid/TstClickArea").GetComponent<UIToggle>();
            UIBtnListener.Get(_btnOlympic.gameObject).SetClickListener(OnTabClick, MatchType.Olympic);
            UIBtnListener.Get(_btnChallenge.gameObject).SetClickListener(OnTabClick, MatchType.Challenge);
            UIBtnListener.Get(_btnTst.gameObject).SetClickListener(OnTabClick, MatchType.Tst);

            EventCenter.AddEventHandler(EventID.Event_MatchTabChange, OnChangeTab);
        }
        void Start()
        {
            TstRankInfo.SetActive(MatchLobbyPanel.Type == MatchType.Tst);
            OlympicInfo.SetActive(MatchLobbyPanel.Type == MatchType.Olympic);
            ChallengeInfo.SetActive(MatchLobbyPanel.Type == MatchType.Challenge);

            InitSelfTstRankInfo();
            TSDKWrapper.RefreshTstRankInfo = InitSelfTstRankInfo;
            OnTypeChange();
        }

        /// <summary>
        /// param[0] must be a MatchType. If it matches the current Type, the method returns early
        /// and nothing is rendered.
        /// </summary>
        void OnTabClick(UnityEngine.GameObject go, params object[] param)
        {
            var type = (MatchType)param[0];
            Logger.Log("OnTabClick   type = {0}", type.ToString());
            Logger.Log("OnTabClick   MatchLobbyPanel.Type = {0}", MatchLobbyPanel.Type.ToString());
            if (MatchLobbyPanel.Type == type)
            {
                return;
            }

            MatchLobbyPanel.Type = type;

            Refresh();
        }

        /// <summary>
        /// Toggles update first, then the panel renders, then the info sections switch.
        /// ChallengeInfo shows only for Challenge, not for Breakthrough or Speed.
        /// </summary>
        void Refresh()
        {
            this.OnTypeChange();
            Panel.RenderMatches();
            TstRankInfo.SetActive(MatchLobbyPanel.Type == MatchType.Tst);
            OlympicInfo.SetActive(MatchLobbyPanel.Type == MatchType.Olympic);
            ChallengeInfo.SetActive(MatchLobbyPanel.Type == MatchType.Challenge);
        }

        public void ShouldRefreshMatch()
        {
            this.Refresh();
        }

        /// <summary>
        /// The score comes from LocalStorage. A rank of zero or below keeps the first label text;
        /// otherwise the rank is formatted into the label.
        /// </summary>
        private void InitSelfTstRankInfo()
        {
            UILabel scoreLbl = TstRankInfo.transform.Find("score").GetComponent<UILabel>();
            UILabel rankLbl = TstRankInfo.transform.Find("serverrank/Label").GetComponent<UILabel>();
            scoreLbl.text = "0";
            rankLbl.text = "全国排行:未上榜";
            scoreLbl.text = string.Format("{0}", LocalStorage.TstRankInfo.iScore);
            int rank = LocalStorage.TstRankInfo.iMyGlobalRank;
            rankLbl.text = rank <= 0 ? "全国排行:未上榜" : string.Format("全国排行:{0}", rank);
        }

        /// <summary>
        /// Routes the event through OnTabClick with no GameObject, so the same-type check still
        /// applies.
        /// </summary>
        private void OnChangeTab(params object[] arg1)
        {
            var type = (MatchType)arg1[0];
            this.OnTabClick(null, type);

        }

        /// <summary>
        /// The Challenge toggle stays lit for Breakthrough and Speed as well, since that tab lists
        /// all three.
        /// </summary>
        private void OnTypeChange()
        {
            _btnTst.value = MatchLobbyPanel.Type == MatchType.Tst;
            _btnOlympic.value = MatchLobbyPanel.Type == MatchType.Olympic;
            switch (MatchLobbyPanel.Type)
            {
                case MatchType.Challenge:
                case MatchType.Breakthrough:
                case MatchType.Speed:
                    _btnChallenge.value = true;
                    break;
                default:
                    _btnChallenge.value = false;
                    break;
            }
        }

        void OnDestroy()
        {
            TSDKWrapper.RefreshTstRankInfo = null;
            EventCenter.RemoveEventHandler(EventID.Event_MatchTabChange, OnChangeTab);
        }
    }
}
