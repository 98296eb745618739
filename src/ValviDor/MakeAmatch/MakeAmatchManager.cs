/*
 * Creates the "MakeAmatchRoot" screen under the UI root, destroying any earlier one of that name
 * first, and passes it the player's current rank and the number of tables still playing. Remove
 * finds the screen by name and destroys it.
 */
using UnityEngine;

namespace ValviDor.MakeAmatch
{
	/// <summary>
	/// 庆祝界面
	/// </summary>
	public class MakeAmatchManager  
	{
        public MakeAmatchUI  makeAmatchUI;    
		
		
		public MakeAmatchManager(RenviNor.RspMatchInfo stRoundInfoExt)
		{
             Logger.Log("MakeAmatchManager    begin  *****************************************");

		    GameObject old = GameObject.Find("MakeAmatchRoot");
            if (old != null)
            {
                // Destroy takes effect at the end of the frame.
                GameObject.Destroy(old);
                old = null;
            }

            GameObject uiRoot = UIManager.GetInstance().uiroot.gameObject; 	
			GameObject eliminateRes = GameManager.GetResManager().LoadResource("Prefabs/Match/MakeAmatchUI") as GameObject;				
			GameObject makeAmatchUIRoot = NGUITools.AddChild(uiRoot, eliminateRes);
            makeAmatchUIRoot.name = "MakeAmatchRoot";
			makeAmatchUI = makeAmatchUIRoot.GetComponent<MakeAmatchUI>();	
            // Both values come straight from the round info: iRank and iTableInPlayNum.
            makeAmatchUI.SetCurrentRankID(stRoundInfoExt.iRank);
            makeAmatchUI.SetSurplusTable(stRoundInfoExt.iTableInPlayNum);
		}
		
		
		

		
		public void Remove()
		{
		    GameObject msgWindow = GameObject.Find("MakeAmatchRoot");
			if (msgWindow != null)
			{
					GameObject.Destroy(msgWindow);			
					msgWindow = null;
			}	
		}
		
	}
	
	
}
