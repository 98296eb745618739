/*
 * Shows one recallable friend as a row of the invite reward panel and sends the recall invite when
 * its button is clicked. Awake binds child widgets by path, and Init fills them from a ranking
 * entry each time the panel reuses the row. A click checks the daily invites left and, for WeChat
 * account friends, asks for confirmation before RequestInvite runs. RequestInvite registers a
 * timed handler for the server reply, sends the recall request, and for friends who are not
 * in-game also sends a QQ or WeChat message. A successful reply updates the shared LocalStorage
 * recall data, raises a refresh event and opens the Receive window, then opens a second Receive
 * window for any cumulative rewards once the first is hidden.
 */
using System;
using Apollo;
using ValviDor.Effect;
using ValviDor.Report;
using UnityEngine;

/// <summary>
/// 邀请奖励页面的Item
/// </summary>
public class InviteRewardItem : MonoBehaviour
{
    //名字
    private UILabel _name;

    //金币
    private UILabel _rewardCoin;

    //头像貼圖
    private UITexture _headIcon;

    //邀请按钮
    private GameObject _btnInvite;

    //已经邀请按钮
    private GameObject _btnInvited;

    //获得货币图片
    private UITexture _rewardIcon;

    /// <summary>
    /// Copied from the ranking entry in Init so the click handler and the reply callback use this
    /// row's current target.
    /// </summary>
    private uint _playerUin;
    private string _openId;
    private string _nickName;

    private PlayerType _playerType;

    //当前次数获得的其他奖励
    private RenviNor.TCallReward _callReward;

    private void Awake()
    {
        // Each path must exist under the prefab, or GetComponent on the null Find result throws.
        _name = transform.Find("playerInfo/name").GetComponent<UILabel>();
        _rewardCoin = transform.Find("playerInfo/reward/num").GetComponent<UILabel>();
        _rewardIcon = transform.Find("playerInfo/reward/icon").GetComponent<UITexture>();
        _headIcon = transform.Find("playerInfo/Face/Img_Face").GetComponent<UITexture>();

        _btnInvite = transform.Find("InviteBtn").gameObject;
        UIEventListener.Get(_btnInvite).onClick = OnInviteClick;

        _btnInvited = transform.Find("HasInvitedBtn").gameObject;
        // The invited button starts hidden; it and the invite button are swapped back and forth as
        // a pair.
        _btnInvited.SetActive(false);
    }

    public void Init(Ranking.Item item, CfgAvailableItem cfgItem)
    {
        _playerUin = item.Uin;
        _openId = item.OpenID;
        _nickName = item.Name;
        _playerType = item.Type;

        _name.text = item.Name;
        // The reward amount comes from the shared recall data, so every row shows the same number.
        _rewardCoin.text = string.Format("x {0}", LocalStorage.RecallDate.RewardCount);

        if (cfgItem != null)
        {
            // With no config entry the reward icon is left as it was.
            ImageProvider.Instance.SetLoadItemImage(_rewardIcon, cfgItem.FileName, cfgItem._url);
        }

        ImageProvider.Instance.SetRemoteImage(_headIcon, item.AvatarURL);

        // Resets the button state because a reused row may still show the invited state from an
        // earlier friend.
        _btnInvite.SetActive(true);
        _btnInvited.SetActive(false);
    }

    //点击邀请按钮
    private void OnInviteClick(GameObject obj)
    {
        // Only exactly 0 invites left blocks the request.
        if (LocalStorage.RecallDate.SurplusCount == 0)
        {
            UIManager.GetInstance().ShowMessageBox("今天邀请的用户已经不少了耶，明天再来吧！", () => { }, false);
        }
        else if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat && _playerType == PlayerType.AccountFriend)
        {
            // The first callback is empty; the request goes out only from the second.
            UIManager.GetInstance().ShowMessageBox("[834509]将通过微信发送信息给好友  \n点击[-][E0731B]【确定】[-][834509]继续。[-]",
                () =>
                {
                },
                () =>
                {
                    RequestInvite(_playerUin, _openId);
                }, false, "quedingbutton");
        }
        else
        {
            RequestInvite(_playerUin, _openId);
        }
    }

    private void RequestInvite(uint targetUin, string targetOpenId)
    {
        //检查网络
        if (!GameManager.GetTsdkManager().IsConnectNetwork())
        {
            Prompt.Show("无网络连接，请检查您的网络。", Prompt.PromptPosition.CENTER, false);
            return;
        }
        // The buttons are swapped before the reply arrives and are only reset by a later Init.
        _btnInvited.SetActive(true);
        _btnInvite.SetActive(false);

        //发送监控
        UserBehavior.RecallReport(UserBehavior.RecallType.RT_InviteOnline_BtnClick);

        //等待服务器回包
        Logger.Log("RegisterMessageHandlerWithTimeLimit   RspCallComeBack  1");
        // The handler is registered before the request is sent so the reply cannot arrive first;
        // the last argument, 10, is the time limit, after which the failure callback shows a
        // connection message.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2URspCallComeBack>(RenviNor.TSDKToUnity.RspCallComeBack, (x, message) =>
        {
            // A non-zero iRet means the friend was already recalled by another player.
            if (message.iRet != 0)
            {
                UIManager.GetInstance().ShowMessageBox("您手慢了，其他小伙伴已经召回过该好友！", () => { }, false);
            }
            else
            {
                // Status 0 marks the friend as recalled, and InviteRewardPanel.InitItems skips
                // status 0 entries, so the row drops out the next time the panel is shown.
                if(LocalStorage.RecallDate.FriendStatus.ContainsKey(_playerUin))
                    LocalStorage.RecallDate.FriendStatus[_playerUin] = 0;

                // The server's left and total counts overwrite the local ones that the panel's
                // progress bar reads.
                LocalStorage.RecallDate.SurplusCount = message.iLeftCount;
                LocalStorage.RecallDate.InviteCount = message.iTotalCount;

                Logger.Log("RegisterMessageHandlerWithTimeLimit   RspCallComeBack  2 _playerUin = {0}", _playerUin);
                // InviteRewardPanel listens for this event and refreshes its progress bar.
                EventCenter.RaiseEvent(EventID.Event_RefreshRankingRowRecallBtn, _playerUin);

                var receive = (Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive, Receive.ShowType.InviteReward);
                if (receive)
                {
                    receive.SetIcon((int)message.dwRewardID, Receive.IconType.Default, (int)message.dwRewardCount);
                }
                //显示继续获得奖励
                if (message.stTotalCallReward.iRewardNum > 0)
                {
                    // The rewards are kept until the Receive window closes; OnHideWindow then
                    // shows them via ShowContinueReward.
                    _callReward = message.stTotalCallReward;
                    EventCenter.AddEventHandler(EventID.Event_HideWindow, OnHideWindow);
                }
            }

        }, () =>
        {
            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () => { }, false);
        }, 10);

        Logger.Log("RequestInvite   ReqCallComeBack  1");
        //发送给手回归请求
        RenviNor.U2TReqCallComeBack request = new RenviNor.U2TReqCallComeBack
        {
            nCmdID = (int)RenviNor.UnityToTSDK.ReqCallComeBack,
            dwFriendUin = targetUin,
            nicknameLen = (short)_nickName.Length,
            nickname = TSDKWrapper.GetBytes(_nickName, 128)
        };
        // The server request is sent whatever the friend type; only the platform message below
        // depends on it.
        GameManager.GetTsdkManager().OnRenviNor(request);

        // In-game friends get only the server request and no platform message.
        if(_playerType == PlayerType.InGameFriend)
            return;

        #region 发OpenID
        #region 发微信消息
        string sourceType = "androidqq";
        string desc = "升级妹妹等你回来拿奖励哦！";

        var services = IApollo.Instance.GetService(1) as IApolloSnsService;
        var info = LoginManager.GetAccountInfo();
        // Without the service or account info the platform message is skipped, but the server
        // request has already gone out.
        if (services == null || info == null)
            return;
        if (info.Platform == ApolloPlatform.QQ)
        {
            // The jump link carries the sender's own OpenId as originuin.
            var url = string.Format("https://gamecenter.qq.com/gcjump?appid={0}&pf=invite&from={1}&plat=qq&originuin={2}&ADTAG=gameobj.msg_invite", "YOUR_QQ_APP_ID", sourceType,
                info.OpenId);
            services.SendToQQGameFriend(0, targetOpenId, desc, "升级妹太想念你，已准备豪华礼包等您回去领取！", url,
                "https://cdn.example/texture/invite.png", string.Empty,
                     "MSG_INVITE", string.Empty);
        }
        else
        {
            services.SendToWXGameFriend(targetOpenId, desc, "升级妹太想念你，已准备豪华礼包等您回去领取！",
                "YOUR_WX_MEDIA_TAG", string.Empty,
                     "MSG_INVITE", string.Empty);
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// param[0] is the hidden window's id; only the Receive window closing continues the reward
    /// flow.
    /// </summary>
    private void OnHideWindow(object[] param)
    {
        if ((int)param[0] == (int)WindowID.WindowID_Receive)
        {
            StartCoroutine(ShowContinueReward());
        }
    }

    /// <summary>
    /// Waits 0.1 s before reopening the Receive window, adds one icon per cumulative reward up to
    /// iRewardNum, and then removes the hide handler so it runs once per successful invite.
    /// </summary>
    private System.Collections.IEnumerator ShowContinueReward()
    {
        //延迟一段时间再弹出下一个窗口
        yield return new WaitForSeconds(0.1f);
        var ui = (Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive, Receive.ShowType.ContinueReward);
        if (ui)
        {
            for (var i = 0; i < _callReward.iRewardNum; i++)
            {
                var rewardItem = _callReward.astReward[i];
                ui.SetIcon(rewardItem.iID, Receive.IconType.Default, rewardItem.iNumber);
            }
        }

        EventCenter.RemoveEventHandler(EventID.Event_HideWindow, OnHideWindow);
    }
}
