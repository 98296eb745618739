/*
 * Decides at lobby entry whether today's lucky-wheel popup is needed, and reads the shop flag from
 * IOSPrivateConfig. At most about once per server day it registers a timed handler for the
 * wheel-status reply and then sends the request. A reply with free draws marks the first lobby
 * entry of the day and requests a customised wheel config. Any other result, including a timeout
 * or no request at all, clears that mark and destroys this object.
 */
using System;
using ValviDor;
using UnityEngine;
using RenviNor;

namespace Lobby.DailyBonus
{
    public sealed class PopupController : MonoBehaviour
    {
        private const string LOGPREFIX = "DailyBonus, Popup: ";
        [HideInInspector]
        public bool isRequestLuckyWheel = false;
        [HideInInspector]
        public bool isRequestBrokeShop = false;

        [HideInInspector]
        IOSPrivateConfig iosPrivateConfig;
        

        void Start()
        {
            DateTime serverTime = LocalStorage.ToServerTime(DateTime.Now);
            
            #region BrokeShop
            try
            {
                iosPrivateConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
                // A failure to read the config is logged and leaves isRequestBrokeShop false.
                isRequestBrokeShop = iosPrivateConfig.NormalShopEnabled == "1";
            }
            catch (Exception ex)
            {
                Logger.Log(LOGPREFIX + "RequestBrokeShop from IOSPrivateConfig failed. Exception:{0}", ex.Message);
            }
            #endregion

            // TimeSpan(1, 0, 5, 0) is 1 day and 5 minutes, measured from the start of the server
            // day of the last update. Example: an update at server 10:00 on day D allows the next
            // request from 00:05 on day D+1.
            if (LocalStorage.DailyMissionLastUpdate == DateTime.MinValue ||
                serverTime - LocalStorage.ToServerTime(LocalStorage.DailyMissionLastUpdate).Date >=
                new TimeSpan(1, 0, 5, 0))
            {
                // Not requested yet. Do the network request;
                {//获取幸运大转盘状态
                    // The handler is registered before the message is sent so that the reply
                    // cannot arrive unhandled.
                    GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgLuckyWheelStatus>(
                        TSDKToUnity.OnNotifyLuckyWheelStatus,
                        (request, response) =>
                        {
                            LuckyWheelData.iSucLoginDay = response.iSucLoginDay;
                            LuckyWheelData.iTodayCount = response.iTodayCount;
                            LuckyWheelData.iFreeCount = response.iFreeCount;
                            LuckyWheelData.luckyWheelConfigID = response.iConfigID;
							// Only a reply updates the timestamp, so after a timeout the next
							// Start requests again.
							LocalStorage.DailyMissionLastUpdate = DateTime.Now;
                            //有免费抽奖次数时弹窗
                            if (0 == response.iRet && response.iFreeCount > 0)
                            {
                                //记录打开了游戏
                                LocalStorage.FirstEnteringLobbyOfToday = true;
                                Logger.Log(LOGPREFIX + "Response - DO Popup.");
                                isRequestLuckyWheel = true;

                                int randValue = 100;
                                int times = 2;
                                // The array carries the config ID, 100, 2 and the draw-mode value,
                                // in that order.
                                int[] datas = { LuckyWheelData.luckyWheelConfigID, randValue, times, (int)LuckyWheelData.LuckyWheelDrawMode.DRAW_MODE_HORTATION_BANK };
                                LuckyWheelData.RequestCustomizeConfig(datas);

                            }
                            else
                            {
                                isRequestLuckyWheel = false;
                                OnNoPopup();
                            }
                        },
                        () =>
                        {
                            isRequestLuckyWheel = false;
                            // A timeout is treated the same way as a reply without free draws.
                            OnFailure();
                        },
                        10 // Times Out after 10 seconds
                        );

                    U2TMsgCommon msg = new U2TMsgCommon();
                    msg.cmdId = (ushort)UnityToTSDK.OnLuckyWheelStatus; // 获取幸运大转盘状态
                    GameManager.GetTsdkManager().OnRenviNor(msg);
                    Logger.Log(LOGPREFIX + "Request has just sent to server.");
                }
            }
            else
            {
                isRequestLuckyWheel = false;
                OnNoPopup();
            }
        }

        private void OnNoPopup()
        {
            //弹窗条件不足直接退出
            LocalStorage.FirstEnteringLobbyOfToday = false;
            DestroyMyself();
        }

        private void OnFailure()
        {
            OnNoPopup();
            return;
        }

        private void DestroyMyself()
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
