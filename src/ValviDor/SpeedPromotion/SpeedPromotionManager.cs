/*
 * Shows or refreshes the speed-match promotion panel for one match update. The constructor reuses
 * the object named SpeedPromotionRoot when one exists, and otherwise instantiates the
 * SpeedRiseInRank prefab under the UI root under that name. Either way, it passes the round data
 * and the rank to that object's PromotionSpeed.
 */
using ValviDor.Model;
using ValviDor.Promotion;
using ValviDor.SpeedPromotion;
using UnityEngine;

namespace ValviDor.SpeedPromotion {
    //晋级之路
    public class SpeedPromotionManager {

        public PromotionSpeed promotionSpeed;
        public SpeedPromotionManager(RenviNor.RspMatchInfo matchInfo) {
            Logger.Log("--------PromotionSpeedManager-------");
            GameObject proRoot = GameObject.Find("SpeedPromotionRoot");
            if (proRoot != null)
            {
                promotionSpeed = proRoot.GetComponent<PromotionSpeed>();
                promotionSpeed.SetPromotionUiData(matchInfo.stRoundInfoExt);
                promotionSpeed.SetCurrentRankID(matchInfo.iRank);
            }
            else
            {
                //创建晋级面板
                GameObject root = null;
                root = UIManager.GetInstance().uiroot.gameObject;
                GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Match/SpeedRiseInRank") as GameObject;
                GameObject go = NGUITools.AddChild(root, prefab);

                // Naming the panel lets later constructors, Remove and
                // PromotionUI.ShowSpeedPromotionPanel find this same object.
                go.name = "SpeedPromotionRoot";
                
                promotionSpeed = go.GetComponent<PromotionSpeed>();
                promotionSpeed.SetPromotionUiData(matchInfo.stRoundInfoExt); //晋级之路
                promotionSpeed.SetCurrentRankID(matchInfo.iRank);
			}
		}

        /// <summary>
        /// Looks for the SpeedPromotionRoot panel this class creates.
        /// </summary>
        public void Remove()
        {
            GameObject obj = GameObject.Find("SpeedPromotionRoot");
            if (obj != null) {
                Object.Destroy(obj);
                obj = null;
            }
        }
    }
}
