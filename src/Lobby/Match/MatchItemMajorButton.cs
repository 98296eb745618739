/*
 * Drives the main action button on one match row in the lobby, picking its colour, text rows and
 * click behaviour from the parent MatchItemObject's match type and data. Refresh dispatches to an
 * Olympic/Tst path that reads live status from a provider, or to a Challenge/Breakthrough/Speed
 * path that checks the time window, forbidden hours and the player's tickets, beans and diamonds.
 * Each path stores a ClickAction, and for Speed matches the chosen ticket option, which OnClick
 * reads later. Refresh must therefore run before a click can do anything. A Speed click first
 * queries lock status, then builds a confirmation message from the stored ticket and its counts
 * before entering the room.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Lobby.Match
{
	public class MatchItemMajorButton : MonoBehaviour
	{
		/// <summary>
		/// Prefix text for log lines; the null-parent log in Olympic_Refresh carries the same text
		/// as a literal.
		/// </summary>
		private const string LOG_PREFIX = "Match item, button: ";

		/// <summary>
		/// Background sprite of the button; its GameObject also holds the UIButton that
		/// Helpers.SetStatus enables or disables, and hiding it hides the whole button.
		/// </summary>
		public UISprite ButtonBackground;

        /// <summary>
        /// Set by every refresh path and by Hide, and read only by OnClick; ClickAction.No makes a
        /// click do nothing.
        /// </summary>
        private MatchItemMajorButton.ClickAction Action;

		[Header("指定按钮图文中 “仅有文字且居中” 的一行内容")]
		public UIElements.TextOnly TextCenter;

		[Header("指定按钮图文中 “仅有文字且在顶端” 的一行内容")]
		public UIElements.TextOnly TextTop;

		[Header("指定按钮图文中 “下方图标+报名费描述条” 的一行内容")]
		public UIElements.DescriptionFeeIcon DescriptionFeeIcon;

		[Header("指定按钮图文中 “下方单行文字描述条” 的一行内容")]
		public UIElements.DescriptionTextOnly DescriptionTextOnly;

		private MatchItemObject parent;
		public bool SpeedIsCanEnter;
		/// <summary>
		/// Ticket option picked by the last Speed refresh, which SpeedMatchCheckState uses to word
		/// its prompt. It starts as a fresh instance so it is never null, even when no ticket path
		/// has run.
		/// </summary>
		private Config.Match.ExtraTicketInfo speedCurrentTicket = new Config.Match.ExtraTicketInfo();


		/// <summary>
		/// Caches the MatchItemObject above this button, then starts hidden with no click action
		/// until Refresh decides what to show.
		/// </summary>
		private void Awake()
		{
			this.parent = base.GetComponentInParent<MatchItemObject>();
			this.Hide();
		}


		/// <summary>
		/// Only Olympic and Tst go to the status-driven path, and only Challenge, Breakthrough and
		/// Speed go to the ticket/time path; any other match type hides the button.
		/// </summary>
		public void Refresh()
		{
			if (this.parent.type == MatchType.Olympic || this.parent.type == MatchType.Tst)
			{
				this.Olympic_Refresh();
			}
			else if (this.parent.type == MatchType.Challenge || this.parent.type == MatchType.Breakthrough || this.parent.type == MatchType.Speed)
			{
				this.Challenge_Refresh();
			}
			else
			{
				this.Hide();
			}
		}


		private void Olympic_Refresh()
		{
			// Leaves the button as it was, without hiding it, when the parent or its item is
			// missing.
			if (this.parent == null || this.parent.item == null)
			{
				Logger.Log("Match item, button: parent or it's id is null");
				return;
			}

			Olympic.Volatile volatileData = null;
			// Olympic and Tst keep live data in separate providers, both keyed by SeriesId. If
			// neither provider has data, volatileData stays null and the button is hidden.
			if (this.parent.type == MatchType.Olympic)
			{
				volatileData = Olympic.VolatileProvider.Get(this.parent.item.SeriesId.Value);
			}
			else if (this.parent.type == MatchType.Tst)
			{
				volatileData = Tst.VolatileProvider.Get(this.parent.item.SeriesId.Value);
			}

			if (volatileData != null)
			{
				// Turns all four text rows off first, so that only the row chosen by the status
				// below is visible.
				NGUITools.SetActive(this.ButtonBackground.gameObject, true);
				NGUITools.SetActive(this.TextCenter.Whole, false);
				NGUITools.SetActive(this.TextTop.Whole, false);
				NGUITools.SetActive(this.DescriptionFeeIcon.Whole, false);
				NGUITools.SetActive(this.DescriptionTextOnly.Whole, false);
				switch (volatileData.Status)
				{
				case Olympic.Status.Init:
					Helpers.SetStatus(this, Helpers.Status.Disabled);
					NGUITools.SetActive(this.TextCenter.Whole, true);
					this.TextCenter.Label.text = "即将开启";
					this.Action = ClickAction.No;
					break;
				case Olympic.Status.NotStarted:
					Helpers.SetStatus(this, Helpers.Status.Disabled);
					NGUITools.SetActive(this.TextCenter.Whole, true);
					this.TextCenter.Label.text = "即将开启";
					this.Action = ClickAction.No;
					break;
				case Olympic.Status.OpenForSignup:
					// During signup, a player who has not joined gets the green signup button with
					// a fee display. A player who has joined sees a disabled yellow wait label
					// until entry opens.
					if (!volatileData.Joined)
					{
						Helpers.SetStatus(this, Helpers.Status.Green);
						Helpers.SetSignupAppearance(this, volatileData);
						this.Action = ClickAction.OlympicSignup;
					}
					else
					{
						Helpers.SetStatus(this, Helpers.Status.Yellow);
						NGUITools.SetActive(this.TextCenter.Whole, true);
						this.TextCenter.Label.text = "等待进入";
						this.Action = ClickAction.No;
					}
					break;
				case Olympic.Status.OpenForEnter:
					// Once entry opens, joined players get the blue enter button, while players
					// who have not joined can still sign up through the green button.
					if (volatileData.Joined)
					{
						Helpers.SetStatus(this, Helpers.Status.Blue);
						NGUITools.SetActive(this.TextCenter.Whole, true);
						this.TextCenter.Label.text = "进入比赛";
						this.Action = ClickAction.OlympicEnter;
					}
					else
					{
						Helpers.SetStatus(this, Helpers.Status.Green);
						Helpers.SetSignupAppearance(this, volatileData);
						this.Action = ClickAction.OlympicSignup;
					}
					break;
				case Olympic.Status.Running:
					Helpers.SetStatus(this, Helpers.Status.Yellow);
					NGUITools.SetActive(this.TextCenter.Whole, true);
					this.TextCenter.Label.text = "正在进行";
					this.Action = ClickAction.No;
					break;
				case Olympic.Status.End:
					Helpers.SetStatus(this, Helpers.Status.Disabled);
					NGUITools.SetActive(this.TextCenter.Whole, true);
					this.TextCenter.Label.text = "已经结束";
					this.Action = ClickAction.No;
					break;
				default:
					// Any status without a case here throws instead of leaving a stale appearance.
					throw new InvalidOperationException();
				}
			}
			else
			{
				this.Hide();
			}
		}


		private void Challenge_Refresh()
		{
			// Starts every Challenge-family row as an enabled green button with all text rows off.
			// The branches below either return early with a disabled look or fall through to the
			// free-entry text at the end.
			NGUITools.SetActive(this.ButtonBackground.gameObject, true);
			Helpers.SetStatus(this, Helpers.Status.Green);
			NGUITools.SetActive(this.TextCenter.Whole, false);
			NGUITools.SetActive(this.TextTop.Whole, false);
			NGUITools.SetActive(this.DescriptionFeeIcon.Whole, false);
			NGUITools.SetActive(this.DescriptionTextOnly.Whole, false);
			if (this.parent.type == MatchType.Breakthrough)
			{
				// Breakthrough needs both period strings to be present. When the parsed period
				// does not contain the local time, it shows a disabled coming-soon label with no
				// action; otherwise the free-entry text at the end applies.
				if (this.parent.item.Period != null && this.parent.item.Period.Begin != null && this.parent.item.Period.End != null)
				{
					try
					{
                        DateTime beginDate, endDate;
                        bool beginIsParse = DateTime.TryParse(this.parent.item.Period.Begin, out beginDate);
                        beginIsParse = DateTime.TryParse(this.parent.item.Period.End, out endDate);
                        if (beginIsParse)
                        {
                            if (((DateTime.Now < beginDate || DateTime.Now > endDate)))
                            {
                                Helpers.SetStatus(this, Helpers.Status.Disabled);
                                NGUITools.SetActive(this.TextCenter.Whole, true);
                                this.TextCenter.Label.text = "即将开启";
                                this.Action = ClickAction.No;
                                return;
                            }
                        }
					}
					catch
					{
					}
				}
			}
			else if (this.parent.type == MatchType.Speed)
			{
				if (this.parent.item.Period != null && this.parent.item.Period.Begin != null && this.parent.item.Period.End != null)
				{
					try
					{
                        DateTime beginDate, endDate;
                        bool beginIsParse = DateTime.TryParse(this.parent.item.Period.Begin, out beginDate);
                        beginIsParse = DateTime.TryParse(this.parent.item.Period.End, out endDate);

                        if (beginIsParse)
                        {
                            if ((DateTime.Now < beginDate || DateTime.Now > endDate))
                            {
                                Helpers.SetStatus(this, Helpers.Status.Disabled);
                                NGUITools.SetActive(this.TextCenter.Whole, true);
                                this.TextCenter.Label.text = "即将开启";
                                this.Action = ClickAction.No;
                                return;
                            }
                        }

						// ForbiddenHours is a comma-separated list of integer hours matched
						// against the local hour. For example, "12,13" at 12:40 disables the
						// button. If an entry does not parse, int.Parse throws and the empty catch
						// moves on to the ticket check.
						if (this.parent.item.ForbiddenHours != null && this.parent.item.ForbiddenHours.hours != null && !this.parent.item.ForbiddenHours.hours.Equals(string.Empty))
						{
							string[] hours = this.parent.item.ForbiddenHours.hours.Split(new char[]
							{
								','
							});
							for (int i = 0; i < hours.Length; i++)
							{
								int hour = int.Parse(hours[i]);
                                if (hour == DateTime.Now.Hour)
								{
									Helpers.SetStatus(this, Helpers.Status.Disabled);
									NGUITools.SetActive(this.TextCenter.Whole, true);
									this.TextCenter.Label.text = "即将开启";
									this.Action = ClickAction.No;
									return;
								}
							}
						}
					}
					catch
					{
					}
				}
				// Without ticket options a Speed match falls through to the free-entry text. With
				// options, the code picks which option to show and stores it in
				// speedCurrentTicket.
				if (this.parent.item.TicketInfo != null && this.parent.item.TicketInfo.Length > 0)
				{
					Config.Match.ExtraTicketInfo extraTicketInfo = new Config.Match.ExtraTicketInfo();
					MyBag.Item item = null;

					// The first option with TickedNum > 0 that the player can afford is shown and
					// ends the method. The option flagged DefaultTicked == 1 is remembered along
					// the way, and if more than one is flagged the last one wins.
					for (int j = 0; j < this.parent.item.TicketInfo.Length; j++)
					{
						if (this.parent.item.TicketInfo[j].DefaultTicked == 1)
						{
							extraTicketInfo = this.parent.item.TicketInfo[j];
						}
						if (this.parent.item.TicketInfo[j].TickedNum > 0)
						{
							int tickedID = this.parent.item.TicketInfo[j].TickedID;
							item = MyBag.Data.Get(tickedID);

							// For these two IDs, Count is overwritten with the LocalStorage coin
							// or diamond balance, a missing value counting as 0. Every other ID
							// keeps the count from MyBag.
							if (tickedID == 40000001)
							{
								item.Count = ((!LocalStorage.Coin.HasValue) ? 0 : ((int)LocalStorage.Coin.Value));
							}

							if (tickedID == 40000010)
							{
								item.Count = ((!LocalStorage.Diamond.HasValue) ? 0 : ((int)LocalStorage.Diamond.Value));
							}

							if (item.Count > 0 && item.Count >= this.parent.item.TicketInfo[j].TickedNum)
							{
								NGUITools.SetActive(this.TextTop.Whole, true);
								this.TextTop.Label.text = "报名";
								// Coin and diamond options show an icon plus amount, while other
								// tickets show a text row with the required count and the count
								// the player owns.
								if (tickedID == 40000001 || tickedID == 40000010)
								{
									NGUITools.SetActive(this.DescriptionFeeIcon.Whole, true);
									this.DescriptionFeeIcon.Icon.spriteName = ((tickedID != 40000001) ? "button_icon_diamond" : "button_icon_bean");
									this.DescriptionFeeIcon.Amount.text = this.parent.item.TicketInfo[j].TickedNum.ToString();
								}
								else
								{
									NGUITools.SetActive(this.DescriptionTextOnly.Whole, true);
									this.DescriptionTextOnly.Label.text = string.Format("门票×[FFEC16]{0}[-], 您有[FFEC16]{1}[-]张", this.parent.item.TicketInfo[j].TickedNum, item.Count);
								}
								this.Action = ClickAction.ChallengeEnterGame;
								this.speedCurrentTicket = this.parent.item.TicketInfo[j];
								return;
							}
						}
					}
					// No option was affordable, so the default-flagged option is displayed anyway.
					// Example: the default needs 500 for the coin ID, the player has 300, and the
					// bean icon shows 500. The button stays clickable, and the shortfall is
					// handled in SpeedMatchCheckState.
					if (extraTicketInfo.TickedID != 0)
					{
						this.speedCurrentTicket = extraTicketInfo;
						item = MyBag.Data.Get(extraTicketInfo.TickedID);
						if (extraTicketInfo.TickedID == 40000001)
						{
							item.Count =((!LocalStorage.Coin.HasValue) ? 0 :((int)LocalStorage.Coin.Value));
						}

						if (extraTicketInfo.TickedID == 40000010)
						{
							item.Count = ((!LocalStorage.Diamond.HasValue) ? 0 : ((int)LocalStorage.Diamond.Value));
						}

						if (extraTicketInfo.TickedID == 40000001 || extraTicketInfo.TickedID == 40000010)
						{
							NGUITools.SetActive(this.DescriptionFeeIcon.Whole, true);
							this.DescriptionFeeIcon.Icon.spriteName = ((extraTicketInfo.TickedID != 40000001) ? "button_icon_diamond" : "button_icon_bean");
							this.DescriptionFeeIcon.Amount.text = extraTicketInfo.TickedNum.ToString();
						}
						else
						{
							NGUITools.SetActive(this.DescriptionTextOnly.Whole, true);
							this.DescriptionTextOnly.Label.text = string.Format("门票×[FFEC16]{0}[-], 您有[FFEC16]{1}[-]张", extraTicketInfo.TickedNum, item.Count);
						}
					}
					else
					{
						// When no option was flagged default, the first option is displayed as a
						// plain ticket line, using its bag count without the coin or diamond
						// override.
						this.speedCurrentTicket = this.parent.item.TicketInfo[0];
						item = MyBag.Data.Get(this.parent.item.TicketInfo[0].TickedID);
						NGUITools.SetActive(this.DescriptionTextOnly.Whole, true);
						this.DescriptionTextOnly.Label.text = string.Format("门票×[FFEC16]{0}[-], 您有[FFEC16]{1}[-]张", this.parent.item.TicketInfo[0].TickedNum, item.Count);
					}
					// Every ticketed path ends with the signup label on top and a
					// ChallengeEnterGame action, whether or not the player can pay.
					NGUITools.SetActive(this.TextTop.Whole, true);
			        this.TextTop.Label.text = "报名";
			        this.Action = ClickAction.ChallengeEnterGame;
					return;
				}
			}
			NGUITools.SetActive(this.TextCenter.Whole, true);
			this.TextCenter.Label.text = "免费进入";
			this.Action = ClickAction.ChallengeEnterGame;
		}


		/// <summary>
		/// Hides the button and clears the action, so a click on a stale button does nothing.
		/// </summary>
		private void Hide()
		{
			NGUITools.SetActive(this.ButtonBackground.gameObject, false);
			this.Action = MatchItemMajorButton.ClickAction.No;
		}


		/// <summary>
		/// Runs the action stored by the last refresh. The Olympic actions add their handler
		/// component as a child of this GameObject and pass it the parent's item.
		/// </summary>
		public void OnClick()
		{
			switch (this.Action)
			{
			case ClickAction.No:
				break;
			case ClickAction.ChallengeEnterGame:
				this.ChallengeEnterGame();
				break;
			case ClickAction.OlympicEnter:
				OlympicEnter olympicEnter = NGUITools.AddChild<OlympicEnter>(base.gameObject);
				olympicEnter.Invoke(this.parent.item, null);
				break;
			case ClickAction.OlympicSignup:
				OlympicSignup olympicSignup = NGUITools.AddChild<OlympicSignup>(base.gameObject);
				olympicSignup.Invoke(this.parent.item);
				break;
			default:
				throw new InvalidOperationException();
			}
		}


		private void ChallengeEnterGame()
		{
			// Each entry path needs the parent's ID, and a missing ID throws.
			if (this.parent.ID == null)
			{
				throw new InvalidOperationException("id is null");
			}

			// Speed matches show a full-screen loading overlay under the UI root and ask for lock
			// status first. Only in the callback is the loading killed and the ticket prompt
			// shown.
			if (this.parent.type == MatchType.Speed)
			{
				GameObject loadingPrefab = GameManager.GetResManager().LoadResource("Prefabs/Popup/FullScreenLoading") as GameObject;
				GameObject loading = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, loadingPrefab);

				QuickEnterGame.RequestQueryLockStatus(loading, delegate
				{
					EnterRoomLoading.Kill();
					this.SpeedMatchCheckState(this.parent);
				}, this.parent.item.ID, "正在进入比赛，请稍候…");
			}
			else
			{
				// A negative minBean or maxBean turns that bound off. Example: minBean 1000 with a
				// coin balance of 500 shows the too-few-beans box, whose second callback opens
				// shop tab 0. If the balance is unknown, neither bound blocks entry.
				if (this.parent.minBean >= 0 && (LocalStorage.Coin != null && LocalStorage.Coin.Value < this.parent.minBean))
				{
					UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧！", delegate
					{
						RequestBean.ShowRequestBeanTimeLimit();
					}, delegate
					{
						UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[]
						{
							0
						});
					}, false, "quedingbutton", false);
				}
				else
				{
					if (this.parent.maxBean >= 0 && (LocalStorage.Coin != null && LocalStorage.Coin.Value > this.parent.maxBean))
					{
						UIManager.GetInstance().ShowMessageBox("您的豆子太多啦，欢迎您参加其他比赛！", delegate
						{
						}, false, false);
					}
					else
					{
						QuickEnterGame.Enter(this.parent.ID.Value, -1, -1, "正在进入比赛，请稍候…", ROOM_TYPE.CHALLENGE_MATCH);
					}
				}
			}
		}


		/// <summary>
		/// Called after the Speed confirmation. The three LACK_ states report the shortfall, while
		/// ENOUGH and every other state enter the challenge room.
		/// </summary>
		private void SignupOnSuccess(MatchItemMajorButton.Tip_Text_Type state)
		{
			switch (state)
			{
			case MatchItemMajorButton.Tip_Text_Type.LACK_BEAN:
				// Starts a coin balance query before the message box; the box's callback opens
				// shop tab 0.
				GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);
				UIManager.GetInstance().ShowMessageBox("没有足够豆子了，快去充值再来报名吧！", delegate
				{
					UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[]
					{
						0
					});
				}, false, false);
				break;
			case MatchItemMajorButton.Tip_Text_Type.LACK_DIAMOND:
				// Starts a diamond count query before the message box; this box's callback opens
				// shop tab 1.
				CGIManager.GetDiamondNumber();
				UIManager.GetInstance().ShowMessageBox("没有足够钻石了，快去充值再来报名吧！", delegate
				{
					UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[]
					{
						1
					});
				}, false, false);
				break;
			case MatchItemMajorButton.Tip_Text_Type.LACK_TICKET:
				UIManager.GetInstance().ShowMessageBox("您的门票不足~！", delegate
				{
				}, false, false);
				break;
			default:
				QuickEnterGame.Enter(this.parent.ID.Value, -1, -1, "正在进入比赛，请稍候…", ROOM_TYPE.CHALLENGE_MATCH);
				break;
			}
		}


		/// <summary>
		/// Returns false at the first required privilege that the player lacks, and puts its
		/// display name into prompt. A null Privileges list passes.
		/// </summary>
		private bool CheckPrivilege(Config.Match.MatchItem item, ref string prompt)
		{
			if (item.Privileges == null)
			{
				return true;
			}
			if (item.Privileges.Require("qqvip"))
			{
				// The plain-member requirement is also met by super membership, while the super
				// requirement below accepts only super members.
				if (!LocalStorage.VipStatus.HasValue || (!LocalStorage.VipStatus.Value.isQQVip && !LocalStorage.VipStatus.Value.isSuperVip))
				{
					prompt = "QQ会员";
					return false;
				}
			}
			if (item.Privileges.Require("qqsvip") && (!LocalStorage.VipStatus.HasValue || !LocalStorage.VipStatus.Value.isSuperVip))
			{
				prompt = "QQ超级会员";
				return false;
			}
			if (item.Privileges.Require("qqgamecenter") && !LocalStorage.SQMemberStatus)
			{
				prompt = "QQ游戏中心登录用户";
				return false;
			}
			// Either spelling of the key enables this check, and a WXMemberStatus of 1 fails it.
			if (item.Privileges.Require("wcgamecenter") || item.Privileges.Require("wxgamecenter"))
			{
				if (LocalStorage.WXMemberStatus == 1)
				{
					prompt = "微信游戏中心登录用户";
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// Builds the prompt for a Speed click from the privilege result and the ticket stored by
		/// the last refresh. The prompt uses a {name} placeholder, and the doubled braces in
		/// string.Format leave it as literal text to be filled after the branches.
		/// </summary>
		private void SpeedMatchCheckState(MatchItemObject parent)
		{
			string privilegeName = string.Empty;
			bool hasPrivilege = this.CheckPrivilege(parent.item, ref privilegeName);
			
			string message = string.Empty;
			bool showConfirm = false;
			MatchItemMajorButton.Tip_Text_Type SpeedSignUpTicketState = MatchItemMajorButton.Tip_Text_Type.OTHER;

			if (!hasPrivilege)
			{
				message = string.Format("[834509]您还不是{0}，暂时不能报名[-]{{name}}[834509]！[-]", privilegeName);
				showConfirm = false;
			}
			else
			{
				// With no ticket options the row shows free entry, so the click enters at once.
				if (parent.item.TicketInfo == null || parent.item.TicketInfo.Length == 0)
				{
					this.SignupOnSuccess(MatchItemMajorButton.Tip_Text_Type.OTHER);
					return;
				}
				MyBag.Item item = null;
				if (this.speedCurrentTicket.TickedNum <= 0)
				{
					showConfirm = true;
				}

				int tickedID = this.speedCurrentTicket.TickedID;
				item = MyBag.Data.Get(tickedID);
				bool isDefaultChose = false;

				// isDefaultChose stays false unless at least one option has a nonzero count. In
				// that case it is true when option 0 is the stored ticket, which picks the confirm
				// wording over the you-lack-tickets wording.
				for (int i = 0; i < parent.item.TicketInfo.Length; i++)
				{
					if (parent.item.TicketInfo[i].TickedNum != 0)
					{
						isDefaultChose = parent.item.TicketInfo[0].TickedID == this.speedCurrentTicket.TickedID;
						break;
					}
				}

				if (tickedID == 40000001)
				{
					item.Count = ((!LocalStorage.Coin.HasValue) ? 0 : ((int)LocalStorage.Coin.Value));
				}
				if (tickedID == 40000010)
				{
					item.Count = ((!LocalStorage.Diamond.HasValue) ? 0 : ((int)LocalStorage.Diamond.Value));
				}
				// An affordable ticket leads to ENOUGH and a confirmation whose wording depends on
				// the currency. Example: TickedNum 200 for the coin ID with a balance of 300 gives
				// a consume-200-beans prompt.
				if (this.speedCurrentTicket.TickedNum > 0 && item.Count >= this.speedCurrentTicket.TickedNum)
				{
					SpeedSignUpTicketState = MatchItemMajorButton.Tip_Text_Type.ENOUGH;
					showConfirm = true;
					if (tickedID == 40000001)
					{
						if (isDefaultChose)
						{
							message = string.Format("[834509]确定消耗{0}欢乐豆报名[-]{{name}}[834509]吗？[-]", this.speedCurrentTicket.TickedNum);
						}
						else
						{
							message = string.Format("[834509]您没有足够的门票，需要消耗{0}欢乐豆报名[-]{{name}}[834509]吗？[-]", this.speedCurrentTicket.TickedNum);
						}

					}
					else if (tickedID == 40000010)
					{
						if (isDefaultChose)
						{
							message = string.Format("[834509]确定消耗{0}钻石报名[-]{{name}}[834509]吗？[-]", this.speedCurrentTicket.TickedNum);
						}
						else
						{
							message = string.Format("[834509]您没有足够的门票，需要消耗{0}钻石报名[-]{{name}}[834509]吗？[-]", this.speedCurrentTicket.TickedNum);
						}
					}
					else
					{
						message = string.Format("[834509]确定消耗{0}张门票报名[-]{{name}}[834509]吗？（您有{1}张）[-]", this.speedCurrentTicket.TickedNum, item.Count);
					}
				}
				else if (this.speedCurrentTicket.TickedNum > 0 && item.Count < this.speedCurrentTicket.TickedNum)
				{
					if (tickedID == 40000001)
					{
						message = string.Format("[834509]确定消耗{0}欢乐豆报名[-]{{name}}[834509]吗？[-]", this.speedCurrentTicket.TickedNum);
						SpeedSignUpTicketState = MatchItemMajorButton.Tip_Text_Type.LACK_BEAN;
						showConfirm = true;
					}
					else if (tickedID == 40000010)
					{
						message = string.Format("[834509]确定消耗{0}钻石报名[-]{{name}}[834509]吗？[-]", this.speedCurrentTicket.TickedNum);
						SpeedSignUpTicketState = MatchItemMajorButton.Tip_Text_Type.LACK_DIAMOND;
						showConfirm = true;
					}
					else
					{
						message = string.Format("[834509]确定消耗{0}张门票报名[-]{{name}}[834509]吗？（您有{1}张）[-]", this.speedCurrentTicket.TickedNum, item.Count);
						SpeedSignUpTicketState = MatchItemMajorButton.Tip_Text_Type.LACK_TICKET;
						showConfirm = true;
					}
				}
				// The message is still empty only when the stored ticket has TickedNum <= 0. Such
				// a case is treated as having no ticket and gets a one-button box, using
				// HowToGetIfTicketOnly text when it exists.
				if (message.Equals(string.Empty))
				{
					SpeedSignUpTicketState = MatchItemMajorButton.Tip_Text_Type.LACK_TICKET;
					if (parent.item.HowToGetIfTicketOnly != null)
					{
						message = string.Format("[834509]你没有[-]{{name}}[834509]的门票，需要{0}才能获得门票哦！[-]", parent.item.HowToGetIfTicketOnly.Text);
						showConfirm = false;
					}
					else
					{
						message = string.Format("[834509]对不起，你没有[-]{{name}}[834509]的门票。[-]", new object[0]);
						showConfirm = false;
					}
				}
			}
			
			// Fills the placeholder with the match name wrapped in an NGUI colour tag. For
			// example, a match named Speed becomes [E0731B]Speed[-] inside the sentence.
			message = message.Replace("{name}", string.Format("[E0731B]{0}[-]", parent.item.Name));
			// With confirmation, the second callback passes the state computed above on to
			// SignupOnSuccess; without it, the box only closes.
			if (showConfirm)
			{
				UIManager.GetInstance().ShowMessageBox(message, delegate
				{
				}, delegate
				{
					this.SignupOnSuccess(SpeedSignUpTicketState);
				}, false, "quedingbutton", true);
			}
			else
			{
				UIManager.GetInstance().ShowMessageBox(message, delegate
				{
				}, false, true);
			}
		}


		/// <summary>
		/// Inspector-serialized groups for each text row of the button. Each group's Whole object
		/// is switched on or off as one unit, and the fields inside it are then filled with text or
		/// sprites.
		/// </summary>
		public class UIElements
		{
			[Serializable]
			public class TextOnly
			{
				public GameObject Whole;

				public UILabel Label;
			}


			[Serializable]
			public class DescriptionFeeIcon
			{
				public GameObject Whole;

				public UILabel Amount;

				public UISprite Icon;
			}


			[Serializable]
			public class DescriptionTextOnly
			{
				public GameObject Whole;

				public UILabel Label;
			}
		}


		/// <summary>
		/// Shared appearance logic for the Olympic and Challenge paths, covering the background
		/// colour state and the Olympic fee display.
		/// </summary>
		private static class Helpers
		{
			public enum Status
			{
				Disabled,
				Green,
				Blue,
				Yellow
			}


			private const string SPRITE_BUTTON_BG_DISABLE = "list_unavailable";
			
			private const string SPRITE_BUTTON_BG_ENTER = "list_enter";
			
			private const string SPRITE_BUTTON_BG_SIGNUP = "list_signup";
			
			private const string SPRITE_BUTTON_BG_TIP = "list_tip";
			
			private const string SPRITE_BUTTON_ICON_BEAN = "button_icon_bean";
			
			private const string SPRITE_BUTTON_ICON_DIAMOND = "button_icon_diamond";


			/// <summary>
			/// Sets both the sprite and UIButton.normalSprite so the button's state handling keeps
			/// the new background. It also tints only the centre label's effect colour. Disabled
			/// and Yellow turn the UIButton off, while Green and Blue turn it on.
			/// </summary>
			public static void SetStatus(MatchItemMajorButton context, Helpers.Status status)
			{
				UISprite sprite = context.ButtonBackground.gameObject.GetComponent<UISprite>();
				UIButton button = context.ButtonBackground.gameObject.GetComponent<UIButton>();
				switch (status)
				{
				case Helpers.Status.Disabled:
					sprite.spriteName = "list_unavailable"; 
					button.normalSprite = sprite.spriteName;
					context.TextCenter.Label.effectColor = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f); 
					button.enabled = false;
					return;
				case Helpers.Status.Green:
					sprite.spriteName = "list_signup";
					button.normalSprite = sprite.spriteName;
					context.TextCenter.Label.effectColor = new Color(0.13725491f, 0.54901963f, 0.039215688f, 1f);
					button.enabled = true;
					return;
				case Helpers.Status.Blue:
					sprite.spriteName = "list_enter";
					button.normalSprite = sprite.spriteName;
					context.TextCenter.Label.effectColor = new Color(0.05882353f, 0.38039216f, 0.60784316f, 1f);
					button.enabled = true;
					return;
				case Helpers.Status.Yellow:
					sprite.spriteName = "list_tip";
					button.normalSprite = sprite.spriteName;
					context.TextCenter.Label.effectColor = new Color(0.7137255f, 0.33333334f, 0.023529412f, 1f);
					button.enabled = false;
					return;
				default:
					throw new InvalidOperationException();
				}
			}


			/// <summary>
			/// Picks one fee display for Olympic signup. A ticket line is used when the ticket is
			/// affordable, or when tickets are the only fee.
			/// </summary>
			public static void SetSignupAppearance(MatchItemMajorButton context, Olympic.Volatile v)
			{
				NGUITools.SetActive(context.TextCenter.Whole, false);
				NGUITools.SetActive(context.TextTop.Whole, false);
				NGUITools.SetActive(context.DescriptionFeeIcon.Whole, false);
				NGUITools.SetActive(context.DescriptionTextOnly.Whole, false);

				int count = MyBag.Data.Get(v.Fee.TicketID).Count;
				// Example: TicketNum 1 with 0 tickets owned but a BeanNum of 100 skips this branch
				// and shows a bean fee. With both BeanNum and DiamondNum at 0, the ticket line
				// shows even at a count of 0.
				if ((v.Fee.TicketNum > 0 && count >= v.Fee.TicketNum) || (v.Fee.TicketNum > 0 && v.Fee.BeanNum == 0 && v.Fee.DiamondNum == 0))
				{
					NGUITools.SetActive(context.TextTop.Whole, true);
					NGUITools.SetActive(context.DescriptionTextOnly.Whole, true);
					context.DescriptionTextOnly.Label.text = string.Format("门票×[FFEC16]{0}[-]", v.Fee.TicketNum);
					context.DescriptionTextOnly.Label.text += string.Format(", 您有[FFEC16]{0}[-]张", count);
				}
				else
				{
					int amount;
					// Beans take precedence over diamonds, and the amount is the unit price times
					// TicketNum when TicketNum > 0. For example, BeanNum 100 with TicketNum 2
					// gives 200 with the bean icon; an amount of 0 gives the free-signup centre
					// text.
					if (v.Fee.BeanNum > 0)
					{
						amount = v.Fee.BeanNum;
						if (v.Fee.TicketNum > 0)
						{
							amount *= v.Fee.TicketNum;
						}
					}
					else if (v.Fee.DiamondNum > 0)
					{
						amount = v.Fee.DiamondNum;
						if (v.Fee.TicketNum > 0)
						{
							amount *= v.Fee.TicketNum;
						}
					}
					else
					{
						amount = 0;
					}
					if (amount > 0)
					{
						NGUITools.SetActive(context.TextTop.Whole, true);
						NGUITools.SetActive(context.DescriptionFeeIcon.Whole, true);
						context.DescriptionFeeIcon.Icon.spriteName = ((v.Fee.BeanNum <= 0) ? "button_icon_diamond" : "button_icon_bean");
						context.DescriptionFeeIcon.Amount.text = amount.ToString();
					}
					else
					{
						NGUITools.SetActive(context.TextCenter.Whole, true);
						context.TextCenter.Label.text = "免费报名";
					}
				}
			}
		}


		/// <summary>
		/// Click behaviour chosen at refresh time; OnClick throws on any value not listed in its
		/// switch.
		/// </summary>
		private enum ClickAction
		{
			No,
			ChallengeEnterGame,
			OlympicSignup,
			OlympicEnter
		}


		/// <summary>
		/// Outcome that SpeedMatchCheckState passes to SignupOnSuccess. Only LACK_BEAN,
		/// LACK_DIAMOND and LACK_TICKET get their own handling there; every other value enters the
		/// room.
		/// </summary>
		private enum Tip_Text_Type
		{
			LACK_BEAN,
			LACK_DIAMOND,
			LACK_TICKET,
			ENOUGH,
			LACK_ALL,
			OTHER
		}
	}
}
