/*
 * Shows a tips panel whose label displays a bonus percentage, read from the VipSetting config when
 * available and otherwise from the percentage field; Dismiss destroys the panel.
 */
using UnityEngine;

public class SQMemberPrivillage : MonoBehaviour {

	public string percentage = "5%";

	// Use this for initialization
	void Start () {
		Transform percentLabelTransform = transform.Find("BG_Yellow/BG_Gray/PrivillageBoard/P2/Label/percentLabel");
		if (percentLabelTransform != null) {
			UILabel percentLabel = percentLabelTransform.gameObject.GetComponent<UILabel>();
			if(percentLabel != null){
				string percent = percentage;
				// Any failure reading the config, such as a null config, keeps the default; a
				// present VipSetting with a null value leaves the label reading just "+".
				try
				{
					IOSPrivateConfig iOSPConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
					if (iOSPConfig.VipSetting != null){
						percent = iOSPConfig.VipSetting.SQGameCenterPercent;
					}
				}
				catch
				{
					Logger.Log("Fetch IOSPrivateConfig failed! USE DEFAULT SETTING");
				}
				string lString = string.Format("+{0}", percent);
				percentLabel.text = lString.ToString();
			}
		}
	}
	
	public static void ShowSQMemberPrivillageTips(){
		UIRoot root = UIManager.GetInstance().uiroot;
		
		GameObject res_go = GameManager.GetResManager().LoadResource("Prefabs/SQMembersPrivillage") as GameObject;
		
		GameObject obj = NGUITools.AddChild(root.transform.gameObject, res_go);
		
		// Anchors the Mask sprite to the UI root with zero offsets so it spans the whole root.
		UISprite mask = obj.transform.Find("Mask").gameObject.GetComponent<UISprite>();
		mask.SetAnchor(root.gameObject, 0, 0, 0, 0);
	}
	
	public void Dismiss(){
		Destroy(gameObject);
	}
}
