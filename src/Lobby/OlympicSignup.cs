/*
 * Runs the signup flow for one match entry. Invoke picks the status record from the Tst or Olympic
 * provider by item.Type. ConfirmSignup chooses how the fee will be paid and shows a confirm box.
 * Confirming calls DoSignup, which registers a time-limited handler for the join response and then
 * sends ReqJoinGame. A successful response refreshes match status and the spent balance and shows
 * OlympicSignupSuccessAlert. A failed or timed-out response goes through onFailure, which maps
 * result codes to a store prompt, a no-ticket notice, re-entry or a generic error box.
 */
using LitJson;
using Olympic;
using System;
using System.IO;
using RenviNor;
using UnityEngine;

namespace Lobby {
	namespace Match {

		public class OlympicSignup : MonoBehaviour {
			/// <summary>
			/// Error kinds. The generic error box prints the enum's integer value, so reordering
			/// the members changes the codes shown to players.
			/// </summary>
			public enum Error {
				NOT_SPECIFIED,
				RSP_FAILURE,
				NOT_FOUND,
				TIMEOUT,
				CONFIG_ROOT_MISSING,
			}

            /// <summary>
            /// Payment method chosen by ConfirmSignup. It decides which balance onSuccess refreshes
            /// and how FeeText shows the fee.
            /// </summary>
            public enum SignupUsing {
                NotSpecified,
                Free, 
                Diamond,
                DiamondBuyTicket,
                Bean,
                BeanBuyTicket,
                Ticket,
            }

            /// <summary>
            /// How onFailure reacts to a failed join response.
            /// </summary>
            private enum StrategyOnError {
                SHOW_GENERIC_ERROR, 
                GUIDE_STORE_BEAN,
                GUIDE_STORE_DIAMOND, 
                SHOW_NO_TICKET,
                GUIDE_REENTER,
            }

            /// <summary>
            /// Time limit passed when registering the join response handler; when it expires,
            /// onFailure receives Error.TIMEOUT.
            /// </summary>
            private const int OLYMPIC_SIGNUP_TIMEOUT = 15;

            private const string LOG_PREFIX = "Olympic, signup: ";

            /// <summary>
            /// Server result codes that onFailure maps to specific prompts or strategies; any other
            /// code falls through to the generic error box.
            /// </summary>
            private const int ERR_ENROLL_ACTIVITY_TIMEOUT = 16606;

            private const int ERR_ENROLL_ACTIVITY_SOLDOUT = 16608;

            private const int ERR_NEED_REENTER = 16618;

            private const int ERR_DIAMOND_NOT_ENOUGH = 16661;

            private const int ERR_TICKET_NOT_ENOUGH = 16662;

            private const int ERR_BEAN_NOT_ENOUGH = 16663;

			public void Invoke(Config.Match.MatchItem item) {
				// A non-zero Type reads from the Tst provider and zero reads from the Olympic one.
				// Without a status record, only a log line is written and no dialog appears.
				int seriesId = item.SeriesId.Value;
                Olympic.Volatile vo = item.Type != 0 ? Tst.VolatileProvider.Get(seriesId) : Olympic.VolatileProvider.Get(seriesId);
                if (vo != null)
                {
                    ConfirmSignup(item, vo, (signupUsing) => DoSignup(item, vo, signupUsing));
                }
                else {
                    Logger.Log("OlympicSignup   Invoke  vo = null   *******************");
                }
				
			}

      

            /// <summary>
            /// Builds the prompt and payment choice in priority order. A missing privilege rejects;
            /// all fees zero means free; with no ticket fee, beans win over diamonds; with a ticket
            /// fee and enough tickets, tickets are used. Without enough tickets, beans (or else
            /// diamonds) buy them, unless the match takes tickets only, which rejects.
            /// </summary>
            private void ConfirmSignup(Config.Match.MatchItem item, Olympic.Volatile v, Action<SignupUsing> onSuccess) {
                SignupUsing signupUsing;

               
                string message;
                bool success;

                string complainedRequiredPrivilege = string.Empty;
                bool ret = CheckPrivilege(item, ref complainedRequiredPrivilege);
                if (!ret) {
                    message = string.Format("[834509]您还不是{0}，暂时不能报名[-]{{name}}[834509]！[-]", complainedRequiredPrivilege);
                    success = false;
                    signupUsing = SignupUsing.NotSpecified;
                } else if (v.Fee.TicketNum == 0 && v.Fee.BeanNum == 0 && v.Fee.DiamondNum == 0) {
                    message = "[834509]确定免费报名[-]{name}[834509]吗？[-]";
                    success = true;
                    signupUsing = SignupUsing.Free;
                } else if (v.Fee.TicketNum == 0) {
                    if (v.Fee.BeanNum > 0)
                    {
                        message = $"[834509]确定消耗{v.Fee.BeanNum}豆子报名[-]{{name}}[834509]吗？[-]";
                        success = true;
                        signupUsing = SignupUsing.Bean;
                    }
                    else
                    {
                        message = $"[834509]确定消耗{v.Fee.DiamondNum}钻石报名[-]{{name}}[834509]吗？[-]";
                        success = true;
                        signupUsing = SignupUsing.Diamond;
                    }
                } else {
                    int ticketCount = MyBag.Data.Get(v.Fee.TicketID).Count;
                    // Held tickets come from the bag and are compared with the number one signup
                    // needs.
                    if (ticketCount < v.Fee.TicketNum) {
                        if (v.Fee.BeanNum == 0 && v.Fee.DiamondNum == 0) {
                            if (item.HowToGetIfTicketOnly != null) {
                                message = $"[834509]你没有[-]{{name}}[834509]的门票，需要{item.HowToGetIfTicketOnly.Text}才能获得门票哦！[-]";
                            } else {
                                message = "[834509]对不起，你没有[-]{name}[834509]的门票。[-]";
                            }
                            success = false;
                            signupUsing = SignupUsing.NotSpecified;
                        } else {
                            Olympic.Purchase.PaymentMethod paymentMethod = v.Fee.BeanNum > 0 ? Purchase.PaymentMethod.Bean : Purchase.PaymentMethod.Diamond;
                            int paymentUnitPrice = paymentMethod == Purchase.PaymentMethod.Bean ? v.Fee.BeanNum : v.Fee.DiamondNum;
                            string paymentCurrency = paymentMethod == Purchase.PaymentMethod.Bean ? "豆" : "钻石";
                            // The purchase covers the full ticket count, not just the shortfall: 2
                            // tickets at 500 beans each cost 1000 even if one ticket is already
                            // held.
                            int totalPrice = paymentUnitPrice * v.Fee.TicketNum;
                            message = $"[834509]您没有足够的门票，确定要消耗{totalPrice}{paymentCurrency}报名[-]{{name}}[834509]吗？[-]";
                            success = true;
                            signupUsing = paymentMethod == Purchase.PaymentMethod.Bean ? SignupUsing.BeanBuyTicket : SignupUsing.DiamondBuyTicket;
                        }
                    } else {
                        // 如果有门票则用门票，暂不支持“钻石不足时考虑豆子”的策略
                        message = $"[834509]确定消耗{v.Fee.TicketNum}张门票报名[-]{{name}}[834509]吗？（您有{ticketCount}张）[-]";
                        success = true;
                        signupUsing = SignupUsing.Ticket;
                    }
                }

				// The double braces in the interpolated strings leave a literal {name}, which is
				// replaced here with the colored match name.
				message = message.Replace("{name}", string.Format("[E0731B]{0}[-]", item.Name));
				// Only a passing case gets a confirm callback that proceeds; the rejection box
				// carries only a close callback, so signup stops there.
				if (success) {
					#pragma warning disable 618
					UIManager.GetInstance().ShowMessageBox(message, 
						() => {}, 
						() => onSuccess(signupUsing),
						false, "quedingbutton", true);
					#pragma warning restore 618
				} else {
					#pragma warning disable 618
					UIManager.GetInstance().ShowMessageBox(message,
						() => {},
						false, true);
					#pragma warning restore 618
				}
			}

            /// <summary>
            /// Checks each required privilege in turn and stops at the first one the player lacks,
            /// writing its display name into prompt. A match with no privilege list passes.
            /// </summary>
            private bool CheckPrivilege(Config.Match.MatchItem item, ref string prompt) {
                if (item.Privileges == null) {
                    return true;
                }

                // A super VIP also meets the plain QQ VIP requirement; an unknown VIP status
                // counts as not having it.
                if (item.Privileges.Require("qqvip")) {
                    // qq会员皆可
                    if (LocalStorage.VipStatus == null || !(LocalStorage.VipStatus.Value.isQQVip || LocalStorage.VipStatus.Value.isSuperVip)) {
                        prompt = "QQ会员";
                        return false;
                    }
                }
                if (item.Privileges.Require("qqsvip")) {
                    // qq超级会员
                    if (LocalStorage.VipStatus == null || !LocalStorage.VipStatus.Value.isSuperVip) {
                        prompt = "QQ超级会员";
                        return false;
                    }
                }
                if (item.Privileges.Require("qqgamecenter")) {
                    // qq游戏中心登陆用户
                    if (!LocalStorage.SQMemberStatus) {
                        prompt = "QQ游戏中心登录用户";
                        return false;
                    }
                }
                // Both spellings of the WeChat key lead to the same check.
                if (item.Privileges.Require("wcgamecenter") || item.Privileges.Require("wxgamecenter")) {
                    // wx游戏中心登陆用户
                    if (LocalStorage.WXMemberStatus == 1) {
                        prompt = "微信游戏中心登录用户";
                        return false;
                    }
                }
                
                return true;
            }


            /// <summary>
            /// Looks up an OlympicSignup in the scene and destroys its whole GameObject; does
            /// nothing when none exists.
            /// </summary>
            private void DoDestroy() {
				OlympicSignup signup = FindObjectOfType<OlympicSignup>();
				if (signup != null) {
					Destroy(signup.gameObject);
				}
			}

            /// <summary>
            /// Sends the join request, first running a local affordability check when tickets are
            /// bought with beans.
            /// </summary>
            private void DoSignup(Config.Match.MatchItem item, Olympic.Volatile v, SignupUsing signupUsing) {
                if (signupUsing == SignupUsing.BeanBuyTicket)
                {
                    // Compares the known bean balance with the full ticket cost; if the balance is
                    // unknown, the request is sent and the server decides.
                    long? coin = LocalStorage.Coin;
                    if (coin != null && coin < v.Fee.BeanNum * v.Fee.TicketNum)
                    {
						#pragma warning disable 618
                        UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧", RequestBean.ShowRequestBean, () => UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[] { 0 }), false, "quedingbutton", false);
						#pragma warning restore 618
                        return;
                    }
                }

				// The handler is registered before the request is sent, so an early response is
				// not missed. Result 0 counts as success; any other code goes to onFailure along
				// with the response.
				GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.RspJoinGame>(RenviNor.TSDKToUnity.OnNotifyJoinGame,
					(int ILen, RenviNor.RspJoinGame message) => {
						if (message.nResultID == 0) {
                            onSuccess(item, v, signupUsing);
						} else {
							Logger.Log("Olympic, signup: Signup failed ({0})", message.nResultID);
							onFailure(Error.RSP_FAILURE, message, item);
						}
					},
					() => {
						Config.Match.MatchItem matchItem = item;
						onFailure(Error.TIMEOUT, null, matchItem);
					},
					OLYMPIC_SIGNUP_TIMEOUT);

				// The request carries the series and game ids taken from the status record.
				RenviNor.ReqJoinGame joinGameSignal = new RenviNor.ReqJoinGame();

                joinGameSignal.cmdId = (int)RenviNor.UnityToTSDK.ReqJoinGame;
				joinGameSignal.nSeriesId = v.seriesId;
				joinGameSignal.nGameId = v.GameID;
				joinGameSignal.nIsCheckJoinTime = 0;
				GameManager.GetTsdkManager().OnRenviNor(joinGameSignal);
			}

            /// <summary>
            /// Refreshes the match list from the matching provider, re-queries whichever balance
            /// the payment used, then shows the success alert.
            /// </summary>
            private void onSuccess(Config.Match.MatchItem item, Olympic.Volatile v, SignupUsing signupUsing) {
                // Only Tst matches and type 0 matches trigger a status fetch. The list zone is
                // updated in the fetch callback, and only while the lobby panel is open.
                switch (item.Type) {
                    case MatchType.Tst:
                        Tst.VolatileProvider.FetchTstVolatile(() => {
                            MatchLobbyPanel panel = FindObjectOfType<MatchLobbyPanel>();
                            if (panel != null) {
                                MatchListZone listZone = panel.GetComponentInChildren<MatchListZone>();
                                if (listZone != null) {
                                    listZone.UpdateAllVolatile();
                                }
                            }
                        }, null);
                        break;
                    case 0:
                        Olympic.VolatileProvider.FetchOlympicVolatile(() => {
                            MatchLobbyPanel panel = FindObjectOfType<MatchLobbyPanel>();
                            if (panel != null) {
                                MatchListZone listZone = panel.GetComponentInChildren<MatchListZone>();
                                if (listZone != null) {
                                    listZone.UpdateAllVolatile();
                                }
                            }
                        }, null);
                        break;
                    default:
                        break;
                }
                
                // Free signups and unspecified methods refresh no balance.
                switch (signupUsing) {
                    case SignupUsing.BeanBuyTicket:
                    case SignupUsing.Bean:
                        // Fetch bean number
                        GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin,1);
                        break;
                    case SignupUsing.DiamondBuyTicket:
                    case SignupUsing.Diamond:
                        // Fetch diamond number
                        CGIManager.GetDiamondNumber();
                        break;
                    case SignupUsing.Ticket:
                        // Fetch ticket number
                        MyBag.Data.Refresh();
                        break;
                    default:
                        break;
                }
                
				OlympicSignupSuccessAlert.Show(item, v, signupUsing);
			}

			/// <summary>
			/// Picks a strategy first, then acts on it. Only RSP_FAILURE with a response is mapped
			/// by result code; timeouts and other errors go to the generic box.
			/// </summary>
			private void onFailure(Error err, RenviNor.RspJoinGame? joinGameResponse = null, Config.Match.MatchItem item = null) {
				GameObject uiroot = gameObject;

                int? resultId = null;
                StrategyOnError errStrategy;
                if (err == Error.RSP_FAILURE && joinGameResponse.HasValue) {
                    resultId = joinGameResponse.Value.nResultID;
                    switch (resultId.Value) {
                        case ERR_NEED_REENTER:
                            errStrategy = StrategyOnError.GUIDE_REENTER;
                            break;
                        case ERR_DIAMOND_NOT_ENOUGH:
                            errStrategy = StrategyOnError.GUIDE_STORE_DIAMOND;
                            break;
                        case ERR_TICKET_NOT_ENOUGH:
                            errStrategy = StrategyOnError.SHOW_NO_TICKET;
                            break;
                        case ERR_BEAN_NOT_ENOUGH:
                            errStrategy = StrategyOnError.GUIDE_STORE_BEAN;
                            break;
                        default:
                            errStrategy = StrategyOnError.SHOW_GENERIC_ERROR;
                            break;
                    }
                } else {
                    errStrategy = StrategyOnError.SHOW_GENERIC_ERROR;
                }

				switch (errStrategy) {
                    case StrategyOnError.SHOW_GENERIC_ERROR: {
							string customMessage;
							// Two result codes get their own wording; any other code falls back to
							// the coded generic message.
							if (resultId != null) {
								switch (resultId.Value) {
                                case ERR_ENROLL_ACTIVITY_TIMEOUT:
                                    customMessage = "本场比赛的报名时间已经结束，请报名下一场吧！";
									break;
                                case ERR_ENROLL_ACTIVITY_SOLDOUT:
                                    customMessage = "由于人数太多，您没能参赛，继续报名下一场吧！";
									break;
								default:
									customMessage = null;
									break;
								}
							} else {
								customMessage = null;
							}
							if (customMessage == null) {
								// Example: a timeout shows the generic text followed by (3), the
								// integer value of Error.TIMEOUT.
								ShowGenericErrorAlertBox((int) err, resultId, 
										() => DoDestroy(),
									typeof(Error));
							} else {
								ShowCustomPromptAlertBox(customMessage,
									() => DoDestroy());
							}
						}
						break;
                    // The bean and diamond cases re-query the balance and offer the shop; either
                    // button closes the signup object.
                    case StrategyOnError.GUIDE_STORE_BEAN: {
                            // refresh fee
                            GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);
							#pragma warning disable 618
                            UIManager.GetInstance().ShowMessageBox("没有足够豆子了，快去充值再来报名吧！",
                                () => DoDestroy(),
                                () => {
                                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[] { 0 });
									DoDestroy();
								}, false, "quedingbutton", false);
							#pragma warning restore 618
						}
						break;
                    case StrategyOnError.GUIDE_STORE_DIAMOND: {
                            // refresh fee
                            CGIManager.GetDiamondNumber();
							#pragma warning disable 618
                            UIManager.GetInstance().ShowMessageBox("没有足够钻石了，快去充值再来报名吧！",
                                () => DoDestroy(),
                                () => {
                                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[] { 1 });
									DoDestroy();
								}, false, "quedingbutton", false);
							#pragma warning restore 618
						}
						break;
                    case StrategyOnError.SHOW_NO_TICKET: {
							string notEnoughTicketTip;
							if (item != null && item.HowToGetIfTicketOnly != null) {
								notEnoughTicketTip = string.Format("您的门票数量不足，需要{0}才能获得门票哦！", item.HowToGetIfTicketOnly.Text);
							} else {
								notEnoughTicketTip = "您的门票数量不足。";
							}
                            // refresh ticket num
                            MyBag.Data.Refresh();
							#pragma warning disable 618
							UIManager.GetInstance().ShowMessageBox(notEnoughTicketTip, () => DoDestroy(), false, false);
							#pragma warning restore 618
						}
						break;
                    // Re-entry starts QuickEnterGame and leaves the signup object in place.
                    case StrategyOnError.GUIDE_REENTER:
                        //重进赛场
                        QuickEnterGame.Enter(0);
                        break;
                    default:
						throw new InvalidOperationException();
				}
			}

            /// <summary>
            /// Appends the error to the base message as (errType) or (errType.errCode); for
            /// example, RSP_FAILURE with code c gives (1.c). Code 1018 shows the login-expired
            /// alert instead and returns without calling onOK.
            /// </summary>
            private void ShowGenericErrorAlertBox(int errType, int? errCode, Action onOK, Type enumType) {
                string var = "报名失败，请稍后再试。";
                try {
                    if (errCode == null) {
                        var += string.Format("({0})", errType);
                    } else {
                        //token过期需要重登
                        if (errCode.Value == 1018) {
                            Alert.ShowLoginTokenExpiredAlert();
                            return;
                        }
                        var += string.Format("({0}.{1})", errType, errCode.Value);
                    }
                } catch (Exception) {
                }
                #pragma warning disable 618
                UIManager.GetInstance().ShowMessageBox(var, onOK, false, false);
                #pragma warning restore 618
            }

			private void ShowCustomPromptAlertBox(string prompt, Action onOK) {
				#pragma warning disable 618
				UIManager.GetInstance().ShowMessageBox(prompt, onOK, false, false);
				#pragma warning restore 618
			}
		}

		/// <summary>
		/// Success popup built from a prefab. Each label's text on the prefab serves as a format
		/// template with a {0} slot.
		/// </summary>
		public class OlympicSignupSuccessAlert : MonoBehaviour {
			/// <summary>
			/// Assigned on the prefab; Show dereferences every one of these fields.
			/// </summary>
			public UIButton ConfirmButton;
			public UILabel LabelName;
			public UILabel LabelStartTime;
			public UILabel LabelFee;
			public GameObject AlertMask;

			/// <summary>
			/// Instantiates the prefab under the UI root and fills in the name, the precise start
			/// time and the fee. When the confirm button's animation finishes, the mask's Animator
			/// is enabled and the popup is destroyed.
			/// </summary>
			public static void Show(global::Config.Match.MatchItem item, global::Olympic.Volatile v, OlympicSignup.SignupUsing signupUsing) {
				GameObject prefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Lobby/Match/OlympicSignupSuccessAlert");
				GameObject root = UIManager.GetInstance().uiroot.gameObject;
				GameObject go = NGUITools.AddChild(root, prefab);
				OlympicSignupSuccessAlert alert = go.GetComponent<OlympicSignupSuccessAlert>();
				alert.LabelName.text = string.Format(alert.LabelName.text, item.Name);
				alert.LabelStartTime.text = string.Format(alert.LabelStartTime.text, v.StartTime_Accurate.ToString("M月d日 HH:mm"));
				alert.LabelFee.text = string.Format(alert.LabelFee.text, FeeText(item, v, signupUsing));
				alert.ConfirmButton.GetComponent<UIPlayAnimation>().onFinished.Add(new EventDelegate(() => {
					alert.AlertMask.GetComponent<Animator>().enabled = true;
					Destroy(go);
				}));
			}

			/// <summary>
			/// Zero fees read as free whatever the method. Otherwise the text follows the method,
			/// and ticket purchases show the full cost: BeanBuyTicket with 2 tickets at 500 beans
			/// gives 1000. NotSpecified falls through to a see-details text.
			/// </summary>
			private static string FeeText(global::Config.Match.MatchItem item, global::Olympic.Volatile v, OlympicSignup.SignupUsing signupUsing) {
                if (v.Fee.TicketNum == 0 && v.Fee.BeanNum == 0 && v.Fee.DiamondNum == 0) {
                    return "免费";
                }
                switch (signupUsing) {
                    case OlympicSignup.SignupUsing.Free: 
                        return "免费";
                    case OlympicSignup.SignupUsing.Bean: 
                        return string.Format("{0}欢乐豆", v.Fee.BeanNum);
                    case OlympicSignup.SignupUsing.BeanBuyTicket: 
                        return string.Format("{0}欢乐豆", v.Fee.BeanNum * v.Fee.TicketNum);
                    case OlympicSignup.SignupUsing.Diamond: 
                        return string.Format("{0}钻石", v.Fee.DiamondNum);
                    case OlympicSignup.SignupUsing.DiamondBuyTicket:
                        return string.Format("{0}钻石", v.Fee.DiamondNum * v.Fee.TicketNum);
                    case OlympicSignup.SignupUsing.Ticket:
                        return string.Format("门票×{0}", v.Fee.TicketNum);
                    default:
                        return "参见比赛详情";
                }
			}
		}
	}
}
