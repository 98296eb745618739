/*
 * Shows the forced-update notice popup. ShowUpdateNotice adds the Update_Compelled prefab under
 * the UI root, anchors its Mask sprite to the root, passes the text and package URL through
 * SetData and returns the new object through the out parameter. Start later copies the stored text
 * into the labels, and empty inputs keep the default title or empty content. UpdateGameAssets
 * closes the notice and opens the download popup, while CloseGame quits.
 */
using UnityEngine;

public class UpdateCompelled : MonoBehaviour
{

	public UILabel ContentLabel;

	private string content = string.Empty;

	public UILabel TitleLabel;

	private string title = "新版本发布啦";

	public Transform ConfirmButton;

	public UISprite background;

	string url = string.Empty;

	void Start()
	{
		ContentLabel.text = content;
		TitleLabel.text = title;
	}

	public static void ShowUpdateNotice(string notice_content, string notice_title, string url, out GameObject popupObj)
	{
		Logger.Log("URL:" + url);

		UIRoot root = UIManager.GetInstance().uiroot;
        
		GameObject popup = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Update_Compelled");
		GameObject popupObj_ = NGUITools.AddChild(root.transform.gameObject, popup);
		UISprite background = popupObj_.transform.Find("Mask").gameObject.GetComponent<UISprite>();
        background.SetAnchor(root.gameObject, 0, 0, 0, 0);

		popupObj_.GetComponent<UpdateCompelled>().SetData(notice_content, notice_title, url);

		popupObj = popupObj_;
	}

	void SetData(string notice_content, string notice_title, string apk_url )
	{
		if (!notice_content.Equals(string.Empty))
		{
			content = notice_content;
		}
		if (!notice_title.Equals(string.Empty))
		{
			title = notice_title;
		}

		url = apk_url;
	}

	public void UpdateGameAssets()
	{
		// Destroy takes effect at the end of the frame, so url is still readable in the next call.
		Destroy(gameObject);

		UpdateApp.StartUpdateProcess(url, true);
	}

	public void CloseGame()
	{
        GameTools.Quit();
    }
}
