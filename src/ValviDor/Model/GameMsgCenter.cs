/*
 * Connects the game's table logic to the card server through the manager returned by
 * GameManager.GetTsdkManager(). Outgoing calls build one request struct, put it in the matching
 * slot of a USJReqMsgTVValue body, and pass it to SendGameMessage with the request type cast to
 * int. Incoming game messages are decoded by a single handler and routed by notify type to
 * PlaySceneData.Instance. A lazily created shared instance registers that handler from its
 * constructor; Destory unregisters it and clears the instance, so the next Instance read registers
 * again. Each request, and the registration itself, is skipped without an error or log when the
 * manager test fails, and notifications are dropped while no PlaySceneData instance exists.
 */
using System;
using ZalnoMex;
using UnityEngine;
using RenviNor;
using ValviDor.Model;


/// <summary>
/// 游戏消息处理中心
/// </summary>
namespace ValviDor.Model
{
    /// <summary>
    /// Apart from the shared instance, the only state held here is the replay throttle frame; game
    /// state changes happen in PlaySceneData or in the manager that requests go through.
    /// </summary>
    public class GameMsgCenter 
    {
        /// <summary>
        /// Created on the first Instance read and set back to null by Destory, so a later read
        /// builds a new object with its own handler registration and a throttle frame starting at
        /// 0.
        /// </summary>
        private static GameMsgCenter instance;
        /// <summary>
        /// Frame number at which the last replay-info notification was accepted. It starts at 0, so
        /// a replay arriving within the first ten frames counted by Time.frameCount is ignored: at
        /// frame 7 the difference 7 - 0 is 7, which is not over 10.
        /// </summary>
        private int lastFrameCount = 0;

        /// <summary>
        /// Building the object registers the incoming-message handler at once. Whether it listens
        /// therefore depends on the manager being ready at the moment Instance is first read.
        /// </summary>
        public GameMsgCenter()
        {
            Logger.Log("++++++Init GameMsgCenter++++++");
            OnGameMessage();
        }

        /// <summary>
        /// Creates the object, and with it the handler registration, on the first read. If the
        /// manager was not ready at that point, the instance still exists but never listens until
        /// Destory clears it and a later read builds a new one.
        /// </summary>
        public static GameMsgCenter Instance
        {
            get 
            {
                if(instance == null)
                {
                    instance = new GameMsgCenter();
                }
                return instance;
            }
        }

       
       

        /// <summary>
        /// Unregisters the game-message handler by its message id, then drops the shared instance.
        /// Unlike the request methods, it tests the manager with != null rather than by its truth
        /// value.
        /// </summary>
        public void Destory()
        {
            if(GameManager.GetTsdkManager()!=null)
            {
                GameManager.GetTsdkManager().UnRegisterMessageHandler(TSDKToUnity.NotifyGameMessage);
                
            }
            // Clearing the field affects only later Instance reads. Code that still holds this
            // object can keep sending requests through it, but its handler is no longer
            // registered.
            instance = null;
        }

        /// <summary>
        /// Requests the table's base information with no extension entries. The handler below
        /// forwards CMD_NOTIFY_BASE_INFO notifications to PlaySceneData. RequestGetGameInfo near
        /// the end sends the _SF type instead.
        /// </summary>
        public void requestGetGameInfo() 
        {
            // When the manager tests false, the method returns without sending or logging
            // anything. The same guard opens every method in this class.
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_BASE_INFO;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_BASE_INFO request = new TCMD_REQUEST_BASE_INFO();

                // As in the other requests, nTLVNum counts the filled astTLVInfo entries. Here
                // none are filled, so only the fixed fields of the struct are sent.
                request.nTLVNum = 0;
                msgBody.stREQUEST_BASE_INFO = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);

            }
        }
        //请求上报客户端信息
        public void reportClientInfo() 
        {
            // Sends one extension entry, of type 2 with declared length 8, that carries a
            // capability bit mask.
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_REPORT_CLINET_INFO;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_REPORT_CLINET_INFO request = new TCMD_REQUEST_REPORT_CLINET_INFO();
                
                // Exactly one entry follows, so nTLVNum is 1 and only astTLVInfo[0] is filled. The
                // array must already have at least one element after construction.
                request.nTLVNum =1;
                request.astTLVInfo[0].nType = 2;
                request.astTLVInfo[0].nLen = 8;
                request.astTLVInfo[0].stValue.iClientCapablility = 0;
                // The mask starts at 0 and gets bits 1, 2 and 3 set: 0 | 2 | 4 | 8 = 14. The value
                // sent is therefore always 14, with bit 0 clear. Another capability would be added
                // by OR-ing another shifted bit into this expression.
                request.astTLVInfo[0].stValue.iClientCapablility = request.astTLVInfo[0].stValue.iClientCapablility | (1<<1) | (1<<2) | (1<<3);

                msgBody.stREQUEST_REPORT_CLINET_INFO = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);

            }

        }

        /// <summary>
        /// Requests the scene table with no extension entries. The handler below takes no action
        /// when a CMD_NOTIFY_SCENE_TABLE notification arrives.
        /// </summary>
        public void requestGetSceneTableID()
        {
            if(GameManager.GetTsdkManager())
            {

                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SCENE_TABLE;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_SCENE_TABLE request = new TCMD_REQUEST_SCENE_TABLE();

                request.nTLVNum = 0;
                msgBody.stREQUEST_SCENE_TABLE = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);
            }
        }

        /// <summary>
        /// Copies the card, count and seat straight into the order request without checks. The log
        /// line is written after the send, and only when the manager test passed.
        /// </summary>
        public void requestOrder(int card, int num, int chair) 
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_ORDER;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_ORDER request = new TCMD_REQUEST_ORDER();
                request.iWhoeschair = chair;
                request.iCharcard = card;
                request.iNum = num;
                request.nTLVNum = 0;
                msgBody.stREQUEST_ORDER = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);			

                Logger.Log ("CS_ORDER chair: " + chair + "  card: " + card + "  num: " + num);
            }

        }

        /// <summary>
        /// Sends the chosen bottom cards for a seat, and logs them before sending.
        /// </summary>
        public void requestSetBeneath(int[] dCards, int chair) 
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_BENEATH;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_SET_BENEATH request = new TCMD_REQUEST_SET_BENEATH();
                request.iNChair = chair;
                // iCardnum is always sent as 8, whatever dCards.Length is, so the count matches
                // the array only when exactly eight cards are passed. RequestSetBeneath further
                // down takes the count from dCards.Length instead.
                request.iCardnum = 8;
                request.m_beneath_cards = dCards;
                System.Text.StringBuilder info = new System.Text.StringBuilder();
                // Builds a comma-terminated list for the log; for example, {3, 14} gives "3,14,".
                for (int i = 0; i < request.m_beneath_cards.Length; i++)
                {
                    info.Append(request.m_beneath_cards[i]+",");
                }
                Logger.Log("client give dipai to so :CS_SET_BENEATH "+info);
                request.nTLVNum = 0;
                msgBody.stREQUEST_SET_BENEATH = request;

                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);			
            }

        }

        /// <summary>
        /// Reports that dealing has finished, with no extension entries. The request goes into the
        /// body's stREQUEST_DEAL_DIPAI slot, so any rename of body slots has to keep this
        /// assignment in step with CMD_REQUEST_DEAL_FINISH.
        /// </summary>
        public void requestDealFinish()
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_DEAL_FINISH;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_DEAL_FINISH request = new TCMD_REQUEST_DEAL_FINISH();
                request.nTLVNum = 0;
                msgBody.stREQUEST_DEAL_DIPAI = request;

                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);			
            }

        }

        /// <summary>
        /// Sends the trust-on-give-cards request. With no argument, no extension entry is added.
        /// With an array, the selected cards travel in one entry of type 3.
        /// </summary>
        public void requestAutoPlay(int[] mySelectCards=null)
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_TRUST_ON_GIVE_CARDS request = new TCMD_REQUEST_TRUST_ON_GIVE_CARDS();
                if (mySelectCards != null)
                {
                    request.nTLVNum = 1;
                    // Type 3 matches the select(3) call below, which picks the card-selection form
                    // of the entry value. nLen stays 108 however many cards are passed.
                    request.astTLVInfo[0].nType = 3;
                    request.astTLVInfo[0].nLen = 108;
                    // The cast relies on select(3) returning a TChooseCards; any other runtime
                    // type would throw InvalidCastException here, before anything is sent.
                    TChooseCards cards = (TChooseCards)request.astTLVInfo[0].stValue.select(3);
                    int index = 0;
                    // Copies the cards in order and counts as it goes: {12, 40, 7} fills Cards[0]
                    // to Cards[2] and sets iCardsNum to 3. Cards must have room for every passed
                    // card. An empty array still sends one entry with iCardsNum 0, which differs
                    // from passing null.
                    for (int i = 0; i < mySelectCards.Length; i++)
                    {
                        cards.Cards[index++] = mySelectCards[i];
                    }
                    cards.iCardsNum =  index;
                }
                else
                {
                    // Null means no selection, so the request carries only its fixed part.
                    request.nTLVNum = 0;
                }
                msgBody.stREQUEST_TRUST_ON_GIVE_CARDS = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);

            }
        }

        /// <summary>
        /// Sends the played cards. iCardnum is taken from the array, so the count and the contents
        /// always agree. remainCardNum is passed through unchecked.
        /// </summary>
        public void requestGiveCard( int[] dCards, int remainCardNum)
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_GIVE_CARDS;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_GIVE_CARDS request = new TCMD_REQUEST_GIVE_CARDS();
                request.iCardnum = dCards.Length;
                request.iNRemainCardNum = remainCardNum;
                request.m_cards = dCards;
                request.nTLVNum = 0;
                msgBody.stREQUEST_GIVE_CARDS = request;		

                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);			
            }

        }
        /// <summary>
        /// Sends the given TrustState. Its numeric value is narrowed to sbyte for chBTrust, so it
        /// must lie between -128 and 127 to arrive unchanged.
        /// </summary>
        public void requestTrust(TrustState trustState)
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST;

                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_TRUST request = new TCMD_REQUEST_TRUST();
                request.chBTrust = (sbyte)trustState;
                request.nTLVNum = 0;
                msgBody.stREQUEST_TRUST = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);			
            }

        }

        /// <summary>
        /// Sends no game message at all; continuing goes through the manager's GameReady call
        /// instead.
        /// </summary>
        public void requestContinusPlay()
        {
            if(GameManager.GetTsdkManager())
            {
                GameManager.GetTsdkManager().GameReady();

            }
        }
        /// <summary>
        /// Sends CMD_REQUEST_QUITEANTI. The request sets nothing but an empty extension count.
        /// </summary>
        public void requestGiveUpBeneath()
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_QUITEANTI;
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_QUITEANTI request = new TCMD_REQUEST_QUITEANTI();
                request.nTLVNum = 0;
                msgBody.stREQUEST_QUITEANTI = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);			
            }
        }

        /// <summary>
        /// The seat number is narrowed to short for nSeatID, so it must fit that range to arrive
        /// unchanged.
        /// </summary>
        public void requestQuitContinous(int chair)
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_QUIT_CONTINUOUS;
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_QUIT_CONTINUOUS request = new TCMD_REQUEST_QUIT_CONTINUOUS();
                request.nSeatID = (short)chair;
                request.nTLVNum = 0;
                msgBody.stREQUEST_QUIT_CONTINUOUS = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);
            }


        }

        /// <summary>
        /// Registers one callback for TSDKToUnity.NotifyGameMessage, passing false as the second
        /// argument. Each call decodes the raw body into a new SoNotifyMsgTV, logs the notify type,
        /// then runs the branch for that type. Registration is tried only here, during
        /// construction, and is not retried if the manager test fails.
        /// </summary>
        private void OnGameMessage()
		{
            if(GameManager.GetTsdkManager())
            {
                GameManager.GetTsdkManager().RegisterMessageHandler<T2UMsgGameMsg>(TSDKToUnity.NotifyGameMessage, false, (int nReqType, T2UMsgGameMsg gameMsg) =>
                {
                    // pos is the read offset into the body. It starts at 0 for every message
                    // because each body is decoded from its first byte, and unpack advances it by
                    // ref.
                    int pos = 0;
                    SoNotifyMsgTV recv = new SoNotifyMsgTV();
                    // unpack receives the byte buffer, the declared length nMessageLen and the
                    // offset; the last argument is always 0 here.
                    recv.unpack(ref gameMsg.byMessageBody, gameMsg.nMessageLen, ref pos, 0);
                    // iType picks the branch below. A value with no matching case leaves the
                    // switch after the log line, with no other effect.
                    SJ_MSG_NOTIFY_TYPE eNotifyType = (SJ_MSG_NOTIFY_TYPE)recv.iType;
                    //接受游戏消息
                    System.DateTime currentTime = System.DateTime.Now;
                    // The "u" pattern prints DateTime.Now in year-month-day hour:minute:second
                    // form followed by Z, without converting the local time to UTC.
                    string logTime = string.Format("{0:u}", currentTime)+" | ";
                    Logger.Log(logTime+ "OnGameMessage: " + eNotifyType);
                    // Cases that only break accept the type and do nothing with it. Most others
                    // copy the matching struct out of recv.stValue and pass it to
                    // PlaySceneData.Instance, so such a message arriving while no play scene
                    // exists is dropped rather than queued.
                    switch (eNotifyType)
                    {

                        //收到基本信息通知
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_BASE_INFO:

                            TCMD_NOTIFY_BASE_INFO baseInfo = recv.stValue.stNOTIFY_BASE_INFO;
                            if(PlaySceneData.Instance!=null)
                            {
                                PlaySceneData.Instance.NotifyBaseInfo(baseInfo);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_REPLAY_INFO:
                            Logger.Log("SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_REPLAY_INFO");
                            TCMD_NOTIFY_REPLAY_INFO replay = recv.stValue.stNOTIFY_REPLAY_INFO;
                            if (PlaySceneData.Instance != null)
                            {
                                // The frame is logged before the throttle test, so throttled
                                // replays still show up in the log.
                                Logger.Log("Time.FrameCount:" + Time.frameCount);
                                // A replay is accepted only when more than ten frames have passed
                                // since the last accepted one. With lastFrameCount at 100, a
                                // replay at frame 108 (difference 8) is ignored; one at frame 111
                                // (difference 11) is forwarded and moves lastFrameCount to 111.
                                if (Time.frameCount - lastFrameCount <= 10)
                                {
                                    // return leaves the whole callback, not just the switch. It
                                    // behaves like break only because nothing follows the switch,
                                    // so code added after the switch would be skipped for
                                    // throttled replays.
                                    return;
                                }
                                else
                                {
                                    // The window is measured from the last accepted replay, not
                                    // the last received one. Replays arriving every 5 frames from
                                    // an accepted frame 100 come at 105 and 110 (both ignored),
                                    // and the next one is accepted at 115. Replays dropped because
                                    // no scene exists do not move this value.
                                    lastFrameCount = Time.frameCount;
                                    Logger.Log("lastFrameCount:" + lastFrameCount);
                                    PlaySceneData.Instance.NotifyReplayInfo(replay);
                                }
                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_WATCHER_INFO:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_USER_READY:
                            Logger.Log("CMD_NOTIFY_USER_READY");
                            TCMD_NOTIFY_USER_READY user_ready = recv.stValue.stNOTIFY_USER_READY;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyUserReady(user_ready);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_LOCKMONEY:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GAMESTART:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GAMEFINISH:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_FIRSTSENDCARDS:
                            TCMD_NOTIFY_FIRSTSENDCARDS fsc = recv.stValue.stNOTIFY_FIRSTSENDCARDS;

                            if (PlaySceneData.Instance != null)
                            {
                                // The first dealt cards are handed to the scene before
                                // ReportClientInfo is called. CMD_NOTIFY_ORDER_SCORE_START below
                                // uses the same two-step order.
                                PlaySceneData.Instance.NotifyFirstSendCards(fsc);
                                PlaySceneData.Instance.ReportClientInfo();
                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_FORCEQUIT:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SHOW_BENEATH:
                            TCMD_NOTIFY_SHOW_BENEATH bshowBeneath = recv.stValue.stNOTIFY_SHOW_BENEATH;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyShowBeneath(bshowBeneath);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_CONFIRM:
                            TCMD_NOTIFY_SET_BENEATH_CONFIRM bConfirm = recv.stValue.stNOTIFY_SET_BENEATH_CONFIRM;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyBeneathConfirm(bConfirm);

                            }
                            break;


                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE_CARDS:
                            TCMD_NOTIFY_GIVE_CARDS givecard = recv.stValue.stNOTIFY_GIVE_CARDS;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyGiveCards(givecard);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_MONEY_SCORE:
                            TCMD_NOTIFY_MONEY_SCORE score = recv.stValue.stNOTIFY_MONEY_SCORE;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyMoneyScore(score);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_NEW_ROUND:
                            Logger.Log("SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_NEW_ROUND");
							
                            TCMD_NOTIFY_NEW_ROUND newRound = recv.stValue.stNOTIFY_NEW_ROUND;

                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyNewRound(newRound);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SETTING_LIMITE:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER:
                            TCMD_NOTIFY_ORDER order = recv.stValue.stNOTIFY_ORDER;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyOrder(order);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SHOW_LASTROUND:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SHOW_CURROUND:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SHOW_MESSAGE:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_EXIT:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_EXIT_ANSWER:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_AUTOSTARTGAME:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ESCAPLE:
                            // This type is only logged; no scene method is called for it.
                            Logger.Log("SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ESCAPLE");
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SERVER_GAME_END:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ITEMINFO:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_BUYITEM:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_PLAYERITEM:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_OK_FOR_READY:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_SHUAI_FAILE:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_EXIT_SAVE:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_TRUST:
                            TCMD_NOTIFY_TRUST order1 = recv.stValue.stNOTIFY_TRUST;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyTrust(order1);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ANTI_BENEATH:
                            TCMD_NOTIFY_ANTI_BENEATH antiBeneath = recv.stValue.stNOTIFY_ANTI_BENEATH;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyAntiBeneath(antiBeneath);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE:
                            // No struct is read for this type; NotifyGive is called with no
                            // arguments.
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyGive();

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_QUITE_ANTI:
                            TCMD_NOTIFY_QUITE_ANTI quiteAnti = recv.stValue.stNOTIFY_QUITE_ANTI;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyQuiteAnti(quiteAnti);

                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_REFRESH_BASE_INFO:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CURRENT_CARDINFO:
                            // The log line runs even when no scene exists and the card info is
                            // then discarded.
                            Logger.Log("so send to client，sync current card info");
                            TCMD_NOTIFY_CURRENT_CARDINFO currentCardInfo = recv.stValue.stNOTIFY_CURRENT_CARDINFO;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyCurrentCardInfo(currentCardInfo);
                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_STARTNUM_ERROR:

                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SCENE_INFO:
                            TCMD_NOTIFY_SCENE_INFO sceneInfo = recv.stValue.stNOTIFY_SCENE_INFO;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifySceneInfo(sceneInfo);

                            }
                            // Unlike the other cases, the lines from here run whether or not a
                            // play scene exists: the NID is logged, and one of two message boxes
                            // is always shown.
                            Logger.Log("can't sit down scene_info.iNID:" + sceneInfo.iNID);
                            // Only iNID 1 gets the first box; every other value, 0 included, gets
                            // the second.
                            if (sceneInfo.iNID == 1)//-- 积分游戏银币不够
                            {
                                // The text tells the player they have too few beans and sends them
                                // to the shop. The first callback does nothing, and the second
                                // opens the shop window with argument 0.
                                UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧", delegate { return; }, delegate { UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0); }, false, "quedingbutton", false);
                            }
                            else//-- 积分游戏银币太多
                            {
                                // The text points the player to a higher-multiplier room. Its one
                                // callback loads the XuanChang scene asynchronously, passing false
                                // as the second argument.
                                UIManager.GetInstance().ShowMessageBox("您的豆子太多啦，高倍场适合您", delegate { ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false); }, false, false);
                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_RCMDCONDITION:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CURRCMDURL:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CHAT:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SCENE_TABLE:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ALL_JULE_JIFEN:
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ANTIBENEATH_START:
                            TCMD_NOTIFY_ANTIBENEATH_START antiBeneathStart = recv.stValue.stNOTIFY_ANTIBENEATH_START;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyAntiBeneathStart(antiBeneathStart);

                            }

                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CONTINUOUS_EVENT:
                            TCMD_NOTIFY_CONTINUOUS_EVENT continuousEvent = recv.stValue.stNOTIFY_CONTINUOUS_EVENT;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyContinousEvent(continuousEvent);

                            }

                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CLIENT_MSG:
                            TCMD_NOTIFY_CLIENT_MSG clientFriendMsg = recv.stValue.stNOTIFY_CLIENT_MSG;
                            // From this case on, messages are passed to PlaySceneData.Instance
                            // only when a play scene exists.
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyFriendNoExit(clientFriendMsg);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CARDS_RECORD:
                            Logger.Log("receive CMD_NOTIFY_CARDS_RECORD beyond");
                            TCMD_NOTIFY_CARDS_RECORD cardsRecord = recv.stValue.stNOTIFY_CARDS_RECORD;

                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyRemeberCardInfo(cardsRecord);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CROSS_START:
                            TCMD_NOTIFY_CROSS_START crossStart = recv.stValue.stNOTIFY_CROSS_START;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyCrossStart(crossStart);
                            Logger.Log("receive CMD_NOTIFY_CROSS_START");
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_QUIT_CROSS:
                            TCMD_NOTIFY_QUIT_CROSS quitCross = recv.stValue.stNOTIFY_QUIT_CROSS;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyQuitCross(quitCross);
                            Logger.Log("receive CMD_NOTIFY_QUIT_CROSS");
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_CROSS:
                            TCMD_NOTIFY_SET_CROSS setCross = recv.stValue.stNOTIFY_SET_CROSS;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySetCross(setCross);
                            Logger.Log("receive CMD_NOTIFY_SET_CROSS");
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_DOUBLE_SECTION_START:
                            TCMD_NOTIFY_DOUBLE_SECTION_START doubleStart = recv.stValue.stNOTIFY_DOUBLE_SECTION_START;
                            // DOUBLE_SECTION_START is routed to NotifyMutipleStart and
                            // DOUBLE_RESULT to NotifyMulitiple, so the scene methods use the word
                            // "multiple" where the notify types say "double".
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyMutipleStart(doubleStart);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_DOUBLE_RESULT:
                            TCMD_NOTIFY_DOUBLE_RESULT doubleResult = recv.stValue.stNOTIFY_DOUBLE_RESULT;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyMulitiple(doubleResult);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT:
                            TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT privateSettleResult = recv.stValue.stNOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyPrivateRoomSettleResult(privateSettleResult);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_REQUEST_END_GAME:
                            TCMD_NOTIFY_REQUEST_END_GAME endGame = recv.stValue.stNOTIFY_REQUEST_END_GAME;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyEndGame(endGame);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_VOTE_RESULT:
                            TCMD_NOTIFY_VOTE_RESULT voteResult = recv.stValue.stNOTIFY_VOTE_RESULT;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyVoteResult(voteResult);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_KICK_PLAYER:
                            TCMD_NOTIFY_KICK_PLAYER kickPlayer = recv.stValue.stNOTIFY_KICK_PLAYER;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyKickPlayer(kickPlayer);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ROOM_CLOSE:
                            TCMD_NOTIFY_ROOM_CLOSE closePlayerRoom = recv.stValue.stNOTIFY_ROOM_CLOSE;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyRoomClose(closePlayerRoom);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ROOM_OWNER_CHANGE:
                            TCMD_NOTIFY_ROOM_OWNER_CHANGE ownerChange = recv.stValue.stNOTIFY_ROOM_OWNER_CHANGE;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyRoomOwnerChange(ownerChange);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SMALL_ROOM_INFO:
                            TCMD_NOTIFY_SMALL_ROOM_INFO smallRoomInfo = recv.stValue.stNOTIFY_SMALL_ROOM_INFO;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyPrivateRoomInfo(smallRoomInfo);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ENTER_PLAYER_SCORE:
                            TCMD_NOTIFY_ENTER_PLAYER_SCORE enterPlayerScore = recv.stValue.stNOTIFY_ENTER_PLAYER_SCORE;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyEnterPlayerScore(enterPlayerScore);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SETTLE_CONFIG:
                            TCMD_NOTIFY_SETTLE_CONFIG csCfg = recv.stValue.stNOTIFY_SETTLE_CONFIG;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySettleConfig(csCfg);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CHUANG_GUAN_LACK_BEAN:
                            TCMD_NOTIFY_CHUANG_GUAN_LACK_BEAN cg_lack_bean = recv.stValue.stNOTIFY_CHUANG_GUAN_LACK_BEAN;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyChuangGuanLackBean(cg_lack_bean);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE:
                            TCMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE cg_recover = recv.stValue.stNOTIFY_CHUANG_GUAN_RE_ARRANGE;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyChuangGuanReArrange(cg_recover);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SEND_CARDS_SF:
                            TCMD_NOTIFY_SEND_CARDS_SF first_send_cards_sf = recv.stValue.stNOTIFY_SEND_CARDS_SF;
                            // SEND_CARDS_SF goes to NotifySendCards, not the NotifyFirstSendCards
                            // used for CMD_NOTIFY_FIRSTSENDCARDS, and it does not trigger
                            // ReportClientInfo.
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySendCards(first_send_cards_sf);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_REPLAY_INFO_SF:
                            TCMD_NOTIFY_REPLAY_INFO_SF replay_info_sf = recv.stValue.stNOTIFY_REPLAY_INFO_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyReplayInfoSF(replay_info_sf);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_SCORE_START:
                            TCMD_NOTIFY_ORDER_SCORE_START order_score_start = recv.stValue.stNOTIFY_ORDER_SCORE_START;
                            if (PlaySceneData.Instance != null)
                            {
                                PlaySceneData.Instance.NotifyOrderScoreStart(order_score_start);
                                // As in the first-cards case, the notification is handled first
                                // and ReportClientInfo runs after it. These two cases are the only
                                // places in the handler that call ReportClientInfo.
                                PlaySceneData.Instance.ReportClientInfo();
                            }
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_SCORE:
                            TCMD_NOTIFY_ORDER_SCORE order_score = recv.stValue.stNOTIFY_ORDER_SCORE;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyOrderScore(order_score);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_QUIT_ORDER_SCORE:
                            TCMD_NOTIFY_QUIT_ORDER_SCORE quit_order_score = recv.stValue.stNOTIFY_QUIT_ORDER_SCORE;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyQuitOrderScore(quit_order_score);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_TRUMP_START:
                            TCMD_NOTIFY_ORDER_TRUMP_START order_trump_start = recv.stValue.stNOTIFY_ORDER_TRUMP_START;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyOrderTrumpStart(order_trump_start);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_TRUMP:
                            TCMD_NOTIFY_ORDER_TRUMP order_trump = recv.stValue.stNOTIFY_ORDER_TRUMP;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyOrderTrump(order_trump);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_START:
                            TCMD_NOTIFY_SET_BENEATH_START set_beneath_start = recv.stValue.stNOTIFY_SET_BENEATH_START;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySetBeneathStart(set_beneath_start);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_SF:
                            TCMD_NOTIFY_SET_BENEATH_SF notify_set_beneath = recv.stValue.stNOTIFY_SET_BENEATH_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySetBeneath(notify_set_beneath);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_FRIEND_START:
                            TCMD_NOTIFY_SET_FRIEND_START set_friend_start = recv.stValue.stNOTIFY_SET_FRIEND_START;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySetFriendStart(set_friend_start);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_FRIEND:
                            TCMD_NOTIFY_SET_FRIEND notify_set_friend = recv.stValue.stNOTIFY_SET_FRIEND;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySetFriend(notify_set_friend);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE_CARD_SF_START:
                            TCMD_NOTIFY_GIVE_CARD_SF_START notify_give_card_start = recv.stValue.stNOTIFY_GIVE_CARD_SF_START;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyGiveCardSfStart(notify_give_card_start);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE_CARD_SF:
                            TCMD_NOTIFY_GIVE_CARD_SF notify_give_card_sf = recv.stValue.stNOTIFY_GIVE_CARD_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyGiveCardSf(notify_give_card_sf);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ADD_SCORE_SF:
                            TCMD_NOTIFY_ADD_SCORE_SF notify_add_score = recv.stValue.stNOTIFY_ADD_SCORE_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyAddScoreSF(notify_add_score);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_FRIEND_APPEAR_SF:
                            TCMD_NOTIFY_FRIEND_APPEAR_SF notify_firend_appear_sf = recv.stValue.stNOTIFY_FRIEND_APPEAR_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyFriendAppearSF(notify_firend_appear_sf);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SETTLE_RESULT_SF:
                            TCMD_NOTIFY_SETTLE_RESULT_SF notify_settle_sf = recv.stValue.stNOTIFY_SETTLE_RESULT_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySettleResuleSF(notify_settle_sf);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_TRUST_SF:
                            TCMD_NOTIFY_TRUST_SF notify_trust_sf = recv.stValue.stNOTIFY_TRUST_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyTrustSF(notify_trust_sf);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SETTLE_CONFIG_SF:
                            TCMD_NOTIFY_SETTLE_CONFIG_SF notify_settle_config_sf = recv.stValue.stNOTIFY_SETTLE_CONFIG_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifySettleConfigSf(notify_settle_config_sf);
                            break;
                        case SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_SCORE_REWARD_SF:
                            TCMD_NOTIFY_ORDER_SCORE_REWARD_SF notify_order_score_reward = recv.stValue.stNOTIFY_ORDER_SCORE_REWARD_SF;
                            if (PlaySceneData.Instance != null) PlaySceneData.Instance.NotifyOrderScoreReward(notify_order_score_reward);
                            break;
                    }
                });


            }
		}

        /// <summary>
        /// Sends the cross stage and cards, with iCardsNum taken from the array. The card list for
        /// the log is built only after the send.
        /// </summary>
        public void requestSetCross(int crossStage, int[] cards)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_SET_CROSS request = new TCMD_REQUEST_SET_CROSS();
                request.iCrossStage = crossStage;
                request.iCardsNum = cards.Length;
                request.Cards = cards;
                request.nTLVNum = 0;
                msgBody.stREQUEST_SET_CROSS = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_CROSS, msgBody);
                System.Text.StringBuilder info = new System.Text.StringBuilder();
                // Builds a comma-terminated list for the log; for example, stage 2 with {5, 9}
                // logs "cards:5,9,".
                for (int i = 0; i < cards.Length; i++)
                {
                    info.Append(cards[i]+",");
                }
                Logger.Log(string.Format("GameMsgCenter.requestSetCross cmd.iCrossStage:{0}, iCardsNum:{1}, cards:{2}",crossStage,request.iCardsNum,info));
            }
            

        }

        /// <summary>
        /// Sends the quit-cross request with zero extension entries and no other fields set.
        /// </summary>
        public void requestQuitCross()
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_QUIT_CROSS request = new TCMD_REQUEST_QUIT_CROSS();
                request.nTLVNum = 0;
                msgBody.stREQUEST_QUIT_CROSS = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_QUIT_CROSS, msgBody);
                Logger.Log("***************requestQuitCross************");
            }
            

        }

        /// <summary>
        /// multipleType goes into iRatio without a range check; RequestDoubleSf does the same for
        /// the _SF request.
        /// </summary>
        public void requestMultiple(int multipleType)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_DOUBLE request = new TCMD_REQUEST_DOUBLE();
                request.iRatio = multipleType;
                request.nTLVNum = 0;
                msgBody.stREQUEST_DOUBLE = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_DOUBLE, msgBody);
                Logger.Log("***************requestMultiple************");
            }
            
        }

        /// <summary>
        /// 解散或者请求结束房间
        /// </summary>
        public void RequestEndGameByFriendRoom()
        {
            // Like most methods below, this one leaves nTLVNum at its value after construction;
            // RequestTrustOnGiveCardsSf is the exception. No field of the end-game request is set.
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_END_GAME request = new TCMD_REQUEST_END_GAME();
                msgBody.stREQUEST_END_GAME = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_END_GAME, msgBody);
                Logger.Log("***************RequestEndGameByFriendRoom************");
            }
            
        }

        /// <summary>
        /// isAgree goes into nAgree as given; no allowed values are checked here.
        /// </summary>
        public void RequestVoteByFriendRoom(short isAgree)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_VOTE request = new TCMD_REQUEST_VOTE()
                {
                    nAgree = isAgree
                };
                msgBody.stREQUEST_VOTE = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_VOTE, msgBody);
                Logger.Log("***************RequestVoteByFriendRoom************");
            }
            
        }

        /// <summary>
        /// The seat to kick goes into nKickPlayerSeatID unchanged, and the log call passes it as a
        /// format argument.
        /// </summary>
        public void RequestKickPlayer(short kickSeatId)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_KICK_PLAYER request = new TCMD_REQUEST_KICK_PLAYER()
                {
                    nKickPlayerSeatID = kickSeatId
                };
                msgBody.stREQUEST_KICK_PLAYER = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_KICK_PLAYER, msgBody);
                Logger.Log("***************RequestKickPlayer************ kickSeatId={0}", kickSeatId);
            }
            
        }

        /// <summary>
        /// score is sent as a short in nScore without checks.
        /// </summary>
        public void RequestOrderScore(short score)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_ORDER_SCORE request = new TCMD_REQUEST_ORDER_SCORE()
                {
                    nScore = score
                };
                msgBody.stREQUEST_ORDER_SCORE = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_ORDER_SCORE, msgBody);
                Logger.Log("***************RequestOrderScore************ score = {0}", score);
            }
            
        }

        /// <summary>
        /// No field of the quit request is set; only the message type is chosen here.
        /// </summary>
        public void RequestQuitOrderScore()
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_QUIT_ORDER_SCORE request = new TCMD_REQUEST_QUIT_ORDER_SCORE();
                msgBody.stREQUEST_QUIT_ORDER_SCORE = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_QUIT_ORDER_SCORE, msgBody);
                Logger.Log("***************RequestQuitOrderScore************");
            }
            
        }

        /// <summary>
        /// trumpCard is sent as a short in nTrumpCard without checks.
        /// </summary>
        public void RequestOrderTrump(short trumpCard)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_ORDER_TRUMP request = new TCMD_REQUEST_ORDER_TRUMP()
                {
                    nTrumpCard = trumpCard
                };
                msgBody.stREQUEST_ORDER_TRUMP = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_ORDER_TRUMP, msgBody);
                Logger.Log("***************RequestOrderTrump************");
            }
            
        }

        /// <summary>
        /// The _SF form of requestSetBeneath. iCardnum follows dCards.Length instead of a fixed 8,
        /// and this method neither lists the cards in the log nor sets nTLVNum.
        /// </summary>
        public void RequestSetBeneath(int [] dCards, int chair)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_SET_BENEATH_SF request = new TCMD_REQUEST_SET_BENEATH_SF();
                request.iNChair = chair;
                request.iCardnum = dCards.Length;
                request.m_beneath_cards = dCards;
                msgBody.stREQUEST_SET_BENEATH_SF = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_BENEATH_SF, msgBody);
                Logger.Log("***************RequestSetBeneath************");
            }
            
        }

        /// <summary>
        /// friendCard is sent as a short in nSetFriendCard without checks.
        /// </summary>
        public void RequestSetFriend(short friendCard)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_SET_FRIEND request = new TCMD_REQUEST_SET_FRIEND()
                {
                    nSetFriendCard = friendCard
                };
                msgBody.stREQUEST_SET_FRIEND = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_FRIEND, msgBody);
                Logger.Log("***************RequestSetFriend************");
            }
            
        }

        /// <summary>
        /// ratio goes into iRatio of the _SF double request unchanged.
        /// </summary>
        public void RequestDoubleSf(int ratio)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_DOUBLE_SF request = new TCMD_REQUEST_DOUBLE_SF()
                {
                    iRatio = ratio
                };
                msgBody.stREQUEST_DOUBLE_SF = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_DOUBLE_SF, msgBody);
                Logger.Log("***************RequestDoubleSf************");
            }
            
        }

        /// <summary>
        /// nCardLen is the array length narrowed to short, and leftCard is sent as nLeftCardLen.
        /// Unlike the int arrays used by requestGiveCard, the cards here are short values.
        /// </summary>
        public void RequestGiveCard(short[] cardList, short leftCard)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_GIVE_CARD_SF request = new TCMD_REQUEST_GIVE_CARD_SF();
                request.nCardLen = (short)cardList.Length;
                request.CardList = cardList;
                request.nLeftCardLen = leftCard;
                msgBody.stREQUEST_GIVE_CARD_SF = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_GIVE_CARD_SF, msgBody);
                Logger.Log("***************RequestGiveCard************");
            }
            
        }

        /// <summary>
        /// The _SF counterpart of requestTrust, with the same narrowing of TrustState to sbyte but
        /// no nTLVNum assignment.
        /// </summary>
        public void RequestTrust(TrustState trustState)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_TRUST_SF request = new TCMD_REQUEST_TRUST_SF();
                request.chBTrust = (sbyte)trustState;
                msgBody.stREQUEST_TRUST_SF = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_SF, msgBody);
                Logger.Log("***************RequestTrust************");
            }
            
        }

        /// <summary>
        /// Builds the same single entry as requestAutoPlay (type 3, length 108, card selection),
        /// but inside the _SF request. Null still means no entries, and an empty array still means
        /// one entry with zero cards.
        /// </summary>
        public void RequestTrustOnGiveCardsSf(int[] mySelectCards = null)
        {
            if(GameManager.GetTsdkManager())
            {
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF request = new TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF();
                if (mySelectCards != null)
                {
                    request.nTLVNum = 1;
                    request.astTLVInfo[0].nType = 3;
                    request.astTLVInfo[0].nLen = 108;
                    TChooseCards cards = (TChooseCards)request.astTLVInfo[0].stValue.select(3);
                    int index = 0;
                    for (int i = 0; i < mySelectCards.Length; i++)
                    {
                        cards.Cards[index++] = mySelectCards[i];
                    }
                    cards.iCardsNum = index;
                }
                else
                {
                    request.nTLVNum = 0;
                }
                msgBody.stREQUEST_TRUST_ON_GIVE_CARDS_SF = request;
                GameManager.GetTsdkManager().SendGameMessage((int)SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS_SF, msgBody);
                Logger.Log("***************RequestTrustOnGiveCardsSf************");
            }

        }

        /// <summary>
        /// Sends CMD_REQUEST_BASE_INFO_SF but reuses TCMD_REQUEST_BASE_INFO and the
        /// stREQUEST_BASE_INFO slot of requestGetGameInfo. The two differ in the type number, and
        /// in nTLVNum, which is set to 0 there and left as constructed here.
        /// </summary>
        public void RequestGetGameInfo()
        {
            if(GameManager.GetTsdkManager())
            {
                SJ_MSG_REQUEST_TYPE msgType = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_BASE_INFO_SF;
                USJReqMsgTVValue msgBody = new USJReqMsgTVValue();
                TCMD_REQUEST_BASE_INFO request = new TCMD_REQUEST_BASE_INFO();
                msgBody.stREQUEST_BASE_INFO = request;
                GameManager.GetTsdkManager().SendGameMessage((int)msgType, msgBody);
                Logger.Log("***************RequestGetGameInfo************");
            }
            
        }

    }
}
