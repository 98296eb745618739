/*
 * Shows a notice as a popup board under the UI root, only while the scene named XuanChang is
 * loaded and no level is loading. ShowNotice instantiates the prefab and calls SetData, which
 * parses the notice's MsgUrl into an image URL and a jump link before Init lays out the panel. The
 * link decides the buttons: none gives a single confirm button, while a link gives cancel and skip
 * buttons. Showing, cancelling and following the link each send a report, and both close paths
 * destroy the board.
 */
using UnityEngine;
using Apollo;
using ValviDor;
using ValviDor.Report;

public class NoticeBoard : MonoBehaviour {
	
	private const string LOGPREFIX = "Notice text Board: ";
	public UILabel _contentLabel;
	public UILabel _titleLabel;
	public GameObject _confirmButton;
	public GameObject _cancelButton;
	public GameObject _skipButton;
	public UILabel _skipButtonLabel;

	private ApolloNoticeData _data;
	
	private ValviDor.Link _link = new ValviDor.Link();
	
	private string _imageUrl = string.Empty;
	
	private void Init(){
		
		Logger.Log(LOGPREFIX + "Panel Init triggered.");
		UISprite bg = gameObject.transform.Find("BG").gameObject.GetComponent<UISprite>() ;
		
		// _data must already be set by SetData, since Init reads it directly.
		_titleLabel.text = _data.MsgTitle;
		if(_data.MsgContent!=null){
			// 调整背景大小
			bg.width = AdjustByContent();
			
			// Integer division gives a per-line character budget, e.g. 618 / 20 = 30.
			int maxSize = bg.width / _contentLabel.fontSize;
			_contentLabel.text = TruncationTail(_data.MsgContent, maxSize); 
		}
		else{
			_contentLabel.text = string.Empty;			
		}
		
		// A missing link centres the confirm button alone; otherwise cancel and skip sit either
		// side at ±145.
		if(_link.url == null || _link.url.Equals(string.Empty)){
			_skipButton.SetActive(false);
			_cancelButton.SetActive(false);
			_confirmButton.SetActive(true);
			_confirmButton.transform.localPosition = new Vector3(0,-226,0);
		}
		else{
			// Primes the controller with the URL, which GotoCertainUrl later relies on through
			// Show.
			NoticeGotoController.Instance.Init(_link.url);
			if(_skipButtonLabel != null) {
				_skipButtonLabel.GetComponent<UILabel>().text = NoticeGotoController.Instance.ButtonName;
			}
			_skipButton.transform.localPosition = new Vector3(145,-226,0);
			_skipButton.SetActive(true);
			_cancelButton.SetActive(true);
			_confirmButton.SetActive(false);
			_cancelButton.transform.localPosition = new Vector3(-145,-226,0);
		}
		Logger.Log(LOGPREFIX + "Panel Init ended.");
	}
	
	
	// 处理活动内容长度问题
	private int AdjustByContent(){
		int defaultWidth = 618;
		
		// Content over 101 characters widens the board from 618 to 768.
		if(!string.IsNullOrEmpty(_data.MsgContent) && _data.MsgContent.Length > 101){
			defaultWidth = 768;
		}
		
		return defaultWidth;
	}
	
	private string TruncationTail(string content, int max_size){
		if(string.IsNullOrEmpty(content)){
			return content;
		}
		string result = content;
		int len1 = 5;
		// Five characters are reserved, so the padded line fills max_size - 5.
		max_size -= len1;
		
		int lastBlank = 0;
		int rel = 0;
		
		int strLen = content.Length;
		int lastLineEnd = strLen;
		int last = content.LastIndexOf("\r\n");
		bool res_bool = last > 0 && lastLineEnd - last == 2;
		// Steps back over trailing CRLFs so last marks the break before the final non-empty line.
		while(res_bool){
			lastLineEnd = last;
			last = content.LastIndexOf("\r\n", last-1);
			
			res_bool = last > 0 && lastLineEnd - last == 2;
		}
		
		if(last > -1){
			// Count the line's leading indent characters, with a space or a tab as 1.
			for (int i = last+2; i < lastLineEnd; i++) {
				if(content[i].Equals(' ')){
					lastBlank++;
				}
				else if(content[i].Equals('\t')){
					lastBlank++;
				}
				else{
					break;
				}
			}
			// For "Hello\r\n  Team", last = 5, lastLineEnd = 13 and lastBlank = 2, so rel = 4.
			rel = lastLineEnd-last-2-lastBlank;
			Logger.Log("TruncationTail character = " + rel);
			if(rel < max_size){
				string last_str = result.Substring(last+2+lastBlank,rel);
				// Left padding with full-width spaces right-aligns the last line; with max_size
				// 25, rel 4 gets 21 spaces. Any trailing CRLFs are dropped, and longer lines stay
				// unchanged.
				string blank_str = new string('　', max_size - rel);
				result = result.Substring(0,last+2);
				result +=blank_str + last_str ;
			}
		}
		
		
		return result;
	}
	
	
	public static bool ShowNotice(ApolloNoticeData item,out GameObject objNoticeBoard)    { 
		Logger.Log(LOGPREFIX + "Application.loadedLevelName:" + Application.loadedLevelName + ", isLoadingLevel:" + Application.isLoadingLevel);
		
		// Refuses outside that scene or mid-load, returning false with a null board.
		if(Application.loadedLevelName != "XuanChang" || Application.isLoadingLevel) {
			Logger.Log(LOGPREFIX + "disable ShowNotice");
			objNoticeBoard = null;
			return  false;
		}
		
		var uicontainer = UIManager.GetInstance().uiroot; 
		var mascot_prefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Notice_Board");
		

		var mascot = NGUITools.AddChild(uicontainer.transform.gameObject, mascot_prefab);
		
		NoticeBoard board = mascot.GetComponent<NoticeBoard>();
		board.SetData(item);
		UserBehavior.NoticeBoardReport(UserBehavior.NoticBoardType.NBT_Exposure);
		
		objNoticeBoard = mascot;
		return  true; 
	}

	private void SetData(ApolloNoticeData item)
	{
		_data = item;
		// 解析活动元数据
		JumpLinkController.AnalysisJumpDescribe(_data.MsgUrl, out _imageUrl, out _link);
		
		Init();
	}
	
	// 关闭广播
	public void CloseNotice(){
		UserBehavior.NoticeBoardReport(UserBehavior.NoticBoardType.NBT_Cancel);
		Destroy(gameObject);
		return;
	}
	
	// 去往活动地址
	public void GotoCertainUrl(){
		if(string.IsNullOrEmpty(_link.url)){
			return;
		}
		UserBehavior.NoticeBoardReport(UserBehavior.NoticBoardType.NBT_OK);
		// Type 1 opens the activity center and 3 sends a share. Any other type uses the controller
		// primed in Init.
		if(_link.jumpType == 1){
			ActivityCenter.ShowActivityCenterUrl(_link.url);
		}
		else if (_link.jumpType == 3){
			ActivityCenter.SendShareUrl(_link.url);
		}
		else{
			NoticeGotoController.Instance.Show();
		}
		Destroy(gameObject);
		return;
	}
	
}
