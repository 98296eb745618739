/*
 * Shows the list of friends who asked the player for beans, and sends give or ignore requests for
 * one friend or for all of them. Each action checks network reachability, sets Loading to show the
 * spinner, registers a time-limited reply handler with the Tsdk manager and sends the matching
 * request. On success it either runs the row callback held in overCallback or calls RefreshList.
 * RefreshList chains two requests, fetching the relation chain and then the bean list, and
 * rebuilds LocalStorage.GiveBeanInfoList and the grid rows. Shared state lives in LocalStorage
 * (the request list, DonnerInfo with leftNum, PresentDonerCount) and in overCallback and
 * sendCount.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One requesting friend: uin identifies them, and name and avarturl are filled in by
/// OnGetFetchRelationChainSuccess.
/// </summary>
public class GiveBeanInfo
{
    public string name;
    public string avarturl;
    public uint uin;
}


public class GiveBean  : UIBaseWindow
{
    /// <summary>
    /// Backing field for Loading; writing through the property keeps the spinner in step with the
    /// flag.
    /// </summary>
    bool _Loading;

    /// <summary>
    /// 当前的赠送豆子数
    /// </summary>
    int sendCount = 0;

    public UILabel FriendCount;
    public UILabel BeanCount;
    public UIGrid GiveGrid;
    public UIScrollView GiveSCroll;

    public GameObject FriendPrefab;

    /// <summary>
    /// Spinner shown or hidden by the Loading setter.
    /// </summary>
    public GameObject LoadingAnimationObject;

    // 保存当前的索豆列表
    List<GiveBeanItem> friendList = new List<GiveBeanItem>();

    [HideInInspector]
    public bool Loading
    {
        get { return _Loading; }
        set
        {
            _Loading = value;
            NGUITools.SetActive(LoadingAnimationObject, _Loading);
        }
    }

    public delegate void RequestOver();
    /// <summary>
    /// Holds the callback of the latest OnGive or OnIgnore call; each of those assigns it directly,
    /// replacing anything added through overEvent.
    /// </summary>
    private RequestOver overCallback;

    public event RequestOver overEvent
    {
		add 
		{
			overCallback += value;
		}
		remove 
		{
			overCallback -= value;
		}
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_GiveBean;
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    /// <summary>
    /// InitData runs before the base show, so each showing starts with no rows, no pending callback
    /// and the spinner hidden.
    /// </summary>
    public override void ShowWindow(object[] data)
    {
        InitData();
        base.ShowWindow(data);
    }


    void InitData()
    {
        overCallback = null;
        Loading = false;
        sendCount = 0;
        friendList.Clear();
        ClearGridListChild();
    }

    /// <summary>
    /// 设置文本
    /// </summary>
    public void SetLabel()
    {
        // The bean total is the friend count times PresentDonerCount, e.g. 3 friends at 50 each
        // shows 150.
        FriendCount.text = string.Format("索豆好友：{0}个",LocalStorage.GiveBeanInfoList.Count);
        BeanCount.text = string.Format("索豆数量：{0}", LocalStorage.GiveBeanInfoList.Count * LocalStorage.PresentDonerCount);

        // Asks the NGUI grid to lay out its rows again on its next update, then scrolls the view
        // back to its start.
        GiveGrid.repositionNow = true;
        GiveSCroll.ResetPosition();
    }

    /// <summary>
    /// 设置赠豆列表
    /// </summary>
    public void SetInfo()
    {
        // Adds one row per list entry without removing existing rows, so callers clear the grid
        // first (InitData, or ClearGridListChild in the refresh handler).
        for (int i = 0; i < LocalStorage.GiveBeanInfoList.Count; i++)
        {
            GameObject item = NGUITools.AddChild(GiveGrid.gameObject, FriendPrefab);
            GiveBeanItem giveItem = item.GetComponent<GiveBeanItem>();
            giveItem.SetInfo(LocalStorage.GiveBeanInfoList[i]);
            friendList.Add(giveItem);
        }

        SetLabel();
    }


    /// <summary>
    /// 接受赠送豆子的邀请
    /// </summary>
    /// <param name="item">对方的信息</param>
    /// <param name="func">赠送完成后的回调函数</param>
    public void OnGive(GiveBeanInfo item, RequestOver func)
    {
        // Order of checks: network reachable, DonnerInfo present, and leftNum not 0; any failing
        // check returns before Loading is set.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络", () => {}, false);
            return;
        }

        if (!LocalStorage.DonnerInfo.HasValue)
        {
            Logger.Log("没有获取送豆数据");
            return;
        }

        if (LocalStorage.DonnerInfo.HasValue)
        {
            if (LocalStorage.DonnerInfo.Value.leftNum == 0)
            {
                UIManager.GetInstance().ShowMessageBox("今天已经送过很多豆子了，明天再来吧", () => { }, false);
                return;
            }
        }


        // 构造数据包
        Loading = true;

        Logger.Log("OnGive  item.uin = {0}", item.uin);

        // Fixed 30-slot array with only the first slot used; PresentNumber 1 tells how many slots
        // count.
        uint[] tempfriendList = new uint[30];
        tempfriendList[0] = item.uin;

        // Posts the CGI request and at once lowers the local leftNum and clears this friend's
        // canGive, before any reply arrives.
        SendBean(item.uin, string.Empty);


        //2方赠送完毕之后的回调
        overCallback = null;
        // Kept in a field rather than captured, so a later OnGive or OnIgnore replaces it before
        // this reply is handled.
        overCallback = func;

        // The 8 passed last is the time limit for the reply. Result 0 shows the success box, then
        // runs the row callback or, without one, refreshes the whole list; any other result only
        // clears Loading.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgPresentBean>(
        RenviNor.TSDKToUnity.OnNotifyGiveDonerForAsk, (x, y) =>
        {
            Logger.Log("OnNotifyGiveDonerForAsk  result = {0}", y.result);

            if (y.result == 0)
            {
                UIManager.GetInstance().ShowMessageBox(string.Format("[834509]成功赠送好友 [-][E0731B]{0}[-] [834509]{1}欢乐豆。[-]", item.name, LocalStorage.PresentDonerCount),
                     () =>
                     {

                     },
                     false,
                    true
                );
                if (overCallback != null)
                {
                    overCallback();
                    // With a callback the spinner is cleared here; RefreshList instead keeps it
                    // until its request chain finishes.
                    Loading = false;
                }
                else
                {
                    RefreshList();
                }
            }
            else
            {
                Loading = false;
            }

        },
        () =>
        {
            UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () =>
            {
                // On timeout, Loading is cleared only when the user dismisses the message box.
                Loading = false;

            }, false);
        }, 8);

        //发送索豆协议
            RenviNor.U2TMsgPresentDoner msgPresentBean = new RenviNor.U2TMsgPresentDoner();
            msgPresentBean.cmdId = (short)RenviNor.UnityToTSDK.ReqPresentDonerForAsk;
            msgPresentBean.Sequence = 0;
            msgPresentBean.PresentFriendList = tempfriendList;
            msgPresentBean.PresentNumber = 1;

            GameManager.GetTsdkManager().OnRenviNor(msgPresentBean);

            Logger.Log("*************ReqPresentDonerForAsk****************");
    }


    /// <summary>
    /// 用户忽略赠送信息
    /// </summary>
    /// <param name="item">对方的信息</param>
    /// <param name="func">删除完成后后的回调函数</param>
    public void OnIgnore(GiveBeanInfo item, RequestOver func)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络", () => { }, false);
            return;
        }

        Loading = true;

        // 构造数据包
        uint[] tempfriendList = new uint[30];
        tempfriendList[0] = item.uin;

        //2方赠送完毕之后的回调
        overCallback = null;
        overCallback = func;

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgIgnoreBean>(
        RenviNor.TSDKToUnity.OnNotifyIgnoreDoner, (x, y) =>
        {
            if (y.result == 0)
            {
                if (overCallback != null)
                {
                    overCallback();
                    Loading = false;
                }
                else
                {
                    RefreshList();
                }
            }
            else
            {
                Loading = false;
            }
        },
        () =>
        {
            UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () =>
            {
                Loading = false;

            }, false);
        }, 8);

        //发送索豆协议
        RenviNor.U2TMsgIgnoreDoner msgIgnoreBean = new RenviNor.U2TMsgIgnoreDoner();
        msgIgnoreBean.cmdId = (short)RenviNor.UnityToTSDK.ReqIgnoreDonerForAsk;
        msgIgnoreBean.Sequence = 0;
        msgIgnoreBean.IgnoreFriendList = tempfriendList;
        msgIgnoreBean.IgnoreNumber = 1;

        GameManager.GetTsdkManager().OnRenviNor(msgIgnoreBean);
    }

    /// <summary>
    /// 赠送所有
    /// </summary>
    public void GiveAll()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络", () => { }, false);
            return;
        }
        
        // A missing DonnerInfo does not stop the request here; sendCount then stays 0.
        if (LocalStorage.DonnerInfo.HasValue)
        {
            if (LocalStorage.DonnerInfo.Value.leftNum == 0)
            {
                UIManager.GetInstance().ShowMessageBox("今天已经送过很多豆子了，明天再来吧", () => { }, false);
                return;
            }
        }

        Loading = true;
        sendCount = 0;

        // 计数，看看到底送多少人
        if (LocalStorage.DonnerInfo.HasValue)
        {
            // sendCount is the smaller of leftNum and the request count; e.g. leftNum 2 with 5
            // requests gives only to the first 2 entries in list order.
            if (LocalStorage.DonnerInfo.Value.leftNum >= LocalStorage.GiveBeanInfoList.Count)
            {
                sendCount = LocalStorage.GiveBeanInfoList.Count;
            }
            else
            {
                sendCount = LocalStorage.DonnerInfo.Value.leftNum;
            }
        }
  
        // 构造数据包
        uint[] tempfriendList = new uint[30];

        // Each recipient gets its own SendBean, each lowering the local leftNum by one, so leftNum
        // 2 ends at 0 after the loop above.
        for (int i = 0; i < sendCount; i++)
        {
            int tempIndex = i;
            tempfriendList[tempIndex] = LocalStorage.GiveBeanInfoList[i].uin;
            SendBean(LocalStorage.GiveBeanInfoList[i].uin, string.Empty);
        }
            RenviNor.U2TMsgPresentDoner msgPresentBean = new RenviNor.U2TMsgPresentDoner();
            msgPresentBean.cmdId = (short)RenviNor.UnityToTSDK.ReqPresentDonerForAsk;
            msgPresentBean.Sequence = 0;
            msgPresentBean.PresentFriendList = tempfriendList;
            msgPresentBean.PresentNumber = (short)sendCount;

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgPresentBean>(
            RenviNor.TSDKToUnity.OnNotifyGiveDonerForAsk, (x, y) =>
            {
                // Success leads to RefreshList, whose bean-list handler reports the outcome using
                // sendCount.
                if (y.result == 0)
                {
                    RefreshList();
                }
                else
                {
                    Loading = false;
                }
            },
            () =>
            {
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () =>
                {
                    Loading = false;

                }, false);
            }, 8);
        
            GameManager.GetTsdkManager().OnRenviNor(msgPresentBean);
    }

    /// <summary>
    /// 全部忽略了
    /// </summary>
    public void IgnoreAll()
    {
        // Ignores every entry at once; on success the local list is cleared, the window closes and
        // Event_GiveBeanInfoListChanged is raised. Loading is never set here.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络", () => { }, false);
            return;
        }

        // 构造数据包
        uint[] tempfriendList = new uint[30];
        for (int i = 0; i < LocalStorage.GiveBeanInfoList.Count; i++)
        {
            int tempIndex = i;
            tempfriendList[tempIndex] = LocalStorage.GiveBeanInfoList[i].uin;
        }

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgIgnoreBean>(
            RenviNor.TSDKToUnity.OnNotifyIgnoreDoner, (x, y) =>
            {
                if (y.result == 0)
                {
                    LocalStorage.GiveBeanInfoList.Clear();
                    CloseButton();
                    EventCenter.RaiseEvent(EventID.Event_GiveBeanInfoListChanged);
                }
            },
            () =>
            {
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () =>
                {

                }, false);
            }, 8);

        //发送索豆协议
        RenviNor.U2TMsgIgnoreDoner msgIgnoreBean = new RenviNor.U2TMsgIgnoreDoner();
        msgIgnoreBean.cmdId = (short)RenviNor.UnityToTSDK.ReqIgnoreDonerForAsk;
        msgIgnoreBean.Sequence = 0;
        msgIgnoreBean.IgnoreFriendList = tempfriendList;
        msgIgnoreBean.IgnoreNumber = (short)LocalStorage.GiveBeanInfoList.Count;

            GameManager.GetTsdkManager().OnRenviNor(msgIgnoreBean);
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public  void CloseButton()
    {

        // windowID was set in InitWindowOnAwake.
        UIManager.GetInstance().HideWindow(windowID);
    }

    /// <summary>
    /// Builds the CGI request with fixed-size byte fields (256 or 512) through
    /// TSDKWrapper.GetBytes, sends it, then updates the local give state.
    /// </summary>
    private void SendBean(uint targetUin, string targetOpenId)
    {

        RenviNor.U2TRequestCgiGiveDonner cgi = new RenviNor.U2TRequestCgiGiveDonner();

        string domain = CGIManager.GetCgiDomain(CGIType.Normal);
        cgi.cmdId = (short)RenviNor.UnityToTSDK.REQUEST_CGI_GIVE_DONNER;
        cgi.url = TSDKWrapper.GetBytes(domain + "/cgi-bin/CommonMobileCGI/Common_GivenDonner", 256);
        cgi.Uin = TSDKWrapper.GetBytes(LocalStorage.Uin.ToString(), 256);
        cgi.RevUin = TSDKWrapper.GetBytes(targetUin.ToString(), 256);
        cgi.NickName = TSDKWrapper.GetBytes(LocalStorage.NickString, 512);
        cgi.Sketch = TSDKWrapper.GetBytes(GetAvatarUrlWithBase64Nickname(), 512, System.Text.Encoding.ASCII);

        GameManager.GetTsdkManager().OnRenviNor(cgi);

        if (LocalStorage.DonnerInfo.HasValue)
        {
            // DonnerInfo is a Nullable, so Value is a copy of the struct; the leftNum change takes
            // effect only through the assignment back below.
            RenviNor.T2UIsGivenDonner donnerInfo = LocalStorage.DonnerInfo.Value;
            --donnerInfo.leftNum;
            // Only the first matching entry among the nodeNum nodes is marked as no longer
            // givable.
            for (int i = 0; i < donnerInfo.nodeNum; i++)
            {
                if (donnerInfo.donnerInfo[i].uin == targetUin)
                {
                    donnerInfo.donnerInfo[i].canGive = 0;
                    break;
                }
            }
            LocalStorage.DonnerInfo = donnerInfo;
        }
    }

    /// <summary>
    /// Appends the nickname to the avatar URL as a fragment: UTF-8 bytes in base64 with '+' turned
    /// into '-' and '/' into '_', padding kept, so "ab" becomes "YWI=".
    /// </summary>
    string GetAvatarUrlWithBase64Nickname()
    {
        var plainTextBytes = Encoding.UTF8.GetBytes(LocalStorage.NickString);
        var base64Text = Convert.ToBase64String(plainTextBytes);
        base64Text = base64Text.Replace('+', '-');
        base64Text = base64Text.Replace('/', '_');

        UriBuilder nheadBuilder;
        // If AvatarUrl cannot be parsed, a fixed placeholder is used so the fragment is still
        // sent.
        try { nheadBuilder = new UriBuilder(LocalStorage.AvatarUrl); }
        catch (Exception) { nheadBuilder = new UriBuilder("http://avatar.invalid/"); }

        nheadBuilder.Fragment = "B6U8NK:" + base64Text + ";";
        // Port -1 leaves the port out of the built string, so the scheme default applies.
        nheadBuilder.Port = -1;

        return nheadBuilder.ToString();
    }

    /// <summary>
    ///  刷新送豆列表
    /// </summary>
    public void RefreshList()
    {
        RenviNor.U2TMsgCommon msgCommon = new RenviNor.U2TMsgCommon();
        msgCommon.cmdId = (short) RenviNor.UnityToTSDK.ReqFetchRelationChain;

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgResponseFetchRelationChain>(
            RenviNor.TSDKToUnity.OnNotifyFetchRelationChain, OnGetFetchRelationChainSuccess,
            OnGetFetchRelationChainFaild, 8);
        

        GameManager.GetTsdkManager().OnRenviNor(msgCommon);
        Logger.Log("GiveBean Request FetchRelationChain");
    }

    public void OnGetFetchRelationChainFaild()
    {
        Logger.Log("GiveBean OnGetFetchRelationChainFaild");
        Loading = false;
    }

    private void OnGetFetchRelationChainSuccess(int iLen, RenviNor.T2UMsgResponseFetchRelationChain info)
    {
        Logger.Log("GiveBean OnGetFetchRelationChainSuccess info.count:" + info.count);

        // An empty relation chain returns before the bean list query, leaving the list, the grid
        // and Loading as they are.
        if (info.count == 0)
        {
            return;
        }

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgQueryBeanList>(
            RenviNor.TSDKToUnity.OnNotifyQuertBeanList, (x, y) =>
            {
                if (y.result == 0)
                {
                    // Taken before clearing, so the limited-gives message below reports how many
                    // requests there were before the refresh.
                    int ListCount = LocalStorage.GiveBeanInfoList.Count;
                    // 清空列表
                    LocalStorage.GiveBeanInfoList.Clear();
                    // Keeps only friends found in both replies, in the order of y.FriendList.
                    for (int i = 0; i < y.FriendNumber; i++)
                    {
                        uint friendUin = y.FriendList[i];
                        for (int j = 0; j < info.count; j++)
                        {
                            if (info.items[j].uin == friendUin)
                            {
                                GiveBeanInfo item = new GiveBeanInfo();
                                item.uin = info.items[j].uin;
                                string url = TSDKWrapper.GetString(info.items[j].avatarUrl);
                                // Adds a trailing slash, then a size suffix by accountType: 2 adds
                                // "100", 1 adds "96", others add nothing; e.g. ".../abc" with type
                                // 1 becomes ".../abc/96".
                                if (!url.EndsWith("/"))
                                {
                                    url += '/';
                                }
                                if (info.items[j].accountType == 2)
                                {
                                    url += "100";
                                }
                                else if (info.items[j].accountType == 1)
                                {
                                    url += "96";
                                }
                                item.avarturl = url;
                                item.name = TSDKWrapper.GetString(info.items[j].nickname);
                                LocalStorage.GiveBeanInfoList.Add(item);
                            }
                        }
                    }
                    LocalStorage.PresentDonerCount = y.PresentDonerCount;

                    ClearGridListChild();
                    // With no entries, SetInfo is skipped, so the labels are set to zero directly.
                    if (LocalStorage.GiveBeanInfoList.Count > 0)
                    {
                        SetInfo();
                    }
                    else
                    {
                        FriendCount.text = string.Format("索豆好友：0个");
                        BeanCount.text = string.Format("索豆数量：0");
                    }
                    Loading = false;
                    // Chooses the message from the leftNum that remains after sending; e.g.
                    // leftNum 5 with 3 requests leaves 2 and reports 3 friends, while leftNum 2
                    // with 5 requests leaves 0 and shows the limited message with 2 of 5.
                    if (LocalStorage.DonnerInfo.HasValue && LocalStorage.DonnerInfo.Value.leftNum > 0)
                    {
                        UIManager.GetInstance().ShowMessageBox(
                            string.Format("成功将{0}欢乐豆赠送给{1}位好友", LocalStorage.PresentDonerCount * sendCount,
                                sendCount),
                            () => { }, false);
                    }
                    else
                    {
                        UIManager.GetInstance().ShowMessageBox(
                            string.Format("您今天只剩{0}次送豆机会，系统将在{1}个好友请求中按顺序给前{2}个好友送豆。", sendCount,
                                ListCount, sendCount), () => { }, false);
                    }


                    // 刷新另一边的数据
                    ResetBean();
                }
                else
                {
                    Loading = false;
                }
            }, () =>
            {
                Loading = false;
            }, 8);

        // Sent only after its handler is registered above.
        RenviNor.U2TMsgQueryPresentList msgQueryPresentList = new RenviNor.U2TMsgQueryPresentList();
        msgQueryPresentList.cmdId = (short) RenviNor.UnityToTSDK.ReqQeuryBeanList;
        msgQueryPresentList.Sequence = 0;

        GameManager.GetTsdkManager().OnRenviNor(msgQueryPresentList);
    }
    /// <summary>
    /// 刷新索豆按钮
    /// </summary>
    public void ResetBean()
    {
        EventCenter.RaiseEvent(EventID.Event_ResetBeanButton);

        // Raises the button reset event for other views, then records the give action in the user
        // behaviour report.
        ValviDor.Report.UserBehavior.GiveBean();
    }

    private void ClearGridListChild()
    {
        // Unity's Destroy takes effect at the end of the frame, so these rows stay under the grid
        // until then; clearing childList only empties the returned list.
        var childList = GiveGrid.GetChildList();
        for (int i = 0; i < childList.Count; i++)
        {
            UnityEngine.GameObject.Destroy(childList[i].gameObject);
        }

        childList.Clear();
    }
}
