using UnityEngine;

namespace ValviDor.Exchange
{
	/// <summary>
	/// One row of the prize list. SetInfo must run before the click handler, since both read
	/// configEntry and myUseItem.
	/// </summary>
	public class ExchangeItemInStore : MonoBehaviour
	{
		public UILabel Name;
		public UILabel InfoLabel;
		public UITexture Icon;
		public GameObject Btn_Exchange;
		public UILabel Btn_ExchangeLabel;

		[HideInInspector]
		public ExchangeInterfaceInStore parent;

		private Config.Exchange.Entry configEntry;

		[HideInInspector]
		public MyBag.Item myUseItem;

		/// <summary>
		/// A grey sprite and a disabled UIButton both follow from UseItemCount &gt;
		/// myUseItem.Count; an equal count is enough to redeem.
		/// </summary>
		public void SetInfo(Config.Exchange.Entry configEntry, MyBag.Item myUseItem)
		{
			this.configEntry = configEntry;
			this.myUseItem = myUseItem;

			// Set labels.
			this.Name.text = configEntry.GetItemName;
			this.InfoLabel.text = string.Format("券×{0} 您有{1}张", configEntry.UseItemCount, myUseItem.Count);

			// Set the sprite of the exchange button.
			this.Btn_Exchange.GetComponent<UIButton>().normalSprite =
				configEntry.UseItemCount > myUseItem.Count
				? "small_Btn_popup_grey"
				: "small_Btn_popup_green";

			// Take care of the colors.
			if(Btn_Exchange.GetComponent<UIButton>().normalSprite == "small_Btn_popup_grey")
			{
				// Only the grey case sets effectColor, so a reused row keeps the grey outline
				// after it turns green.
				Btn_ExchangeLabel.effectColor = new Color(0x56/255f, 0x56/255f, 0x56/255f, 1f);
			}

			// Disable the UIButton when the conditions are not met.
			this.Btn_Exchange.GetComponent<UIButton>().enabled =
				configEntry.UseItemCount <= myUseItem.Count;

			// Fetch the icon.
			if(configEntry.GetItemIcon.StartsWith("https://") || configEntry.GetItemIcon.StartsWith("http://")) {
				ImageProvider.Instance.SetRemoteImage(
					this.Icon,
					configEntry.GetItemIcon,
					false,
					false
					);
			}
			else {
				ImageProvider.Instance.SetLocalImage(this.Icon, configEntry.GetItemIcon);
			}
		}

		/// <summary>
		/// Not enough vouchers shows an error without any network call. Otherwise it fetches
		/// personal info first, because every prize type needs a phone, QQ or postal detail.
		/// </summary>
		public void ExchangeButton_OnClick()
		{
			// ItemList and BagItemNum all in MyBag::Item class
			if (myUseItem.Count < configEntry.UseItemCount)
			{
				switch ((Type)configEntry.Type)
				{
				case Type.Parcel:
					// The mask stays up while ShowError_NoUseItem_Start may fetch match data;
					// ShowError_NoUseItem_Action hides it.
					parent.ToggleLoadingLayer(true);
					ShowError_NoUseItem_Start();
					break;

				case Type.QB:
					parent.ToggleLoadingLayer(true);
					ShowError_NoUseItem_Start();
					break;

				case Type.MobilePhoneBalance:
					parent.ToggleLoadingLayer(false);	// Hide the transparent mask in case the player dismisses the message box.

					var message = string.Format("需要“话费领奖卡”×{0}个，\n您有“话费领奖卡”×{1}个，\n快去参加到比赛中去获取吧！", configEntry.UseItemCount, myUseItem.Count);
					UIManager.GetInstance().ShowMessageBox(
						message, () => { /* Just dismiss message box */ }, () => {
							// Transfer to Lobby::Match.
							// Hide store interface, open Lobby::Match in the corresponding pattern.
							UIManager.GetInstance()
								.HideWindow(
									WindowID.WindowID_Shop,
									() =>
									{
										Lobby.Match.MatchLobbyPanel.Type = Lobby.Match.MatchType.Olympic;
										Singleton<UIEventManager>.Instance.FromModeSelect_ToMatchLobby();
									}
								);
						},
						false, "getbtn", false
					);
					break;
				}

				// Any other Type with too few vouchers does nothing at all.
				return;
			}

			// Show the transparent mask when there is network communication.
			parent.ToggleLoadingLayer(true);

			// Get the user's phone and QQ numbers, then display a specific personal info popup.
			Adapter.RegisterInfoGet(
				// Success.
				(bool isSet, PersonalInfo info) =>
				{
					// The mask would have been hidden.
					parent.ToggleLoadingLayer(false);

					// Each popup is seeded with the saved info only when isSet is true; otherwise
					// it gets null and opens with an empty form.
					switch ((Type)configEntry.Type)
					{
					case Type.MobilePhoneBalance:
						var root1 = UIManager.GetInstance().uiroot;
						var ConfirmBox1 = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangeConfirmPhoneQQPopup");
						var Content1 = NGUITools.AddChild(root1.gameObject, ConfirmBox1);
						var ContentCore1 = Content1.GetComponent<ConfirmPhoneQQPopup>();
						var inputLabel1 = string.Format("请输入手机号码");
						var infoLabel1 = string.Format("需要“话费领奖卡”×{0}个，\n您有“话费领奖卡”×{1}个，\n领奖前请确认您的手机号码。",
						                               configEntry.UseItemCount, myUseItem.Count);
						Content1.GetComponent<ConfirmPhoneQQPopup>().InputBox.GetComponent<UILabel>().text = inputLabel1;
						Content1.GetComponent<ConfirmPhoneQQPopup>().InfoLabel.text = infoLabel1;
						if(isSet) {
							ContentCore1.Initialize(configEntry, info);
						}
						else {
							ContentCore1.Initialize(configEntry, null);
						}
						break;

					case Type.QB:
						var root2 = UIManager.GetInstance().uiroot;
						var ConfirmBox2 = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangeConfirmPhoneQQPopup");
						var Content2 = NGUITools.AddChild(root2.gameObject, ConfirmBox2);
						var ContentCore2 = Content2.GetComponent<ConfirmPhoneQQPopup>();
						var inputLabel2 = string.Format("请输入QQ号码");
						var infoLabel2 = string.Format("领取{0}，领取前请确认您的QQ号码。", configEntry.GetItemName);
						Content2.GetComponent<ConfirmPhoneQQPopup>().InputBox.GetComponent<UILabel>().text = inputLabel2;
						Content2.GetComponent<ConfirmPhoneQQPopup>().InfoLabel.text = infoLabel2;
						if(isSet) {
							ContentCore2.Initialize(configEntry, info);
						}
						else {
							ContentCore2.Initialize(configEntry, null);
						}
						break;

					// A postal prize cannot go ahead without saved personal info, so the player is
					// sent to the personal info form instead.
					case Type.Parcel:
						// If the user haven't set his personal info yet, ask the user to fill the form first.
						if(isSet) {
							// Call the window.
							var root3 = UIManager.GetInstance().uiroot;
							var personalInfoBoxGo = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangePersonalInfoPopup");
							var personalInfoBoxComp = NGUITools.AddChild(root3.gameObject, personalInfoBoxGo);
							var personalInfoBox = personalInfoBoxComp.GetComponent<PersonalInfoPopup>();
							personalInfoBox.Initialize(configEntry, info);
						}
						else {
							UIManager.GetInstance().ShowMessageBox(
								"要填写个人信息才能领取实物哦，快去填写个人信息再来领奖吧！",
								() => {},
								// OnButtonPressed_Yes: The player wants to fill his personal info now.
								() => {
									// Call the popup.
									parent.PersonalInfo_OnClick();
								},
								false,
								"quedingbutton",
								false
							);
						}
						break;

					default:
						// Only these three prize types can be redeemed. Any other Type value
						// throws inside the success callback.
						throw new System.InvalidOperationException();
					}
				},
				// Error.
				() =>
				{
					parent.ToggleLoadingLayer(false);
					ShowError_NetworkError();
				}
			);
		}

		/// <summary>
		/// The match name is used only when MatchSeriesID is nonzero and that match is open for
		/// signup or entry. Every other path, including a thrown exception, shows the plain
		/// message.
		/// </summary>
		private void ShowError_NoUseItem_Start()
		{
			// Has match information?
			if(configEntry.MatchSeriesID != 0) {
				// Fetch the corresponding match's info.
				Olympic.VolatileProvider.FetchOlympicVolatile(
					// Success.
					() =>
					{
						try {
							var matchVolatile = Olympic.VolatileProvider.Get(configEntry.MatchSeriesID);
							if(matchVolatile != null) {
								if(matchVolatile.Status == Olympic.Status.OpenForSignup || matchVolatile.Status == Olympic.Status.OpenForEnter) {
									var matchConfig = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
									var matchDetail = matchConfig.GetMatch((uint)configEntry.MatchSeriesID);
									ShowError_NoUseItem_Action(matchDetail.Name);
								} else {
									ShowError_NoUseItem_Action();
								}
							}
							else {
								ShowError_NoUseItem_Action();
							}
						} catch(System.Exception) {
							ShowError_NoUseItem_Action();
						}
					},
					// Error: just proceed without match name.
					() =>
					{
						ShowError_NoUseItem_Action();
					}
				);
			} else {
				ShowError_NoUseItem_Action();
			}
		}

		/// <summary>
		/// A null matchName gives the plain message. A name gives a coloured message with a button
		/// that leads to the Olympic match lobby.
		/// </summary>
		private void ShowError_NoUseItem_Action(string matchName = null)
		{
			parent.ToggleLoadingLayer(false);

            if (matchName == null)
            {
                UIManager.GetInstance().ShowMessageBox("您没有足够的领奖券啦！", () => { /* Just dismiss the message box. */ }, false, false);
            }
            else
            {
                var UIEventMgr = UnityEngine.Object.FindObjectOfType<UIEventManager>();
                var message = string.Format("[834509]您没有足够的领奖券啦，快去参加[-][E0731B]{0}[-][834509]获取领奖券吧！[-]", matchName);
                if (UIEventMgr != null)
                {
                    UIManager.GetInstance().ShowMessageBox(
                        message,
			            () => { /* Just dismiss the message box. */ },
			            () => {
				            // Close the exchange / store interface.
				            UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop, null);

				            // See if Lobby2048 Boot has done initialized.
				            var match_lobby = GameObject.FindObjectOfType<Lobby.Match.MatchTypeTab>();
				            // If a MatchTypeTab already exists, the match lobby is built and only
				            // needs its tab switched; otherwise the lobby type is set before
				            // navigating there.
				            if (match_lobby != null)
				            {
					            EventCenter.RaiseEvent(EventID.Event_MatchTabChange, Lobby.Match.MatchType.Olympic);
				            }
				            else
				            {
					            // Flip to Lobby2048.
					            Lobby.Match.MatchLobbyPanel.Type = Lobby.Match.MatchType.Olympic;
					            UIEventMgr.XuanChangToMatch();
				            }
			            },
			            false, "getbtn", true
		             );
                }
                else
                {
                    // Without a UIEventManager there is nowhere to navigate, so only the message
                    // is shown.
                    UIManager.GetInstance().ShowMessageBox(message, () => { /* Just dismiss the message box. */ }, false, true);
                }
            }
		}

		private void ShowError_NetworkError()
		{
			var message = "网络故障，请稍后再试。";
			UIManager.GetInstance().ShowMessageBox(message, () => { /* Just dismiss message box */ }, false, false);
		}
	}
}
