/*
 * Runs the regular promotion waiting panel under BackGround: it draws the promotion path into
 * BackGround/Grid and shows the current rank, the number of tables still playing and a wait
 * message. SetPromotionUiData stores the whole update in matchInfo2 and draws its stage data.
 * ShowSpeedPromotionPanel later reuses that stored update to build a PromotionSpeed panel. From
 * Start, MyUpdate polls LocalStorage.matchInfoQueue: status 3 refreshes rank and table count and
 * keeps polling, and every other status runs its matching branch, cancels polling and destroys
 * this object.
 */
using ValviDor.Eliminate;
using ValviDor.Model;
using ValviDor.Promotion;
using ValviDor.SpeedPromotion;
using ValviDor.Victory;
using UnityEngine;
using System;


namespace ValviDor.Promotion {
    public class PromotionUI : MonoBehaviour {
        /// <summary>
        /// Kept from SetPromotionUiData; ShowSpeedPromotionPanel builds its panel from this stored
        /// update.
        /// </summary>
        public RenviNor.RspMatchInfo matchInfo2;

        void Awake() { }

        /// <summary>
        /// 设置晋级面板
        /// </summary>
        /// <param name="_matchInfo"></param>
        public void SetPromotionUiData(RenviNor.RspMatchInfo _matchInfo) {
			matchInfo2 = _matchInfo;

			RenviNor.RspMatchRoundInf matchRoundInf = matchInfo2.stRoundInfoExt;
			RiseInRank(
				matchRoundInf.nCurUpgradeWaitingMsgNum,
				matchRoundInf.nUpgradeWaitingMsgNum, 
				matchRoundInf.astUpgradeWaitingMsg,
				matchRoundInf.astUpgradeWaitingStatus
			);
        }


        /// <summary>
        /// 晋级之路
        /// </summary>
        /// <param name="currentPromotionPro">当前所在进度</param>
        /// <param name="promotionNum">总共进度数 包含无数据赋空状态</param>
        /// <param name="proStrArr">晋级之路各阶段具体描述</param>
        /// <param name="status">晋级之路各阶段状态</param>
        private void RiseInRank(int currentPromotionPro, int promotionNum, RenviNor.RspMatchEveryRoundInf[] proStrArr, RenviNor.RspUpgradeWaitingStatus[] status) {
			Logger.Log("[RiseInRank] currentPromotionPro=" + currentPromotionPro + ", promotionNum=" + promotionNum);
			// Counts outside 1..5 return early and leave the grid as it was.
			if (promotionNum <= 0 || promotionNum > 5) {
                return;
            }

            // Stage drawing matches PromotionSpeed, but no link bar is sized here.
            Transform grid = transform.Find("BackGround/Grid");

			int num = 0;
			for (int i = 0; i < promotionNum ; i++) {
				// The first stage in phase 2 ends the walk, and num then holds how many leading
				// stages were drawn.
				if (status[i].nRoundPhase == 2) {
					break;
				}

				num++;
                Transform tra = grid.GetChild(i);
				tra.gameObject.SetActive(true);

                GameObject promotionBg = tra.Find("Promotion_bg").gameObject;
                GameObject promotionLightbg = tra.Find("Promotion_Lightbg").gameObject;
                GameObject promotionHighLightbg = tra.Find("Promotion_HighLightbg").gameObject;

                if (promotionBg != null && promotionLightbg != null && promotionHighLightbg != null) {
                    // Past stages use Promotion_Lightbg, the current stage Promotion_HighLightbg
                    // and later stages Promotion_bg; with currentPromotionPro = 0 the first slot
                    // is highlighted and the rest are plain, while a currentPromotionPro at or
                    // beyond promotionNum shows every drawn stage as past.
                    if (i < currentPromotionPro)       {
                        //相对晋级点已经进入下一阶段
                        promotionBg.SetActive(false);
                        promotionLightbg.SetActive(true);
                        promotionHighLightbg.SetActive(false);

                        UILabel proName = promotionLightbg.transform.Find("PromotionLevelLab").GetComponent<UILabel>();
						proName.text = TSDKWrapper.GetString(proStrArr[i].szUpgradeWaitingMsg, 0);
                    } else if (i == currentPromotionPro)       {
                        promotionBg.SetActive(false);
                        promotionLightbg.SetActive(false);
                        promotionHighLightbg.SetActive(true);

                        UILabel proName = promotionHighLightbg.transform.Find("PromotionLevelLab").GetComponent<UILabel>();
						proName.text = TSDKWrapper.GetString(proStrArr[i].szUpgradeWaitingMsg, 0);
                    } else if (i > currentPromotionPro) {
                        //相对晋级点还没有进入下一阶段
                        promotionBg.SetActive(true);
                        promotionLightbg.SetActive(false);
                        promotionHighLightbg.SetActive(false);

                        UILabel proName = promotionBg.transform.Find("PromotionLevelLab").GetComponent<UILabel>();
						proName.text = TSDKWrapper.GetString(proStrArr[i].szUpgradeWaitingMsg, 0);
                    }
                }
			}
			// Hides children from num onward, clearing slots left active by a previous, longer
			// path.
			for (int i = num ; i < grid.childCount; i++) {
                Transform tra = grid.GetChild(i);
                tra.gameObject.SetActive(false);
			}

			// When the final stage is in phase 2, the grid's last child is re-shown with the plain
			// background, and its label is left as it was.
			if (status[promotionNum - 1].nRoundPhase == 2) //所有晋级状态是晋级胜利
			{
				Transform tra = grid.GetChild(grid.childCount - 1);
				tra.gameObject.SetActive(true);

				GameObject promotionBg = tra.Find("Promotion_bg").gameObject;
				GameObject promotionLightbg = tra.Find("Promotion_Lightbg").gameObject;
				GameObject promotionHighLightbg = tra.Find("Promotion_HighLightbg").gameObject;

				promotionBg.SetActive(true);
				promotionLightbg.SetActive(false);
				promotionHighLightbg.SetActive(false);
			}
			// Re-lays the grid once all active states are final.
			grid.GetComponent<UIGrid>().Reposition();
		}

        /// <summary>
        /// 当前排名
        /// </summary>
        public void SetCurrentRankID(int currentRankID) {
			Logger.Log("[SetCurrentRankID] currentRankID=" + currentRankID);
			GameObject obj = transform.Find("BackGround/CurrentRankID").gameObject;
            UILabel rankLab = obj.GetComponent<UILabel>();

			rankLab.text = "当前排名：" + currentRankID;

		}

        /// <summary>
        /// 剩余桌数
        /// </summary>
        public void SetSurplusTable(int surplusTable) {
			Logger.Log("[SetSurplusTable] surplusTable=" + surplusTable);
			GameObject obj = transform.Find("BackGround/SurplusTableNum").gameObject;
            UILabel surLab = obj.GetComponent<UILabel>();
            // NGUI color tags wrap the number: 5 renders as "剩余 5 桌", with the 5 in color FFEE5B
            // and the text after it in white.
            surLab.text = "剩余[FFEE5B] " + surplusTable + " [FFFFFF]桌";
        }



        void Start() {
            Logger.Log("Promotion.cs Start()");
            // The first poll runs 1 second after Start, then every 0.5 seconds until cancelled.
            InvokeRepeating("MyUpdate", 1f, 0.5f);
        }

        /// <summary>
        /// 等待提示
        /// </summary>
        public void SetPromotionWaitTips(string waitStr) {
            GameObject obj = transform.Find("BackGround/WaitDescribe").gameObject;
            UILabel label = obj.GetComponent<UILabel>();
            label.text = waitStr;
        }

        void MyUpdate() {
            Logger.Log("Promotion.cs MyUpdate() LocalStorage.matchInfoQueue.Count = " + LocalStorage.matchInfoQueue.Count);
            if (LocalStorage.matchInfoQueue.Count > 0) {
                RenviNor.RspMatchInfo matchInfo = LocalStorage.matchInfoQueue.Dequeue();

                Logger.Log("PromotionUI.cs MyUpdate() matchInfo.iPlayerRoundStatus = " + matchInfo.iPlayerRoundStatus);

                // Statuses 4 and 11 open the speed-match panel through SpeedPromotionManager in
                // speed-match rooms and play the PromotionAni prefab in other rooms.
                if (matchInfo.iPlayerRoundStatus == 4 || matchInfo.iPlayerRoundStatus == 11)
					{
						//晋级动画
						if (LocalStorage.RoomType == ROOM_TYPE.SPEED_MATCH)
						{
							SpeedPromotionManager speedProManager = new SpeedPromotionManager(matchInfo);
						}
						else
						{
							ShowPromotionAni();
						}
                }
                else if (matchInfo.iPlayerRoundStatus == 5)
						{
							EliminateManager emm = new EliminateManager(matchInfo.iRank);
						}
                        else if (matchInfo.iPlayerRoundStatus == 7) {
							VictoryManager vm = new VictoryManager(matchInfo);
						}

						// Status 3 alone keeps this panel alive; any other status, including 4,
						// 11, 5 and 7 after their branches above, stops polling and destroys it.
						if (matchInfo.iPlayerRoundStatus != 3)    {
                            if (IsInvoking("MyUpdate")) {
                                CancelInvoke("MyUpdate");
                            }
							
							Destroy(gameObject);
						} else {
                             Logger.Log("PromotionUI.cs MyUpdate(),nCurUpgradeWaitingMsgNum={0},nUpgradeWaitingMsgNum={1}", matchInfo.stRoundInfoExt.nCurUpgradeWaitingMsgNum, matchInfo.stRoundInfoExt.nUpgradeWaitingMsgNum);
							
                            // While waiting, each status-3 update refreshes the rank and the count
                            // of tables in play.
                            SetCurrentRankID(matchInfo.iRank);
                            SetSurplusTable(matchInfo.iTableInPlayNum);
                    }
            }
        }

        /// <summary>
		/// 晋级动画
		/// </summary>
        public void ShowPromotionAni() {
            GameObject root = UIManager.GetInstance().uiroot.gameObject;
            GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Match/PromotionAni") as GameObject;
            // Only instantiates the prefab under the UI root; the local name hides the component's
            // gameObject property here.
            GameObject gameObject = NGUITools.AddChild(root, prefab);
        }

        /// <summary>
        /// 创建极速赛晋级等面板
        /// </summary>
        public void ShowSpeedPromotionPanel()
		{
            //创建面板
            GameObject root = null; 

            //先查找是否已经创建面板
            GameObject proRoot1 = GameObject.Find("SpeedPromotionRoot");
            // Any previous SpeedPromotionRoot is destroyed first; Unity carries out Destroy at the
            // end of the frame, so a GameObject.Find by that name later in the same frame can
            // still return the old panel.
            if (proRoot1 != null)
            {
                Destroy(proRoot1);
                proRoot1 = null;
			}
				//创建晋级面板
				root = UIManager.GetInstance().uiroot.gameObject;
            GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Match/SpeedRiseInRank") as GameObject;
            GameObject gameObject = NGUITools.AddChild(root, prefab);
            // This name is the lookup key that SpeedPromotionManager and its Remove use.
            gameObject.name = "SpeedPromotionRoot";
            // The data passed in below comes from matchInfo2, which an earlier SetPromotionUiData
            // call on this object must have stored.
            PromotionSpeed pspeed = gameObject.GetComponent<PromotionSpeed>();
			//晋级之路
			pspeed.SetPromotionUiData(matchInfo2.stRoundInfoExt);
            pspeed.SetCurrentRankID(matchInfo2.iRank);

            // Finally removes the scene object named PromotionRoot, if one is found.
            GameObject obj = GameObject.Find("PromotionRoot");
            if (obj != null)
            {
                Destroy(obj);
                obj = null;
            }
        }

     
    }
}
