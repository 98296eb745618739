/*
 * Builds the row of activity buttons under this object's UIGrid. Init adds one button per
 * configured activity and treats the lucky-wheel entry separately. It then asks the exchange CGI
 * whether the first-charge and wealth-card offers are active, and adds their icons when the
 * asynchronous replies arrive; the mascot and the configured entrance buttons come last. Every
 * button is instantiated from one prefab, cached in actObj, and each addition calls
 * ArrangeActivityIcon so that only the first four grid children stay active. The parsed replies
 * kept in m_firstChargeInfo and m_ManagementCardInfo are read later by the click and claim
 * methods, so those methods assume a query reply has already filled them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using ValviDor;
using RenviNor;
using ValviDor.Report;
using Apollo;
using System.IO;

/// <summary>
/// Holds the wealth-card query reply. ActivitiesUI fills only Status, RewardNum, MoneyNum, RewardID
/// and BackgroundUrl, then passes the whole object to the recharge-activity window.
/// </summary>
public class WealthManagementCardInfo
{
    public int Status;
    public int MoneyNum;
    public int RewardID;
    public int RewardNum;
    public int RewardDays;
    public string Title;
    public int CurDayIndex;
    public string BackgroundUrl;
}

/// <summary>
/// Holds the first-charge query reply. ActivitiesUI sets Status, MoneyNum, BackgroundUrl and
/// Rewards; the title fields are not set here.
/// </summary>
public class FirstChargeInfo
{
    public int Status;
    public int MoneyNum;
    public string ThemeSubTitle;
    public string EntryTitle;
    public string ThemeTitle;
    public List<RewardInfo> Rewards;
    public string BackgroundUrl;
}

/// <summary>
/// One reward entry. ID is the key looked up in MyBag's available-item dictionary, and Num comes
/// from the reply's "Count" field.
/// </summary>
public class RewardInfo
{
    public int ID;
    public int Num;
}

public class ActivitiesUI : MonoBehaviour 
{
    /// <summary>
    /// Prefix for generated button names; a counter value is appended so that names differ.
    /// </summary>
    const string m_btnName = "ActBtn";
    /// <summary>
    /// Counter appended to button names; every button-creation path increments it.
    /// </summary>
    int m_btnIndex = 0;
    /// <summary>
    /// Replaced by each successful first-charge query reply. ShowTheFirstCharge and
    /// GetFirstChargeReward read it, so both assume a reply has already arrived.
    /// </summary>
    FirstChargeInfo m_firstChargeInfo;
    /// <summary>
    /// Replaced by each successful wealth-card query reply. GetWealthManagementCardReward reads its
    /// RewardID and RewardNum when claiming.
    /// </summary>
    WealthManagementCardInfo m_ManagementCardInfo;
    /// <summary>
    /// Created on the first successful query and reused by later replies, so a repeated query only
    /// refreshes the image instead of adding a second button. After a claim the object is
    /// destroyed, and Unity's overloaded null comparison then treats it as missing.
    /// </summary>
    GameObject m_firstChargeIcon;
    GameObject m_wealthManagementCardIcon;
    int m_animationIndex = 0;
    GameObject MammonObj;

    /// <summary>
    /// Button prefab cache. Every creation path loads it if it is still unset, so the load happens
    /// once, whichever path runs first.
    /// </summary>
    GameObject actObj;

    /// <summary>
    /// Kept in a field because the TSDK status callback and ShowLuckyWheel run after Init has
    /// returned. If several entries have the lucky type, the last one is the one stored.
    /// </summary>
    private SelectUIActivities _luckwheelInfo;

    /// <summary>
    /// If this is left unassigned, ArrangeActivityIcon fetches the UIGrid from this same object.
    /// </summary>
    public UIGrid Grid;
    public void Init(SelectUIActivities[] selectActivitiesInfo)
    {
        if (actObj == null)
        {
            actObj = GameManager.GetResManager().LoadResource("Prefabs/ActUI/ActivitiesBtn") as GameObject;
        }
        // A null array skips the loop entirely, but the Show* calls after the loop still run.
        for (int i = 0; selectActivitiesInfo != null && i < selectActivitiesInfo.Length; i++)
        {
            Logger.Log("SelectUIActivities.=================>>" + selectActivitiesInfo[i].imageName);
            // Entries of the NULL separate type produce no button.
            if(selectActivitiesInfo[i].btnType == (int)SelectActTypeEnum.EX_ACTIVITIES_SEPERATE_TYPE_NULL)
            {

            }else if (selectActivitiesInfo[i].btnType == (int)SelectActTypeEnum.EX_ACTIVITIES_SEPERATE_TYPE_LUCKY)//处理幸运轮盘
            {
                _luckwheelInfo = selectActivitiesInfo[i];
                // With the WITHOUT switch value, whether the icon appears depends on the TSDK
                // status reply; any other value shows the icon at once.
                if(selectActivitiesInfo[i].DiamondWheelSwitch == (int)LuckWheelTypeEnum.LUCK_WHEEL_TYPE_WITHOUT)
                {
                    try
                    {
                        // The handler adds the icon unless the reply reports success with no free
                        // spins. For example, iRet=0 with iFreeCount=2 shows it, iRet=0 with
                        // iFreeCount=0 hides it, and iRet=1 shows it whatever the count.
                        // OnLuckyWheelFail and a limit of 10 are passed as the failure path. The
                        // handler is registered before the request below is sent, so a handler is
                        // already waiting when the reply comes in.
                        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgLuckyWheelStatus>(TSDKToUnity.OnNotifyLuckyWheelStatus,
                                 (x, y) =>
                                 {
                                     //如果获取状态成功，且没有免费次数时，显示幸运轮盘icon
                                     if (!(y.iRet == 0 && y.iFreeCount <= 0))
                                     {
                                           ShowLuckyWheelIcon(_luckwheelInfo);
                                           Logger.Log("ShowLuckyWheel Fail ! iRet={0} y.iFreeCount={1}", y.iRet, y.iFreeCount);
                                     }
                                 },
                                 OnLuckyWheelFail, 10); //注册请求处理方法
                        // Only the command id is set; every other field keeps its default of zero.
                        U2TMsgCommon request = default(U2TMsgCommon);
                        request.cmdId = (int)TsdkCmdId.E_CMD_LUCKYWHEEL_STATUS_REQ;
                        GameManager.GetTsdkManager().OnRenviNor(request); //向TSDK发送请求
                    }
                    catch (Exception e)
                    {
                        // If registering or sending throws, the icon is shown anyway, so the entry
                        // is not lost.
                        ShowLuckyWheelIcon(_luckwheelInfo);
                        Logger.Log("OnNotifyLuckyWheelStatus Exception:", e.Message);
                    }
                }
                else  //如果配置是资源非零，这表示直接就插入钻石轮盘，不用判断
                {
                    ShowLuckyWheelIcon(_luckwheelInfo);
                }

            }else
            {
                // Every other type becomes a plain button with a remote image that jumps to a
                // link.
                GameObject btn1 = NGUITools.AddChild(this.gameObject, actObj);
                btn1.name = m_btnName + m_btnIndex;
                m_btnIndex++;
                Logger.Log("Init() m_btnIndex = {0}", m_btnIndex);
                ImageProvider.Instance.SetRemoteImage(btn1.GetComponent<UITexture>(), selectActivitiesInfo[i].imageName, false);
                string describe = string.Empty;
                Link link = new Link();
                // The link is parsed once here. Because link is declared inside the loop body,
                // each click closure captures its own copy, and every button jumps to its own
                // entry's URL.
                JumpLinkController.AnalysisJumpDescribe(selectActivitiesInfo[i].activitiesUrl, out describe, out link);

                UIEventListener.Get(btn1).onClick = delegate(GameObject go)
                {
                    JumpLinkController.OnJumpAction(link);
                };

                btn1.GetComponent<UITexture>().MakePixelPerfect();
            }
        }

        // This arranges the buttons created so far. The query-driven and callback-driven icons
        // arrive later and call ArrangeActivityIcon again when they are added.
        ArrangeActivityIcon();
        ShowFirstChargeIcon();
        ShowWealthManagementCardIcon();
        ShowMammonActivity();//这里是活动售价
        ShowXuanChangEntrance();
    }

    /// <summary>
    /// May run from the TSDK reply callback after Init has finished, which is why it loads the
    /// prefab itself and rearranges the grid. The effect child is hidden and the wheel child shown;
    /// the image is a local asset, unlike the remote images of ordinary buttons.
    /// </summary>
    private void ShowLuckyWheelIcon(SelectUIActivities luckwheelInfo)
    {
        if (actObj == null)
        {
            actObj = GameManager.GetResManager().LoadResource("Prefabs/ActUI/ActivitiesBtn") as GameObject;
        }
        GameObject btn1 = NGUITools.AddChild(this.gameObject, actObj);
        btn1.name = m_btnName + m_btnIndex;
        m_btnIndex++;
        Logger.Log("ShowLuckyWheelIcon() m_btnIndex = {0}", m_btnIndex);
        UIButton btn = btn1.GetComponent<UIButton>();
        btn1.name = "ActBtnLucky";
        btn1.transform.FindChild("icon_effect").gameObject.SetActive(false);
        Transform lunpanTransform = btn1.transform.FindChild("lunpan_icon");
        lunpanTransform.gameObject.SetActive(true);

        string imageName = luckwheelInfo.imageName;


        ImageProvider.Instance.SetLocalImage(btn1.GetComponent<UITexture>(), imageName);
        btn.onClick.Add(new EventDelegate(ShowLuckyWheel));
        btn1.GetComponent<UITexture>().MakePixelPerfect();
        ArrangeActivityIcon();
    }

    /// <summary>
    /// Passed as the failure callback at registration. It only logs, so on this path no lucky-wheel
    /// icon is added.
    /// </summary>
    private void OnLuckyWheelFail()
    {
        Logger.Log("OnNotifyLuckyWheelStatus filed !");
    }

    void ShowUiWebView(string strUrl)
    {
        Logger.Log("==============strUrl===========>>>>>>>>>>>>>" + strUrl);
        ActivityCenter.ShowActivityCenterUrl(strUrl);
    }

    /// <summary>
    /// 显示幸运轮盘
    /// </summary>
    void ShowLuckyWheel()
    {
        Logger.Log("SelectUIActivities.=========ShowLuckyWheel========>>");
        // Requests the wheel status when free spins remain, or when the stored entry's switch is
        // above WITHOUT (the wheel the Init comment describes as inserted directly). For example,
        // iFreeCount 0 with the switch equal to WITHOUT falls through to the prompt.
        if(LuckyWheelData.iFreeCount > 0 || (_luckwheelInfo != null && _luckwheelInfo.DiamondWheelSwitch > (int)LuckWheelTypeEnum.LUCK_WHEEL_TYPE_WITHOUT))
        {
            LuckyWheelData.RequestLuckyWheelStatus();
        }
        else
        {

            Prompt.Show("免费轮盘次数已经用完！");
        }
    }
    
    /// <summary>
    /// Builds the CGI query string from the stored Uin, game and client ids, the platform type, and
    /// the account's OpenId, access token, pf, pfKey and pay token. cmd selects the query or draw
    /// operation, and source tags the entry point. It returns an empty string when no account is
    /// logged in, and every caller checks for that and skips its request.
    /// </summary>
    string GetArguments(int cmd, int source)
    {
        ApolloAccountInfo account = LoginManager.GetAccountInfo();
        if (account == null)
        {
            return string.Empty;
        }
        int accounttype = (int)Helper.ToTSDKPlatform(LoginManager.CurrentPlatform);
        int clienttype = ValviDorPublicDefine.CLIENTTYPE;
        return string.Format("uin={0}&gameid={1}&accounttype={2}&clienttype={3}&cmd={4}&openid={5}&openkey={6}&" +
             "pf={7}&pfkey={8}&paytoken={9}&source={10}", LocalStorage.Uin, ValviDorPublicDefine.GAMEID, accounttype, clienttype, cmd,
             account.OpenId, account.GetToken(ApolloTokenType.Access).Value,
             account.Pf, account.PfKey, Helper.GetPayToken(account), source);
    }

    /// <summary>
    /// Takes the same fields as GetArguments, but the command is a string and there is no source
    /// parameter.
    /// </summary>
    string GetMammonArguments(string cmd)
    {
        ApolloAccountInfo account = LoginManager.GetAccountInfo();
        if (account == null)
        {
            return string.Empty;
        }
        int accounttype = (int)Helper.ToTSDKPlatform(LoginManager.CurrentPlatform);
        int clienttype = ValviDorPublicDefine.CLIENTTYPE;
        return string.Format("uin={0}&gameid={1}&accounttype={2}&clienttype={3}&cmd={4}&openid={5}&openkey={6}&" +
             "pf={7}&pfkey={8}&paytoken={9}", LocalStorage.Uin, ValviDorPublicDefine.GAMEID, accounttype, clienttype, cmd,
             account.OpenId, account.GetToken(ApolloTokenType.Access).Value,
             account.Pf, account.PfKey, Helper.GetPayToken(account));
    }

    public void ShowFirstChargeIcon()
    {
        Logger.Log("ShowFirstChargeIcon()");
        // When the "activities" function flag is off, no request is made and no icon appears.
        if (!IOSFunctionConfig.Enabled("activities"))
        {
            return;
        }

        string getParam = GetArguments((int)ExchangeCmdID.EX_CMD_HAY_FIRST_RECHARGE_QUERY,
                                   (int)SourceType.EX_SOURCE_ACTIVITY_BTN);
        if (getParam == string.Empty)
        {
            return;
        }
        // The reply is handled by the TSDK handlers passed here. The lambda receives the raw JSON
        // text and runs when the reply arrives.
        CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_FirstBuyDiamond", getParam, UnityToTSDK.GetFirstCharge,
            TSDKToUnity.RspFirstCharge, (x) =>
            {
                Logger.Log("ShowFirstChargeIcon() CGI:" + x);
                // MiniJSON yields a string-keyed dictionary with integer numbers boxed as long,
                // hence the (long) casts below. A missing key throws inside this callback.
                Dictionary<string, object> resultJson = (Dictionary<string, object>)Json.Deserialize(x);

                long status = (long)resultJson["Status"];
                long result = (long)resultJson["result"];
                // The icon appears only for result 0 and a status other than Exceed. Any other
                // reply leaves the existing icon and the stored info unchanged.
                if (result == 0 && status != (int)SignStatus.SignStatus_Exceed)
                {  //如果未超时则展示
                    m_firstChargeInfo = new FirstChargeInfo();
                    m_firstChargeInfo.Status = Convert.ToInt32(status);
                    m_firstChargeInfo.MoneyNum = Convert.ToInt32(resultJson["MoneyNum"]);
                    m_firstChargeInfo.BackgroundUrl = (string)resultJson["BackgroundUrl"];
                    List<object> goods = resultJson["Goods"] as List<object>;
                    m_firstChargeInfo.Rewards = new List<RewardInfo>();
                    // Each element of "Goods" becomes one RewardInfo, with Count mapped to Num.
                    // The list keeps the server's order, and GetFirstChargeReward later walks it
                    // in that order.
                    for (int i = 0; i < goods.Count; i++)
                    {
                        Dictionary<string, object> reward = goods[i] as Dictionary<string, object>;
                        RewardInfo info = new RewardInfo();
                        info.Num = Convert.ToInt32(reward["Count"]);
                        info.ID = Convert.ToInt32(reward["ID"]);
                        m_firstChargeInfo.Rewards.Add(info);
                    }

                    // Create the button only once; later replies fall through to the image update
                    // below.
                    if (m_firstChargeIcon == null)
                    {
                        if (!actObj)
                        {
                            actObj = GameManager.GetResManager().LoadResource("Prefabs/ActUI/ActivitiesBtn") as GameObject;
                        }
                        m_firstChargeIcon = NGUITools.AddChild(this.gameObject, actObj);
                        ArrangeActivityIcon();

                        // The counter is incremented before the name is built, so the name uses
                        // the new value.
                        m_firstChargeIcon.name = m_btnName + (++m_btnIndex);
                        Logger.Log("ShowFirstChargeIcon() m_btnIndex = {0}", m_btnIndex);
                        UIEventListener.Get(m_firstChargeIcon).onClick = delegate(GameObject go)
                        {
                            ShowTheFirstCharge();
                        };
                    }
                    ImageProvider.Instance.SetRemoteImage(m_firstChargeIcon.GetComponent<UITexture>(),
                        (string)resultJson["IconUrl"], false);
                    m_firstChargeIcon.GetComponent<UITexture>().MakePixelPerfect();
                }

            });
    }

    public void ShowWealthManagementCardIcon()
    {
        if (!IOSFunctionConfig.Enabled("activities"))
        {
            return;
        }

        // Built with the same command id as the first-charge query; only the CGI path and handlers
        // below differ.
        string getParam = GetArguments((int)ExchangeCmdID.EX_CMD_HAY_FIRST_RECHARGE_QUERY,
                                    (int)SourceType.EX_SOURCE_ACTIVITY_BTN);
        if (getParam == string.Empty)
        {
            return;
        }

        CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_BuyDiamondActivity", getParam, UnityToTSDK.GetWealthManagementCard,
            TSDKToUnity.RspWealthManagementCard, (x) =>
            {
                // Convert.ToInt32 accepts the boxed long values MiniJSON produces, so this reply
                // needs no explicit long casts.
                Dictionary<string, object> resultJson = (Dictionary<string, object>)Json.Deserialize(x);

                int status = Convert.ToInt32(resultJson["Status"]);
                int result = Convert.ToInt32(resultJson["result"]);
                if (result == 0 && status != (int)WealthStatus.WealthStatus_Exceed)
                {  //如果未超时则展示
                    m_ManagementCardInfo = new WealthManagementCardInfo();
                    m_ManagementCardInfo.Status = Convert.ToInt32(resultJson["Status"]);
                    m_ManagementCardInfo.RewardNum = Convert.ToInt32(resultJson["RewardNum"]);
                    m_ManagementCardInfo.MoneyNum = Convert.ToInt32(resultJson["MoneyNum"]);
                    m_ManagementCardInfo.RewardID = Convert.ToInt32(resultJson["RewardID"]);
                    m_ManagementCardInfo.BackgroundUrl = (string)resultJson["BackgroundUrl"];

                    // Same create-once pattern as the first-charge icon, using its own field.
                    if (m_wealthManagementCardIcon == null)
                    {
                        if (!actObj)
                        {
                            actObj = GameManager.GetResManager().LoadResource("Prefabs/ActUI/ActivitiesBtn") as GameObject;
                        }
                        m_wealthManagementCardIcon = NGUITools.AddChild(this.gameObject, actObj);
                        ArrangeActivityIcon();
                        m_wealthManagementCardIcon.name = m_btnName + (++m_btnIndex);
                        Logger.Log("ShowWealthManagementCardIcon() m_btnIndex = {0}", m_btnIndex);
                        UIEventListener.Get(m_wealthManagementCardIcon).onClick = delegate(GameObject go)
                        {
                            ShowWealthManagementCard();
                        };
                    }
                    ImageProvider.Instance.SetRemoteImage(m_wealthManagementCardIcon.GetComponent<UITexture>(),
                        (string)resultJson["IconUrl"], false);
                    m_wealthManagementCardIcon.GetComponent<UITexture>().MakePixelPerfect();
                }

            });
    }

    public void GetFirstChargeReward()
    {
        // The DRAW command asks the server to hand out the reward; the query path uses the QUERY
        // command.
        string getParam = GetArguments((int)ExchangeCmdID.EX_CMD_HAY_FIRST_RECHARGE_DRAW,
                                       (int)SourceType.EX_SOURCE_ACTIVITY_BTN);
        if (getParam == string.Empty)
        {
            return;
        }

        CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_FirstBuyDiamond",
            getParam, UnityToTSDK.GetFirstCharge, TSDKToUnity.RspFirstCharge,
            (x) =>
            {
                Dictionary<string, object> resultJson = (Dictionary<string, object>)Json.Deserialize(x);
                long result = (long)resultJson["result"];
                // Any successful reply removes the icon and rearranges the grid so the remaining
                // buttons close the gap.
                if (result == (int)FirstChargeResult.FirstChargeResult_Success) //只要请求成功就删除图标
                {
                    if (m_firstChargeIcon != null)
                    {
                        NGUITools.Destroy(m_firstChargeIcon);
                        ArrangeActivityIcon();
                    }
                    // The receive window shows the reward list from the last query reply, so
                    // m_firstChargeInfo must already be set.
                    ValviDor.Effect.Receive receive = (ValviDor.Effect.Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive);
                    receive.SetIcon(m_firstChargeInfo.Rewards);
                    Dictionary<int, CfgAvailableItem> items = MyBag.Data.AllAvailableItems();
                    for (int i = 0; i < m_firstChargeInfo.Rewards.Count; i++)
                    {
                        RewardInfo info = m_firstChargeInfo.Rewards[i];
                        // The indexer throws if a reward ID is missing from the available-item
                        // config.
                        CfgAvailableItem cfg = items[info.ID];
                        // Beans trigger a money query, diamonds a diamond-count request, and
                        // anything else a bag refresh. Two rewards of the same kind trigger the
                        // same refresh twice.
                        switch (cfg.Type)
                        {
                            case Item.Type.Bean:
                                GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, (int)DataChangedSource.DATA_CHANGED_SOURCE_GET_MONEY);
                                break;
                            case Item.Type.Diamond:
                                CGIManager.GetDiamondNumber();
                                break;
                            default:
                                MyBag.Data.Refresh();
                                break;
                        }
                    }

                }
            }, () =>
            {
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () => { });
            });
    }

    public void GetWealthManagementCardReward()
    {
        string getParam = GetArguments((int)ExchangeCmdID.EX_CMD_HAY_FIRST_RECHARGE_DRAW,
                                   (int)SourceType.EX_SOURCE_ACTIVITY_BTN);
        if (getParam == string.Empty)
        {
            return;
        }

        CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_BuyDiamondActivity",
            getParam, UnityToTSDK.GetWealthManagementCard, TSDKToUnity.RspWealthManagementCard,
            (x) =>
            {
                Dictionary<string, object> resultJson = (Dictionary<string, object>)Json.Deserialize(x);
                int status = Convert.ToInt32(resultJson["Status"]);
                int result = Convert.ToInt32(resultJson["result"]);
                // Only result is checked; the status read above is not used to decide.
                if (result == 0)
                {
                    Dictionary<int, CfgAvailableItem> dictionary = MyBag.Data.AllAvailableItems();
                    // The reward comes from the last wealth-card query reply, not from this reply.
                    CfgAvailableItem cfg = dictionary[m_ManagementCardInfo.RewardID];

                    ValviDor.Effect.Receive.IconType iconType = ValviDor.Effect.Receive.IconType.Bean;
                    string message = string.Empty;
                    int? itemID = null;

                    // Chooses the receive-window icon and message from the item type. For example,
                    // a RemanberCard whose _type is "jipaiqi" gets Tool_RememberCard and the item
                    // name; any other RemanberCard gets Default and a generic game-item text.
                    switch (cfg.Type)
                    {
                        case Item.Type.Bean:
                            iconType = ValviDor.Effect.Receive.IconType.Bean;
                            message = string.Empty;
                            break;
                        case Item.Type.Diamond:
                            iconType = ValviDor.Effect.Receive.IconType.Diamond;
                            message = string.Empty;
                            break;
                        case Item.Type.RemanberCard:
                            if (cfg._type.Equals("jipaiqi"))
                            {
                                iconType = ValviDor.Effect.Receive.IconType.Tool_RememberCard;
                                message = cfg.Name;
                            }
                            else
                            {
                                iconType = ValviDor.Effect.Receive.IconType.Default;
                                message = "游戏道具";
                            }
                            break;
                        case Item.Type.SceneSkin:
                            iconType = ValviDor.Effect.Receive.IconType.SceneSkin;
                            message = cfg.Name;
                            break;
                        default://其它解析，gift，DoubleCard，ExchangeTicket
                            iconType = ValviDor.Effect.Receive.IconType.Default;
                            message = cfg.Name;
                            // Only this branch passes an item ID to the window. The _type string
                            // then picks a ticket icon, and an unmatched _type keeps Default.
                            itemID = cfg.ID ;
                            switch (cfg._type)
                            {
                                case "ticket_qbi":
                                    iconType = ValviDor.Effect.Receive.IconType.Ticket_QBi;
                                    break;
                                case "ticket_huafei":
                                    iconType = ValviDor.Effect.Receive.IconType.Ticket_Huafei;
                                    break;
                                case "ticket_shiwu":
                                    iconType = ValviDor.Effect.Receive.IconType.Ticket_Shiwu;
                                    break;
                                case "ticket_zuanshi":
                                    iconType = ValviDor.Effect.Receive.IconType.Ticket_Zuanshi;
                                    break;                            
                            }
                            break;
                    }
                    ValviDor.Effect.Receive receive = (ValviDor.Effect.Receive)UIManager.GetInstance()
                                                .ShowWindow(WindowID.WindowID_Receive);
                    // Unity's bool conversion skips SetIcon when ShowWindow returned no live
                    // window.
                    if (receive)
                    {
                        receive.SetIcon(itemID, iconType,m_ManagementCardInfo.RewardNum);
                    }
                    // The stored status is refreshed from this reply.
                    m_ManagementCardInfo.Status = Convert.ToInt32(resultJson["Status"]);
                    switch (cfg.Type)
                    {
                        case Item.Type.Bean:
                            GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 
                                (int)DataChangedSource.DATA_CHANGED_SOURCE_GET_MONEY);
                            break;
                        case Item.Type.Diamond:
                            CGIManager.GetDiamondNumber();
                            break;
                        default:
                            MyBag.Data.Refresh();
                            break;
                    }

                }
            }, () =>
            {
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () => { });

            });
    }

    void ShowTheFirstCharge()
    {
        // The background URL is written to LocalStorage before the window opens, and the info
        // object is then passed as the window's argument.
        LocalStorage.ReActivityBgURL = m_firstChargeInfo.BackgroundUrl;
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_RechargeActivity, new object[] { m_firstChargeInfo });

        string getParam = GetArguments((int)ExchangeCmdID.EX_CMD_HAY_FIRST_RECHARGE_QUERY,
                                 (int)SourceType.EX_SOURCE_CLIENT_MAINBOARD);
        if (getParam == string.Empty)
        {
            return;
        }
        // A null callback means this re-query is handled only by the TSDK handlers. Its source is
        // MAINBOARD, while the icon query uses the activity-button source.
        CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_FirstBuyDiamond", getParam, UnityToTSDK.GetFirstCharge,
            TSDKToUnity.RspFirstCharge, null);
    }

    void ShowWealthManagementCard()
    {
        // Same sequence as ShowTheFirstCharge, but with the wealth-card info and CGI path.
        LocalStorage.ReActivityBgURL = m_ManagementCardInfo.BackgroundUrl;
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_RechargeActivity, new object[] { m_ManagementCardInfo });

        string getParam = GetArguments((int)ExchangeCmdID.EX_CMD_HAY_FIRST_RECHARGE_QUERY,
                                 (int)SourceType.EX_SOURCE_CLIENT_MAINBOARD);
        if (getParam == string.Empty)
        {
            return;
        }
        CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_BuyDiamondActivity", getParam,
            UnityToTSDK.GetFirstCharge, TSDKToUnity.RspFirstCharge, null);
    }

    #region  Mammon
    public void ShowMammonActivity()
    { 
        // When the mascot data is not loaded yet, MammonPop.ShowState gets ShowMammonActivityIcon
        // as its callback; otherwise the icon is built at once.
        if(MammonScript.MammonData == null)
        {
            Logger.Log("ShowMammonActivity   88888888888888888888888888888");
            MammonPop.ShowState(ShowMammonActivityIcon);
        }else
        {
            ShowMammonActivityIcon();
        }
    }
    public void ShowMammonActivityIcon()
    {
        // Any exception here is only logged, so a failure simply leaves the mascot icon absent.
        try
        {
            Logger.Log("ShowMammonActivityIcon    1111111111111111");
            // The mascot icon appears only when ShowMascot equals Show.
            if (MammonScript.MammonData.ShowMascot != (int)MammonStatus.Show)
            {
                return;
            }
            if (!actObj)
            {
                actObj = GameManager.GetResManager().LoadResource("Prefabs/ActUI/ActivitiesBtn") as GameObject;
            }
            // The mascot button has its own object; MammonObj keeps the reference
            // HiddenMammonEffect uses.
            GameObject mammonIcon = NGUITools.AddChild(this.gameObject, actObj);
            MammonObj = mammonIcon;
            ArrangeActivityIcon();
            mammonIcon.name = m_btnName + (++m_btnIndex);
            Logger.Log("ShowMammonActivityIcon() m_btnIndex = {0}", m_btnIndex);
            UIButton btn = mammonIcon.GetComponent<UIButton>();
            btn.onClick.Add(new EventDelegate(
                   () =>
                   {
                       MammonScript.Show();
                   }
               ));
            ImageProvider.Instance.SetRemoteImage(mammonIcon.GetComponent<UITexture>(),
               MammonScript.MammonData.PaiHangbangICON, false);
            mammonIcon.GetComponent<UITexture>().MakePixelPerfect();

            // 发财树奖励位获得奖励 并且没有领取奖励时状态标示
            if (MammonScript.MammonData.status == (long)MammonBtnStatus.G1 || MammonScript.MammonData.CanGetAwardState == (long)AwardState.State_CanSharegift)
            {
                 mammonIcon.transform.Find("icon_effect").gameObject.SetActive(true);
            }
        }
        catch (Exception e)
        {
            Logger.Log("ERR " + e.Message.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Does nothing until ShowMammonActivityIcon has created the mascot button.
    /// </summary>
    public void HiddenMammonEffect()
    {
        if( MammonObj != null)
            MammonObj.transform.Find("icon_effect").gameObject.SetActive(false);
    }

    #region tst
    void ShowTstMatchBtn()
    {
        IOSPrivateConfig.TstMatchConfig mTstMatchConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().tstMatchConfig;
        if (mTstMatchConfig == null)
        { return; }
        // Shown only inside a half-open version window: current ≥ minVersion and current <
        // maxVersion. For example, with min 1.0 and max 2.0, version 2.0 is excluded.
        if (Ver0.Current < new Ver0(mTstMatchConfig.configItem.minVersion) || Ver0.Current >= new Ver0(mTstMatchConfig.configItem.maxVersion))
        {
            return;
        }
        //未开启状态
        if (mTstMatchConfig.configItem.XuanChangOpen == (int)XuanChangOpenEnum.XuanChangOpenEnum_Close)
        { return; }

        Logger.Log("############ShowTstMatchBtn  begin");

        if (!actObj)
        {
            actObj = GameManager.GetResManager().LoadResource("Prefabs/ActUI/ActivitiesBtn") as GameObject;
        }
        GameObject btn1 = NGUITools.AddChild(this.gameObject, actObj);
        ArrangeActivityIcon();
        btn1.name = m_btnName + (++m_btnIndex);
        Logger.Log("ShowTstMatchBtn() m_btnIndex = {0}", m_btnIndex);
        UIEventListener.Get(btn1).onClick = delegate(GameObject go)
        {
            // The match type is set before navigating to the match lobby.
            Lobby.Match.MatchLobbyPanel.Type = Lobby.Match.MatchType.Tst;
            Singleton<UIEventManager>.Instance.FromModeSelect_ToMatchLobby();
        };
        ImageProvider.Instance.SetLocalImage(btn1.GetComponent<UITexture>(), mTstMatchConfig.configItem.imageName);
        btn1.GetComponent<UITexture>().MakePixelPerfect();
        Logger.Log("############ShowTstMatchBtn  end");
    }

    /// <summary>
    /// 玄彩活动入口
    /// </summary>
    void ShowXuanChangEntrance()
    {
        Logger.Log("############ShowXuanChangEntrance  begin {0}", Ver0.Current);
        CommonConfig.XuanChangEntrance mConfig = GameManager.GetConfigManager().GetConfig<CommonConfig>().EntranceConfig;
        if (mConfig == null)
        { return; }
        // Uses the same half-open [minVersion, maxVersion) check as the match button.
        if (Ver0.Current < new Ver0(mConfig.configItem.minVersion) || Ver0.Current >= new Ver0(mConfig.configItem.maxVersion))
        {
            return;
        }
        Logger.Log("############ShowXuanChangEntrance  2");
        if (!actObj)
        {
            actObj = GameManager.GetResManager().LoadResource("Prefabs/ActUI/ActivitiesBtn") as GameObject;
        }
        GameObject btn1 = NGUITools.AddChild(this.gameObject, actObj);
        ArrangeActivityIcon();
        btn1.name = m_btnName + (++m_btnIndex);
        Logger.Log("ShowXuanChangEntrance() m_btnIndex = {0}", m_btnIndex);
        string describe = string.Empty;
        Link link = new Link();
        // Parsed once; the click closure captures this link.
        JumpLinkController.AnalysisJumpDescribe(mConfig.configItem.url, out describe, out link);
        UIEventListener.Get(btn1).onClick = delegate(GameObject go)
        {
            JumpLinkController.OnJumpAction(link);
        };
        // A non-empty webIcon takes precedence over the local iconName.
        if (!string.IsNullOrEmpty(mConfig.configItem.webIcon))
        {
            ImageProvider.Instance.SetRemoteImage(btn1.GetComponent<UITexture>(), mConfig.configItem.webIcon);
        }
        else {
            ImageProvider.Instance.SetLocalImage(btn1.GetComponent<UITexture>(), mConfig.configItem.iconName);
        }
        btn1.GetComponent<UITexture>().MakePixelPerfect();
        Logger.Log("############ShowXuanChangEntrance  end");
    }
    #endregion


    //设置活动icon的位置
    public void ArrangeActivityIcon()
    {
        if (Grid == null)
        {
            Grid = GetComponent<UIGrid>();
        }
        List<Transform> transformList = Grid.GetChildList();
        for (int i = 0; i < transformList.Count; i++)
        {
            transformList[i].gameObject.SetActive(i < 4 ? true : false);
        }
        Grid.repositionNow = true;
    }
}
