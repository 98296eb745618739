/*
 * Builds the promotion screen for a match update. The constructor destroys any existing
 * "PromotionRoot" object, instantiates "Prefabs/Match/RiseInRank" under the UI root with that
 * name, and passes the message data, rank and table count to its PromotionUI. Remove destroys
 * whatever object it finds under that name.
 */
namespace ValviDor.Promotion
{
    using Apollo;
    using Common;
    using RenviNor;
    using UnityEngine;

    public class PromotionManager
    {
        public PromotionUI promotionUI = null;
        public PromotionManager(RspMatchInfo matchInfo)
        {
            //Promotion以最新数据为准
            Logger.Log("--------PromotionManager-------");

            // The name lookup is scene-wide, so any active object called PromotionRoot is removed;
            // Unity only destroys it at frame end.
            GameObject oldRoot = GameObject.Find("PromotionRoot");
            if (oldRoot != null)
            {
                UnityEngine.Object.Destroy(oldRoot);
                oldRoot = null;
            }
            GameObject parent = null;
            parent = UIManager.GetInstance().uiroot.gameObject;
            GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Match/RiseInRank") as GameObject;
            GameObject go = NGUITools.AddChild(parent, prefab);
            go.name = "PromotionRoot";
            // The prefab must carry a PromotionUI; SetPromotionUiData runs before the rank and
            // table setters.
            promotionUI = go.GetComponent<PromotionUI>();
            promotionUI.SetPromotionUiData(matchInfo);
            promotionUI.SetCurrentRankID(matchInfo.iRank);
            promotionUI.SetSurplusTable(matchInfo.iTableInPlayNum);
        }

        public void Remove()
        {
            GameObject oldRoot = GameObject.Find("PromotionRoot");
            if (oldRoot != null)
            {
                UnityEngine.Object.Destroy(oldRoot);
                oldRoot = null;
            }
        }
    }
}
