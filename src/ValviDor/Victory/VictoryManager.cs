/*
 * Opens the match victory page by instantiating the VictoryUI prefab under the UI root as
 * VictoryRoot and filling it by room type from PlaySceneData. The constructor taking an update
 * sets the rank and a description, using ShowOlypicMatchUI for Olympic or Tst rooms and SetDesc
 * otherwise. The parameterless constructor only adds the breakthrough reward in breakthrough
 * rooms. Remove destroys VictoryRoot, calls MatchShare.Remove and empties the match queue.
 */
using ValviDor.Model;
using ValviDor.Victory;
using UnityEngine;

namespace ValviDor.Victory {
    //胜利页面
    public class VictoryManager {
        public VictoryUI victoryUI;
        private GameObject promotionRoot;

        public VictoryManager(RenviNor.RspMatchInfo eli_VicMatchInfo) {
            promotionRoot = CreateVictoryUI();
            victoryUI = promotionRoot.GetComponent<VictoryUI>();
            victoryUI.SetRank(eli_VicMatchInfo.iRank);

			PlaySceneData playScene = ValviDor.Model.PlaySceneData.Instance;

			// Without a PlaySceneData instance, only the rank is set.
			if (playScene != null) {
				if (playScene.isOlympicRoom || playScene.isTstRoom) {
					victoryUI.ShowOlypicMatchUI(TSDKWrapper.GetString(eli_VicMatchInfo.szDesc, 0));
				} else {
					victoryUI.SetDesc(TSDKWrapper.GetString(eli_VicMatchInfo.szDesc, 0));
				}
			}
		}

        public VictoryManager() {
            promotionRoot = CreateVictoryUI();
            victoryUI = promotionRoot.GetComponent<VictoryUI>();

			PlaySceneData playScene = ValviDor.Model.PlaySceneData.Instance;

			if (playScene != null && playScene.isBreakthroughRoom) {
				victoryUI.SetBreakthroughMatchReward();
			}
		}

        private GameObject CreateVictoryUI() {
            GameObject root = UIManager.GetInstance().uiroot.gameObject;
            GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Match/VictoryUI") as GameObject;
            GameObject gameObject = NGUITools.AddChild(root, prefab);

            gameObject.name = "VictoryRoot";

            return gameObject;
        }

        public void Remove() {
            GameObject obj = GameObject.Find("VictoryRoot");
            if (obj != null) {
                Object.Destroy(obj);
                obj = null;
            }
			MatchShare.Remove();

			// Clearing drops every match update not yet dequeued.
			if (LocalStorage.matchInfoQueue.Count > 0) {
				LocalStorage.matchInfoQueue.Clear();
			}
        }
    }
}
