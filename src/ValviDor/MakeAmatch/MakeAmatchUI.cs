/*
 * A waiting-screen component that polls LocalStorage.matchInfoQueue every half second from Start,
 * taking at most one RspMatchInfo per tick. Status 0 updates the rank and remaining-table labels,
 * while 3, 4, 5, 7 and 11 each hand off to another manager or spawn the PromotionAni prefab. After
 * any status other than 0 or 11, polling stops and this object destroys itself.
 */
using System;
using UnityEngine;
using ValviDor.Model;

namespace ValviDor.MakeAmatch
{
    public class MakeAmatchUI : MonoBehaviour
    {
        void Awake() { }

        public void SetCurrentRankID(int currentRankID)
        {
            GameObject go = transform.Find("BackGround/CurrentRankID").gameObject;
            UILabel label = go.GetComponent<UILabel>();
            label.text = "当前排名：" + currentRankID;
        }

        public void SetSurplusTable(int surplusTable)
        {
            GameObject go = transform.Find("BackGround/SurplusTableNum").gameObject;
            UILabel label = go.GetComponent<UILabel>();
            label.text = "剩余[FFEE5B] " + surplusTable + " [FFFFFF]桌";
            // The table count is hidden in speed-match rooms.
            label.gameObject.SetActive(LocalStorage.RoomType != ROOM_TYPE.SPEED_MATCH);
        }

        private void SetPromotionWaitTips(string waitStr)
        {

        }

        void Start()
        {
            Logger.Log("MakeAmatchUI.cs MyUpdate() Start() LocalStorage.matchInfoQueue.Count = " + LocalStorage.matchInfoQueue.Count);
            InvokeRepeating("MyUpdate", 0f, 0.5f);
        }

        private void MyUpdate()
        {
            // Evaluates to false when PlaySceneData.Instance is null, so statuses 4 and 11 then
            // spawn the PromotionAni prefab.
            bool isSpeedRoom = PlaySceneData.Instance != null && PlaySceneData.Instance.isSpeedRoom;

            if (LocalStorage.matchInfoQueue.Count > 0)
            {
                RenviNor.RspMatchInfo matchInfo = LocalStorage.matchInfoQueue.Dequeue();
                Logger.Log("MakeAmatchUI.cs MyUpdate() matchInfo.iPlayerRoundStatus = " + matchInfo.iPlayerRoundStatus);
                if (matchInfo.iPlayerRoundStatus == 0)
                {
                    SetCurrentRankID(matchInfo.iRank);
                    SetSurplusTable(matchInfo.iTableInPlayNum);
                }
                else if (matchInfo.iPlayerRoundStatus == 3)
                {
                    Promotion.PromotionManager promotionUI = new Promotion.PromotionManager(matchInfo);
                }
                else if (matchInfo.iPlayerRoundStatus == 4 || matchInfo.iPlayerRoundStatus == 11)
                {
                    if (isSpeedRoom)
                    {
                        SpeedPromotion.SpeedPromotionManager speedUI = new SpeedPromotion.SpeedPromotionManager(matchInfo);
                    }
                    else
                    {
                        GameObject parent = UIManager.GetInstance().uiroot.gameObject;
                        GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Match/PromotionAni") as GameObject;
                        GameObject go = NGUITools.AddChild(parent, prefab);
                    }
                }
                else if (matchInfo.iPlayerRoundStatus == 5)
                {
                    Eliminate.EliminateManager eliminataUI = new Eliminate.EliminateManager(matchInfo.iRank);
                }
                else if (matchInfo.iPlayerRoundStatus == 7)
                {
                    Victory.VictoryManager victory = new Victory.VictoryManager(matchInfo);
                }

                // Example: in a normal room, status 11 spawns PromotionAni and keeps polling,
                // while status 4 spawns it and stops. A status such as 6 matches no branch, yet it
                // still stops polling and destroys this object.
                if (matchInfo.iPlayerRoundStatus != 0 && matchInfo.iPlayerRoundStatus != 11)
                {
                    if (IsInvoking("MyUpdate"))
                    {
                        // Stops the repeating MyUpdate call before the object is destroyed.
                        CancelInvoke("MyUpdate");
                    }

                    Destroy(gameObject);
                }
            }
        }
    }
}
