/*
 * Keeps lucky-wheel state in static fields and runs a two-step request chain through the TSDK
 * wrapper. RequestLuckyWheelStatus registers a time-limited handler for the status notification
 * and then sends the status request. On success that handler stores the counters, picks free or
 * diamond mode, and calls RequestCustomizeConfig with three config IDs. RequestCustomizeConfig
 * clears the cached configs, sends the ID list, and its handler deserializes each returned XML
 * blob into the matching static field, then opens or refreshes the wheel window. A non-zero result
 * or a timeout at either step goes to LoadLuckyWheelFail.
 */
using UnityEngine;
using RenviNor;
using System;
using Config;

public class LuckyWheelData
{
    /* 活动按钮类型*/
    public static SelectUIActivities[] selectUIActivities = null;
    /// <summary>
    /// Set to null just before each config request, so it stays null when the reply has no matching
    /// entry, the entry is empty, or parsing it throws.
    /// </summary>
    public static LuckyWheelConfig luckyWheelConfig = null;
    public static LoginRewardsConfig loginRewardsConfig = null;
    /// <summary>
    /// Copied from the matched wheel entry even when that entry has no content.
    /// </summary>
    public static int ruleID;
    public static int iSucLoginDay;
    public static int iTodayCount;
    public static int iFreeCount;
    /// <summary>
    /// Comes from the status reply and becomes element 0 of the requested IDs, the value reply
    /// entries are matched against for the wheel config.
    /// </summary>
    public static int luckyWheelConfigID = 0;
    public static int iDiamondCost = 100;
    public static Lobby.DailyBonus.PopupController popupController;
    /// <summary>
    /// Recomputed on each successful status reply: FREE when iFreeCount &gt; 0, so iFreeCount 0
    /// gives DIAMOND.
    /// </summary>
    public static LUCKY_WHEEL_TYPE luckyWheelType = LUCKY_WHEEL_TYPE.FREE;
    public static USER_PRIVILEGE_TYPE userPrivilegeType = USER_PRIVILEGE_TYPE.RARE;
    public static LUCKY_WHEEL_TYPE? lastLuckyWheelType = null;

    // How the wheel draws, the last value of a customize-config request.
    public enum LuckyWheelDrawMode
    {
        DRAW_MODE_HORTATION_BANK = 1,
    }

    /// <summary>
    /// Built once on the first status request and cached, so later calls register the same delegate
    /// instance again.
    /// </summary>
    private static TSDKWrapper.TSDKHandler<T2UMsgLuckyWheelStatus> s_onLuckyWheelStatusNotify;
    /// <summary>
    /// Created lazily on first failure and reused; closing the message box hides the wheel window.
    /// </summary>
    private static Action _onCloseNetUnconnectedMessageBox;
    // 网络不连接时提示用户
    public static void LoadLuckyWheelFail()
    {
        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", _onCloseNetUnconnectedMessageBox ?? (_onCloseNetUnconnectedMessageBox = () => UIManager.GetInstance().HideWindow(WindowID.WindowID_LuckyWheel)), false);
    }

    /// <summary>
    /// 请求幸运转盘状态
    /// </summary>
    public static void RequestLuckyWheelStatus()
    {
        TSDKWrapper tsdkManager = GameManager.GetTsdkManager();
        RenviNor.TSDKToUnity cmdId = RenviNor.TSDKToUnity.OnNotifyLuckyWheelStatus;
        // The lambda captures only static fields, so one instance serves every call.
        if (null == s_onLuckyWheelStatusNotify)
        {
            s_onLuckyWheelStatusNotify = (x, y) =>
            {
                if (y.iRet == 0)// 有幸运转盘活动
                {
                    iSucLoginDay = y.iSucLoginDay;
                    iTodayCount = y.iTodayCount;
                    iFreeCount = y.iFreeCount;
                    luckyWheelType = (iFreeCount > 0) ? LUCKY_WHEEL_TYPE.FREE : LUCKY_WHEEL_TYPE.DIAMOND;
                    luckyWheelConfigID = y.iConfigID;
                    // The reply handler matches index 0 as the wheel config and index 1 as
                    // LoginRewardsConfig, so the CCI_LUCKYWHEEL entry placed at index 1 is the one
                    // parsed as LoginRewardsConfig.
                    int iCustConfigID1 = (int)CUSTOMIZE_CONFIG_ID.CCI_LUCKYWHEEL;
                    int iCustConfigID3 = (int)CUSTOMIZE_CONFIG_ID.CCI_SELECT_UI_ACTIVITIES;
                    // Order matters; the third ID is matched by its enum constant rather than by
                    // position.
                    int[] iConfigIDs = new int[] { luckyWheelConfigID, iCustConfigID1, iCustConfigID3 };
                    Logger.Log("OnNotifyLuckyWheelStatus luckyWheelType = {0}", luckyWheelType);
                    RequestCustomizeConfig(iConfigIDs);// 请求幸运转盘配置文件
                }
                else
                {
                    LoadLuckyWheelFail();
                    Logger.Log("ShowLuckyWheel Fail ! iRet={0}", y.iRet);
                }
            };
        }
        // Registered before the request is sent so the reply has a handler; if nothing arrives
        // within the limit of 10, LoadLuckyWheelFail runs.
        tsdkManager.RegisterMessageHandlerWithTimeLimit(cmdId, s_onLuckyWheelStatusNotify, LoadLuckyWheelFail, 10);
        // 通知游戏登录服幸运转盘状态请求
        RenviNor.U2TMsgCommon cs = default(RenviNor.U2TMsgCommon);
        // Only cmdId is set; the request carries no other payload.
        cs.cmdId = (int)RenviNor.UnityToTSDK.REQ_GET_LUCKYWHEEL_STATUS;
        GameManager.GetTsdkManager().OnRenviNor(cs);
        Logger.Log("******RequestLuckyWheelStatus!******");
    }

    public static void RequestCustomizeConfig(int[] iConfigIDs)
    {
        // Same pattern as the status request: the handler is registered first, with
        // LoadLuckyWheelFail as the timeout action.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit(RenviNor.TSDKToUnity.OnNotifyCustomizeConfig,
            (int x, T2UCustomizeConfig y) =>
            {
                if (y.result == 0)
                {
                    try
                    {
                        // The if/else chain lets each entry fill at most one field; if
                        // luckyWheelConfigID equals one of the other two IDs, the wheel branch
                        // wins. Entries matching no ID are skipped.
                        for (int i = 0; i < y.configNum; ++i)
                        {
                            // 1. 幸运转盘
                            if (y.customizeConfigContents[i].iID == iConfigIDs[0])
                            {
                                ruleID = y.customizeConfigContents[i].iRuleID;
                                // Zero-length content leaves the field at the null set before the
                                // request.
                                if (y.customizeConfigContents[i].configLen > 0)
                                {
                                    System.Xml.Serialization.XmlSerializer serializer =
                                          new System.Xml.Serialization.XmlSerializer(typeof(LuckyWheelConfig));
                                    // The MemoryStream is bounded to configLen, so buffer bytes
                                    // past that length are ignored.
                                    System.IO.TextReader reader = new System.IO.StreamReader(new System.IO.MemoryStream(y.customizeConfigContents[i].configContent, 0, y.customizeConfigContents[i].configLen));
                                    luckyWheelConfig = (LuckyWheelConfig)DeserializeConfig(serializer, reader);
                                    reader.Close();
                                    reader.Dispose();
                                }
                            }
                            // 2. 登陆豆豆
                            else if (y.customizeConfigContents[i].iID == iConfigIDs[1])
                            {
                                if (y.customizeConfigContents[i].configLen > 0)
                                {
                                    System.Xml.Serialization.XmlSerializer serializer =
                                          new System.Xml.Serialization.XmlSerializer(typeof(LoginRewardsConfig));
                                    System.IO.TextReader reader = new System.IO.StreamReader(new System.IO.MemoryStream(y.customizeConfigContents[i].configContent, 0, y.customizeConfigContents[i].configLen));
                                    loginRewardsConfig = (LoginRewardsConfig)DeserializeConfig(serializer, reader);
                                    reader.Close();
                                    reader.Dispose();
                                }
                            }
                            // 3.场景选择ui配置
                            else if (y.customizeConfigContents[i].iID == (int)RenviNor.CUSTOMIZE_CONFIG_ID.CCI_SELECT_UI_ACTIVITIES)
                            {
                                // tempbuffer is filled but the reader below parses configContent itself,
                                // up to configLen.
                                byte[] tempbuffer = new byte[y.customizeConfigContents[i].configLen];
                                Array.Copy(y.customizeConfigContents[i].configContent, 0, tempbuffer, 0,
                                           y.customizeConfigContents[i].configLen);

                                System.Xml.Serialization.XmlSerializer serializerConfiguration =
                                new System.Xml.Serialization.XmlSerializer(typeof(AllSelectUIActivities));
                                System.IO.StreamReader reader = new System.IO.StreamReader(new System.IO.MemoryStream(y.customizeConfigContents[i].configContent, 0, y.customizeConfigContents[i].configLen));

                                AllSelectUIActivities ReadWish = DeserializeConfig(serializerConfiguration, reader) as AllSelectUIActivities;
                                selectUIActivities = ReadWish.SelectUiAct;

                                reader.Close();
                                reader.Dispose();
                            }
                        }
                        // Reached only if every entry parsed without throwing; StartShowLed is
                        // passed as the callback.
                        TSDKWrapper.GnaNotifyRequest(24300, StartShowLed);
                    }
                    catch (Exception e)
                    {
                        // Fields assigned before the exception keep their values and the rest stay
                        // null; the window below is still shown.
                        Logger.Log("CustomizeConfig Deserialize fail ! Exception:{0}", e.Message);
                    }
                    // Opens the wheel window if it is not showing, otherwise re-runs its
                    // InitWheelUI so it picks up the new configs.
                    UIBaseWindow window = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_LuckyWheel);
                    if (window == null)
                    {
                        UIManager.GetInstance().ShowWindow(WindowID.WindowID_LuckyWheel);
                    }
                    else
                    {
                        (window as LuckyWheel).InitWheelUI();
                    }
                    Logger.Log("RequestCustomizeConfig.configNum={0}", y.configNum);
                }
                else
                {
                    // A non-zero result shows the same connection-failure box as a timeout.
                    LoadLuckyWheelFail();
                    Logger.Log("RequestCustomizeConfig fail, result:{0}", y.result);
                }
            }, LoadLuckyWheelFail, 10);


        // 请求幸运转盘配置
        luckyWheelConfig = null;
        // Cleared before sending so the window never shows configs left over from an earlier
        // reply.
        loginRewardsConfig = null;
        RenviNor.U2TMsgCustomizeConfig csConfig = default(RenviNor.U2TMsgCustomizeConfig);
        csConfig.cmdId = (int)RenviNor.UnityToTSDK.REQ_GET_CUSTOMIZE_CONFIG;
        csConfig.iConfigNum = iConfigIDs.Length;
        // A fixed 10-slot array with iConfigNum saying how many slots are used: the three usual
        // IDs fill slots 0–2 and the rest stay 0. More than 10 IDs would make CopyTo throw
        // ArgumentException.
        csConfig.iConfigIDs = new int[10];
        csConfig.confVersion = GameManager.GetTsdkManager().VERSION();
        iConfigIDs.CopyTo(csConfig.iConfigIDs, 0);
        GameManager.GetTsdkManager().OnRenviNor(csConfig);
        Logger.Log("******RequestCustomizeConfig!******");
    }

    /// <summary>
    /// XmlResolver is set to null so the reader does not fetch external resources referenced in the
    /// XML.
    /// </summary>
    private static object DeserializeConfig(System.Xml.Serialization.XmlSerializer serializer, System.IO.TextReader reader)
    {
        System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
        settings.XmlResolver = null;
        return serializer.Deserialize(System.Xml.XmlReader.Create(reader, settings));
    }

    /// <summary>
    /// Callback passed with the request at the end of config parsing; it returns early when there
    /// are no LED strings.
    /// </summary>
    static void StartShowLed()
    {
        if (LocalStorage.LedStres == null)
        {
            return;
        }
        // Depends on the wheel window already being in the scene under this path.
        var LedObj = GameObject.Find("Content/LuckyWheel/bg/LedPanel/Item");
        var script = LedObj.GetComponent<LuckyWheelLed>();
        script.LedInit(LocalStorage.LedStres);
    }
}
