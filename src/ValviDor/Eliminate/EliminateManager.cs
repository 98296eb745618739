/*
 * Builds the match-result screen: it instantiates the EliminateUI prefab under the UI root, names
 * it "EliminateRoot" and passes in the rank or level. Remove finds that object by name, destroys
 * it and clears LocalStorage.matchInfoQueue.
 */
using UnityEngine;

namespace ValviDor.Eliminate
{
	/// <summary>
	/// 比赛结果显示
	/// </summary>
	public class EliminateManager
	{

		public EliminateUI eliminateUI;
		
        public EliminateManager(int eli_MatchRankOrLevel)
		{
		    GameObject uiRoot = UIManager.GetInstance().uiroot.gameObject; 	
			GameObject eliminateRes = GameManager.GetResManager().LoadResource("Prefabs/Match/EliminateUI") as GameObject;				
			GameObject eliminateUIRoot = NGUITools.AddChild(uiRoot, eliminateRes);
			eliminateUIRoot.name = "EliminateRoot";						
			eliminateUI = eliminateUIRoot.GetComponent<EliminateUI>();	
			// This runs before the new UI's Start, so the description is set first.
			eliminateUI.SetDescribe(eli_MatchRankOrLevel);
			Logger.Log("****************EliminateManager***************");
		}
		
		
		public void Remove()
		{
			// The lookup by name returns the first object called "EliminateRoot".
			GameObject eliminateRoot = GameObject.Find("EliminateRoot");
			if (eliminateRoot != null)
			{
					GameObject.Destroy(eliminateRoot);			
					eliminateRoot = null;
			}	

            LocalStorage.matchInfoQueue.Clear();
		}
		
	}
	
	
}
