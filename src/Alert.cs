/*
 * Shows at most one prefab alert at a time under the NGUI UIRoot, tracked in a static field, and
 * routes simple messages through UIManager's message box. CreateInstance replaces the current
 * alert unless that alert was created LOCKED; in that case new prefab alerts are refused until the
 * locked one is dismissed or DestroyInstance runs. BindButtonEvent makes a button destroy the
 * alert when its play animation finishes, and only then run the caller's action.
 * ShowJoinButtonForExchange changes whichever alert is open and creates none.
 */
using UnityEngine;
using System.Diagnostics;
using Apollo;
using System;

public static class Alert
{
    /// <summary>
    /// The live alert and the type it was created with; currentType only matters while instance is
    /// non-null.
    /// </summary>
    static GameObject instance;
    static AlertType currentType;

    static string displayLayer = "UI";

    //尝试创建实例，创建过程中检测类型是否兼容
    static bool CreateInstance(string prefabPath, AlertType type)
    {
        if (instance != null)
        {
            // A locked alert wins: the caller gets false and must skip filling in the prefab.
            if (currentType == AlertType.LOCKED)
            {
                return false;
            }
            else
            {
                DestroyInstance();
            }
        }

        // A UIRoot must exist in the scene; the prefab is parented to it through
        // NGUITools.AddChild.
        GameObject prefab = Resources.Load<GameObject>(prefabPath);
        GameObject parent = GameObject.FindObjectOfType<UIRoot>().gameObject;
        instance = NGUITools.AddChild(parent, prefab);

        currentType = type;
        return true;
    }

    //销毁实例
	public static void DestroyInstance()
    {
        if (instance != null)
        {
            GameObject.Destroy(instance);
            instance = null;
        }
    }

    /// <summary>
    /// Each bound button must carry a UIPlayAnimation. The AlertMask animator is enabled and the
    /// alert destroyed before the action runs, so the action may open a new alert.
    /// </summary>
    static void BindButtonEvent(Transform button, System.Action action)
    {
        UIPlayAnimation animation = button.GetComponent<UIPlayAnimation>();
        animation.onFinished.Add(
            new EventDelegate(() =>
            {
                
                instance.transform.Find("AlertMask").GetComponent<Animator>().enabled = true;
                GameObject.Destroy(instance);
                instance = null;
                action();

            })
        );
    }

    /// <summary>
    /// 展示邀请好友加入. 弹出框.
    /// </summary>
    /// <param name="onJoin"></param>
    public static void ShowJoinButtonForExchange(System.Action onJoin)
    {
        // Does nothing when no alert is open, or when the open alert lacks ConfirmButton or
        // JoinButton; otherwise swaps the confirm button for the join button bound to onJoin.
        if (!instance) return;
        var button_ok = instance.transform.Find("AlertBox/ConfirmButton");
        var button_join = instance.transform.Find("AlertBox/JoinButton");

        if (button_ok && button_join)
        {
            button_ok.gameObject.SetActive(false);
            button_join.gameObject.SetActive(true);

            BindButtonEvent(button_join, onJoin);
        }
    }

    /// <summary>
    /// 在房间里面退出.
    /// </summary>
    /// <param name="description"></param>
    /// <param name="onConfirm"></param>
    /// <param name="onCancel"></param>
    public static void ShowAlertCreateRoom(string description, System.Action onConfirm, System.Action onCancel = null, AlertType type = AlertType.NORMAL)
    {
        if (!CreateInstance("Prefabs/Alert CreateRoom", type))
        {
            return;
        }
        UILabel label = instance.transform.Find("AlertBox/TitleAndInfo").gameObject.GetComponent<UILabel>();
        if (label != null)
        {
            label.text = description;
        }

        Transform okButton = instance.transform.Find("AlertBox/ConfirmButton");
        BindButtonEvent(okButton, onConfirm);
        Transform cancelButton = instance.transform.Find("AlertBox/CancelButton");
        // Without onCancel, the cancel button is hidden and the confirm button is centred by
        // setting its local x to 0.
        if (onCancel != null)
        {
            BindButtonEvent(cancelButton, onCancel);
        }
        else
        {
            cancelButton.gameObject.SetActive(false);
            Vector3 okButtonPosition = okButton.localPosition;
            okButtonPosition.x = 0;
            okButton.localPosition = okButtonPosition;
        }
    }

    /// <summary>
    /// 社交赠送givedonner, 弹出框
    /// </summary>
    /// <param name="onConfirm"></param>
    public static void ShowGiveDonnerAlert(System.Action onConfirm)
    {
		if (!CreateInstance("Prefabs/Alert Sns", AlertType.NORMAL)) {
            return;
        }
		// On Wechat, confirming opens a message box that receives onConfirm as its second
		// callback; other platforms call onConfirm directly. Cancel only closes the alert.
		if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat) {
			//根据游戏方要求尽超过设定的时间继续是进行微信分享，提示用户。
			instance.transform.Find ("AlertBox/Icon").GetComponent<UISprite> ().spriteName = "weixinicon";
			string tips = "[834509]将通过微信发送信息给好友 \n点击[-][E0731B]【确定】[-][834509]继续。[-]";
			BindButtonEvent (instance.transform.Find ("AlertBox/ConfirmButton"), delegate() {
				UIManager.GetInstance().ShowMessageBox(tips, delegate() { }, onConfirm, false, "quedingbutton", true);
			});
		}
		else
		{
			BindButtonEvent (instance.transform.Find ("AlertBox/ConfirmButton"), onConfirm);
		}
		BindButtonEvent (instance.transform.Find ("AlertBox/CancelButton"), delegate() { });
    }

    /// <summary>
    /// 1个确定按钮
    /// </summary>
    /// <param name="info1"></param>
    /// <param name="actio"></param>
    public static void ShowGameFatiguePrompt(string info1, System.Action actio) {
        // Created LOCKED, so this class refuses later prefab alerts until the centre button is
        // pressed.
        if (!CreateInstance("Prefabs/Alert FatiguePrompt", AlertType.LOCKED))
        {
            return;
        }

		instance.transform.Find("AlertBox/TitleAndInfo1").GetComponent<UILabel>().text = info1;
		BindButtonEvent(instance.transform.Find("AlertBox/CenterButton"), actio);
	}

    /// <summary>
    /// 最早报出的错误
    /// </summary>
    /// <param name="action"></param>
    public static void ShowNetworkFailedAlert(System.Action action)
    {
        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", action);
    }

    /// <summary>
    /// 分享前检查社交插件库是否安装
    /// </summary>
    /// <param name="platform">社交平台.</param>
    public static void ShowPlatformNotInstallAlert(ApolloPlatform platform)
    {
		string strPlatfom = (platform == ApolloPlatform.QQ) ? "QQ" : "微信";    
		UIManager.GetInstance().ShowMessageBox("您还没有安装" + strPlatfom + "哦！", delegate() { });
	}

	/// <summary>
	/// 退出. NGUI实现.
	/// </summary>
	public static void ShowExitAlert()
	{
		UIManager.GetInstance().ShowMessageBox("确定要退出游戏？", delegate() {}, GameTools.Quit, false, "quedingbutton", false);
	}

    public static void ShowLoginTokenExpiredAlert()
    {
        // Logs the declaring type and name of up to five stack frames, starting with this method,
        // to show which caller reported the expired login.
        StackTrace st = new StackTrace();
        StackFrame[] sfs = st.GetFrames();

        System.Text.StringBuilder sb = new System.Text.StringBuilder(5);
        for (int i = 0; i < sfs.Length && i < 5; i++)
        {
            var mb = sfs[i].GetMethod();
            string sz = "[" + mb.DeclaringType.Name + "." + mb.Name + "] ";
            sb.Append(sz);
        }
        Logger.Log(sb.ToString());

        // The box's callback logs out through the TSDK manager.
        UIManager.GetInstance().ShowMessageBox("登录态过期，请重新登录。", () => { GameManager.GetTsdkManager().Logout(true); }, true);
    }
	
	public static void ShowPunishAlert()
	{
		UIManager.GetInstance ().ShowMessageBox ("由于违规操作，账号被封停。请规范游戏行为。", () => { GameManager.GetTsdkManager().Logout(true); }, true);
	}

	/// <summary>
	/// 弹出惩罚提示,ios审核时专用,加入返回APP消息推送给IOS
	/// </summary>
	/// <param name="showTips">Show tips.</param>
	public static void ShowPunishAlert(RenviNor.T2UMsgForcedVerifyShowTips showTips) {
		// nFirstCmd 101 gets a box whose callback logs out; any other value gets a plain box. In
		// both cases the trace id is then reported through ReportPrajna.
		if (showTips.nFirstCmd == 101) {
			UIManager.GetInstance ().ShowMessageBox (TSDKWrapper.GetString(showTips.szErrMsg), () => {
				GameManager.GetTsdkManager ().Logout (true);
			}, true);
		} else {
			UIManager.GetInstance ().ShowMessageBox (TSDKWrapper.GetString(showTips.szErrMsg), delegate() {});
		}
		IApolloService service = IApollo.Instance.GetService((int)ApolloServiceType.COMMON);
		IApolloCommonService commonService = service as IApolloCommonService;
		commonService.ReportPrajna(TSDKWrapper.GetString(showTips.szTraceId));
	}
}
