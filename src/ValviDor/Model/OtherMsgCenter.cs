/*
 * Routes server notifications from the TSDK manager to the game's data and UI holders. Building
 * the singleton registers one handler per message type. The handlers cover money changes, users
 * entering, listing, leaving and getting ready, game start and end, reconnects, sit-down results,
 * logout reasons, message-change pushes and match scores. Each handler logs what it got and hands
 * the data to PlayerDataMgr, PlaySceneData, LocalStorage, UIManager, CGIManager or Mail2. Destory
 * unregisters handlers and clears the singleton, so the next read of Instance builds a new object
 * and registers again. The constructor calls GetTsdkManager() without a null check, so the manager
 * must exist when Instance is first read.
 */
using UnityEngine;
using System;
using System.Text;
using ValviDor.MainGame.Service;
using RenviNor;
namespace ValviDor.Model
{
	public class OtherMsgCenter
	{
		/// <summary>
		/// Stays null until Instance is first read, and Destory resets it to null.
		/// </summary>
		static OtherMsgCenter instance;
		
		/// <summary>
		/// Creating the object here is what registers all the handlers. The first read of Instance
		/// therefore turns on message routing.
		/// </summary>
		public static OtherMsgCenter Instance
		{
			get 
			{
				if (instance == null) 
				{
					instance = new OtherMsgCenter();
				}
				return instance;
			}
		}
		
		public OtherMsgCenter()
		{
			Logger.Log("++++++Init OtherMsgCenter++++++");
			OnOtherMessage();
		}
		
		public void Destory()
		{
			Logger.Log("OtherMsgCenter Destory");
			// When the manager is gone, unregistering is skipped, but the singleton is still
			// cleared below.
			if(GameManager.GetTsdkManager() != null)
			{
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyChangeMoney);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyEndGame);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyStartGame);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyUserEnter);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyUserExit);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyUserLeaveRoom);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyUserList);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyUserReady);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyReconnectMainsvr);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifySitDownResult);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspPunish);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyUserReadyListResult);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspMessageChange);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyPrivateTableInfo);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.NotifyGameSoPlayerInfo);
				GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspForcedVerifyShowTips);
			}
			// With instance null, the next Instance read runs the constructor again and registers
			// a new set of handlers.
			instance = null;
		}
		
		/// <summary>
		/// Each typed handler receives an int it ignores plus the decoded message struct. Handlers
		/// registered without a type take no arguments.
		/// </summary>
		private void OnOtherMessage() {
			// 金币改变事件
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgChangeMoney>(RenviNor.TSDKToUnity.NotifyChangeMoney, false, delegate(int x, RenviNor.T2UMsgChangeMoney otherMsg) {
				Logger.Log("coin NotifyChangeMoney: " + otherMsg.moneyChangeValue + "|"+otherMsg.moneyChgReason + "|" + otherMsg.moneyCurValue + "|" 
				           + otherMsg.playerId + "|" + otherMsg.seatId + "|" + otherMsg.tableId);
				// Passes the change reason, the change amount and the resulting current value, all
				// keyed by player, table and seat.
				PlayerDataMgr.Instance.UpDatePlayerDataInfo(otherMsg.playerId, otherMsg.tableId, otherMsg.seatId, otherMsg.moneyChgReason, otherMsg.moneyChangeValue, otherMsg.moneyCurValue);
			});
			
			// 玩家进入房间广播
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgUserEnter>(RenviNor.TSDKToUnity.NotifyUserEnter, false, delegate (int x, T2UMsgUserEnter userEnter){
                Logger.Log(string.Format("user enterroom NotifyUserEnter::: playerId:{0} \t playerUin:{1} \t playerStatus:{2} \t tableId:{3} \t seatId:{4} \t " +
				                               "accountType:{5}",
				                               userEnter.playerId, 
				                               userEnter.playerUin, 
				                               userEnter.playerStatus,
				                               userEnter.tableId,
				                               userEnter.seatId,
				                               userEnter.nAccountType));
				// Nick is decoded with TSDKWrapper.GetString. HeadUrl is read as UTF-8 with
				// trailing whitespace trimmed. Both are only logged; the struct itself goes to
				// PlayerDataMgr.
				Logger.Log("NotifyUserEnter:Nick:" + TSDKWrapper.GetString(userEnter.Nick));
				Logger.Log("NotifyUserEnter:HeadUrl:" + Encoding.UTF8.GetString(userEnter.HeadUrl).TrimEnd());
				PlayerDataMgr.Instance.AddUserEnterPlayer(userEnter);
			});
			
			// 玩家列表广播
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgUserList>(RenviNor.TSDKToUnity.NotifyUserList, false, delegate (int x, T2UMsgUserList userList){
				// Loops up to playerNum, not the array length, and only for logging. The whole
				// list is then handed on at once.
				for (int i = 0; i < userList.playerNum; i ++) {
					Logger.Log(string.Format("user enterroom NotifyUserList::: playerId:{0} \t playerUin:{1} \t playerStatus:{2} \t tableId:{3} \t seatId:{4} \t " +
					                              "accountType:{5}",
					                               userList.userItem[i].playerId, 
					                               userList.userItem[i].playerUin, 
					                               userList.userItem[i].playerStatus,
					                               userList.userItem[i].tableId,
					                               userList.userItem[i].seatId,
					                               userList.userItem[i].nAccountType));
					Logger.Log("NotifyUserList:Nick:" + TSDKWrapper.GetString(userList.userItem[i].Nick));
					Logger.Log("NotifyUserList:HeadUrl:" + Encoding.UTF8.GetString(userList.userItem[i].HeadUrl).TrimEnd());
				}
				PlayerDataMgr.Instance.AddUserListPlayer(userList);
			});
			
			// 进入房间协议回包内容(私有房桌子相关信息）
			GameManager.GetTsdkManager().RegisterMessageHandler<T2UMsgPrivateTableInfo>(RenviNor.TSDKToUnity.NotifyPrivateTableInfo, false, delegate (int x, T2UMsgPrivateTableInfo tableinfo){
				Logger.Log("nOwnerSeatID = {0} iLeftRoundNum = {1} iReqRoundNum = {2} dwLeftPlayTime = {3}", tableinfo.nOwnerSeatID, tableinfo.iLeftRoundNum, tableinfo.iReqRoundNum, tableinfo.dwLeftPlayTime);
				PlaySceneData.Instance.NotifyPrivateTableInfo(tableinfo);
			});
			
			
			
			// 玩家站起广播：退出：玩家离开座位
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgUserExit>(RenviNor.TSDKToUnity.NotifyUserExit, false, delegate (int x, T2UMsgUserExit userExit){
				Logger.Log(string.Format("TSDKToUnity.NotifyUserExit user stand up playerID:{0} nSeatId:{1}", userExit.playerID, userExit.nSeatId));
                // A non-zero nResultID means the stand-up was refused; the box shown has an empty
                // callback. Any exception from these calls is caught here and ignored.
                try 
				{
					if(userExit.nResultID != 0)
					{
						UIManager.GetInstance().ShowMessageBox("游戏已开始，站起失败", delegate() {}, false);
					}
					else if(PlaySceneData.Instance != null)
					{
						Logger.Log("NotifyUserExit");
						PlaySceneData.Instance.NotifyUserExit(userExit.playerID, userExit.nSeatId);
					}
				}
				catch (Exception) 
				{
					
				}
			});
			
			// 玩家退出房间广播：离开：玩家离开房间
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgUserLeaveRoom>(RenviNor.TSDKToUnity.NotifyUserLeaveRoom, false, delegate (int x, T2UMsgUserLeaveRoom userLeaveRoom){
				Logger.Log(string.Format("TSDKToUnity.NotifyUserLeaveRoom.playerID:{0} nSeatId:{1}", userLeaveRoom.playerID, userLeaveRoom.nSeatId));
				if(PlaySceneData.Instance != null)
				{
					Logger.Log("NotifyUserLeaveRoom");
					PlaySceneData.Instance.NotifyUserLeaveRoom(userLeaveRoom.playerID, userLeaveRoom.nSeatId);
				}
			});
			
			// 玩家准备广播
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgUserReady>(RenviNor.TSDKToUnity.NotifyUserReady, false, delegate (int x, T2UMsgUserReady userReady){
				// Updates the player's status without checking for a play scene.
				PlayerDataMgr.Instance.SetPlayerStatusByPlayerId(userReady.playerId, ClientPlayerStatus.Ready);
				Logger.Log("TSDKToUnity.NotifyUserReady hand up");
			});
			
			// 游戏开始广播
			GameManager.GetTsdkManager().RegisterMessageHandler(RenviNor.TSDKToUnity.NotifyStartGame, false, delegate() {
				Logger.Log("TSDKToUnity.NotifyStartGame start game");
			});
			
			// 游戏结束广播
			GameManager.GetTsdkManager().RegisterMessageHandler(RenviNor.TSDKToUnity.NotifyEndGame, false, delegate() {
				Logger.Log("TSDKToUnity.NotifyEndGame game over");
				if(PlaySceneData.Instance != null)
				{
						// Clearing this flag is the only state this handler changes.
						PlaySceneData.Instance.m_IsInGameing = false;
				}
			});
			
			//断线，重连大厅
			GameManager.GetTsdkManager().RegisterMessageHandler<T2UReconnectMainsvr>(RenviNor.TSDKToUnity.NotifyReconnectMainsvr, false, delegate(int x, T2UReconnectMainsvr reconnectMainsvr) {
				Logger.Log("reconnectMainsvr.iStatus =" + reconnectMainsvr.iStatus);
				if(PlaySceneData.Instance != null)
				{
					Logger.Log("NotifyReconnectMainsvr");
					// The cast does not check the range, so an iStatus with no matching enum
					// member is passed on as a raw value.
					ReconnectMainsvrStatus status = (ReconnectMainsvrStatus)reconnectMainsvr.iStatus;
					PlaySceneData.Instance.NotifyReconnectMainsvrStatus(status);
				}
			});
			
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgGameSoPlayerInfo>(RenviNor.TSDKToUnity.NotifyGameSoPlayerInfo, 
				false, 
				delegate(int x, T2UMsgGameSoPlayerInfo y) {
					// pos is the read offset into szPlayerInfo. It starts at 0 and unpack advances
					// it by ref while decoding up to nPlayerInfoLen bytes.
					int pos = 0;
					ZalnoMex.TSOClientData clientData = new ZalnoMex.TSOClientData();
					clientData.unpack(ref y.szPlayerInfo, y.nPlayerInfoLen, ref pos, 0);
						
					// The decoded values go into LocalStorage.chuangGuanPlayerInfo so later
					// readers can use them.
					LocalStorage.chuangGuanPlayerInfo.myCardLevel = clientData.nCardLevel;
					LocalStorage.chuangGuanPlayerInfo.myLifeStar = clientData.nLifeStar;
					LocalStorage.chuangGuanPlayerInfo.myRoundCount = clientData.nRoundCount;
					LocalStorage.chuangGuanPlayerInfo.myPassCount = clientData.iTonGuanCount;
					Logger.Log("[NotifyGameSoPlayerInfo] nCardLevel={0},nLifeStar={1},nRoundCount={2},iTonGuanCount={3}",
						clientData.nCardLevel, clientData.nLifeStar, clientData.nRoundCount, clientData.iTonGuanCount);
					
			});			

			
			//坐下返回
			GameManager.GetTsdkManager().RegisterMessageHandler<T2UOnSitDownResult>(RenviNor.TSDKToUnity.NotifySitDownResult, 
				false, 
				delegate(int x, T2UOnSitDownResult result) {
					if(	PlaySceneData.Instance != null){
						// Only the result id is passed on.
						PlaySceneData.Instance.NotifySitDownResult(result.dwResultID);
					}
			});
			
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UNotifyLogoutReason>(RenviNor.TSDKToUnity.NotifyLogoutReason, 
				false, 
				delegate(int x, T2UNotifyLogoutReason y) {
					// The reason text is decoded before the branch because it becomes the message
					// box text.
					string reason = TSDKWrapper.GetString(y.szResultStr);
					Logger.Log("OtherMsgCenter.cs NotifyLogoutReason nResultID = {0}, nReason = {1}", y.nResultID, y.nReason);
					// 帐号在其他地方登录，弹框强制退出
					if(y.nResultID == 10606 || (y.nResultID == 0 && (y.nReason == 8 || y.nReason == 23))){
						UIManager.GetInstance().ShowMessageBox(reason, delegate() {
							GameManager.GetTsdkManager().Logout(true);
						}, true, false);
					}else{
						if(	PlaySceneData.Instance != null){
							PlaySceneData.Instance.NotifyLogoutReason(y.nReason);
						}
					}
			});
			
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UUserReadyListResult>(RenviNor.TSDKToUnity.NotifyUserReadyListResult, 
				false, 
				delegate(int x, T2UUserReadyListResult y) {
					if(	PlaySceneData.Instance != null){
						// Passes the ready-list result through unchanged.
						PlaySceneData.Instance.NotifyUserReadyListResult(y.result);
					}
			});

			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgMessageChange>(RenviNor.TSDKToUnity.RspMessageChange, 
				false, 
				delegate(int x, T2UMsgMessageChange result) {
				
				Logger.Log("RspMessageChange result.messageType = " + result.messageType);
				// Diamond changes refresh through CGIManager and money changes query money for
				// LocalStorage.Uin. The combined type does both, and mail types fetch the matching
				// mailbox. Any other type is only logged.
				switch(result.messageType)
				{
				case MessageTypes.E_DIAMOND_CHANGE:
					CGIManager.GetDiamondNumber();
					break;
				case MessageTypes.E_CHANGE_MONEY:
					GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);
					break;
				case MessageTypes.E_CHANGE_MONEY_AND_DIAMOND:
					GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);
					CGIManager.GetDiamondNumber();
					break;
				case MessageTypes.E_SYSTEMEMAIL_CHANGE:
					Logger.Log("Mail2, Notification: E_SYSTEMEMAIL_CHANGE Triggered.");
					Mail2.Data.Fetch(Mail2.Type.SystemMail);
					break;
					case MessageTypes.E_FRIENDEMAIL_CHANGE:
					Logger.Log("Mail2, Notification: E_FRIENDEMAIL_CHANGE Triggered.");
					Mail2.Data.Fetch(Mail2.Type.FriendMail);
					break;
				}
			});

			//获取玩家比赛积分回包
			GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.RspMatchRankData>(RenviNor.TSDKToUnity.RspPlayerJiFenInfo, false, delegate(int x, RspMatchRankData y) {
					Logger.Log("RspMatchRankData.nResultID = {0}, iPlayerNum = {1}", y.nResultID, y.iPlayerNum);
					// Stores the whole response on success and null on failure, so callers see
					// null rather than a stale result.
					if(y.nResultID == 0)
						LocalStorage.MatchPlayerData = y;
					else
						LocalStorage.MatchPlayerData = null;
				});

			//游戏推送比赛积分事件
			GameManager.GetTsdkManager().RegisterMessageHandler<RspMatchRankData>(RenviNor.TSDKToUnity.NotifyMatchRankInGame, false, delegate(int x, RspMatchRankData y) {
					Logger.Log("OnNotifyMatchRankInGame.nResultID = {0}, iPlayerNum = {1}", y.nResultID, y.iPlayerNum);
					// Follows the same success-or-null rule, but in-game pushes go to
					// MatchRankData, apart from queried data in MatchPlayerData.
					if(y.nResultID == 0)
						LocalStorage.MatchRankData = y;
					else
						LocalStorage.MatchRankData = null;
				});
		}
	}
}
