/*
 * Drives the friend-room table UI: seat "sit down" buttons, invite and one-key-call controls, the
 * online-friend invite dialog, floating join/leave tips, and per-seat names, avatars and scores.
 * Awake caches the scene objects and wires button handlers, and Start sets up platform styling and
 * the initial sit-down request. After that the component mostly reacts: OnEnable subscribes
 * OnDataLayerMessage to the scene data, and each message kind is routed to a handler that updates
 * the seat views. The friend dialog follows a request/response path. RequestOnlineFriend pulls a
 * list, GetOnlineFriendSuccess rebuilds onlineFriendData, ProcessingData sorts seated friends to
 * the end, and DataToUI turns the list into reused scroll rows.
 */
using Apollo;
using ValviDor.Model;
using ValviDor.Report;
using System;
using System.Collections.Generic;
using RenviNor;
using UnityEngine;

public class FriendGameUI : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Scene data that supplies seat flags, game status and the commands sent to the server;
    /// fetched from this same GameObject in Awake.
    /// </summary>
    private PlaySceneData psd;
    private MainGameViewController mgc;
    private PlayerDataMgr playerDataMgr;

    private Transform friendFunctionRoot;
    private Transform inviteOnlineFriendButton;
    private Transform inviteSessionFriendButton;
    private UILabel inviteSessionFriendButtonLabel;
    private Transform oneKeyCallFriendButton;
    private Transform inviteFriendDialog;
    private GameObject firendScroll;
    private GameObject juHua;
    private GameObject cat;
    private List<Transform> firendScrollItems = new List<Transform>();

    private UILabel roomIDLabel;

    private GameObject friendItemPrefab;

    private GameObject friendUITip;
    private TweenAlpha onekeyTipAlp;

    private UIButton startGameBtn;

    private UIScrollView firendScrollView;

    /// <summary>
    /// One sit-down button per local seat index 0..3, filled in Awake from children "Sit Down 0" to
    /// "Sit Down 3".
    /// </summary>
    private GameObject[] sitDownObj = new GameObject[4];

    /// <summary>
    /// Server seat of the local player; stays -1 until UpdatePlayerInfo receives the player's own
    /// entry (local seat 1).
    /// </summary>
    private int MySeatID = -1;

    /// <summary>
    /// Floating tip objects still on screen; entries become null once Unity destroys them and are
    /// pruned in ShowTips.
    /// </summary>
    private List<GameObject> tipsObjs = new List<GameObject>();

    private UIButton standUpButton;

    private GameObject roomDescription;

    /// <summary>
    /// Name taken from the most recent STAND_UP tip; the LEAVE_ROOM tip shows this name rather than
    /// the leaving seat's label.
    /// </summary>
    private string lastStandUpName;


    /// <summary>
    /// One row of the invite dialog, copied from the server's online-friend list; isInRoom and
    /// isClick are UI-only flags kept across ProcessingData passes.
    /// </summary>
    private class OnlineFriendData
    {
        public OnlineFriendData()
        {
            accountType = 0;
            uin = 0;
            nickLen = 0;
            albumURLLen = 0;
            avatarURL = new byte[254];
            nickName = new byte[232];
            onlineState = 0;
            dateStr = new byte[30];
            isInRoom = false;
            isClick = false;
        }

        public int accountType { get; set; }
        public uint uin { get; set; }
        public Int16 nickLen { get; set; }
        public Int16 albumURLLen { get; set; }
        public byte[] avatarURL { get; set; }
        public byte[] nickName { get; set; }
        public int onlineState { get; set; }
        public byte[] dateStr { get; set; }
        public bool isInRoom { get; set; }
        public bool isClick { get; set; }
    }

    /// <summary>
    /// One-key-call throttle flag; starts true so the first call goes through, and is read together
    /// with currentTime in RequestOneKeyCallFriend.
    /// </summary>
    private bool isTimeOut = true;
    private List<OnlineFriendData> onlineFriendData = new List<OnlineFriendData>();

    private GameObject recordBtn;
    private UILabel roundNum;

    /// <summary>
    /// The local player's own avatar data, taken from the online-friend list and attached to every
    /// invite sent from the dialog.
    /// </summary>
    RenviNor.OnlineFriendInfo selfInfoItem = new RenviNor.OnlineFriendInfo();

    private enum TipsType
    {
        NONE, STAND_UP, SIT_DOWN, LEAVE_ROOM, INVITE_FRIEND
    }

    /// <summary>
    /// Lookups here assume the prefab hierarchy exists; a missing child path throws a null
    /// reference before any handler is wired. EventDelegate.Set replaces existing handlers, so a
    /// second call would not stack them.
    /// </summary>
    public void Awake()
    {
        psd = GetComponent<PlaySceneData>();
        mgc = GetComponent<MainGameViewController>();
        playerDataMgr = PlayerDataMgr.Instance;

        friendFunctionRoot = transform.Find("Friend Function");

        inviteOnlineFriendButton = friendFunctionRoot.Find("Invite Online Friend");
        inviteSessionFriendButton = friendFunctionRoot.Find("Invite Session Friend");
        inviteSessionFriendButtonLabel = inviteSessionFriendButton.Find("Label").GetComponent<UILabel>();
        oneKeyCallFriendButton = friendFunctionRoot.Find("Btn_OneKey");

        inviteFriendDialog = friendFunctionRoot.FindChild("Invite Friend Dialog");
        juHua = inviteFriendDialog.FindChild("loading/juhua").gameObject;
        cat = inviteFriendDialog.FindChild("loading/cat").gameObject;
        firendScroll = inviteFriendDialog.FindChild("Firend Scroll").gameObject;
        startGameBtn = friendFunctionRoot.FindChild("StartGameButton").GetComponent<UIButton>();
        roomIDLabel = friendFunctionRoot.FindChild("Tips/RoomID").GetComponent<UILabel>();
        friendUITip = friendFunctionRoot.FindChild("Tips/MiddleTip/Lab_tip").gameObject;
        firendScrollView = firendScroll.GetComponent<UIScrollView>();

        standUpButton = transform.FindChild("topleft/XiaLaButton/Panel/background1/standUpBtn").GetComponent<UIButton>();
        // Must run before the layout lines below, because they read isLimit.
        InitFriendInviteButton();
        // With isLimit the session-invite button is hidden, so the online button moves to x=0
        // (keeping its y) and the one-key button to x=250; otherwise they sit at 170 and 415 next
        // to it.
        inviteOnlineFriendButton.localPosition = isLimit ? new Vector3(0, inviteOnlineFriendButton.localPosition.y, 1) : new Vector3(170, -126, 0);
        inviteSessionFriendButton.gameObject.SetActive(!isLimit);
        oneKeyCallFriendButton.localPosition = isLimit ? new Vector3(250, -126, 0) : new Vector3(415, -126, 0);
        // sitDownObjIndex is a local seat index, where 1 is the local player's own position.
        for (int i = 0; i < 4; i++)
        {
            // Note: must store index i because closure below might execute after i gets modified
            int sitDownObjIndex = i;
            sitDownObj[i] = friendFunctionRoot.FindChild("Sit Down " + i).gameObject;
            sitDownObj[i].SetActive(false);
            EventDelegate.Set(sitDownObj[i].GetComponent<UIButton>().onClick, delegate
            {
                UpdateSitDownObj(true);
                Invoke("InvokeUpdateSitDownObj", 5);

                // Converts the local index to a server seat relative to MySeatID. Example:
                // MySeatID=2 and button 0 gives (2 + (0-1) + 4) % 4 = 1, while button 1 maps back
                // to seat 2. Before this call all sit buttons are hidden, and a 5 second Invoke
                // restores them unless UpdatePlayerInfo cancels it.
                psd.GameExecuteUserSitDown((MySeatID + (sitDownObjIndex - 1) + 4) % 4);
            });
        }
        EventDelegate.Set(inviteOnlineFriendButton.GetComponent<UIButton>().onClick, delegate
        {
            UserBehavior.FriendRoomReport(UserBehavior.FriendReportType.FRT_ClickInviteOnlineFriend);
            ShowOnlineFriendScroll();
        });
        // Guests get a guide prefab added under the UIRoot instead of the invite flow.
        EventDelegate.Set(inviteSessionFriendButton.GetComponent<UIButton>().onClick, delegate
        {
            if (LoginManager.IsGuest)
            {
                UIRoot myUIRoot = GameObject.FindObjectOfType<UIRoot>();
                GameObject guestInGame = GameManager.GetResManager().LoadResource("Prefabs/GuestGuideInGame") as GameObject;
                NGUITools.AddChild(myUIRoot.transform.gameObject, guestInGame);
            }
            else
            {
                UserBehavior.FriendRoomReport(UserBehavior.FriendReportType.FRT_ClickInviteQQFriend);
                // The invite is only sent from the second callback of the message box; the first
                // callback does nothing.
                UIManager.GetInstance().ShowMessageBox("邀请好友一起玩，独乐乐不如众乐乐！", () => { }, () =>
                {
                    transform.GetComponent<QGInviteFriends>().Invite(SceneInfo.GetSceneName(0u));
                }, false, "quedingbutton", false);
            }

        });

        EventDelegate.Set(oneKeyCallFriendButton.GetComponent<UIButton>().onClick, RequestOneKeyCallFriend);

        // The cat object is the retry control shown after a failed friend pull; clicking it
        // requests the list again.
        EventDelegate.Set(cat.GetComponent<UIButton>().onClick, RequestOnlineFriend);
        // The close button and the mask share the same logic: hide the dialog, and if any invite
        // was sent since the last list refresh, show the INVITE_FRIEND tip.
        EventDelegate.Set(inviteFriendDialog.FindChild("Close Button").GetComponent<UIButton>().onClick, delegate
        {
            inviteFriendDialog.FindChild("cat").gameObject.SetActive(false);
            inviteFriendDialog.gameObject.SetActive(false);
            if (isInvitedFriend)
            {
                ShowTips(TipsType.INVITE_FRIEND, 0);
            }
        });

        EventDelegate.Set(inviteFriendDialog.FindChild("Mask").GetComponent<UIButton>().onClick, delegate
        {
            inviteFriendDialog.FindChild("cat").gameObject.SetActive(false);
            inviteFriendDialog.gameObject.SetActive(false);
            if (isInvitedFriend)
            {
                ShowTips(TipsType.INVITE_FRIEND, 0);
            }
        });

        EventDelegate.Set(startGameBtn.onClick, delegate
        {
            // Hiding the button before sending ready keeps a second click from sending it twice.
            startGameBtn.gameObject.SetActive(false);
            Logger.Log("---startGameBtn onClicked----startButton:false");
            psd.MatchAndFriendRoomReady();
        });

        roomDescription = friendFunctionRoot.FindChild("Room Description").gameObject;

        recordBtn = friendFunctionRoot.Find("RecordBtn").gameObject;
        // The record button exists only in FRIEND_ROOM rooms.
        recordBtn.SetActive(LocalStorage.RoomType == ROOM_TYPE.FRIEND_ROOM);

        UIEventListener.Get(recordBtn).onClick = (GameObject go) =>
        {
            Logger.Log("FriendGameUI.cs recordBtn Clicked mgc.displayingBalance = " + mgc.displayingBalance);
            UserBehavior.FriendRoomReport(UserBehavior.FriendReportType.FRT_ClickRecord);

            // Ignored while the balance screen is showing or before any record/rank info has
            // arrived.
            if (!mgc.displayingBalance && LocalStorage.FriendRecordRankInfo != null)
            {
                Logger.Log("LocalStorage.FriendRecordRankInfo.roundNum = " + LocalStorage.FriendRecordRankInfo.roundNum);
                // No rounds played yet (roundNum <= 0) opens the record tab; otherwise the rank
                // tab. Example: roundNum=0 opens ShowRecord, roundNum=3 opens ShowRank.
                var type = LocalStorage.FriendRecordRankInfo.roundNum <= 0 ? ShowRecordRankTab.ShowRecord : ShowRecordRankTab.ShowRank;
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_RecordRank, type);
            }
        };

        roundNum = friendFunctionRoot.Find("RecordBtn/num").GetComponent<UILabel>();

    }

    void Start()
    {
        // Runs in Start rather than Awake, so psd and mgc are already cached and their own Awake
        // setup has happened.
        InitFriendRoomButton();
        // Hides the tip container; TipAnimation turns it back on when a message is shown.
        friendUITip.transform.parent.gameObject.SetActive(false);
        // Only the session-invite button changes per platform: sprite, label text and outline
        // colour.
        if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            inviteSessionFriendButton.GetComponent<UIButton>().normalSprite = "Btn_green_1";
            inviteSessionFriendButtonLabel.GetComponent<UILabel>().text = "邀请微信好友";
            inviteSessionFriendButtonLabel.GetComponent<UILabel>().effectColor = new Color(0f, 0.51764705882352941176470588235294f, 0.098039215686274509803921568627451f, 1f);
        }
        else
        {
            inviteSessionFriendButton.GetComponent<UIButton>().normalSprite = "Btn_blue_1";
            inviteSessionFriendButtonLabel.GetComponent<UILabel>().text = "邀请QQ好友";
            inviteSessionFriendButtonLabel.GetComponent<UILabel>().effectColor = new Color(0f, 0.42745098039215686274509803921569f, 0.28235294117647058823529411764706f, 1f);
        }

        // Row prefab for the invite dialog; DataToUI instantiates it, so it must load before the
        // dialog can open.
        friendItemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Game/Friend Row") as GameObject;
        // The friend UI root is switched on only when the current scene id appears in the config
        // list. With a null list or no match, its active state is left as it is.
        FriendToPlaySceneinfo[] configInfo = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().FriendToPlayinfo;
        if (configInfo != null)
        {
            for (int i = 0; i < configInfo.Length; i++)
            {
                if (LocalStorage.SceneId == configInfo[i].SceneID)
                {
                    friendFunctionRoot.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

	private bool isInvitedFriend = false;
	private bool isLimit = false;

    /// <summary>
    /// Sets isLimit from the friend switch config. Both comma-separated lists must contain the
    /// matching code. Example: clientType "1,2" and accountType "0,1" on the QQ platform gives
    /// isLimit=false, while accountType "1" alone gives isLimit=true.
    /// </summary>
    void InitFriendInviteButton()
    {
        bool IsCanShow = false;
        IOSPrivateConfig.FriendSwitch friendSwitch = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().friendSwitch;
        string[] strbyClientType = friendSwitch.actionOnOff.clientType.Split(',');
        // The client code checked against the config is fixed at 1.
        int clientType = 1;
        for (int i = 0; i < strbyClientType.Length; i++)
        {
            if (strbyClientType[i].Equals(clientType.ToString()))
            {
                IsCanShow = true;
            }
        }
        string[] strbyAccountType = friendSwitch.actionOnOff.accountType.Split(',');
        // Platforms other than the three listed keep code 2, the same as Guest.
        int accountType = 2;
        
        switch (LoginManager.CurrentPlatform)
        {
            case ApolloPlatform.QQ:
                accountType = 0;
                break;
            case ApolloPlatform.Wechat:
                accountType = 1;
                break;
            case ApolloPlatform.Guest:
                accountType = 2;
                break;
        }
        // The account list is only checked when the client type already matched, so both
        // conditions are needed.
        if (IsCanShow)
        {
            IsCanShow = false;
            for (int i = 0; i < strbyAccountType.Length; i++)
            {
                if (strbyAccountType[i].Equals(accountType.ToString()))
                {
                    IsCanShow = true;
                }
            }
        }
        isLimit = !IsCanShow;
    }

    /// <summary>
    /// Only changes anything in friend rooms. It sits the player down unless already in a game,
    /// then reshapes the shared table UI.
    /// </summary>
    void InitFriendRoomButton()
    {
        Logger.Log("InitFriendRoomButton");
        // The comment below notes that during reconnection the player is already seated, so no
        // sit-down is sent then.
        if (psd.isFriendRoom)
        {
            Logger.Log("InitFriendRoomButton IsInGame=" + LocalStorage.IsInGame);

            // 断线重连的时候，客户端这边就已经坐下了
            if (!LocalStorage.IsInGame)
            {
				if (LocalStorage.FriendRoomInfo != null) {
					// The room id is padded to a 30-byte buffer for the call, and the actual
					// length is passed beside it. Game info is requested right after sitting down.
					GameManager.GetTsdkManager().UserSitDown(LocalStorage.FriendRoomInfo.RoomKey,
                        LocalStorage.FriendRoomInfo.RoomKeyLength, TSDKWrapper.GetBytes(LocalStorage.FriendRoomInfo.RoomId, 30),
                        LocalStorage.FriendRoomInfo.RoomIdLength);
					GameMsgCenter.Instance.requestGetGameInfo();
				}else{
					// Without room info the player can only acknowledge, and then returns to the
					// XuanChang scene.
					UIManager.GetInstance().ShowMessageBox("进入房间失败，请稍后再试。", () => 
					{
						ToolScene.LoadSceneAnsy(SceneNames.XuanChang,false);
					});
				}
            }

            // Friend rooms hide change-table and show stand-up in the same drop-down panel.
            transform.FindChild("topleft/XiaLaButton/Panel/background1/changTableBtn").gameObject.SetActive(false);
            standUpButton.gameObject.SetActive(true);
            EventDelegate.Set(standUpButton.onClick, delegate
            {
                // Closes the drop-down by clearing the toggle three levels above the button, then
                // asks the server to stand up.
                standUpButton.transform.parent.parent.parent.GetComponent<UIToggle>().value = false;
                psd.GameExecuteStandUpActive();
            });

            // Quick game, ticket, add-beans and mission widgets are hidden or made transparent
            // rather than removed.
            transform.FindChild("QuickGameButton").GetComponent<UISprite>().enabled = false;
            transform.FindChild("QuickGameButton/Label").GetComponent<UILabel>().enabled = false;
            transform.Find("Sprite(Ticket)").GetComponent<UISprite>().alpha = 0f;
            Transform xiabian = transform.FindChild("xiabian");
            xiabian.FindChild("Button(AddDou)").gameObject.SetActive(false);
            transform.FindChild("topRight/MissionIcon").GetComponent<UISprite>().alpha = 0f;
            // Resizes and shifts the bean and name labels for local seats 3, 0 and 2 to fit
            // friend-room scores.
            mgc.beans[3].SetDimensions(115, 32);
            Vector3 temp = mgc.beans[3].transform.localPosition;
            temp.x = 110f;
            mgc.beans[3].transform.localPosition = temp;
            temp = mgc.nickNames[3].transform.localPosition;
            temp.x = 85f;
            mgc.nickNames[3].transform.localPosition = temp;
            temp = mgc.beans[0].transform.localPosition;
            temp.x = -5f;
            mgc.beans[0].transform.localPosition = temp;
            temp = mgc.beans[2].transform.localPosition;
            temp.x = 35f;
            mgc.beans[2].transform.localPosition = temp;
        }
    }

    /// <summary>
    /// Clears both the data and the view for every seat whose isUserExit flag is set; other seats
    /// are left alone.
    /// </summary>
    private void ResetPlayerInfo()
    {
        for (int i = 0; i < psd.isUserExit.Length; i++)
        {
            if (psd.isUserExit[i])
            {
                playerDataMgr.ResetPlayerDataByID(i);
                mgc.ResetPlayerInfoByID(i);
                // Local seat 1 (the player) has no zhanji badge to hide.
                if (i != 1)
                {
                    mgc.beans[i].transform.FindChild("zhanji").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Called from OnEnable and on every FriendRoomInfoChanged event. The label keeps its old text
    /// when the info is null or the id is empty.
    /// </summary>
    private void UpdateRoomIdUI()
    {
		if (LocalStorage.FriendRoomInfo != null && LocalStorage.FriendRoomInfo.RoomId.Length > 0) {
			Logger.Log ("LocalStorage.FriendRoomInfo.RoomId=================" + LocalStorage.FriendRoomInfo.RoomId);
			roomIDLabel.text = "房间:" + LocalStorage.FriendRoomInfo.RoomId;
		}
    }

	/// <summary>
	/// Destroys every existing row, including transparent padding rows, so the dialog never shows a
	/// stale list before the new one arrives.
	/// </summary>
	private void ShowOnlineFriendScroll() {
		for(int i = 0; i < firendScrollItems.Count; i++) {
			GameObject.Destroy(firendScrollItems[i].gameObject);
		}
		firendScrollItems.Clear();

		// The scale tween is reset before playing, so the pop-in animation runs each time the
		// dialog opens.
		inviteFriendDialog.gameObject.SetActive(true);
		inviteFriendDialog.GetComponent<TweenScale>().ResetToBeginning();
		inviteFriendDialog.GetComponent<TweenScale>().PlayForward();
		RequestOnlineFriend();
	}

    /// <summary>
    /// Time.time of the last accepted one-key call; 0 means none yet.
    /// </summary>
    private float currentTime;

    /// <summary>
    /// Throttles calls to one per 20 seconds. Example: a call accepted at t=100 blocks clicks at
    /// t=110 (10 &lt; 20), which show the busy tip; a click at t=121 is accepted again. A failure
    /// response sets isTimeOut back to true, which allows an immediate retry.
    /// </summary>
    private void RequestOneKeyCallFriend()
    {
        // Re-evaluated only while blocked; once true it stays true until the next accepted call.
        if (!isTimeOut)
        {
            isTimeOut = (Time.time - currentTime) >= 20f || currentTime == 0f;
        }

        if (isTimeOut)
        {
            currentTime = Time.time;
            // The handler is registered with a time limit of 10 before the request is sent, so it
            // is in place when the reply arrives. On timeout or failure OneKeyCallFriendFail runs.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UFriendOnekeyCallFriend>(TSDKToUnity.RspFriendOneKeyCallFriend, OneKeyCallFriendSuccess, OneKeyCallFriendFail, 10);

            // The room id string must parse as an int; the call also assumes FriendRoomInfo is
            // present.
            int roomKey = int.Parse(LocalStorage.FriendRoomInfo.RoomId);
            GameManager.GetTsdkManager().SendOneKeyCallFriend(roomKey, 1);

            // Clearing the flag starts the 20 second window from currentTime.
            isTimeOut = false;
        }
        else
        {
            // Rejections reuse the shared middle tip label and its fade animation.
            friendUITip.GetComponent<UILabel>().text = "操作过于频繁，请稍后再试";
            TipAnimation();
        }
    }
    /// <summary>
    /// nResultID 0 means success and shows the fading tip. Any other code opens a message box and
    /// leaves the 20 second throttle running.
    /// </summary>
    private void OneKeyCallFriendSuccess(int ILen, RenviNor.T2UFriendOnekeyCallFriend message)
    {
        if (message.nResultID == 0)
        {
            friendUITip.GetComponent<UILabel>().text = "房间已公开，请等待玩家加入";
            TipAnimation();
            isTimeOut = false;
        }
        else
        {
            UIManager.GetInstance().ShowMessageBox("房间公开失败，请稍后再试。", () => { });
        }
    }

    /// <summary>
    /// The label and its background have separate alpha tweens. Both are reset and replayed so
    /// repeated tips restart the fade.
    /// </summary>
    private void TipAnimation()
    {
        friendUITip.transform.parent.gameObject.SetActive(true);
        friendUITip.GetComponent<TweenAlpha>().ResetToBeginning();
        friendUITip.transform.parent.Find("Background").GetComponent<TweenAlpha>().ResetToBeginning();
        friendUITip.GetComponent<TweenAlpha>().PlayForward();
        friendUITip.transform.parent.Find("Background").GetComponent<TweenAlpha>().PlayForward();
    }
    private void OneKeyCallFriendFail()
    {
        // Opening the throttle lets the player retry at once after a network failure.
        isTimeOut = true;
        UIManager.GetInstance().ShowMessageBox("网络错误，请稍后再试。", () => { });
    }

    #region 请求在线好友相关
    //请求在线好友
    private void RequestOnlineFriend()
    {
        // Shows the loading spinner and hides the retry cat until a reply or timeout arrives. The
        // reply goes to GetOnlineFriendSuccess and a timeout to OnOnlineFriendFail.
        juHua.SetActive(true);
        cat.SetActive(false);
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<COnlineFriendListRsp>(RenviNor.TSDKToUnity.OnNotifyOnlineFriend, GetOnlineFriendSuccess, OnOnlineFriendFail, 10);
        GameManager.GetTsdkManager().PullOnlineFriends(0, 30);
    }

    /// <summary>
    /// Rebuilds the list from scratch with new objects, so isClick marks from earlier pulls are
    /// lost and every invite button starts enabled again.
    /// </summary>
    private void GetOnlineFriendSuccess(int ILen, COnlineFriendListRsp message)
    {
        onlineFriendData.Clear();
        for (int i = 0; i < message.friendNum; i++)
        {
            OnlineFriendInfo info = message.friendInfos[i];
            // The player's own entry is not listed. Its avatar is kept in selfInfoItem to be sent
            // with invites.
            if (info.unUin == LocalStorage.Uin)
            {
                selfInfoItem.m_shAlbumURLLen = info.m_shAlbumURLLen;
                selfInfoItem.AvatarURL = info.AvatarURL;
            }
            else
            {
                OnlineFriendData item = new OnlineFriendData();
                item.accountType = info.iAccountType;

                item.albumURLLen = info.m_shAlbumURLLen;
                item.avatarURL = info.AvatarURL;
                item.dateStr = info.szDateStr;
                item.nickLen = info.m_shNickLen;
                item.nickName = info.nickName;
                item.onlineState = info.onlineState;
                item.uin = info.unUin;
                onlineFriendData.Add(item);
            }
        }
        // Called with no tip type, so no isClick flag is reset for a seat change.
        ProcessingData();
    }

    /// <summary>
    /// Re-sorts the cached list whenever the dialog is visible; it does nothing while the dialog is
    /// closed. For SIT_DOWN or STAND_UP it also clears isClick for the friend at the seat that
    /// changed, so that friend can be invited again.
    /// </summary>
    private void ProcessingData(TipsType tt = TipsType.NONE)
    {
        if (inviteFriendDialog.gameObject.activeInHierarchy == false)
        {
            return;
        }
        // id is a local seat index from psd and indexes M_PlayerData directly.
        int id = -1;
        if (tt == TipsType.SIT_DOWN)
        {
            id = psd.whoIsEnter;
        }
        else if (tt == TipsType.STAND_UP)
        {
            id = psd.whoIsExit;
        }

        List<OnlineFriendData> tempList = new List<OnlineFriendData>();

        // Each friend seated at any of the four seats is flagged isInRoom and collected for
        // moving.
        for (int i = 0; i < onlineFriendData.Count; i++)
        {
            onlineFriendData[i].isInRoom = false;

            if (id != -1 && onlineFriendData[i].uin == playerDataMgr.M_PlayerData[id].playerUin)
            {
                onlineFriendData[i].isClick = false;
            }

            for (int j = 0; j < 4; j++)
            {
                if (onlineFriendData[i].uin == playerDataMgr.M_PlayerData[j].playerUin)
                {
                    onlineFriendData[i].isInRoom = true;
                    tempList.Add(onlineFriendData[i]);
                    break;
                }
            }
        }

        // Seated friends move to the end, keeping their order. Example: [A, B, C] with B seated
        // becomes [A, C, B].
        for (int i = 0; i < tempList.Count; i++)
        {
            onlineFriendData.Remove(tempList[i]);
        }

        onlineFriendData.AddRange(tempList);
        DataToUI();
    }

    /// <summary>
    /// Maps onlineFriendData onto firendScrollItems by index: it reuses rows, adds rows when the
    /// list is longer, and destroys extra rows. It then pads with invisible rows so at least four
    /// exist, and lays all rows out by hand using the grid cell height.
    /// </summary>
    private void DataToUI()
    {
        // Reset on every redraw; the close handlers read it to decide whether to show the
        // INVITE_FRIEND tip.
        isInvitedFriend = false;
        for (int i = 0; i < onlineFriendData.Count; i++)
        {
            // Copied so each click closure keeps its own row index; the closure reads
            // onlineFriendData[index] at click time.
            int index = i;
            TSDKPlatform platform = TSDKPlatform.NotSpecified;
            // accountType 1 maps to WeChat and 2 to QQ, while 3 and 5 map to Guest. Any other
            // value stays NotSpecified.
            switch (onlineFriendData[index].accountType)
            {
                case 1:
                    platform = TSDKPlatform.WeChat;
                    break;
                case 2:
                    platform = TSDKPlatform.QQ;
                    break;
                case 3:
                case 5:
                    platform = TSDKPlatform.Guest;
                    break;
                default:
                    break;
            }
            String imageURL = TSDKWrapper.GetString(onlineFriendData[index].avatarURL, 0);
            // Checked before the slash is added, because after that the string is never empty.
            bool urlNull = imageURL == String.Empty;
            if (!imageURL.EndsWith("/"))
            {
                imageURL += '/';
            }

            if (platform == TSDKPlatform.QQ)
                imageURL += "100";
            else if (platform == TSDKPlatform.WeChat)
                imageURL += "96";

            if (index >= firendScrollItems.Count)
            {
                firendScrollItems.Add(NGUITools.AddChild(firendScroll, friendItemPrefab).transform);
            }
            else
            {
                // Restores rows that were created as invisible padding by an earlier redraw and
                // are now reused for real data.
                if (firendScrollItems[index].GetComponent<UIWidget>().alpha == 0)
                {
                    firendScrollItems[index].GetComponent<UIWidget>().alpha = 1;
                }
            }
            if (platform != TSDKPlatform.Guest)
            {
                if (urlNull)
                {
                    firendScrollItems[index].FindChild("Face").GetComponent<UITexture>().mainTexture = mgc.defaultTexture;
                }
                else
                {
                    ImageProvider.Instance.SetRemoteImage(firendScrollItems[index].FindChild("Face").GetComponent<UITexture>(), imageURL);
                }
            }
            else
            {
                firendScrollItems[index].FindChild("Face").GetComponent<UITexture>().mainTexture = mgc.guestTexture;
            }
            firendScrollItems[index].FindChild("NickName").GetComponent<UILabel>().text = TSDKWrapper.GetString(onlineFriendData[index].nickName, 0);
            UIButton btn = firendScrollItems[index].FindChild("btn").GetComponent<UIButton>();
            // Set replaces the previous handler, so reused rows do not pile up click handlers. A
            // click disables the button and marks isClick, so later redraws keep it disabled until
            // a seat change or a fresh pull clears the flag.
            EventDelegate.Set(btn.onClick, delegate
            {
                isInvitedFriend = true;
                btn.isEnabled = false;
                onlineFriendData[index].isClick = true;

                psd.GameExecuteInviteOnlineFriend(onlineFriendData[index].uin, (int)LocalStorage.SceneId, 0, selfInfoItem.m_shAlbumURLLen, selfInfoItem.AvatarURL);
            });
            // Friends already seated show the label instead of an invite button.
            if (onlineFriendData[index].isInRoom)
            {
                btn.gameObject.SetActive(false);
                firendScrollItems[index].FindChild("Label").gameObject.SetActive(true);
            }
            else
            {
                btn.gameObject.SetActive(true);
                firendScrollItems[index].FindChild("Label").gameObject.SetActive(false);
            }
            btn.isEnabled = !onlineFriendData[index].isClick;
        }
        int firendScrollItemsCount = firendScrollItems.Count;
        // Removes rows from the end, down to the data count. Padding rows from the last redraw go
        // too and are re-created below.
        for (int i = firendScrollItemsCount - 1; i >= onlineFriendData.Count; i--)
        {
            Destroy(firendScrollItems[i].gameObject);
            firendScrollItems.RemoveAt(i);
        }

        firendScrollItemsCount = firendScrollItems.Count;

        // Pads up to four rows. Example: with one friend, one visible row and three transparent
        // rows exist; with six friends, no padding is added.
        for (int i = 0; i < 4 - firendScrollItemsCount; i++)
        {
            Transform tempTransform = NGUITools.AddChild(firendScroll, friendItemPrefab).transform;
            tempTransform.GetComponent<UIWidget>().alpha = 0;
            firendScrollItems.Add(tempTransform);
        }

        UIGrid grid = firendScroll.GetComponent<UIGrid>();
        for (int i = 0; i < firendScrollItems.Count; i++)
        {
            firendScrollItems[i].localPosition = new Vector3(0, -grid.cellHeight * i, 0);
        }

        // The cat child of the dialog (the empty-list indicator) is shown only when no friends are
        // listed.
        if (onlineFriendData.Count <= 0)
        {
            inviteFriendDialog.transform.FindChild("cat").gameObject.SetActive(true);
        }
        else
        {
            inviteFriendDialog.transform.FindChild("cat").gameObject.SetActive(false);
        }

        // Repositioning and scroll reset happen after all rows change, and then the spinner and
        // retry control are hidden.
        grid.repositionNow = true;
        firendScrollView.ResetPosition();
        juHua.SetActive(false);
        cat.SetActive(false);
    }

    /// <summary>
    /// Swaps the spinner for the cat retry control, whose click runs RequestOnlineFriend again.
    /// </summary>
    private void OnOnlineFriendFail()
    {
        juHua.SetActive(false);
        cat.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Each subscription here has a matching removal in OnDisable, so keep both lists in step. The
    /// room id label is refreshed right away as well as on later changes.
    /// </summary>
    public void OnEnable()
    {
        psd.OnDataLayerMessage += OnDataLayerMessage;
        firendScrollView.onDragOver += onDragOver;
        UpdateRoomIdUI();
        LocalStorage.FriendRoomInfoChanged += UpdateRoomIdUI;
        psd.OnInitSelfEvent();
    }

    public void OnDisable()
    {
        psd.OnDataLayerMessage -= OnDataLayerMessage;
        firendScrollView.onDragOver -= onDragOver;
        LocalStorage.FriendRoomInfoChanged -= UpdateRoomIdUI;
    }

    /// <summary>
    /// Handler for the scroll view's onDragOver, added in OnEnable and removed in OnDisable; the y
    /// threshold check has an empty body.
    /// </summary>
    void onDragOver(Vector3 v3)
    {
        if (v3.y > 50)
        {
        }
    }

    /// <summary>
    /// Fills one seat from pdv.localSeatId, where 1 is the local player and 0, 2, 3 are others.
    /// Also updates the stand-up and one-key buttons, the sit-down buttons and the dialog list.
    /// </summary>
    private void UpdatePlayerInfo(PlayerDataVO pdv)
    {
        int id = pdv.localSeatId;
        Logger.Log("UpdatePlayerInfo id=" + id);

        if (id == 1)
        {
            // Stores the server seat that the sit-down mapping in Awake needs.
            MySeatID = pdv.seatId;
            if (LocalStorage.FriendPrivateRoomTableInfo != null)
            {
                // The room owner cannot stand up.
                standUpButton.isEnabled = LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId != MySeatID;
            }
            // Hides every sit-down button and cancels the 5 second restore started by a sit-down
            // click, because the sit has been confirmed.
            UpdateSitDownObj(true);
            if (this.IsInvoking("InvokeUpdateSitDownObj"))
            {
                CancelInvoke("InvokeUpdateSitDownObj");
            }
            if (LocalStorage.FriendPrivateRoomTableInfo != null)
            {
                oneKeyCallFriendButton.gameObject.SetActive(LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId == MySeatID);
            }
            else
            {
                oneKeyCallFriendButton.gameObject.SetActive(false);
            }
        }
        else
        {
            // Another player joined: re-sort the dialog list so that player's invite button is
            // re-enabled, and hide the sit-down button for the seat.
            ProcessingData(TipsType.SIT_DOWN);
            sitDownObj[id].SetActive(false);
        }
        ShowOtherBtn();

        mgc.nickNames[id].text = pdv.nickString;
        if (id != 1)
            mgc.beans[id].transform.FindChild("zhanji").gameObject.SetActive(true);

        mgc.avatars[id].gameObject.SetActive(true);

        // Account type 3 gets the guest texture. Others use the default texture when the URL is
        // empty or only "/96" (the size suffix with no base). Otherwise the image is loaded
        // remotely.
        if (pdv.nAccountType != 3u)
        {
            if (pdv.avatarUrl == string.Empty || pdv.avatarUrl == "/96")
            {
                mgc.avatars[id].mainTexture = mgc.defaultTexture;
            }
            else
            {
                ImageProvider.Instance.SetRemoteImage(mgc.avatars[id], pdv.avatarUrl);
            }
        }
        else
        {
            mgc.avatars[id].mainTexture = mgc.guestTexture;
        }

        // Cleared first so repeated updates for the same seat leave one handler.
        mgc.avatarButtons[id].onClick.Clear();
        mgc.avatarButtons[id].onClick.Add(new EventDelegate(delegate
        {
            // The closure captures id and pdv from this call, so a later update for the seat
            // replaces the handler through the Clear above.
            int localSeatID = id;
            if (localSeatID == 1)
            {
                RankingPersonalInfoWrapper.Instantiate(LocalStorage.Uin, LocalStorage.NickString, LocalStorage.AvatarUrl, LocalStorage.VipStatus.Value.isQQVip, LocalStorage.VipStatus.Value.isSuperVip, false, PlayerType.Myself, TSDKPlatform.NotSpecified);
            }
            else
            {
                RankingPersonalInfoWrapper.InstantiateOtherPlayerInGame(pdv);
            }
        }));

        // Score text starts at "0"; FriendRoomInfo and PrivateTableInfo messages overwrite it with
        // real totals.
        mgc.beans[id].text = "0";
        // Only fresh joins show a tip; other kinds of add only refresh the seat.
        if (pdv.addUserInfoType == PlayerDataVO.AddUserInfoType.USER_ENTER)
        {
            ShowTips(TipsType.SIT_DOWN, id);
        }
    }

    /// <summary>
    /// Shows a notice when the friend whose room this is (FriendRoomInfo.Uin) is not in any seat
    /// and the player is not in a game. A Uin of 0 disables the check.
    /// </summary>
    private void UpdateUserListInfo()
    {
        FriendRoomInfoT friendRoom = LocalStorage.FriendRoomInfo;
        bool friendComein = false;
        if (friendRoom != null && friendRoom.Uin != 0)
        {
            for (int count = 0; playerDataMgr != null && count < playerDataMgr.M_PlayerData.Length; count++)
            {
                if (friendRoom.Uin == playerDataMgr.M_PlayerData[count].playerUin)
                {
                    friendComein = true;
                    break;
                }
            }
        }
        if (!friendComein && friendRoom != null && friendRoom.Uin != 0 && !LocalStorage.IsInGame)
        {
            UIManager.GetInstance().ShowMessageBox("邀请您的好友已离开，叫其他好友来玩吧", () => { });
        }
    }

    /// <summary>
    /// Runs 3 seconds after a Balance message.
    /// </summary>
    private void UpdateUserScore()
    {
        for (int id = 0; id < 4; id++)
        {
            // The compound assignment adds this round's result into the stored score, and the new
            // total is displayed. Running it twice for one round would count that result twice.
            long temp = playerDataMgr.M_PlayerData[id].score += psd.GetResultScoreOrMoneyByLocalSeatID(id);

            mgc.beans[id].text = mgc.GetBeanString(temp);
        }
    }

    /// <summary>
    /// With isForce every sit-down button is hidden; otherwise a button shows only where that
    /// seat's isUserExit flag is set.
    /// </summary>
    private void UpdateSitDownObj(bool isForce = false)
    {
        for (int i = 0; i < sitDownObj.Length; i++)
        {
            sitDownObj[i].SetActive(psd.isUserExit[i] && !isForce);
        }
    }
    /// <summary>
    /// Target of the delayed Invoke started by a sit-down click and cancelled in UpdatePlayerInfo.
    /// It applies the isUserExit flags with no force option.
    /// </summary>
    private void InvokeUpdateSitDownObj()
    {
        for (int i = 0; i < sitDownObj.Length; i++)
        {
            sitDownObj[i].SetActive(psd.isUserExit[i]);
        }
    }

    /// <summary>
    /// roomIsEmpty ends true only when no isUserExit entry is set. Invite and description controls
    /// need at least one set, while the start button needs none set and no game or clock running.
    /// </summary>
    private void ShowOtherBtn()
    {
        bool roomIsEmpty = true;
        Logger.Log("ShowOtherBtn() psd.isUserExit.Length=" + psd.isUserExit.Length);
        for (int i = 0; i < psd.isUserExit.Length; i++)
        {
            if (psd.isUserExit[i])
            {
                roomIsEmpty = false;
            }
        }
        // The one-key button also needs the local seat to be the owner seat; with no table info it
        // is hidden.
        inviteOnlineFriendButton.gameObject.SetActive(!roomIsEmpty);
        if (LocalStorage.FriendPrivateRoomTableInfo != null)
        {
            oneKeyCallFriendButton.gameObject.SetActive(!roomIsEmpty && MySeatID == LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId);
        }
        else
        {
            oneKeyCallFriendButton.gameObject.SetActive(false);
        }
        // The session invite button also respects isLimit from InitFriendInviteButton.
        inviteSessionFriendButton.gameObject.SetActive(!roomIsEmpty && !isLimit);

        // 服务器会将游戏开始状态设为0，要过1秒钟才发来开始信息，这期间再次进入该房间也会显示开始按钮引起二次匹配，因此增加判断
        startGameBtn.gameObject.SetActive(roomIsEmpty && !psd.IsInGame() && !psd.ClockActive);
        Logger.Log(string.Format("---startGameBtn, isFull:{0}, psd.IsInGame():{1}, psd.ClockActive:{2}, startButton:{3}", roomIsEmpty, psd.IsInGame(), psd.ClockActive, startGameBtn.gameObject.activeSelf));
        roomDescription.SetActive(!roomIsEmpty);
    }

    /// <summary>
    /// Handles a stand-up message. It does nothing while the balance screen is up, because
    /// FriendRoomCloseBalance repeats most of these steps when that screen closes.
    /// </summary>
    private void StandUpActive()
    {
        if (mgc.displayingBalance) return;

        ShowTips(TipsType.STAND_UP, psd.whoIsExit);
        ResetPlayerInfo();
        // The sit-down buttons follow the seat flags only when local seat 1's flag is set;
        // otherwise all are hidden. In the first case stand-up is also disabled.
        UpdateSitDownObj(!psd.isUserExit[1]);
        if(psd.isUserExit[1])
        {
            standUpButton.isEnabled = false;
        }
        // The banker icon is cleared after the seat views change.
        mgc.ShowHandUp();
        ShowOtherBtn();
        ProcessingData(TipsType.STAND_UP);

        mgc.DrawBankerIcon(0, false);
    }

    /// <summary>
    /// Leaving is only announced with a tip; the name comes from lastStandUpName in ShowTips.
    /// </summary>
    private void UserLeaveRoom()
    {
        if (mgc.displayingBalance) return;

        ShowTips(TipsType.LEAVE_ROOM, psd.whoIsLeaveRoom);

    }

    /// <summary>
    /// Public hook run when the balance screen closes. Stand-up is re-enabled unless the player
    /// owns the room; this needs FriendPrivateRoomTableInfo to be set.
    /// </summary>
    public void FriendRoomCloseBalance()
    {
        Logger.Log("FriendRoomCloseBalance");
        ResetPlayerInfo();
        mgc.ShowHandUp();
        ShowOtherBtn();
        UpdateSitDownObj(true);
        standUpButton.isEnabled = MySeatID != LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId;
    }

    /// <summary>
    /// Rebuilds controls after a reconnect. Stand-up is enabled only in the ready or settle state,
    /// when no balance is showing and the player is not the owner.
    /// </summary>
    private void Reconnect()
    {
        Logger.Log("FriendGameUI  Reconnect, psd.IsInGame():" + psd.IsInGame());
        if (psd.IsInGame())
        {
            inviteOnlineFriendButton.gameObject.SetActive(false);
            oneKeyCallFriendButton.gameObject.SetActive(false);
            inviteSessionFriendButton.gameObject.SetActive(false);
            startGameBtn.gameObject.SetActive(false);
            Logger.Log("Reconnect startGameBtn--------startButton:false");
            roomDescription.SetActive(false);
        }
        else
        {
            ShowOtherBtn();
        }
        UpdateSitDownObj(true);
        standUpButton.isEnabled = (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_READY || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE) && !mgc.displayingBalance && MySeatID != LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId;
    }

    /// <summary>
    /// A failed sit-down brings the invite and start controls back through ShowOtherBtn.
    /// </summary>
    private void SitDownResult()
    {
        if (psd.SitDownResultCode != ZalnoMex.GAME_Package_Result.GMPR_SUCCEED)
        {
            ShowOtherBtn();
        }
    }

    /// <summary>
    /// Single entry for all scene data messages, subscribed in OnEnable; message kinds not listed
    /// here are ignored.
    /// </summary>
    public void OnDataLayerMessage(DataLayerMessage message)
    {
        switch (message)
        {
            case DataLayerMessage.FriendRoomUpdatePlayerInfo:
                UpdatePlayerInfo(psd.friendRoomPlayerDataItem);
                break;
            case DataLayerMessage.FriendRoomResetPlayerInfo:
                ResetPlayerInfo();
                break;
            case DataLayerMessage.SitDown:
                SitDownResult();
                break;
            case DataLayerMessage.UpdateUserListInfo:
                UpdateUserListInfo();
                break;
            case DataLayerMessage.FriendAndMatchRoomStandUp:
                StandUpActive();
                break;
            case DataLayerMessage.UserLeaveRoom:
                UserLeaveRoom();
                break;
            case DataLayerMessage.FriendAndMatchRoomHandUp:
                mgc.ShowHandUp();
                break;
            case DataLayerMessage.GameStart:
                mgc.ShowHandUp();
                standUpButton.isEnabled = false;
                break;
            case DataLayerMessage.Balance:
                // Score labels update 3 seconds later. The round counter updates at once and shows
                // "RoundNum/ReqRoundNum", e.g. "3/8".
                Invoke("UpdateUserScore", 3f);
                roundNum.text = string.Format("{0}/{1}", LocalStorage.FriendPrivateRoomTableInfo.RoundNum, LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum);
                break;

            case DataLayerMessage.Reconnect:
                Reconnect();
                break;
            case DataLayerMessage.ReconnectMainServer:
                // Only a successful main-server reconnect is handled. The UI is refreshed, and
                // then the player is told and sent out of the game to XuanChang on confirm.
                if (psd.MainsvrStatus == ReconnectMainsvrStatus.eReconSuccess)
                {
                    Reconnect();
                    UIManager.GetInstance().ShowMessageBox("由于网络不稳定，您已自动退出", () =>
                    {
                        psd.ExitGame();
                        ToolScene.LoadSceneAnsy(SceneNames.XuanChang,false);
                    });
                }
                break;
            case DataLayerMessage.PrivateTableInfo:
                // Shows the stored score for each occupied seat; a player uin of 0 marks an empty
                // seat.
                for (int i = 0; i < 4; i++)
                {
                    if (playerDataMgr.M_PlayerData[i].playerUin == 0)
                    {
                        continue;
                    }
                    long score = playerDataMgr.M_PlayerData[i].score;
                    Logger.Log("DataLayerMessage.PrivateTableInfo   score = {0}", score);
                    mgc.beans[i].text = mgc.GetBeanString(score);
                }
                break;
            case DataLayerMessage.FriendRoomInfo:
                // Copies each seated player's total from psd.m_AllScore by uin into player data
                // and the label; missing uins count as 0.
                for (int i = 0; i < 4; i++)
                {
                    uint uin = playerDataMgr.M_PlayerData[i].playerUin;
                    if (uin == 0)
                    {
                        continue;
                    }

                    long score = psd.m_AllScore.ContainsKey(uin) ? psd.m_AllScore[uin] : 0;
                    playerDataMgr.M_PlayerData[i].score = score;
                    mgc.beans[i].text = mgc.GetBeanString(score);
                }

                roundNum.text = string.Format("{0}/{1}", LocalStorage.FriendPrivateRoomTableInfo.RoundNum, LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum);
                break;
            // After an owner change, the stand-up and one-key buttons are recomputed against the
            // new OwnerSeatId.
            case DataLayerMessage.FriendRoomOwnerChange:
                standUpButton.isEnabled = (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_READY || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE) && MySeatID != LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId;
                oneKeyCallFriendButton.gameObject.SetActive(MySeatID == LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId);
                break;
		default:
			break;
        }
    }

    /// <summary>
    /// No tip for the local player (id 1). Older tips are pushed up before the new tip is added
    /// under the room id panel.
    /// </summary>
    private void ShowTips(TipsType tt, int id)
    {
        if (id == 1)
        {
            return;
        }
        // Walks backwards so RemoveAt does not skip entries. Tips already destroyed are removed,
        // and each live tip moves up by 35 times the world y scale, so two earlier tips each rise
        // one step.
        for (int i = tipsObjs.Count - 1; i >= 0; i--)
        {
            if (tipsObjs[i] == null)
            {
                tipsObjs.RemoveAt(i);
            }
            else
            {
                tipsObjs[i].transform.Translate(Vector3.up * 35 * transform.lossyScale.y);
            }
        }

        // Tips are parented next to the room id label. Each new tip starts at local (0, 45), below
        // the ones just moved up.
        tipsObjs.Add(NGUITools.AddChild(roomIDLabel.transform.parent.gameObject, GameManager.GetResManager().LoadResource("Prefabs/Game/FriendRoomTip") as GameObject));
        tipsObjs[tipsObjs.Count - 1].transform.localPosition = new Vector3(0, 45, 0);
        string text = "玩家[c][FFEE5B]" + mgc.nickNames[id].text + "[-][/c]";
        switch (tt)
        {
            case TipsType.SIT_DOWN:
                text += "在房间中坐下啦";
                break;
            case TipsType.STAND_UP:
                // Recorded so a later LEAVE_ROOM tip can name the player, since that tip does not
                // use the id's label.
                lastStandUpName = mgc.nickNames[id].text;
                text += "在房间中站起啦";
                break;
            case TipsType.LEAVE_ROOM:
                // LEAVE_ROOM and INVITE_FRIEND replace the whole text, so the name prefix built
                // above is dropped.
                text = "玩家[c][FFEE5B]" + lastStandUpName + "[-][/c]离开了房间";
                break;
            case TipsType.INVITE_FRIEND:
                text = "邀请已发出，你的好友可能正在游戏中，耐心等一会儿哦";
                break;
        }
        // The label lives on a child named "GameObject" inside the tip prefab.
        tipsObjs[tipsObjs.Count - 1].transform.FindChild("GameObject").GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// 进入后台的时候，告诉服务器一声 
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        Logger.Log("FriendGameUI OnApplicationPause - isPause: " + isPause);

        // Only friend rooms tell the server about pausing and resuming.
        if (!psd.isFriendRoom)
            return;

        if (isPause)
        {
            // Pausing enters the interrupt state with code 8, and resuming leaves it, so the calls
            // pair up across one pause.
            GameManager.GetTsdkManager().EnterInterrupt(8);
        }
        else
        {
            GameManager.GetTsdkManager().LeaveInterrupt();
        }
    }
}
