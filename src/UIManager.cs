/*
 * Opens, caches and closes the game's popup windows under one NGUI root, and plays a pooled
 * tractor animation with its sound. Awake keeps the first instance as the shared one and runs
 * InitWindowManager, which registers the managed window ids and loads the full-screen mask prefab;
 * a later instance destroys its own root. Every show path goes through ReadyToShowBaseWindow,
 * which refuses a locked open window, hides an open one and builds a missing one from its prefab,
 * then hands the window to RealShowWindow. The message box and broke-shop helpers configure their
 * panel between those two steps, so their settings are in place before the window is shown.
 */
using UnityEngine;
using System;

public class UIManager : UIManagerBase
{
	/// <summary>
	/// Parent for every instantiated window; on a duplicate manager, Awake destroys this object
	/// instead.
	/// </summary>
	public UIRoot uiroot;
	/// <summary>
	/// Set by the first manager to run Awake and returned by GetInstance, so a call before that
	/// returns null.
	/// </summary>
	private static UIManager instance;
	/// <summary>
	/// Mask prefab loaded in InitWindowManager and added as a child to each window whose collider
	/// mode is WithBg.
	/// </summary>
	private GameObject _enlargeMask;

	public static UIManager GetInstance()
	{
		return instance;
	} // fun

	protected override void Awake ()
	{
		base.Awake ();

		// Only the first manager initialises the window system; a later one removes its own root,
		// so the first manager's root is the one that stays in use.
		if (instance == null) {
			instance = this;
			InitWindowManager ();
		} else {
			Destroy (uiroot.gameObject);
		} // if
	} // fun

	public override UIBaseWindow ShowWindow(WindowID id , params object[] data)
	{
		// Null comes back when the id is rejected, the window is open and locked, or the prefab
		// can't be built, and nothing is shown in those cases.
		UIBaseWindow window = ReadyToShowBaseWindow ( id );
		if (window != null) {
			RealShowWindow (window, id, data);

			return window;
		} // if

		return null;
	} // fun

	// 显示传入窗口前的准备工作
	protected override UIBaseWindow ReadyToShowBaseWindow(WindowID id)
	{
		// Ids that IsWindowInControl rejects give null before any loading happens.
		if ( !IsWindowInControl ( id ) ) {
			return null;
		} // if

		UIBaseWindow window = GetGameWindow (id);
		// An open window that is locked makes this return null, so the caller leaves it untouched;
		// an unlocked one is hidden first so it can be set up and shown again. The test on window
		// uses Unity's object check, so a destroyed window counts as absent.
		if (shownWindows.ContainsKey (id) && window) {
			if (window.IsLock) {
				return null;
			} // if
			
			HideWindow( id );
		} // if

		// The window is built on first use: an id with no entry in WindowPrefabPath, or a prefab
		// that fails to load, leaves window null.
		if (!window) {
			if(UiResourceDefine.WindowPrefabPath.ContainsKey(id))
			{
				string path = UiResourceDefine.WindowPrefabPath[id];
				GameObject prefab = GameManager.GetResManager().LoadResource(path) as GameObject;
				if(prefab != null)
				{
					GameObject instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
					// Parenting happens first, then scale and position are reset, so the window
					// sits at the root's origin at unit scale.
					instance.transform.parent = uiroot.transform;
					instance.transform.localScale = Vector3.one;
					instance.transform.localPosition = Vector3.zero;

					// A prefab without a UIBaseWindow gets the component named in WindowScript; an
					// id missing there makes the indexer throw KeyNotFoundException, so each such
					// prefab needs an entry.
					if (instance.GetComponent<UIBaseWindow>() == null) {
						window = instance.AddComponent ( UiResourceDefine.WindowScript [ id ]) as UIBaseWindow;
					}else{
						window = instance.GetComponent<UIBaseWindow>();
					} // if

					window.Prefab = prefab;

					// 添加一个全屏遮罩，用于捕获点击事件
					if ( window.windowData.ColliderMode == UIWindowColliderMode.WithBg ) {
						NGUITools.AddChild ( instance, _enlargeMask );
					} // if

					// Stored in allWindows under its id.
					allWindows [ id ] = window;
				} // if
			} // if
		} // if

		if ( window == null ) {
			Logger.Log( "[window instance is null.]" + id );
		} // if

		return window;
	} // fun

	public override  void HideWindow(WindowID id,System.Action onComplete=null){
		CheckDirectlyHide (id, onComplete);
	} // fun

	public override void InitWindowManager ()
	{
		// Window ids are registered right after the base setup and before any show call; the mask
		// comes from Resources rather than through the resource manager.
		base.InitWindowManager ();
		InitWindowControl ();

		_enlargeMask = Resources.Load( "Prefabs/EnlargeMask" ) as GameObject;

		isNeedWaitHideOver = true;
	} // fun

	// 初始化需要管理的窗口
	protected override void InitWindowControl()
	{
		managedWindowId = 0;
		
		// Each id registered here also has a path in UiResourceDefine.WindowPrefabPath, and a new
		// window needs both entries, because a missing path leaves ReadyToShowBaseWindow with a
		// null window.
		AddWindowInControl ( WindowID.WindowID_Shop );
		AddWindowInControl ( WindowID.WindowID_Set );
		AddWindowInControl ( WindowID.WindowID_About );
		AddWindowInControl ( WindowID.WindowID_Help );
		AddWindowInControl ( WindowID.WindowID_Feedback );
		AddWindowInControl ( WindowID.WindowID_Mail );
		AddWindowInControl ( WindowID.WindowID_Missions );
		AddWindowInControl ( WindowID.WindowID_InGameSetting );
		AddWindowInControl ( WindowID.WindowID_Message );
		AddWindowInControl ( WindowID.WindowID_MyBag );
		AddWindowInControl ( WindowID.WindowID_GiveBean );
		AddWindowInControl ( WindowID.WindowID_UserAgreement );
		// Friend Room
		AddWindowInControl ( WindowID.WindowID_FriendRoomRule );
		AddWindowInControl ( WindowID.WindowID_JoinRoom );
		AddWindowInControl ( WindowID.WindowID_RecordRank );
		AddWindowInControl ( WindowID.WindowID_FriendCreatRoom );
		AddWindowInControl ( WindowID.WindowID_Dismiss );
		AddWindowInControl ( WindowID.WindowID_FriendShareRank );
		AddWindowInControl ( WindowID.WindowID_FriendRoomCardGiftInfo );
		// CallBack
		AddWindowInControl ( WindowID.WindowID_InviteReward );
		AddWindowInControl ( WindowID.WindowID_RewardInfo );
		AddWindowInControl ( WindowID.WindowID_Receive );
		AddWindowInControl ( WindowID.WindowID_MailTextView );
		AddWindowInControl (WindowID.WindowID_MammonPanle);
		AddWindowInControl (WindowID.WindowID_RechargeActivity);
		AddWindowInControl (WindowID.WindowID_SfGameWin);
		AddWindowInControl (WindowID.WindowID_SfGameLose);
		AddWindowInControl (WindowID.WindowID_ReportPanle);
		AddWindowInControl( WindowID.WindowID_GameWin );
		AddWindowInControl( WindowID.WindowID_Gamelose );
		AddWindowInControl( WindowID.WindowID_MatchGameWin );
		AddWindowInControl( WindowID.WindowID_MatchGameLose );
		AddWindowInControl( WindowID.WindowID_MatchVS );
		AddWindowInControl( WindowID.WindowID_TstRankPanel );
		AddWindowInControl( WindowID.WindowID_LevelCardsPanel );
		AddWindowInControl( WindowID.WindowID_BreakthroughMatchShare );
		AddWindowInControl( WindowID.WIndowID_MatchDetailsPanel );
		AddWindowInControl( WindowID.WIndowID_InMatchGameRankPanel );
		AddWindowInControl( WindowID.WindowID_InMatchTime );
		AddWindowInControl( WindowID.WindowID_PersonalInfo );
		AddWindowInControl( WindowID.WindiwID_BrokeShop);
		AddWindowInControl( WindowID.WindowID_SelectScene );
		AddWindowInControl ( WindowID.WindowID_ActivityUI );
		AddWindowInControl ( WindowID.WindowID_LuckyWheel );
	} // fun

	public TSoundType PlayTuolaji()
	{
		// A pooled instance is reused when available; otherwise the prefab loads asynchronously,
		// the pool is created with arguments 1 and 4, and the callback shows the first instance
		// taken from it.
		GameObject tuolajiPrefab = GameManager.GetObjPoolManager().Get ( GamePool.Tuolaji.ToString () );
		if ( tuolajiPrefab == null ) {
			GameManager.GetResManager().LoadPrefabAsync( "Prefabs/Game/tuolaji",(float process, bool isDone, GameObject tuolajiPrefabNew) => {
				GameManager.GetObjPoolManager().CreatePool ( GamePool.Tuolaji.ToString (), 1, 4, tuolajiPrefabNew);
				ShowTuolaJi ( GameManager.GetObjPoolManager().Get ( GamePool.Tuolaji.ToString () ) );
			} );
		} else {
			ShowTuolaJi ( tuolajiPrefab );
		} // if

		// The sound starts at once, so on the first call it can play before the asynchronous load
		// finishes.
		GameTools.PlaySound(TSoundKindType.kSoundKind_Game,TSoundType.kGameSound_Tuolaji);
		
		// The returned sound type is fixed and does not depend on whether the animation was shown.
		return TSoundType.kGenderSound_Card2_More;
	} // fun

	private void ShowTuolaJi(GameObject tuolajiPrefab)
	{
		if ( tuolajiPrefab == null ) {
			Logger.Log( "ShowTuolaJi tuolajiPrefab == null "  );
			return;
		} // if


		// Tags the instance with the pool key, the same string used for Get and CreatePool.
		tuolajiPrefab.GetComponent<AnimationDestory> ().SetName ( GamePool.Tuolaji.ToString () );
		
		// Placed under this manager at local x 1003 with scale 108; the tween is rewound before it
		// plays, so a reused instance starts from the beginning instead of from where it last
		// stopped.
		tuolajiPrefab.transform.parent = transform;
		tuolajiPrefab.transform.localPosition = new Vector3( 1003f , 0f ,0f );
		tuolajiPrefab.transform.localScale = new Vector3(108f,108f,1f);
		
		TweenPosition tp = tuolajiPrefab.GetComponent <TweenPosition> ();
		tp.ResetToBeginning ();
		tp.PlayForward ();
		// Activation comes after setup, so the instance first appears already at its start
		// position.
		tuolajiPrefab.SetActive ( true );	
	} // fun

	/// <summary>
	/// To show messageBox
	/// </summary>
	/// <param name="msg">Message to show.</param>
	/// <param name="callBack">Call back.</param>
	public void ShowMessageBox(string msg, System.Action callBack,bool islock = false, bool useCustomColor = false)
	{
		// Null when the message window is open and locked, in which case this message is dropped.
		UIBaseWindow window = ReadyToShowBaseWindow (WindowID.WindowID_Message);

		Logger.Log ("UIManager:ShowMessageBox:msg:" + msg);

		if (window != null) {
			MessagePanel messagePanle=(MessagePanel)window;

			Logger.Log ("UIManager:ShowMessageBox:unLock");
			// The lock set here decides whether a later ShowMessageBox call can replace this box
			// while it is open.
			messagePanle.IsLock = islock;

			((MessagePanel)window).ResetWindow();
			messagePanle.SetMsg (msg, useCustomColor);
			messagePanle.SetCenterBtnCallBack (callBack);


			// Text and callback are set before RealShowWindow, which gets an empty data array
			// because the panel was configured directly.
			RealShowWindow (window, WindowID.WindowID_Message, new object[]{});
		} // if
	} // fun

	public void ShowMessageBox(string msg,  Action cancelCallBack,  Action okCallBack,bool islock = false,
        System.String spriteName = "quedingbutton", bool useCustomColor = false)
	{
		// Up to five stack frames are logged as "[Type.Method] ", the first being this method
		// itself, to record what opened the box; with eight frames, only the first five are
		// written.
		System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
		System.Diagnostics.StackFrame[] sf = st.GetFrames();
		System.Text.StringBuilder str = new System.Text.StringBuilder(5);
		for ( int i = 0; i < sf.Length && i < 5; i++ ){
			System.Reflection.MethodBase m = sf[i].GetMethod();
			string info = "[" + m.DeclaringType.Name + "." + m.Name + "] ";
			str.Append(info);
		}  // for
		Logger.Log( str.ToString() );

		Logger.Log ("UIManager:ShowMessageBox:msg:" + msg);
		UIBaseWindow window = ReadyToShowBaseWindow (WindowID.WindowID_Message);
		if (window != null) {
			MessagePanel messagePanle=(MessagePanel)window;
			messagePanle.IsLock = islock;


			((MessagePanel)window).ResetWindow();
			messagePanle.SetMsg (msg, useCustomColor);
			messagePanle.SetCancelBtnCallBack (cancelCallBack);
			// spriteName defaults to quedingbutton and is passed along with the OK callback.
			messagePanle.SetSureBtnCallBack (okCallBack, spriteName);

			RealShowWindow (window, WindowID.WindowID_Message, new object[]{});
		} // if
	} // fun

	/// <summary>
	/// msg must hold at least three strings: msg[0] is the message and msg[1] and msg[2] go to
	/// SetButtonName. A shorter array throws IndexOutOfRangeException, and msg[0] is read for the
	/// log before the window is checked.
	/// </summary>
	public void ShowMessageBox(string[] msg, System.Action cancelCallBack,  System.Action okCallBack, bool islock = false,
	 System.String spriteName = "quedingbutton", bool useCustomColor = false)
	{
		System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
		System.Diagnostics.StackFrame[] sf = st.GetFrames();
		System.Text.StringBuilder str = new System.Text.StringBuilder(5);
		for ( int i = 0; i < sf.Length && i < 5; i++ ){
			System.Reflection.MethodBase m = sf[i].GetMethod();
			string info = "[" + m.DeclaringType.Name + "." + m.Name + "] ";
			str.Append(info);
		}  // for

		Logger.Log( str.ToString() );

		Logger.Log ("UIManager:ShowMessageBox:msg:" + msg[0]);
		UIBaseWindow window = ReadyToShowBaseWindow (WindowID.WindowID_Message);
		if (window != null) {
			MessagePanel messagePanle=(MessagePanel)window;
			messagePanle.IsLock = islock;

			((MessagePanel)window).ResetWindow();
			messagePanle.SetMsg (msg [0], useCustomColor);
			messagePanle.SetButtonName (msg [1], msg [2]);
			messagePanle.SetCancelBtnCallBack (cancelCallBack);
			messagePanle.SetSureBtnCallBack (okCallBack, spriteName);

			RealShowWindow (window, WindowID.WindowID_Message, new object[]{});
		} // if
	} // fun

	/// <summary>
	/// To hide messageBox
	/// </summary>
	public void HideMessageBox()
	{
		HideWindow (WindowID.WindowID_Message);
	} // fun

	public void ShowBrokeShop(BrokeShopItem shopItem,System.Action callBack,string priceName = "兑换")
	{
		// The shop item reaches the window only through the data array given to RealShowWindow,
		// while the buy callback and price label are set on the panel beforehand.
		UIBaseWindow window = ReadyToShowBaseWindow (WindowID.WindiwID_BrokeShop);

		if (window != null) {
			BrokeShop brokeShop = (BrokeShop)window;
			brokeShop.SetBuyBtnCallBack(callBack,priceName);

			RealShowWindow (window, WindowID.WindiwID_BrokeShop, new object[]{shopItem});
		} // if
	}

	private void OnDestroy ()
	{
		// 强制清除所有预制体
		ClearAllWindow();
	} // fun

} // class
