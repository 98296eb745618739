using UnityEngine;

namespace ValviDor.Exchange
{
    /// <summary>
    /// The personal info form of the voucher exchange. Saving stores the details on the server;
    /// opened for a real prize, a save then also redeems that prize.
    /// </summary>
    public class PersonalInfoPopup : MonoBehaviour
    {
        public UIInput PhoneInput;
        public UIInput QQNumInput;
        public UIInput IDCardInput;

        private Config.Exchange.Entry exchangeEntry;

        /// <summary>
        /// Without an entry, saving only stores the details and then closes the popup.
        /// </summary>
        public void Initialize()
        {
            Initialize(null, null);
        }

        public void Initialize(PersonalInfo personalInfo)
        {
            Initialize(null, personalInfo);
        }

        public void Initialize(Config.Exchange.Entry exchangeEntry, PersonalInfo personalInfo)
        {
            this.exchangeEntry = exchangeEntry;
            // A null personalInfo leaves the inputs as they are.
            if (personalInfo != null)
            {
                PhoneInput.value = personalInfo.Phone;
                QQNumInput.value = personalInfo.QQNum;
                IDCardInput.value = personalInfo.IDCard;
            }
        }

        public void Save_OnClick()
        {
            var info = new PersonalInfo();
            info.Phone = PhoneInput.value.Trim();
            info.QQNum = QQNumInput.value.Trim();
            info.IDCard = IDCardInput.value.Trim();
            // The ID card is only checked for being empty after trimming; the phone and QQ number
            // go through their validators.
            if (!PersonalInfo.Validator.Phone(info.Phone) || !PersonalInfo.Validator.QQNum(info.QQNum) || PersonalInfo.Validator.EmptyTrimmed(info.IDCard))
            {
                UIManager.GetInstance().ShowMessageBox("您输入的信息有误，请检查。", () => {}, false, false);
                return;
            }

            Adapter.RegisterInfoPut(info,
                () =>
                {
                    // The reply can arrive after Close. Unity's == reports a destroyed object as
                    // null, so nothing is shown then.
                    if (this == null || this.gameObject == null)
                    {
                        return;
                    }
                    if (exchangeEntry == null)
                    {
                        UIManager.GetInstance().ShowMessageBox("个人信息已保存。", Close, false, false);
                        return;
                    }
                    // The prize is redeemed only after the save succeeds. An error without errNo
                    // is shown as a network failure.
                    Adapter.ItemExchangeExecute(exchangeEntry, null, null,
                        () => UIManager.GetInstance().ShowMessageBox("领取成功啦！奖品将按您填写的信息寄出。", Close, false, false),
                        (errNo, errMsg) => UIManager.GetInstance().ShowMessageBox(errNo.HasValue ? string.Format("领取失败，请稍后再试。({0})", errMsg) : "网络故障，请稍后再试。", () => {}, false, false));
                },
                () => UIManager.GetInstance().ShowMessageBox("网络故障，请稍后再试。", () => {}, false, false));
        }

        public void Close()
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
