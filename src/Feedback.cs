/*
 * Collects free-text feedback, escapes and encodes it, and sends it through the TSDK manager as a
 * feedback request, then posts a second, signed JSON support message carrying the same text.
 * Send_Click disables the button, and AsyncSendFeedback registers a 15-second timed handler for
 * the result before sending; that handler finds this panel by its object name and routes to
 * Callback_ShowSuccess or Callback_ShowFailure. The button comes back either after a 3-second
 * Invoke or at once on failure, and success also schedules a client log upload half a second
 * later. The static ShowSeting flag decides whether closing returns to the settings window.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Feedback : UIBaseWindow
{
    private const int FORUMID = 939;
    public UIInput content;		// 反馈内容
    public UIButton submitbutton;	// 反馈按钮
	public UILabel submitbuttonLabel; // 反馈按钮上的标题
    public GameObject ServiceContainer;
    /// <summary>
    /// Static, so the value from the last ShowWindow call that passed data carries over to later
    /// panel instances; it starts as true.
    /// </summary>
    private static bool ShowSeting = true;


    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID		= WindowID.WindowID_Feedback;
        // The result handlers in AsyncSendFeedback look the panel up by this exact name with
        // GameObject.Find, so changing it here stops replies from reaching the panel.
        gameObject.name	= "fankuiPanel";

        Reset();
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }
    
    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);

        // The first element is cast to bool. With no elements, the earlier static value is kept
        // rather than reset.
        if (data.Length > 0)
        {
            ShowSeting = (bool)data[0];
        }
		
		// Clears the input on every show, so text typed before the window was last hidden does not
		// reappear.
		content.value = string.Empty;
    }


    private void Reset()
    {
        // Shows the service container only when the config has a feedback service entry that is
        // enabled; a null entry hides it. It runs from awake only, so later config changes are not
        // picked up.
        IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();

        if (config.FeedbackService != null && config.FeedbackService.Enabled)
        {
            ServiceContainer.SetActive(true);
        }
        else
        {
            ServiceContainer.SetActive(false);
        }
    }

	private void OnDestroy()
	{
		if (GameManager.GetTsdkManager() != null)
		{
			// Removes the result handler that AsyncSendFeedback registers. The null check covers
			// teardown when the manager no longer exists.
			GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspFeedbackResult);
		}
	}

    public void Callback_ShowSuccess()
    {
		content.value = string.Empty;
        // After a success the button stays disabled for 3 more seconds, which spaces out repeated
        // reports.
        EnableSendButtonAfterInterval();
        Prompt.Show("发送成功", Prompt.PromptPosition.CENTER, false, 2);

        UploadLogAfterInterval();
    }


    public void Callback_ShowFailure()
    {
        // Failure re-enables the button at once, unlike success, so the user can retry right away.
        EnableSendButtonImmediately();
        Prompt.Show("发送失败，请稍后重试", Prompt.PromptPosition.CENTER, false, 2);
    }


    public void Close_Click()
    {
        Prompt.ClearAll();
        
        UIManager.GetInstance().HideWindow(windowID);

        if (ShowSeting)
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Set, new object[] { SettingPanel.ShowAnimationSwitch.OFF });
        }
    }


    public void Send_Click()
    {
        // The button is disabled before any check, so each path has to re-enable it: the empty
        // case here, the over-length case, and the result and timeout handlers in
        // AsyncSendFeedback.
        DisableSendButton();

		// Only a zero-length string is refused; text made only of spaces passes and is sent.
		if (this.content.value.Length > 0)
        {
			AsyncSendFeedback(this.content.value);
        }
        else
        {
            Prompt.Show("您输入的反馈内容为空", Prompt.PromptPosition.CENTER, false, 2);
            EnableSendButtonAfterInterval();
        }
    }


    private void DisableSendButton()
    {
        submitbutton.isEnabled = false;
        // The label's effect colour turns grey while the button is disabled, and
        // EnableSendButtonImmediately sets it back.
        submitbuttonLabel.GetComponent<UILabel>().effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1);
    }


    private void EnableSendButtonAfterInterval()
    {
        // Invoke finds the method by its name string, so renaming EnableSendButtonImmediately
        // would quietly stop the delay from working. Each call queues its own invoke.
        Invoke("EnableSendButtonImmediately", 3);
    }


    private void EnableSendButtonImmediately()
    {
        submitbutton.isEnabled = true;
        submitbuttonLabel.GetComponent<UILabel>().effectColor = new Color(0.8f, 0.32156864f, 0f, 1);
    }


    private void UploadLogAfterInterval()
    {
        Invoke("UploadLogImmediately", 0.5f);
    }
    
    private void UploadLogImmediately()
    {
        // Only cmdId is filled in; the command id alone tells the TSDK side to upload the match
        // client log.
        RenviNor.U2TMsgCommon msg;
        msg.cmdId = (int)RenviNor.UnityToTSDK.ReqUploadMatchClientLog;
        GameManager.GetTsdkManager().OnRenviNor(msg);
    }


    private void AsyncSendFeedback(string content)
    {
        string strNetWork = GetNetWorkType();

        // Escaping runs before URL encoding, so an '&' becomes "&#38;", and then its '&' and ';'
        // become "%26#38%3b".
        content = urlencode(htmlspecialchars(content));
        // The network label is appended after encoding, so it is sent unescaped.
        string strContent = content + string.Format("\nNetwork: {0}", strNetWork);
        // The terminating NUL counts toward the 1200-byte check below.
        strContent += "\0";

        byte[] arrContentByte = System.Text.Encoding.UTF8.GetBytes(strContent.ToCharArray());
        // The limit is in UTF-8 bytes, not characters. For example, 400 Chinese characters at 3
        // bytes each already make 1200 bytes, and with the network suffix they are refused.
        // Escaping also grows the text: one '&' turns into 9 bytes.
        if (arrContentByte.Length > 1200)
        {
            Prompt.Show("您输入的内容过长", Prompt.PromptPosition.CENTER, false, 2);
            EnableSendButtonAfterInterval();
            return;
        }

        RenviNor.U2TMsgSendFeedback msg = new RenviNor.U2TMsgSendFeedback();
        msg.cmdId = (int)RenviNor.UnityToTSDK.ReqSendFeedback;
        // GetBytes is given the same 1200 limit as the check above.
        msg.content = TSDKWrapper.GetBytes(strContent, 1200);
        msg.fid = FORUMID;

        string ipAddr = string.Empty;
        string deviceInfo = string.Format("{0} ({1} x {2}) {3}", SystemInfo.deviceModel, Screen.currentResolution.width, Screen.currentResolution.height, SystemInfo.operatingSystem);

        msg.ipAddr = TSDKWrapper.GetBytes(ipAddr, 128);
        msg.deviceInfo = TSDKWrapper.GetBytes(deviceInfo, 512);
        
        TSDKWrapper tsdkMgr = GameManager.GetTsdkManager();
        RenviNor.TSDKToUnity handleID = RenviNor.TSDKToUnity.RspFeedbackResult;
        // The handler is registered before the request further down is sent. The second lambda
        // runs when no reply arrives within 15 and reports failure.
        tsdkMgr.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgFeedbackResult>(handleID, (int sn, RenviNor.T2UMsgFeedbackResult result) =>
        {
            // The panel is looked up by name instead of being captured. If no active object has
            // that name, the reply is dropped quietly.
            GameObject normalDialogObject = GameObject.Find("fankuiPanel");
            if (!normalDialogObject)
            {
                return;
            }
            Logger.Log("Feedback interface returns: ");
            Feedback uiScript = normalDialogObject.GetComponent<Feedback>();

            // 反馈的结果
            if (result.bSuccess)
            {
				uiScript.Callback_ShowSuccess ();
            }
            else
            {
				uiScript.Callback_ShowFailure ();
            }
        }, () =>
        {
            GameObject normalDialogObject = GameObject.Find("fankuiPanel");
            if (!normalDialogObject)
            {
                return;
            }
            Feedback uiScript = normalDialogObject.GetComponent<Feedback>();

            uiScript.Callback_ShowFailure();
        }, 15);

        // 发送请求，反馈内容
        GameManager.GetTsdkManager().OnRenviNor(msg);

        // 异步向后台发送协议，告知用户反馈的内容
		SendSupportMessage(content);
    }


    /// <summary>
    /// Returns true only when the text parses to a JSON object whose ret value unboxes to a long
    /// equal to 0. A missing key, a non-object or another numeric type all throw, land in the catch
    /// and give false.
    /// </summary>
    private bool JudgeJsonRstValue(string textJson)
    {
        try
        {
            Dictionary<string,object> dict = MiniJSON.Json.Deserialize(textJson) as Dictionary<string,object>;
            long ret = (long)dict["ret"];
            if(ret == 0)
            {
                return true;
            }
            return false;
        }
        catch(System.Exception)
        {
            return false;
        }
    }

	/**
	 * 非法字符转义
	 */
    private  string htmlspecialchars(string str)
	{
		char[] disabel = {'&', '"', '\'', '<', '>'};
		for (int i = 0; i < disabel.Length; ++i)
		{
			// Replaces each character with its decimal entity, e.g. '<' becomes "&#60;"; '&' goes
			// first so later entities are not escaped again.
			str = str.Replace(disabel[i].ToString(), "&#" + System.Convert.ToInt32(disabel[i]).ToString() + ";");
		}
		return str;
	}
	private  string urlencode(string str)
	{
		// These ten characters are percent-encoded as lowercase hex of their code, so '?' becomes
		// "%3f". Spaces, '%', '#' and non-ASCII text pass through unchanged.
		char[] disabel = {'$', '&', '+', ',', '/', ':', ';', '=', '?', '@'};
		
		for (int i = 0; i < disabel.Length; ++i)
		{
			str = str.Replace(disabel[i].ToString(), "%" + System.Convert.ToByte(disabel[i]).ToString("x2"));
		}
		return str;
	}

    private void SendSupportMessage( string content )
    {
        // 反馈 或 安装 成功之后,会发一条 proto 到后台,内容为对应的反馈信息
        TSDKWrapper tsdkMgr = GameManager.GetTsdkManager();
        RenviNor.TSDKToUnity handleID = RenviNor.TSDKToUnity.RspSupportMessage;
        // Only a 200 result is logged. Other results are ignored, and no timeout callback is
        // passed.
        tsdkMgr.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseCgi>(handleID, (int sn, RenviNor.T2UResponseCgi result) =>
        {
            if (result.result == 200)
            {
                string strSuccess = TSDKWrapper.GetString(result.data);
                Logger.Log("RspSupportMessage Result=" + result.result + " strSuccess:"+strSuccess);
            }            
        }, null, 5);// 超时时间5秒

        // Used as the entityId field of the JSON below.
        int gameId = 14;	// 欢乐升级

        // One timestamp feeds t, the commentId suffix, createTime and GetSignStr, so the signature
        // and the t field always carry the same time.
        int nCurTime = GameManager.GetTsdkManager().ConvertDateTimeInt(System.DateTime.Now);
        Apollo.ApolloAccountInfo apolloAccountInfo = LoginManager.GetAccountInfo();
        // QQ is the default, so any platform other than the three cases below is reported as QQ.
        string ptype = "QQ";
        switch (apolloAccountInfo.Platform)
        {
            case Apollo.ApolloPlatform.Wechat:
                ptype = "WeXin";
                break;
            case Apollo.ApolloPlatform.QQ:
                ptype = "QQ";
                break;
            case Apollo.ApolloPlatform.Guest:
                ptype = "Guest";
                break;
        }

        string apn = GetNetWorkType();
        string strTitle = string.Empty + Application.platform + "[" + "3.9.33" + "]";
        // The device ID is put in front of text that is already HTML-escaped and URL-encoded;
        // JsonEscape is applied to the whole result below.
        content = "DeviceID::" + SystemInfo.deviceUniqueIdentifier.ToString() + "::" + content;
        // The object is left unclosed here because the sign field and closing brace are added
        // below; free-text values are JSON-escaped before being placed in the string.
        string strContent = "{" + string.Format("\"buid\":\"10001\",\"t\":\"{0}\",\"r\":\"9876543\",\"entityId\":{1},\"commentId\":\"{2}{3}\",\"parentCommentId\":\"\",\"orderId\":0,\"gid\":\"{4}\",\"type\":1001,\"author\":\"{5}\",\"createTime\":{6},\"title\":\"{7}\",\"content\":\"{8}\",\"GameVersion\":\"{9}\",\"DeviceName\":\"{10}\",\"APNTypeStr\":\"{11}\",\"Platform\":\"{12}\",\"uin\":\"{13}\",\"LandType\":\"{14}\",\"SystemVersion\":\"{15}\"", nCurTime, gameId, LocalStorage.Uin, nCurTime, ValviDorPublicDefine.GAMEID, JsonEscape(LocalStorage.NickString), nCurTime, strTitle, JsonEscape(content), "3.9.33", Application.platform.ToString(), apn, Application.platform.ToString(), LocalStorage.Uin, ptype, SystemInfo.operatingSystem.ToString()) ;

        // The sign source repeats the literal buid and r values written into the JSON. The SHA-1
        // result is upper-cased when it is appended.
        string sign = GetSignStr(nCurTime);
        string devStrMd5 = TSDKWrapper.SHA1(sign, "utf-8");	// sha1加密
        Logger.Log("SendSupportMessage >>> strParam=" + sign + ", strSign=" + devStrMd5);

        string strParam = strContent + ",\"sign\":\"" + devStrMd5.ToUpper() + "\"}";
        RenviNor.U2TRequestCgi reqAService = new RenviNor.U2TRequestCgi();
        reqAService.cmdId = (int)RenviNor.UnityToTSDK.ReqSupportMessage;
        reqAService.body = TSDKWrapper.GetBytes(strParam, 2048);
        // bodyLength is the buffer length minus one, so the last byte of the buffer is not
        // counted.
        reqAService.bodyLength = reqAService.body.Length - 1;

        GameManager.GetTsdkManager().OnRenviNor(reqAService);
    }

    private static string JsonEscape(object value)
    {
        string s = value == null ? string.Empty : value.ToString();
        StringBuilder sb = new StringBuilder(s.Length);
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < 0x20) sb.Append("\\u" + ((int)c).ToString("x4"));
                    else sb.Append(c);
                    break;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// The label goes both into the feedback text and into the APNTypeStr field of the support
    /// JSON. Codes 2, 3 and 4 share one mobile label, and any code outside 0 to 4 gives Unknown.
    /// </summary>
    private string GetNetWorkType()
    {
        string strApn = string.Empty;
        switch (LocalStorage.CurrentApn)
        {
            case 0:
                strApn = "Unreachable";
                break;
            case 1:
                strApn = "Wi-Fi";
                break;
            case 2:
            case 3:
            case 4:
                strApn = "移动网络";
                break;
            default:
                strApn = "Unknown";
                break;
        }

        return strApn;
    }

    /// <summary>
    /// 生成签名原文：Buid + Buid + Time + r
    /// </summary>
    private string GetSignStr(int nCurTime)
    {
        string strSign = string.Empty;
        strSign += "10001";
        strSign += "10001";
        // For nCurTime 1500000000 the source is "1000110001" + "1500000000" + "9876543".
        strSign += nCurTime.ToString();
        strSign += "9876543";
        return strSign;
    }
}
