/*
 * Shows the tutorial reward popup. ShowAcceptLayer adds the prefab under the UI root, and Start
 * sets the displayed amount and wires the accept button. A click sends a mission-completion
 * request through CGIManager, and isAct blocks repeat clicks until FailedAlert resets it. On
 * success the code queries the player's money, loads the XuanChang scene and sets
 * LocalStorage.IsShowTutorialEnd. On failure a message box appears whose confirm button loads the
 * same scene.
 */
using UnityEngine;
using System.Collections.Generic;

using MiniJSON;

public class TutorialAcceptAward : MonoBehaviour {
	
	private bool isAct = false;
	
	private void Start() {
		GameObject item_diamond = this.transform.Find("Receive/Item_diamond").gameObject;
		item_diamond.SetActive(false);
		
		UILabel num_lab = this.transform.Find("Receive/Number Shadow/Number").gameObject.GetComponent<UILabel>();
		num_lab.text = "2000";
		UIButton accept_btn = this.transform.Find("Receive/AcceptAward").gameObject.GetComponent<UIButton>();
		
		accept_btn.onClick.Add(new EventDelegate(() => {

		#region 领取新手礼包钻石
		if (isAct)
			return;
		
		isAct = true;
		
		// 1 << 6 is 64, the client type sent in the request.
		int clientType = 1 << 6;
		var apollotype = Helper.ToTSDKPlatform(LoginManager.CurrentPlatform);

		clientType = 1 << 6;

		// Form-encoded body; only uin and account type vary, all other fields are fixed.
		string postData = string.Format("cmd={0}&uin={1}&accounttype={2}&clienttype={3}&gameid={4}&missionid={5}&sendgoods={6}",
		                                new object[] { "finish", LocalStorage.Uin.ToString(), ((int)apollotype).ToString(),
			clientType.ToString(), "243", "81", "1" });
		CGIManager.RequestCgi(CGIType.Normal, "/cgi-bin/CommonMobileCGI/Common_Mission?",
		                      postData, RenviNor.UnityToTSDK.ReportTutorialComplete,
		                      RenviNor.TSDKToUnity.NotifyTutorialCompleteReport,
		                      (x) => {

			try {
				
				// A non-dictionary reply or a missing key throws, and the catch below turns that
				// into the generic error alert.
				var jsonObject = Json.Deserialize(x) as Dictionary <string, object>;

				var result = System.Convert.ToInt32(jsonObject["result"]);
				var cgiRet = System.Convert.ToInt32(jsonObject["CgiRet"]);
				var rpcRet = System.Convert.ToInt32(jsonObject["RPCRet"]);
				var serviceRet = System.Convert.ToInt32(jsonObject["ServiceRet"]);

				// All four return codes must equal Result_Success; any other value takes the
				// failure path.
				if (result != (int)TipCode.Result.Result_Success || cgiRet != (int)TipCode.Result.Result_Success ||
					rpcRet != (int)TipCode.Result.Result_Success || serviceRet != (int)TipCode.Result.Result_Success) {

					FailedAlert();

					return;
				}

				GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);

				ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
				LocalStorage.IsShowTutorialEnd = true;
				
			}
			catch (System.Exception) {

				FailedAlert("发生未知错误。");
				
			}
			
		}, () => {

			// The failure callback records "Suspended" under the preference key only while it
			// still holds the "NADA" default. If saving throws, a separate message appears and
			// FailedAlert is skipped, so isAct stays set.
			string aatc_str = PlayerPrefsHelper.GetString("AcceptTutorialAwardComplete", "NADA");
			if (aatc_str.Equals("NADA")) {

				try {
					
					PlayerPrefsHelper.SetString("AcceptTutorialAwardComplete", "Suspended");
					
				} catch (PlayerPrefsException) {

					UIManager.GetInstance().ShowMessageBox("序列化错误！", () => {

						ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);

					}, false);

					return;

				}

			}

			FailedAlert();
			
		});
			
		#endregion
		
		}));
		
	}
	
	//失败的弹框
	private void FailedAlert(string tip = null) {
		
		// Clearing isAct lets the accept button send the request again.
		isAct = false;

		// A null or empty tip falls back to the default failure text; either way, confirming loads
		// the XuanChang scene.
		if (string.IsNullOrEmpty(tip)) {

			UIManager.GetInstance().ShowMessageBox("领取失败，请稍后重试", () => {
				
				ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
				
			}, () => {
				
			}, false, "quedingbutton", false);

		} else {

			UIManager.GetInstance().ShowMessageBox(tip, () => {
				
				ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
				
			}, () => {

			}, false, "quedingbutton", false);

		}
		
	}
	
	public static void ShowAcceptLayer() {
		
		UIRoot Root = UIManager.GetInstance().uiroot;
		// The instance's Start then sets up the button; the returned object is not kept.
		GameObject obj = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/TutorialAcceptAward");
		GameObject go = NGUITools.AddChild(Root.transform.gameObject, obj);
		
	}
	
}
