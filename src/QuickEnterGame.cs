/*
 * Runs the flow that puts the player into a game room through the TSDK manager. Enter closes lobby
 * popups, shows a full-screen loading overlay and asks the server for the player's lock status. If
 * the player is already locked in a game, that locked scene, server and room win: they are
 * re-entered directly or after a prompt. Otherwise the caller's handlers are registered and its
 * enter request is sent. Handlers are always registered before the matching request is sent, and
 * results are written to LocalStorage before the main game scene is loaded.
 */
using System;
using System.IO;
using UnityEngine;
using RenviNor;
using Lobby.Match;
using Lobby;
using MatchType = Lobby.Match.MatchType;

/// <summary>
/// Holds no fields of its own; per-call context travels in closure captures and LocalStorage.
/// </summary>
public static class QuickEnterGame
{
	/// <summary>
	/// A server or room of -1 is passed through unchanged to the enter request. The prompt is shown
	/// by EnterRoomLoading only after the lock-status reply arrives.
	/// </summary>
	public static void Enter(uint sceneID, short shServerID = -1, short shRoomID = -1, string prompt = null, ROOM_TYPE type = ROOM_TYPE.NORMAL)
	{
		Logger.Log(string.Concat(new object[]
		{
			"QuickEnterGame.Enter sceneID=",
			sceneID,
			" shServerID=",
			shServerID,
			" shRoomID=",
			shRoomID
		}));
		Lobby.PopupsController popupsController = global::Lobby.PopupsController.Find();
		if (popupsController)
		{
			popupsController.Terminate();
		}
		// The overlay is a child of the UI root, and both the reply callback and the timeout
		// callback of RequestQueryLockStatus destroy it.
		GameObject gameObject = GameManager.GetResManager().LoadResource("Prefabs/Popup/FullScreenLoading") as GameObject;
		GameObject fullScreenLoading = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, gameObject);
		// This delegate runs only when the server reports no lock. It registers the enter handlers
		// before sending, so the enter reply has a handler to reach.
		QuickEnterGame.RequestQueryLockStatus(fullScreenLoading, delegate
		{
			QuickEnterGame.RegisterMessageHandler(sceneID, shServerID, shRoomID);
			QuickEnterGame.SendEnterRoomMessage(sceneID, shServerID, shRoomID);
		}, sceneID, prompt);
	}

	public static void RequestQueryLockStatus(GameObject fullScreenLoading, System.Action action, uint sceneID, string prompt)
	{
		Logger.Log("QuickEnterGame.cs RequestQueryLockStatus()");
		// Registered with a limit of 10 and two callbacks. A reply swaps the overlay for
		// EnterRoomLoading and then decides the route; a timeout removes the overlay and shows a
		// network-failure message box.
		GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UResponseQuickgame>(TSDKToUnity.RspQueryLockStatus, delegate(int x, T2UResponseQuickgame y)
		{
			if (fullScreenLoading != null)
			{
				UnityEngine.Object.Destroy(fullScreenLoading.gameObject);
			}
			Logger.Log("QuiclEnterGame.cs RequestQueryLockStatus");
			EnterRoomLoading.Show(prompt);
			QuickEnterGame.OnQueryLockStatusResult(y, action, sceneID);
		}, delegate
		{
			if (fullScreenLoading != null)
			{
				UnityEngine.Object.Destroy(fullScreenLoading.gameObject);
			}
			UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate
			{
			}, false, false);
		}, 10);
		// The handler above is registered before this send; the sequence ID is fixed at 0.
		U2TMsgQueryLockStatus msg;
		msg.cmdId = (int)UnityToTSDK.ReqQueryLockStatus;
		msg.unSequenceID = 0u;
		GameManager.GetTsdkManager().OnRenviNor(msg);
	}

	/// <summary>
	/// Example: the caller asked for scene 5. If the reply is locked in scene 7, AskForReEnter(7,
	/// …) runs. If it is locked in scene 5, the enter request uses the reply's server and room, not
	/// the caller's.
	/// </summary>
	private static void OnQueryLockStatusResult(T2UResponseQuickgame msg, System.Action action, uint sceneID)
	{
		Logger.Log("QuiclEnterGame.cs OnQueryLockStatusResult()");
		Logger.Log(string.Concat(new object[]
		{
			"dwSceneID:",
			msg.dwSceneID,
			" bIsLocked: ",
			msg.bIsLocked,
			" SvrId: ",
			msg.nSvrID,
			" RoomId: ",
			msg.nRoomID,
			" nOnline: ",
			msg.nOnline,
			" iResultID: ",
			msg.iResultID
		}));
		if (msg.bIsLocked)
		{
			// The handlers capture the locked scene, so a later success stores that scene in
			// LocalStorage.SceneId.
			QuickEnterGame.RegisterMessageHandler(msg.dwSceneID, msg.nSvrID, msg.nRoomID);
			if (sceneID != msg.dwSceneID)
			{
				QuickEnterGame.AskForReEnter(msg.dwSceneID, msg.nSvrID, msg.nRoomID);
			}
			else
			{
				// Entering the locked game clears the quick-game flag and hides the quick-start
				// button.
				EventCenter.RaiseEvent(EventID.Event_SignUpEnterGameFromBag, new object[0]);
				if (LocalStorage.IsQuickGame)
				{
					LocalStorage.IsQuickGame = false;
				}
				LocalStorage.CanShowQuickStatrtButton = false;
				QuickEnterGame.SendEnterRoomMessage(msg.dwSceneID, msg.nSvrID, msg.nRoomID);
			}
		}
		else if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// Registers five handlers. Each closure captures sceneID and shRoomID, so later replies are
	/// tied to the room that was requested here.
	/// </summary>
	private static void RegisterMessageHandler(uint sceneID, short shServerID = -1, short shRoomID = -1)
	{
		GameManager.GetTsdkManager().RegisterMessageHandler<T2UMsgEnterRoom>(TSDKToUnity.RspEnterRoomSuccess, true, delegate(int x, T2UMsgEnterRoom y)
		{
			QuickEnterGame.OnEnterRoomEnd(sceneID, y);
		});
		GameManager.GetTsdkManager().RegisterMessageHandler<T2UOnEnterRoomFailedResult>(TSDKToUnity.RspEnterRoomFailed, true, delegate(int x, T2UOnEnterRoomFailedResult y)
		{
			Logger.Log(string.Concat(new string[]
			{
				"RspEnterRoomFailed.Enter bIsLocked=",
				y.bIsLocked.ToString(),
				"  y.shLockSvrID=",
				y.shLockSvrID.ToString()
			}));
			Logger.Log(string.Concat(new object[]
			{
				"RspEnterRoomFailed.Enter y.iRetVA=",
				y.iRetVA,
				"  y.iResultLen=",
				y.iResultLen
			}));
			// The text stays empty unless the length is positive. An empty text makes
			// OnEnterRoomFailure pick the punish alert or its default message.
			string text = string.Empty;
			if (y.iResultLen > 0)
			{
				text = TSDKWrapper.GetString(y.szResultMsg, 0);
			}
			if (y.bIsLocked)
			{
				// The uint scene is widened to long for the comparison, and the locked scene is
				// cast back to uint for the redirect.
				if ((long)((ulong)sceneID) != y.sceneId)
				{
					QuickEnterGame.AskForReEnter((uint)y.sceneId, y.shLockSvrID, y.shLockRoomID);
				}
				else
				{
					LocalStorage.CanShowQuickStatrtButton = false;
					if (LocalStorage.IsQuickGame)
					{
						LocalStorage.IsQuickGame = false;
					}
					QuickEnterGame.SendEnterRoomMessage((uint)y.sceneId, y.shLockSvrID, y.shLockRoomID);
				}
			}
			else
			{
				QuickEnterGame.OnEnterRoomFailure(y.iRetVA, text);
			}
		});
		// Logs the reply only; routing happens elsewhere.
		GameManager.GetTsdkManager().RegisterMessageHandler<T2UResponseQuickgame>(TSDKToUnity.RspQuickGame, true, delegate(int x, T2UResponseQuickgame y)
		{
			Logger.Log(string.Concat(new object[]
			{
				"RspEnterRoomFailed RspQuickGame IsLocked=",
				y.bIsLocked.ToString(),
				" nSvrID=",
				y.nSvrID
			}));
		});
		// Each notification replaces LocalStorage.FriendRoomInfo with a new object built from the
		// message.
		GameManager.GetTsdkManager().RegisterMessageHandler<T2UCreateRoomInfo>(TSDKToUnity.OnNotifyCreateFriendRoomInfo, true, delegate(int x, T2UCreateRoomInfo y)
		{
			FriendRoomInfoT friendRoomInfoT = new FriendRoomInfoT();
			friendRoomInfoT.SceneId = y.uSceneId;
			friendRoomInfoT.uRoomNo = y.uRoomId;
			friendRoomInfoT.RoomId = TSDKWrapper.GetString(y.RoomId, 0);
			friendRoomInfoT.RoomIdLength = y.RoodIdLength;
			friendRoomInfoT.RoomKey = y.RoomKey;
			friendRoomInfoT.RoomKeyLength = y.RoomKeyLength;
			LocalStorage.FriendRoomInfo = friendRoomInfoT;
			Logger.Log("TSDKToUnity.OnNotifyCreateFriendRoomInfo.roomID = " + LocalStorage.FriendRoomInfo.RoomId);
		});
		GameManager.GetTsdkManager().RegisterMessageHandler<T2UAppointmentKey>(TSDKToUnity.NotifyAppointmentKey, true, delegate(int x, T2UAppointmentKey y)
		{
			FriendRoomInfoT friendRoomInfoT = new FriendRoomInfoT();
			friendRoomInfoT.SceneId = sceneID;
			// The room number comes from the captured argument, not the message. The default -1
			// casts to 4294967295.
			friendRoomInfoT.uRoomNo = (uint)shRoomID;
			friendRoomInfoT.RoomId = TSDKWrapper.GetString(y.roomId, 0);
			friendRoomInfoT.RoomIdLength = y.roomIdLength;
			friendRoomInfoT.RoomKey = y.roomKey;
			friendRoomInfoT.RoomKeyLength = y.roomKeyLength;
			LocalStorage.FriendRoomInfo = friendRoomInfoT;
			Logger.Log(string.Concat(new object[]
			{
				"TSDKToUnity.NotifyAppointmentKey.RoomId = ",
				LocalStorage.FriendRoomInfo.RoomId,
				" RoomIdLength=",
				y.roomIdLength
			}));
		});
	}

	/// <summary>
	/// Unregisters the failure and quick-game handlers but leaves the success and friend-room
	/// handlers registered. Room and server are written only when positive, so 0 or negative keeps
	/// the earlier stored values.
	/// </summary>
	private static void OnEnterRoomEnd(uint sceneID, T2UMsgEnterRoom message)
	{
		Logger.Log("OnEnterRoomEnd.dwResultID = {0} isInGame = {1} nRoomID = {2}", new object[]
		{
			message.dwResultID,
			message.isInGame,
			message.nRoomID
		});
		GameManager.GetTsdkManager().UnRegisterMessageHandler(TSDKToUnity.RspEnterRoomFailed);
		GameManager.GetTsdkManager().UnRegisterMessageHandler(TSDKToUnity.RspQuickGame);
		if (message.dwResultID == 0)
		{
			LocalStorage.SceneId = sceneID;
			if (message.nRoomID > 0)
			{
				LocalStorage.RoomId = message.nRoomID;
			}
			if (message.shResultSvrID > 0)
			{
				LocalStorage.SvrId = message.shResultSvrID;
			}
			LocalStorage.PlayerId = message.iPlayerID;
			LocalStorage.IsInGame = message.isInGame;
			LocalStorage.RoomType = SceneInfo.GetRoomType(sceneID);
			// Runs only after every LocalStorage field above is set, so the loaded scene can read
			// them.
			ToolScene.LoadSceneAnsy(SceneNames.NewMainGame, true, 0);
		}
		else if (message.dwResultID == 10606)
		{
			Alert.ShowPunishAlert();
		}
		else
		{
			// Any other nonzero result passes code 0 and empty text, which gives the default
			// failure message.
			QuickEnterGame.OnEnterRoomFailure(0, string.Empty);
		}
	}

	/// <summary>
	/// For 10606, empty text shows the punish alert, and non-empty text shows a box whose callback
	/// logs out. Every other code removes EnterRoomLoading and shows the text, or the default
	/// message when the text is empty.
	/// </summary>
	private static void OnEnterRoomFailure(int nRsultId = 0, string strResultMsg = "")
	{
		if (nRsultId == 10606)
		{
			if (strResultMsg == string.Empty)
			{
				Alert.ShowPunishAlert();
			}
			else
			{
				UIManager.GetInstance().ShowMessageBox(strResultMsg, delegate
				{
					GameManager.GetTsdkManager().Logout(true, 0);
				}, true, false);
			}
		}
		else
		{
			EnterRoomLoading.Kill();
			UIManager.GetInstance().ShowMessageBox((!(strResultMsg == string.Empty)) ? strResultMsg : "进入房间失败，请稍后再试。", delegate
			{
			}, false, false);
		}
	}

	/// <summary>
	/// Same routing as OnQueryLockStatusResult, but it leaves IsQuickGame unchanged. A zero result
	/// with no lock does nothing, and a nonzero result gives the generic failure.
	/// </summary>
	private static void OnRspQuickSvr(uint sceneID, T2UResponseQuickgame message)
	{
		if (message.iResultID == 0)
		{
			if (message.bIsLocked)
			{
				if (sceneID != message.dwSceneID)
				{
					QuickEnterGame.AskForReEnter(message.dwSceneID, message.nSvrID, message.nRoomID);
				}
				else
				{
					LocalStorage.CanShowQuickStatrtButton = false;
					QuickEnterGame.SendEnterRoomMessage(message.dwSceneID, message.nSvrID, message.nRoomID);
				}
			}
		}
		else
		{
			QuickEnterGame.OnEnterRoomFailure(0, string.Empty);
		}
	}

	/// <summary>
	/// Finds a display name from the match config first and the IOSPrivateConfig second. In
	/// quick-game mode it re-enters at once with no prompt. Otherwise it asks the player first and
	/// checks the lock again before re-entering.
	/// </summary>
	private static void AskForReEnter(uint unSceneID, short shServerID, short shRoomID)
	{
		try
		{
			string sceneName = string.Empty;
			Logger.Log("RspEnterRoomFailed AskForReEnter IsQuickGame= {0} unSceneID = {1}", new object[]
			{
				LocalStorage.IsQuickGame,
				unSceneID
			});
			Config.Match.MatchItem match = Olympic.Scene.GetMatch((int)unSceneID);
			if (match != null)
			{
				sceneName = match.Name;
			}
			else
			{
				IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
				sceneName = config.GetSceneName(unSceneID);
				if (sceneName == null)
				{
					Logger.Log("QuickEnterGame AskForReEnter: SceneName not found in config!");
				}
			}
			Logger.Log("RspEnterRoomFailed AskForReEnter !!!!");
			if (LocalStorage.IsQuickGame)
			{
				LocalStorage.IsQuickGame = false;
				Config.Match.Root root = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
				if (match != null && root != null)
				{
					// A Tst match takes the Tst roll value, and every other match type takes the
					// Olympic one.
					LocalStorage.MatchID = ((match.Type != MatchType.Tst) ? root.RollType.TypeOfRoll.Olympic.Value : root.RollType.TypeOfRoll.Tst.Value);
					LocalStorage.SeriesID = match.SeriesId.Value;
				}
				EventCenter.RaiseEvent(EventID.Event_SignUpEnterGameFromBag, new object[0]);
				QuickEnterGame.SendEnterRoomMessage(unSceneID, shServerID, shRoomID);
			}
			else
			{
				// A null or empty name gives the generic prompt; otherwise the name is inserted
				// between colour tags.
				string textContent = (string.IsNullOrEmpty(sceneName) ? "[834509]您有未完成的游戏，\n是否重回？[-]" : string.Format("[834509]您在[-][E0731B]{0}[-][834509]有未完成的游戏，是否重回？[-]", sceneName));
				Logger.Log("RspEnterRoomFailed AskForReEnter AAA");
				UIManager.GetInstance().ShowMessageBox(textContent, new System.Action(EnterRoomLoading.Kill), delegate
				{
					EventCenter.RaiseEvent(EventID.Event_SignUpEnterGameFromBag, new object[0]);
					// Checks the lock again with a limit of 8. A lock that ended while the box was
					// open then shows the game-over message instead of sending an enter request.
					GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UResponseQuickgame>(TSDKToUnity.RspQueryLockStatus, delegate(int x, T2UResponseQuickgame y)
					{
						Logger.Log("QuickEnterGame.cs RspQueryLockStatus");
						if (y.bIsLocked)
						{
							// Match scenes re-enter through OlympicEnter once the Tst or Olympic
							// volatile data is fetched. Other scenes send the enter request
							// directly.
							if (match != null)
							{
								UIRoot uiroot = UIManager.GetInstance().uiroot;
								Lobby.Match.OlympicEnter enter = NGUITools.AddChild<Lobby.Match.OlympicEnter>(uiroot.gameObject);
								if (match.Type == MatchType.Tst)
								{
									Tst.VolatileProvider.FetchTstVolatile(delegate
									{
										enter.InvokeReEnter((int)unSceneID, shServerID, shRoomID, match, new System.Action(EnterRoomLoading.Kill));
									}, null);
								}
								else
								{
									Olympic.VolatileProvider.FetchOlympicVolatile(delegate
									{
										enter.InvokeReEnter((int)unSceneID, shServerID, shRoomID, match, new System.Action(EnterRoomLoading.Kill));
									}, null);
								}
							}
							else
							{
								QuickEnterGame.SendEnterRoomMessage(unSceneID, shServerID, shRoomID);
							}
						}
						else
						{
							EnterRoomLoading.Kill();
							UIManager.GetInstance().ShowMessageBox("对局已经结束！", delegate
							{
							}, false, false);
						}
					}, delegate
					{
						EnterRoomLoading.Kill();
						UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate
						{
						}, false, false);
					}, 8);
					U2TMsgQueryLockStatus msg;
					msg.cmdId = (int)UnityToTSDK.ReqQueryLockStatus;
					msg.unSequenceID = 0u;
					GameManager.GetTsdkManager().OnRenviNor(msg);
				}, false, "quedingbutton", true);
			}
		}
		catch (Exception ex)
		{
			// Any exception is logged by its message and swallowed, with no message box.
			Logger.Log("[error]::" + ex.Message);
		}
	}

	/// <summary>
	/// Only sends the command. Callers must register the enter handlers before calling this.
	/// </summary>
	private static void SendEnterRoomMessage(uint unSceneID, short shServerID, short shRoomID)
	{
		U2TMsgQuickEnterGame msg;
		msg.cmdId = (int)UnityToTSDK.QuickEnterGame;
		msg.unSceneID = unSceneID;
		msg.shServerID = shServerID;
		msg.shRoomID = shRoomID;
		GameManager.GetTsdkManager().OnRenviNor(msg);
	}
}
