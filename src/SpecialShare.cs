/*
 * Builds a share popup for a special round result and fills it from the current game state. The
 * static Show method loads the prefab under the UI root, records hasShowShare in ShareCommon,
 * adjusts the bean icon for friend rooms, picks the caption image from the SpecialShareType, and
 * names the instance "share". Awake runs on the new instance. It fills the score, level and
 * nickname labels from PlaySceneData and PlayerDataMgr, moves the banker marker, restyles the
 * buttons on WeChat, and hooks both share buttons to ShareCommon.CheckShare. The callbacks it
 * passes hide and restore the buttons through SetButtonEnabled.
 */
using UnityEngine;
using ValviDor.Model;

public class SpecialShare : MonoBehaviour {
	/// <summary>
	/// Local positions for the banker marker, indexed by PlaySceneData.whoPreviousBanker, so that
	/// value must be 0 to 3. Seats 0 and 2 sit at x 170 and seats 1 and 3 at x -355, with seats 0
	/// and 1 on the upper row (y 53).
	/// </summary>
	private readonly Vector3[] bankerIconPositions =
		new Vector3[] { new Vector3(170f, 53f),  new Vector3(-355f, 53f),  new Vector3(170, 2f), new Vector3(-355, 2f) };

	public void Awake()
	{
		var shareLogic = GetComponent<ShareCommon>();
		//战绩
		var Root = UIManager.GetInstance().uiroot;
		var data = Root.GetComponent<PlaySceneData>();
		transform.Find("DeFen/Score").GetComponent<UILabel>().text = "闲家" + data.ResultTotal + "分";

		// Local seat 1 is the seat shown throughout: its result here, and its nickname and avatar
		// in the bottom strip.
		var resultScoreOrMoney = data.GetResultScoreOrMoneyByLocalSeatID(1);
		// Puts a sign and a space before the magnitude: -30 gives "- 30", 30 gives "+ 30", and 0
		// gives "+ 0".
		var formatStr = resultScoreOrMoney < 0 ? "- " + Mathf.Abs(resultScoreOrMoney) : "+ " + resultScoreOrMoney;

		transform.Find("DeFen/Bean Number").GetComponent<UILabel>().text = formatStr;
		transform.Find("DeFen/Our Level").GetComponent<UILabel>().text = Helper.NumberToCard(data.OurLevel);
		transform.Find("DeFen/Other Level").GetComponent<UILabel>().text = Helper.NumberToCard(data.OtherLevel);
		
		
		var allPlayerData = PlayerDataMgr.Instance.M_PlayerData;
		
		// Fills four labels named "Nick 0" to "Nick 3" from the player entries at the same index,
		// so M_PlayerData needs at least four items.
		for (int i = 0; i < 4; i++) {
			var Nick = this.transform.Find("DeFen/Nick " + i).GetComponent<UILabel>();
			Nick.text = allPlayerData[i].nickString;
		}
		
		var UserName = transform.Find("Tex_Bottom/Player Nick").GetComponent<UILabel>();
		UserName.text = allPlayerData[1].nickString;
		
		var myFace = transform.Find("Tex_Bottom/PlayerFace/Icon").GetComponent<UITexture>();
		ImageProvider.Instance.SetRemoteImage(myFace, allPlayerData[1].avatarUrl);
		
		transform.Find("DeFen/Zhuang").localPosition = bankerIconPositions[data.whoPreviousBanker];
		transform.Find("Tex_Bottom/Section Name").GetComponent<UILabel>().text = SceneInfo.GetSceneName(0);

		var btnSession = transform.Find("Share Session").GetComponent<UIButton>();
		// The true argument selects the session share; the two callbacks hide and re-show the
		// share and exit buttons.
		btnSession.onClick.Add(new EventDelegate(() => shareLogic.CheckShare(true, 
		                                                                        () => SetButtonEnabled(false),
		                                                                        () => SetButtonEnabled(true))));
		
		var btnSns = transform.Find("Share Sns").GetComponent<UIButton>();
		// Only WeChat swaps the sprites, the label colour and the Sns caption; other platforms
		// keep the prefab's look.
		if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.Wechat)
		{
			btnSession.transform.GetComponent<UISprite>().spriteName = "Btn_popup_green";
			btnSession.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_wechat";
			btnSession.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0, 0.5176471F, 0.09803922F, 1);
			var script = btnSession.transform.GetComponent<UIButtonChild>();
			if (script != null)
			{
				script.SetLabelEffectColor(UIButtonChild.ColorType.Green);
			}
			
			btnSns.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_moments";
			btnSns.transform.Find("Label").GetComponent<UILabel>().text = "发朋友圈";
			
			var script2 = btnSns.transform.GetComponent<UIButtonChild>();
			if (script2 != null)
			{
				script2.Sprites.Normal = "Btn_icon_moments";
				script2.Sprites.Disabled = "Btn_icon_moments_grey";
			}
		}

		// HasSharedToSns is static, so once an Sns share is recorded, every later popup shows this
		// button disabled and never attaches its handler.
		if (ShareCommon.HasSharedToSns) {
			btnSns.isEnabled = false;
		}
		else {
			btnSns.onClick.Add(new EventDelegate(() => shareLogic.CheckShare(false, 
			                                                                       () => SetButtonEnabled(false),
			                                                                       () => SetButtonEnabled(true))));
		}		   
	}

	/// <summary>
	/// Deactivates or reactivates the whole GameObjects of both share buttons and the exit button,
	/// rather than toggling UIButton.isEnabled.
	/// </summary>
	public void SetButtonEnabled(bool enabled)
	{
		transform.Find("Share Session").gameObject.SetActive(enabled);
		transform.Find("Share Sns").gameObject.SetActive(enabled);
		transform.Find("tuichuButton").gameObject.SetActive(enabled);
	}
	
	public static GameObject Show(SpecialShareType type, bool hasShowShare)
	{
		ShareCommon.HasShowShareOnce = hasShowShare;
		
		var Root = UIManager.GetInstance().uiroot;
		//所有玩家数据
		var data = Root.GetComponent<PlaySceneData>();
		
		// The instance is added as a child of the UI root, so it sits in the same NGUI hierarchy
		// as the rest of the interface.
		var obj = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/Share Special");
		var go = NGUITools.AddChild(Root.gameObject, obj);
		
		//朋友场修改
		if (data.isFriendRoom)
		{
			// In friend rooms the bean icon gets a different sprite and a fixed size of 54 by 68.
			go.transform.FindChild("DeFen/Bean").GetComponent<UISprite>().spriteName = "piaodou_zhanji";
			go.transform.FindChild("DeFen/Bean").GetComponent<UISprite>().SetDimensions(54, 68);
		}
		
		//设置特殊语的背景
		var word = go.transform.Find("Tex_duihua/Word").GetComponent<UITexture>();
		// Types without a case here leave the caption texture as it is. Only Exceed also shows the
		// Percent label, filled with PlayerExceedPercent.
		switch (type)
		{
		case SpecialShareType.Daguang:
			ImageProvider.Instance.SetLocalImage(word, "specialshare_word_1_2.png");
			break;
		case SpecialShareType.Xiaoguang:
			ImageProvider.Instance.SetLocalImage(word, "specialshare_word_1_1.png");
			break;
		case SpecialShareType.Chaodi:
			ImageProvider.Instance.SetLocalImage(word, "specialshare_word_2.png");
			break;
		case SpecialShareType.Exceed:
			go.transform.Find("Percent").gameObject.SetActive(true);
			go.transform.Find("Percent").GetComponent<UILabel>().text = data.PlayerExceedPercent.ToString();
			ImageProvider.Instance.SetLocalImage(word, "specialshare_word_3.png");
			break;	
		}
		
		go.transform.Find("Image 1").gameObject.SetActive(true);
		go.name = "share";
		return go;
	}
}
