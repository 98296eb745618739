/*
 * Popup that asks for a phone number or a QQ number for one exchange entry and submits the
 * exchange. Initialize must run first, because it stores the entry that the click handler and
 * validation switch on, and it only accepts Phone and QQ types. On a click, the trimmed input is
 * validated, then passed to Adapter.ItemExchangeExecute as either the phone or the QQ value.
 * Success refreshes the store list and shows a confirmation whose callback closes the popup.
 * Failure shows a message and leaves the popup open for another try.
 */
using UnityEngine;
using System;

namespace ValviDor.Exchange
{
    public class ConfirmPhoneQQPopup : MonoBehaviour
    {
        public UILabel InfoLabel;
        public UIInput InputBox;

        private Config.Exchange.Entry exchangeEntry;

        /// <summary>
        /// personalInfo only pre-fills the input box; when it is null the box keeps whatever value
        /// it already had.
        /// </summary>
        public void Initialize(Config.Exchange.Entry exchangeEntry, PersonalInfo personalInfo = null)
        {
            this.exchangeEntry = exchangeEntry;
            switch(exchangeEntry.Type)
            {
                case PersonalInfo.Type.Phone:
                    {
                        if (personalInfo != null)
                        {
                            InputBox.value = personalInfo.Phone;
                        }
                        break;
                    }
                case PersonalInfo.Type.QQ:
                    {
                        if (personalInfo != null)
                        {
                            InputBox.value = personalInfo.QQNum;
                        }
                        break;
                    }
                default:
                    // Any other entry type, including Real, is rejected here, so this popup is
                    // used only for Phone and QQ entries.
                    throw new InvalidOperationException();
            }
        }


        public void DoExchange_OnClick()
        {
            if (ValidateInputText())
            {
                string specifyPhone = null;
                string specifyQQ = null;
                // The same trimmed text that ValidateInputText checked. Only one of specifyPhone
                // and specifyQQ is set; the other stays null so Adapter applies its default (an
                // empty phone or a QQ of "0").
                var value = InputBox.value.Trim();
                switch (exchangeEntry.Type)
                {
                    case PersonalInfo.Type.Phone:
                        {
                            specifyPhone = value;
                            break;
                        }
                    case PersonalInfo.Type.QQ:
                        {
                            specifyQQ = value;
                            break;
                        }
                }

                Adapter.ItemExchangeExecute(exchangeEntry,specifyPhone, specifyQQ, 
                    () => 
                    {
                        // Unity's overloaded equality makes a destroyed component compare equal to
                        // null. This skips UI work when the popup was destroyed while the request
                        // was still pending.
                        if(this == null || this.gameObject == null)
                        {
                            return;
                        }
                        var exchangeInterface = GameObject.FindObjectOfType<ExchangeInterfaceInStore>();
                        if(exchangeInterface != null)
                        {
                            // Rebuilding reloads bag counts, so the store list reflects the items
                            // this exchange just consumed.
                            exchangeInterface.RebuildEntriesList();
                        }
                        string tip;
                        switch(exchangeEntry.Type)
                        {
                            case PersonalInfo.Type.Phone : 
                                tip = "领取成功啦！话费在24小时内充值到账，请注意查收哦。";
                                break;
                            case PersonalInfo.Type.QQ : 
                                tip = "领取成功啦！Q币在24小时内为您充值，请注意查收哦。";
                                break;
                            default: 
                                throw new InvalidOperationException();
                        }
                        // Close is passed as the message box callback, so the popup is destroyed
                        // from the message box rather than right away.
                        UIManager.GetInstance().ShowMessageBox(tip, Close, false, false);
                    },
                    (errNo, errMsg) => 
                    {
                        if(this == null || this.gameObject == null)
                        {
                            return;
                        }

                        string tip;
                        // A code with a value means the exchange was refused, and the reply
                        // description is shown. A null code comes from Adapter's timeout path and
                        // is shown as a network problem.
                        if(errNo.HasValue)
                        {
                            tip = string.Format("领取失败，请稍后再试。({0})", errMsg);
                        }
                        else
                        {
                            tip = "网络故障，请稍后再试。";
                        }
                        UIManager.GetInstance().ShowMessageBox(tip, () => {}, false, false);
                    }
               );
            }
            else
            {
                UIManager.GetInstance().ShowMessageBox("您输入的号码有误，请检查。", () => {}, false, false);
            }
        }

        public void Close()
        {
            GameObject.Destroy(this.gameObject);
        }

        private bool ValidateInputText()
        {
            // The emptiness check runs before the format check, so blank input is rejected
            // whatever the Phone or QQNum validators would say about it.
            var text = InputBox.value.Trim();
            switch (exchangeEntry.Type)
            {
                case PersonalInfo.Type.Phone :
                {
                    return !PersonalInfo.Validator.EmptyTrimmed(text) && PersonalInfo.Validator.Phone(text);
                }
                case PersonalInfo.Type.QQ :
                {
                    return !PersonalInfo.Validator.EmptyTrimmed(text) && PersonalInfo.Validator.QQNum(text);
                }
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
