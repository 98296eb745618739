/*
 * Shows the match-result screen. Start puts a blurred backdrop behind it and wires its back and
 * sign-up buttons according to the room type. For Olympic, Tst, Breakthrough and Speed rooms both
 * buttons leave the game and load the XuanChang scene. In other rooms, back closes the screen and
 * refreshes the rank UI, and sign-up closes it and asks to join again.
 * LocalStorage.isNoNeedReConnect is true while the screen exists and is reset in OnDestroy.
 */
using UnityEngine;

namespace ValviDor.Eliminate
{
	/// <summary>
	/// 比赛结果UI
	/// </summary>
	public class EliminateUI : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
            LocalStorage.isNoNeedReConnect = true;

		    // 添加BlurBackground
		    GameObject uiRoot = UIManager.GetInstance().uiroot.gameObject; 
		    GameObject blurRes = GameManager.GetResManager().LoadResource("Prefabs/Match/BlurBack") as GameObject;
		    // The backdrop is a child of this object, so destroying this object also removes it.
		    GameObject blurBack = NGUITools.AddChild(gameObject, blurRes);
		    BlurBackground blur = blurBack.GetComponent<BlurBackground>();
            blur.gameObject.SetActive(true);
		    // No completion callback is used; Show() right after makes the blurred texture
		    // visible.
		    blur.Blur(null, null);
		    blur.Show();
		    CompetitionGameUI compeData = uiRoot.GetComponent<CompetitionGameUI>();
		    var psd = uiRoot.GetComponent<ValviDor.Model.PlaySceneData>();

            // back_btn,返回game界面
            UIButton backBtn = transform.Find("eliminatePanel/back_btn").GetComponent<UIButton>();
           	if (psd.isOlympicRoom || psd.isTstRoom || psd.isBreakthroughRoom || psd.isSpeedRoom)
			{
				// This handler is added to the button's onClick list.
				backBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(
						() => { 
								Logger.Log("MATCH [EliminateUI] signUp_btn_mid");
								psd.ExitGame();
								ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false);
						} ));
			}
			else
			{
            backBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(
					() => { 
                        Logger.Log("MATCH [EliminateUI] backBtn");   
            			GameObject.Destroy(blurBack);
            			GameObject.Destroy(gameObject);
            			compeData.UpdateRankUI(false); }));
			}
            // signUp_btn,重新报名
            Transform signUp_btnTran = gameObject.transform.Find("eliminatePanel/signUp_btn");
			if (psd.isOlympicRoom || psd.isTstRoom || psd.isBreakthroughRoom || psd.isSpeedRoom)
			{
				UILabel signUp_label = signUp_btnTran.transform.Find("btn_lab").GetComponent<UILabel>();
				signUp_label.text = "我知道了";
				// Here the UIEventListener handler is assigned, so it replaces any earlier one.
				UIEventListener.Get(signUp_btnTran.gameObject).onClick = (GameObject obj) => { 
						Logger.Log("MATCH [EliminateUI] signUp_btn_mid");
                        psd.ExitGame();
                        ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false);
                };

				// Breakthrough rooms hide the defeat art and show the level-card panel at
				// LevelPanelPos in its Fail state.
				if (psd.isBreakthroughRoom)
				{
					transform.Find("eliminatePanel/cupBottom/eliminate_word").gameObject.SetActive(false);
					transform.Find("eliminatePanel/puke_bg").gameObject.SetActive(false);
					transform.Find("eliminatePanel/puke_K").gameObject.SetActive(false);
					transform.Find("eliminatePanel/puke_Q").gameObject.SetActive(false);
					// 添加遗憾卡牌
					Transform tran =  transform.Find("eliminatePanel/LevelPanelPos");   
               		 if (tran != null) 
	 				   {
							 // The extra arguments match LevelPanel.ShowWindow: parent transform,
							 // level, then panel type.
							 UIManager.GetInstance().ShowWindow(WindowID.WindowID_LevelCardsPanel, tran, psd.OurLevel, Match.LevelPanelType.Fail);
				   	   }
				}
			}
			else
			{
            UIEventListener.Get(signUp_btnTran.gameObject).onClick = (GameObject obj) => { 
						Logger.Log("MATCH [EliminateUI] signUpNext");
            			GameObject.Destroy(blurBack);
            			GameObject.Destroy(gameObject);
            			compeData.RequestEnrollMatch(); };
			}

		}
	
		void OnDestroy()
		{
            LocalStorage.isNoNeedReConnect = false;
		}

		/// <summary>
		/// EliminateManager calls this right after instantiation. Normal rooms show a rank number,
		/// while breakthrough rooms show the level turned into a card by Helper.NumberToCard, each
		/// wrapped in colour tags.
		/// </summary>
		public void SetDescribe(int rankOrLevel)
		{
			UILabel eliminateDescription = gameObject.transform.Find("eliminatePanel/eliminateDescription").GetComponent<UILabel>();
			string describe1 = "很遗憾，你在本局获得第[FFDC1D] " + rankOrLevel + " [FFFFFF]名，再接再厉吧！";
			if(ValviDor.Model.PlaySceneData.Instance.isBreakthroughRoom)
			{
				describe1 = "很遗憾，你在本轮升到[FADA1E] " + Helper.NumberToCard(rankOrLevel) + " [-]，再接再厉吧！";
			}
			eliminateDescription.text = describe1;
		}	
		
		// Update is called once per frame
		void Update ()
		{
		}
	

	}
}
