/*
 * A join-by-room-number dialog with two panes: an input pane with an on-screen keypad and a
 * confirm pane that shows the room's owner and rules. Pressing the sure button sends a lookup by
 * room number through the TSDK manager, and the reply is handled by OnReceiveQueryDateInfoByID.
 * That method either shows a message box that leads back to the input pane or fills the confirm
 * pane. Pressing confirm then stores the room data in LocalStorage, registers the enter-room reply
 * handlers and sends a quick-enter request. InitWindowOnAwake must run first, because the other
 * methods rely on the UI references and the config it caches.
 */
using UnityEngine;
using RenviNor;
using ValviDor.Report;
using System;

public class JoinRoomPanel : UIBaseWindow
{
    private UISprite _backObjSp = null;
    private UISprite _backObjBgSp = null;
    private Transform _backObjSpTop = null;

    /// <summary>
    /// Scratch variable that is reused while wiring each keypad button; the click handlers do not
    /// read it and use UIButton.current instead.
    /// </summary>
    private Transform keyBtn;

    private GameObject inputObj;//输入界面游戏物体
    private GameObject sureJoinObj;//确认进入界面

    private GameObject joinCloseBtn;
    private UILabel householderName;
    private UILabel roomID;
    private UILabel baseRule;
    private UILabel extendRule;
    private UILabel gameRule;
    private UILabel winAndLoseRule;
    /// <summary>
    /// Order matters: slot 0 is the base rule and slots 1 to 3 are the extend, game and win/lose
    /// rules, because ShowSureJoinUI writes option group x into ruleLabels[x + 1].
    /// </summary>
    private UILabel[] ruleLabels = new UILabel[4];//规则数组

    private UIInput inputText;

    /// <summary>
    /// Read once at awake; its room types and option groups are what ShowSureJoinUI uses to turn
    /// the room's reserve numbers into rule text.
    /// </summary>
    IOSPrivateConfig.FriendCreateOption friendCreatOp;

    GameObject fullScreenLoadingPrefab = null;
    GameObject fullScreenLoading = null;

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_JoinRoom;
        inputObj = this.transform.Find("Content/InputObject").gameObject;
        sureJoinObj = this.transform.Find("Content/SureJoinObject").gameObject;
        _btnClose = inputObj.transform.Find("Background/Top/Btn_Close").gameObject;
        inputText = inputObj.transform.Find("Input").GetComponent<UIInput>();

        // Both panes start hidden, and only ShowInputUI or ShowSureJoinUI makes one of them
        // visible.
        inputObj.SetActive(false);
        sureJoinObj.SetActive(false);

        // The digit buttons are named "Keyboard/0" to "Keyboard/9". At click time each handler
        // appends the text of the pressed button's Label child, so the loop variable is never
        // captured, and a button without a Label appends nothing.
        for (int i = 0; i < 10; i++)
        {
            keyBtn = inputObj.transform.Find("Keyboard/" + i);
            keyBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
                {
                    Transform label = UIButton.current.transform.Find("Label");
                    if (label != null)
                    {
                        inputText.value += label.GetComponent<UILabel>().text;
                    }
                }));
        }

        // Clear empties the field, and Backspace drops the last character but does nothing when
        // the field is already empty.
        keyBtn = inputObj.transform.Find("Keyboard/Clear");
        keyBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                inputText.value = string.Empty;
            }));
        keyBtn = inputObj.transform.Find("Keyboard/Backspace");
        keyBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                if (inputText.value.Length > 0)
                {
                    inputText.value = inputText.value.Remove(inputText.value.Length - 1);
                }
            }));


        // The confirm pane's close button hides the whole window instead of going back to the
        // input pane.
        joinCloseBtn = sureJoinObj.transform.Find("Background/Top/Btn_Close").gameObject;
        joinCloseBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                HideWindow();
            }));
        householderName = sureJoinObj.transform.Find("Householder/Name").GetComponent<UILabel>();
        roomID = sureJoinObj.transform.Find("RoomID/ID").GetComponent<UILabel>();
        baseRule = sureJoinObj.transform.Find("BaseRule/Label").GetComponent<UILabel>();
        extendRule = sureJoinObj.transform.Find("ExtendRule/Label").GetComponent<UILabel>();
        gameRule = sureJoinObj.transform.Find("GameRule/Label").GetComponent<UILabel>();
        winAndLoseRule = sureJoinObj.transform.Find("WinAndLoseRule/Label").GetComponent<UILabel>();

        ruleLabels[0] = baseRule;
        ruleLabels[1] = extendRule;
        ruleLabels[2] = gameRule;
        ruleLabels[3] = winAndLoseRule;

        friendCreatOp = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().friendCreateOption;
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale;
    }

    public override void ShowWindow(params object[] data)
    {
        // The window object is set inactive before base.ShowWindow runs, and every show ends on
        // the input pane with an empty field.
        NGUITools.SetActive(gameObject, false);

        Logger.Log("JoinRoomPanel.cs ShowWindow()");
        base.ShowWindow(data);

        ShowInputUI();

    }

    /// <summary>
    /// Also used as the failure callback and as the follow-up to every message box, so each
    /// rejected or failed lookup comes back to an empty input pane.
    /// </summary>
    public void ShowInputUI()
    {
        inputObj.gameObject.SetActive(true);
        sureJoinObj.gameObject.SetActive(false);

        inputText.value = string.Empty;

        // The button's handler is replaced on every call, so repeated failures still leave a
        // single handler that sends the query.
        EventDelegate.Set(inputObj.transform.Find("SureBtn").GetComponent<UIButton>().onClick, new EventDelegate(() =>
            {
                ReqQueryDateInfoByID(inputText.value, () => { ShowInputUI(); });
            }));
    }

    public void ResetPCInput()
    {

    }

    /// <summary>
    /// Only the length is checked, not the characters. An empty value and a value whose length is
    /// not 6 each show their own message box, and once that box is dismissed failCallBack runs if
    /// it was given.
    /// </summary>
    public void ReqQueryDateInfoByID(string roomID,System.Action failCallBack)
    {
        if (!string.IsNullOrEmpty(roomID))
        {
            if (roomID.Length == 6)
            {
                Logger.Log("----ReqQueryDateInfoByID-----------------roomID=" + roomID);

                //发送消息到Tsdk,通过房间号查询房间
                GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<CRspQueryDateByID>(TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID, (int x, CRspQueryDateByID y) =>
                {
                    OnReceiveQueryDateInfoByID(y);
                }, () =>
                    {
                        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () =>
                        {
                            if (failCallBack != null)
                            {
                                failCallBack();
                            }
                        },false,false);
                    }, 10);

                RenviNor.ReqQueryDateInfoByID queryDateByID = new RenviNor.ReqQueryDateInfoByID();
                queryDateByID.cmdId = (int)ValviDor.CommonMessage.Cmd.kTsdkU2tQueryDateByID;
                // The length field carries the real string length, which is 6 here, while the text
                // itself is written into a 16-byte buffer by TSDKWrapper.GetBytes.
                queryDateByID.nDateStrLen = (Int16)roomID.Length;
                queryDateByID.szDateStr = TSDKWrapper.GetBytes(roomID, 16);

                GameManager.GetTsdkManager().OnRenviNor(queryDateByID);
            }
            else
            {
                UIManager.GetInstance().ShowMessageBox("请输入正确房间号！",()=>{
                    if(failCallBack!=null)
                    {
                        failCallBack();
                    }
                },false,false);
            }
        }
        else
        {
            UIManager.GetInstance().ShowMessageBox("请输入房间号！", () =>
            {
                if (failCallBack != null)
                {
                    failCallBack();
                }
            },false,false);
        }
    }

    /// <summary>
    /// A result other than success and a player count of 0 show the same closed-room message, and a
    /// count of 4 shows a full-room message. Each of these returns to ShowInputUI, and any other
    /// count opens the confirm pane.
    /// </summary>
    public void OnReceiveQueryDateInfoByID(CRspQueryDateByID message)
    {
        Logger.Log("OnReceiveQueryDateInfoByID+++++++++++++++ = " + message.nResultID);

        if (message.nResultID == (int)EJoinResultType.ejoinResult_success)
        {
            Logger.Log("message.nResultID=" + message.nResultID + ",message.dwRoomID=" + message.dwRoomID + ",message.iPlayerNum=" + message.iPlayerNum);
            //0表示该桌已退出,4表示人满
            if (message.iPlayerNum == 0)
            {
                UIManager.GetInstance().ShowMessageBox("该房间已经关闭，再找找其他房间吧！", () =>
                {
                    ShowInputUI();
                },false,false);
            }
            else if (message.iPlayerNum == 4)
            {
                UIManager.GetInstance().ShowMessageBox("该房间已经人满啦，再找找其他房间吧！", () =>
                {
                    ShowInputUI();
                },false,false);
            }
            else
            {
                // The pane is filled before the confirm handler is attached, and that handler
                // captures this message for its click.
                ShowSureJoinUI(message);
                UIButton confirmBtn = sureJoinObj.transform.Find("ConfirmBtn").GetComponent<UIButton>();
                // This replaces the handler on every successful lookup, so only the latest
                // room's message is used on a click.
                EventDelegate.Set(confirmBtn.onClick, new EventDelegate(() => 
                    {
                        // If the version check fails, the click does nothing more and the confirm
                        // pane stays open.
                        if (!EnterFriendPrivateRoom.CheckVersion(message.dwSceneID))
                        {
                            return;
                        }

                        UserBehavior.FriendRoomReport(UserBehavior.FriendReportType.FRT_JoinRoomByRoomNum);

                        #region TSDK分享
                        // RegisterMessage runs before the quick-enter request is sent, so its
                        // enter-room handlers and LocalStorage data are already set when the reply
                        // comes back.
                        RegisterMessage(message);
                        U2TMsgQuickEnterGame quickEnter = new U2TMsgQuickEnterGame();
                        quickEnter.cmdId = (int)ValviDor.CommonMessage.Cmd.kTsdkU2tQuickEnterGame;
                        quickEnter.unSceneID = message.dwSceneID;
                        quickEnter.shServerID = (short)message.dwSvrID;
                        quickEnter.shRoomID = (short)message.dwRoomID;
                        GameManager.GetTsdkManager().OnRenviNor(quickEnter);
                        #endregion

                        // After sending, the pane and the window object are deactivated directly
                        // instead of through HideWindow.
                        sureJoinObj.gameObject.SetActive(false);
                        gameObject.SetActive(false);
                    }
                ));

            }
        }
        else
        {
            UIManager.GetInstance().ShowMessageBox("该房间已经关闭，再找找其他房间吧！",()=>{
                ShowInputUI();
            },false,false);
        }

    }

    public void ShowSureJoinUI(CRspQueryDateByID message)
    {


        inputObj.gameObject.SetActive(false);
        sureJoinObj.gameObject.SetActive(true);

        Logger.Log("message.nResultID=" + message.nResultID + ",message.dwRoomID=" + message.dwRoomID);
        householderName.text = TSDKWrapper.GetString(message.szCreaterNickName, 0);
        roomID.text = TSDKWrapper.GetString(message.szDateStr, message.nDateStrLen, 0);

        // nums is sized by nReserveLen, which counts bytes, but it is filled with 16-bit
        // little-endian pairs, so only its first half gets values and the rest stay 0. With
        // nReserveLen 6 the loop runs for i = 0, 1 and 2; bytes 0x03, 0x01 become 0x0103 = 259.
        // Reading also stops at the end of szReserve.
        short[] nums = new short[Math.Max(0, (int)message.nReserveLen)];

        for (int i = 0; i * 2 + 1 < message.nReserveLen && i * 2 + 1 < message.szReserve.Length; i++)
        {
            nums[i] = (short)((message.szReserve[i * 2] & 0xff) | ((message.szReserve[i * 2 + 1] & 0xff) << 8));
            Logger.Log("--JoinRoomPanel----------------------------------------nums[{0}]={1}", i, nums[i]);
        }

        // Every label is reset first so that rules from a previously viewed room don't remain.
        for (int i = 0; i < ruleLabels.Length; i++)
        {
            ruleLabels[i].text = "无";
        }

        //显示房间规则

        int index = 1;
        // index starts at 1, so nums[0] is never compared. Each room type whose RoomTypeID equals
        // nums[index] moves index forward, and its name goes into the base-rule label. Its
        // OptionLimit then lists, as comma-separated indices, which option groups come next in
        // nums.
        int optionsIndex = 0;
        for (int i = 0; friendCreatOp != null && friendCreatOp.friendCreateRoomType != null && i < friendCreatOp.friendCreateRoomType.Length; i++)
        {
            if (index < nums.Length && nums[index] == Convert.ToInt16(friendCreatOp.friendCreateRoomType[i].RoomTypeID))
            {
                index++;

                if (!string.IsNullOrEmpty(friendCreatOp.friendCreateRoomType[i].RoomTypeName))
                {
                    ruleLabels[0].text = friendCreatOp.friendCreateRoomType[i].RoomTypeName;//基本规则
                }
              
                var options = friendCreatOp.friendCreateRoomType[i].OptionLimit.Split(',');

                for (int j = 0; friendCreatOp.friendCreateRoomOptions != null && j < friendCreatOp.friendCreateRoomOptions.Length && optionsIndex < options.Length; j++)
                {
                    // optionsIndex only advances when an option is consumed and is never reset, so
                    // options are read in order across every matched room type. Reading stops once
                    // OptionLimit runs out of entries; if an entry is not a number, this throws.
                    int x = int.Parse(options[optionsIndex]);

                    // A group is read only when the current OptionLimit entry equals j, and j only
                    // goes up, so entries are consumed in ascending order. With OptionLimit "0,2",
                    // group 0 fills ruleLabels[1], group 1 is skipped and group 2 fills
                    // ruleLabels[3]. Entries of 3 or more are never consumed.
                    if (x == j && x < 3)
                    {
                        //加分规则，玩法规则，结算规则：可选可不选   出牌规则:必须选一个（默认随机）
                        if (friendCreatOp.friendCreateRoomOptions[x].optionsInfo != null && friendCreatOp.friendCreateRoomOptions[x].optionsInfo.Length == 1)
                        {
                            if (index < nums.Length && nums[index++] == 1 && !string.IsNullOrEmpty(friendCreatOp.friendCreateRoomOptions[x].optionsInfo[0].OptionsInfoLab))
                            {
                                ruleLabels[x + 1].text = friendCreatOp.friendCreateRoomOptions[x].optionsInfo[0].OptionsInfoLab;
                            }
                        }
                        else
                        {
                            // A group with several entries compares each OptionsInfoArg, parsed as
                            // an int, against nums[index]. On a match the label is set and index
                            // moves forward, so the next entry is compared against the following
                            // number.
                            for (int h = 0; friendCreatOp.friendCreateRoomOptions[x].optionsInfo != null && h < friendCreatOp.friendCreateRoomOptions[x].optionsInfo.Length; h++)
                            {
                                if (index < nums.Length && nums[index] == int.Parse(friendCreatOp.friendCreateRoomOptions[x].optionsInfo[h].OptionsInfoArg))
                                {
                                    if (!string.IsNullOrEmpty(friendCreatOp.friendCreateRoomOptions[x].optionsInfo[h].OptionsInfoLab))
                                    {
                                        ruleLabels[x + 1].text = friendCreatOp.friendCreateRoomOptions[x].optionsInfo[h].OptionsInfoLab;
                                    }
                                    index++;
                                }
                            }
                        }
                        optionsIndex++;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Saves the looked-up room's identity to LocalStorage.FriendRoomInfo and its table settings to
    /// FriendPrivateRoomTableInfo. It then registers reply handlers for enter success, enter
    /// failure, punish tips, quick-game responses and appointment keys, and makes sure an
    /// enter-room loading overlay exists.
    /// </summary>
    public void RegisterMessage(RenviNor.CRspQueryDateByID message)//邀请好友消息注册
    {
        Logger.Log("RegisterMessage()");
        FriendRoomInfoT friendRoomT = new FriendRoomInfoT();
        friendRoomT.Uin = message.dwCreateUin;
        friendRoomT.SceneId = message.dwSceneID;
        friendRoomT.RoomId = TSDKWrapper.GetString(message.szDateStr, message.nDateStrLen, 0);
        friendRoomT.RoomIdLength = message.nDateStrLen;
        friendRoomT.RoomKey = message.szDateID;
        friendRoomT.RoomKeyLength = message.nDateIDLen;

        LocalStorage.FriendRoomInfo = friendRoomT;

        FriendPrivateRoomTabInfo table = new FriendPrivateRoomTabInfo();
        table.TablePasswordLen = message.nPasswdLen;
        // The password buffer is always 32 bytes. The copy below takes the smallest of nPasswdLen,
        // the received array length and 32, so with nPasswdLen 40 and a 64-byte array exactly 32
        // bytes are kept.
        table.TablePassword = new byte[32];
        table.ReqRoundNum = message.iReqRoundNum;
        table.RoomId = (int)message.dwRoomID;
        table.MaxBeiNum = message.nMaxBeiNum;
        table.IsCreaterFriend = 0;
        table.ReserveLen = message.nReserveLen;
        // A negative nReserveLen gives an empty buffer, and the copy below is limited to the
        // shorter of the received array and this buffer.
        table.Reserve = new byte[Math.Max(0, (int)message.nReserveLen)];


        LocalStorage.FriendPrivateRoomTableInfo = table;
        if (message.nPasswdLen > 0)
        {
            int passwdCopyLen = Math.Min(message.nPasswdLen, Math.Min(message.szRoomPasswd.Length, LocalStorage.FriendPrivateRoomTableInfo.TablePassword.Length));
            Array.Copy(message.szRoomPasswd, LocalStorage.FriendPrivateRoomTableInfo.TablePassword, passwdCopyLen);
        }
        if (message.nReserveLen > 0)
        {
            int reserveCopyLen = Math.Min(message.szReserve.Length, LocalStorage.FriendPrivateRoomTableInfo.Reserve.Length);
            Array.Copy(message.szReserve, LocalStorage.FriendPrivateRoomTableInfo.Reserve, reserveCopyLen);

        }

        UIRoot uiRoot = UIManager.GetInstance().uiroot;

        #region 成功进入房间需要做的操作

        // On success, the scene ID from the lookup is passed together with the player, room,
        // in-game flag and result server from the enter reply. On timeout only a network message
        // box with an empty callback is shown.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgEnterRoom>(RenviNor.TSDKToUnity.RspEnterRoomSuccess, (int x, T2UMsgEnterRoom message1) =>
{
    Logger.Log("EnterFriendPrivateRoom RspEnterRoomSuccess");

    EnterFriendPrivateRoom.Callback_Success(message.dwSceneID, message1.iPlayerID, message1.nRoomID, message1.isInGame, message1.shResultSvrID);
}, () =>
    {
        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () =>
        {
        },false,false);
    }, 10);

        //进房间失败。
        GameManager.GetTsdkManager().RegisterMessageHandler<T2UOnEnterRoomFailedResult>(RenviNor.TSDKToUnity.RspEnterRoomFailed, true, (int x, T2UOnEnterRoomFailedResult message1) =>
        {
            Logger.Log("RspEnterRoomFailed");
            if (message1.bIsLocked)//加锁房间，通过房间号进入返回
            {
                EnterFriendPrivateRoom.Callback_LockRoom(message1, message.dwSceneID);
            }
            else
            {
                EnterFriendPrivateRoom.Callback_Failure(message1.resultID, (uint)message1.sceneId);
            }
        });

        GameManager.GetTsdkManager().RegisterMessageHandler<T2UMsgForcedVerifyShowTips>(RenviNor.TSDKToUnity.RspPunish, false, (int x, T2UMsgForcedVerifyShowTips msg) =>
        {
            Alert.ShowPunishAlert(msg);
        });

        GameManager.GetTsdkManager().RegisterMessageHandler<T2UResponseQuickgame>(RenviNor.TSDKToUnity.RspQuickGame, true, (int x, T2UResponseQuickgame message1) =>
        {
            EnterFriendPrivateRoom.Callback_Quickgame_Response(message1, message.dwSceneID);
        });

        // Replaces the stored FriendRoomInfo with one that keeps the lookup's scene ID but takes
        // the room ID and key from the notification; no Uin is set on this record.
        GameManager.GetTsdkManager().RegisterMessageHandler<T2UAppointmentKey>(RenviNor.TSDKToUnity.NotifyAppointmentKey, true, (int x, T2UAppointmentKey y) =>
{
    FriendRoomInfoT newFriendRoomT = new FriendRoomInfoT();
    newFriendRoomT.SceneId = message.dwSceneID;
    newFriendRoomT.RoomId = TSDKWrapper.GetString(y.roomId, 0);
    newFriendRoomT.RoomIdLength = y.roomIdLength;
    newFriendRoomT.RoomKey = y.roomKey;
    newFriendRoomT.RoomKeyLength = y.roomKeyLength;
    LocalStorage.FriendRoomInfo = newFriendRoomT;
    Logger.Log("TSDKToUnity.NotifyAppointmentKey.RoomId = " + LocalStorage.FriendRoomInfo.RoomId);
});
        #endregion

        // The overlay is instantiated only when no EnterRoomLoading exists under the UI root yet,
        // and its Mask sprite is anchored to the root with zero offsets on every side.
        EnterRoomLoading er = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading>();
        if (!er)
        {
            GameObject p = GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/EnterRoomLoading") as GameObject;
            GameObject obj = NGUITools.AddChild(uiRoot.transform.gameObject, p);
            UISprite sprite = obj.transform.Find("Mask").gameObject.GetComponent<UISprite>();
            sprite.SetAnchor(uiRoot.gameObject, 0, 0, 0, 0);
        }
    }
}
