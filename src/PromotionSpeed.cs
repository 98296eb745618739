/*
 * Drives the speed-match promotion panel: it draws the promotion path into the Link/Grid children,
 * sizes the Link/linkBG bar, shows the current rank and adds a cloned drop-down button whose items
 * forward clicks to MainGameViewController. SetPromotionUiData unpacks a round record into
 * RiseInRank, and SpeedPromotionManager and PromotionUI call it together with SetCurrentRankID.
 * From Start, MyUpdate polls LocalStorage.matchInfoQueue. Statuses 4 and 11 refresh the rank; any
 * other status hands off to a manager where a branch matches, stops polling and destroys the
 * panel.
 */
using UnityEngine;
using ValviDor.MakeAmatch;
using ValviDor.Eliminate;
using ValviDor.Victory;

public class PromotionSpeed : MonoBehaviour {

	public PromotionSpeed()
	{

	}

	public void SetPromotionUiData(RenviNor.RspMatchRoundInf stRoundInfoExt)
	{       
		RiseInRank(stRoundInfoExt.nCurUpgradeWaitingMsgNum, stRoundInfoExt.nUpgradeWaitingMsgNum, stRoundInfoExt.astUpgradeWaitingMsg, stRoundInfoExt.astUpgradeWaitingStatus);
	}

	/// <summary>
	/// 晋级之路
	/// </summary>
	/// <param name="currentPromotionPro">当前所在进度</param>
	/// <param name="promotionNum">总共进度数 包含无数据赋空状态</param>
	/// <param name="proStrArr">晋级之路各阶段具体描述</param>
	/// <param name="status">晋级之路各阶段状态</param>
	private void RiseInRank(int currentPromotionPro, int promotionNum, RenviNor.RspMatchEveryRoundInf[] proStrArr, RenviNor.RspUpgradeWaitingStatus[] status)
	{
		Logger.Log("[RiseInRank] currentPromotionPro=" + currentPromotionPro + ", promotionNum=" + promotionNum);

        // Counts outside 1..5 return before anything is touched, so the bar and grid keep whatever
        // an earlier call drew.
        if (promotionNum <= 0 || promotionNum > 5)
        {
            return;
        }

		Transform grid = transform.Find("Link/Grid");

		Transform linkBG = transform.Find("Link/linkBG");
		// The bar is 265 wide for one stage and grows 156 per further stage: 3 stages give 265 + 2
		// * 156 = 577, and 5 give 889.
		int iUnit = 265;
		int iBetween = 156;
		if (promotionNum >= 1)
		{
			linkBG.GetComponent<UISprite>().width = iUnit + (promotionNum - 1) * iBetween;

            //晋级tip
            linkBG.gameObject.SetActive(true);
		}
        else
        {
            //不用设置进度条
            linkBG.gameObject.SetActive(false);
        }
		
		int num = 0;
		for (int i = 0; i < promotionNum; i++)
		{
			// The first stage in phase 2 ends the walk, and num then holds how many leading stages
			// were drawn.
			if (status[i].nRoundPhase == 2)
			{
				break;
			}
            
			num++;
            Transform tra = grid.GetChild(i);
			tra.gameObject.SetActive(true);

			GameObject promotionBg = tra.Find("Promotion_bg").gameObject;
			GameObject promotionLightbg = tra.Find("Promotion_Lightbg").gameObject;
			GameObject promotionHighLightbg = tra.Find("Promotion_HighLightbg").gameObject;

			if (promotionBg != null && promotionLightbg != null && promotionHighLightbg != null)
			{
				// Each drawn stage shows one of three backgrounds, chosen against
				// currentPromotionPro, and its name goes into that background's PromotionLevelLab;
				// with currentPromotionPro = 1 and three stages, stage 0 uses Promotion_Lightbg,
				// stage 1 Promotion_HighLightbg and stage 2 Promotion_bg.
				if (i < currentPromotionPro)
				{
					//相对晋级点已经进入下一阶段
					promotionBg.SetActive(false);
					promotionLightbg.SetActive(true);
					promotionHighLightbg.SetActive(false);

					UILabel proName = promotionLightbg.transform.Find("PromotionLevelLab").GetComponent<UILabel>();
					proName.text = TSDKWrapper.GetString(proStrArr[i].szUpgradeWaitingMsg, 0);
				}
				else if (i == currentPromotionPro)
				{
					promotionBg.SetActive(false);
					promotionLightbg.SetActive(false);
					promotionHighLightbg.SetActive(true);

					UILabel proName = promotionHighLightbg.transform.Find("PromotionLevelLab").GetComponent<UILabel>();
					proName.text = TSDKWrapper.GetString(proStrArr[i].szUpgradeWaitingMsg, 0);
				}
				else if (i > currentPromotionPro)
				{
					//相对晋级点还没有进入下一阶段
					promotionBg.SetActive(true);
					promotionLightbg.SetActive(false);
					promotionHighLightbg.SetActive(false);

					UILabel proName = promotionBg.transform.Find("PromotionLevelLab").GetComponent<UILabel>();
					proName.text = TSDKWrapper.GetString(proStrArr[i].szUpgradeWaitingMsg, 0);
				}

			}
		}
		// Hides children from num onward, including slots left active by an earlier, longer path.
		for (int i = num; i < grid.childCount; i++)
		{
            Transform tra = grid.GetChild(i);
			tra.gameObject.SetActive(false);
		}

		// When the final stage is in phase 2, the grid's last child, not the slot at promotionNum
		// - 1, is re-shown with the plain background, and its label is not rewritten.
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
		// Runs last so the grid lays out its children after every active state has changed.
		grid.GetComponent<UIGrid>().Reposition();
	}


	/// <summary>
	/// 当前排名
	/// </summary>
	public void SetCurrentRankID(int currentRankID)
	{
		Logger.Log("[SetCurrentRankID] currentRankID=" + currentRankID);

		GameObject obj = transform.Find("Lab_DesktopRank").gameObject;
        UILabel rankLab = obj.GetComponent<UILabel>();

		rankLab.text = "当前排名：" + currentRankID;

	}

    void Start()
    {
		CloneXiaLaBtn();
        Logger.Log("Promotion.cs Start()");
		// The first poll runs 1 second after Start, then every 0.5 seconds until MyUpdate cancels
		// it.
		InvokeRepeating("MyUpdate", 1f, 0.5f);
	}

	private void CloneXiaLaBtn()
	{
		GameObject btn = GameManager.Instance.CloneGameObject("topleft/XiaLaButton", gameObject);
		if (btn)
		{
			// The controller is looked up once at clone time and captured by every delegate; if it
			// is null, the clicks do nothing.
			MainGameViewController controller = UIManager.GetInstance().uiroot.GetComponent<MainGameViewController>();
			GameObject background1Ob = btn.transform.Find("Panel/background1").gameObject;
			foreach (UIButton aButton in background1Ob.GetComponentsInChildren<UIButton>())
			{
				// Copies the loop variable so each delegate captures its own button, since older
				// C# compilers share one foreach variable across iterations.
				UIButton button = aButton;
				button.onClick.Add(new EventDelegate(
						delegate {
							if (controller != null)
							{
								controller.OnScrollMenuItemClicked(button);
							}
						}
					));
			}
		}
	}

	void MyUpdate()
    {
		Logger.Log("Promotion.cs MyUpdate() LocalStorage.matchInfoQueue.Count = " + LocalStorage.matchInfoQueue.Count);
		// Only one queued update is handled per tick; the rest wait for later ticks.
		if (LocalStorage.matchInfoQueue.Count > 0)
		{
			RenviNor.RspMatchInfo matchInfo = LocalStorage.matchInfoQueue.Dequeue();

			Logger.Log("PromotionUI.cs MyUpdate() matchInfo.iPlayerRoundStatus = " + matchInfo.iPlayerRoundStatus);
			if (matchInfo.iPlayerRoundStatus == 0)
			{
				MakeAmatchManager makeAmatchManager = new MakeAmatchManager(matchInfo);
			}

			if (matchInfo.iPlayerRoundStatus == 4 || matchInfo.iPlayerRoundStatus == 11)
			{
                Logger.Log("PromotionSpeed.cs MyUpdate(),nCurUpgradeWaitingMsgNum={0},nUpgradeWaitingMsgNum={1}", matchInfo.stRoundInfoExt.nCurUpgradeWaitingMsgNum, matchInfo.stRoundInfoExt.nUpgradeWaitingMsgNum);
                //晋级
				SetCurrentRankID( matchInfo.iRank);
            }
			else if (matchInfo.iPlayerRoundStatus == 5)
			{
				EliminateManager emm = new EliminateManager(matchInfo.iRank);
			}
			else if (matchInfo.iPlayerRoundStatus == 7)
			{
				VictoryManager vm = new VictoryManager(matchInfo);
			}
            
            // Every status other than 4 and 11, including 0, 5 and 7 after their branches above,
            // ends polling and removes this panel.
            if (matchInfo.iPlayerRoundStatus != 4 && matchInfo.iPlayerRoundStatus != 11)
			{
                //非晋级
                if (IsInvoking("MyUpdate"))
				{
					CancelInvoke("MyUpdate");
				}
				
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// 晋级动画
	/// </summary>
	public void ShowPromotionAni()
	{
		GameObject root = UIManager.GetInstance().uiroot.gameObject;
		GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Match/PromotionAni") as GameObject;
		// Instantiates the PromotionAni prefab under the UI root; the local name hides the
		// component's gameObject property within this method.
		GameObject gameObject = NGUITools.AddChild(root, prefab);
	}

}
