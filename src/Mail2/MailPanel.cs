/*
 * Drives the mail window: two tabs of friend and system mail, the list of MailItemObject rows, the
 * unread badges, and the friend-mail controls for receiving all beans and giving beans.
 * InitWindowOnAwake subscribes to the Data events and the give-bean event, and OnDestroy removes
 * the same handlers. Assigning currentTab rebuilds the top bar and the list. ShowWindow may preset
 * the tab, and ShowFinish picks a default and calls Data.Fetch; the OnFetched subscription
 * rebuilds the list again. Rows call back into Loading, Animation_Receive,
 * AfterDestroyingReceivedMail and SetGetAllFriendMailBtn after a receive.
 */
using Apollo;
using ValviDor.Effect;
using static Mail2.Mail;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Mail2
{
    public class MailPanel : UIBaseWindow
    {
        private GameObject _giveBeanIcon;
        private GameObject _getAllFriendMailBtn;
        private Transform _friendMailTip;
        // Give bean dot indicates tipping other friends big for their bean.
        private GameObject _giveBeanDot;

        private bool _Loading = false;

        /// <summary>
        /// Starts at the enum's default value, and ShowFinish treats Type.None as no tab chosen
        /// yet.
        /// </summary>
        private Type _currentTab;

        /// <summary>
        /// Setting Loading also shows or hides LoadingAnimationObject, so the spinner always
        /// matches the flag. MailItemObject reads the flag to refuse overlapping requests.
        /// </summary>
        [HideInInspector]
        public bool Loading
        {
            get
            {
                return _Loading;
            }

            set
            {
                _Loading = value;

                NGUITools.SetActive(LoadingAnimationObject, _Loading);
            }
        }

        /// <summary>
        /// Every assignment, even of the same value, rebuilds the top bar and the whole list, so
        /// each tab click and each ShowWindow with a tab redraws everything.
        /// </summary>
        private Type currentTab
        {
            get
            {
                return _currentTab;
            }
            set
            {
                _currentTab = value;

                RefreshTopBar();
                RefreshList();
            }
        }

        public UIGrid MailListGrid;
        public GameObject MailBoxEmptyIconObject;
        public UIScrollView MailListScrollView;
        public UILabel FriendMailChancesLeftLabel;
        public UILabel SystemMailTips;
        public GameObject LoadingAnimationObject;

        public GameObject GiveBeanPrefab;
        public GameObject MailItemPrefab;
        //邮箱摘要数量
        public GameObject SystemMailNum;
        public GameObject FriendMailNum;
        // Logo of bottom which is show with system mail
        public GameObject LineBottom;
        // Tab in friend mail
        public UIGrid FriendTabGrid;
        public GameObject FriendLine;

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();

            windowID = WindowID.WindowID_Mail;
            // Child paths are fixed strings; if the hierarchy differs, Find returns null and
            // .gameObject throws during awake.
            _giveBeanIcon = transform.Find("Panel/FriendMailControls/Grid/AskBean").gameObject;
            UIEventListener.Get(_giveBeanIcon).onClick = ShowPresentBeanUI;
            _getAllFriendMailBtn = transform.Find("Panel/FriendMailControls/Grid/GetAllFriendMailBtn").gameObject;
            UIEventListener.Get(_getAllFriendMailBtn).onClick = OnClick_FriendReceiveAllButton;
            _friendMailTip = transform.Find("Panel/FriendMailControls/Tip");
            _giveBeanDot = transform.Find("Panel/BackgroundBoard/GiveBeanDot").gameObject;

            // The handlers are registered on Data's events, so they keep running while the window
            // is hidden, until OnDestroy removes them.
            Data.OnAnyChange += UpdateFriendMailChancesLeft;
            Data.OnFetched += RefreshList;
            Data.OnFriendFetched += RefreshMailNum;
            Data.OnSystemFetched += RefreshMailNum;
            Data.OnRemoveOne += OnRemoveMial;

            // When scrolling stops, the grid re-lays out its children.
            MailListScrollView.onStoppedMoving = delegate
            {
                MailListGrid.Reposition();
            };

            EventCenter.AddEventHandler(EventID.Event_GiveBeanInfoListChanged, EventHandler);
        }

        public override void InitWindowData()
        {
            windowData.AniType = UIWindowAnimationType.TwScale;
        }

        public override void ShowWindow(object[] data)
        {
            base.ShowWindow(data);

            Loading = false;

            // data[0] must unbox as int before the cast to Type, or the cast throws
            // InvalidCastException. The tab is set here from whatever Data already holds.
            if (data != null && data.Length > 0)
            {
                currentTab = (Type)(int)data[0];
            }
        }

        //动效完毕默认物价Tab
        public override void ShowFinish()
        {
            // Only chooses a tab when ShowWindow did not pass one.
            if (currentTab == Type.None)
            {
                currentTab = Auxiliary.TabOnLoad();
            }
            GameManager.GetTsdkManager().QueryFriendBeanList();
            Data.Fetch();
            UpdateFriendMailChancesLeft();
        }
        //点击tab按钮时邮箱切换
        public void ToggleTab(Type type)
        {
            currentTab = type;
        }

        public void OnClick_FriendMailTab()
        {
            currentTab = Type.FriendMail;
        }

        public void OnClick_SystemMailTab()
        {
            currentTab = Type.SystemMail;
        }

        public void OnClick_FriendReceiveAllButton(GameObject go)
        {
            // This path sets Loading without checking it first and relies on the third callback to
            // clear it.
            Loading = true;

            Data.FriendReceiveAll(
                totalBeans => 
                {
                    // totalBeans is shown in the Receive window as a bean reward; the button's
                    // visibility is then recomputed from the updated Data.
                    Animation_ReceiveAllFriendMail(totalBeans);
                    SetGetAllFriendMailBtn();
                },
                errNo => 
                {
                    string text = "出错了，请稍后再试。";
                    if (errNo.HasValue)
                    {
                        text += string.Format("({0})", errNo.Value);
                    }
                    UIManager.GetInstance().ShowMessageBox(text, () => { }, false, false);
                }, 
                () => 
                {
                    Loading = false;
                }
            );
        }

        public void OnClick_CloseButton()
        {
            HideWindow();
        }

        public void UpdateFriendMailChancesLeft()
        {
            FriendMailChancesLeftLabel.text = string.Format("今天还可以领取{0}次好友赠送的欢乐豆！", Data.FriendMailRemainingChances);
        }

        public void AfterDestroyingReceivedMail()
        {
            ShowOrHideEmptyTip();
            // repositionNow defers the layout to the grid's next update rather than doing it in
            // this call.
            MailListGrid.repositionNow = true;
        }

        /// <summary>
        /// Maps the received mail to the Receive window's icon type, amount and optional item id.
        /// Friend mail takes RewardAmount, with the icon chosen by reward type. System mail passes
        /// RewardItemID with the default icon. Any other type shows one generic item.
        /// </summary>
        public void Animation_Receive(Mail mail)
        {
            Receive.IconType iconType;
            string iconDescriptionLabelText = null;
            int amount;
            int? itemID = null;
            if (mail.Type == Type.FriendMail)
            {
                
                amount = mail.FriendMailDetails.RewardAmount;
                switch (mail.FriendMailDetails.Reward)
                {
                    case FriendMail.Type.Bean:
                        iconType = Receive.IconType.Bean;
                        break;
                    case FriendMail.Type.Charm:
                        iconType = Receive.IconType.Charm;
                        iconDescriptionLabelText = "魅力值";
                        break;
                    default:
                        iconType = Receive.IconType.Default;
                        iconDescriptionLabelText = "游戏物品";
                        break;
                }
            }
            else if (mail.Type == Type.SystemMail)
            {
                amount = mail.SystemMailDetails.RewardAmount;
                itemID = mail.SystemMailDetails.RewardItemID;
                iconType = Receive.IconType.Default;
            }
            else
            {
                iconType = Receive.IconType.Default;
                iconDescriptionLabelText = "游戏物品";
                amount = 1;
            }

            // BUG 26472 防止出现“魅力值领取+0”的情况
            if (iconType == Receive.IconType.Charm && amount <= 0)
            {
                // A charm amount of zero or less skips the Receive window. Zero appends the "no
                // change" wording, and a negative amount such as -3 appends " -3".
                string message = "礼物领取成功，您的魅力值";

                if (amount == 0)
                {
                    message += "没有变化";
                }
                else if (amount < 0)
                {
                    message += string.Format(" {0}", amount);
                }

                UIManager.GetInstance().ShowMessageBox(message, () => { }, false, false);
                return;
            }

            // The result is cast with as, so if the shown window is not a Receive the icon is
            // simply not set.
            var receive = UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive) as Receive;
            if (receive)
            {
                receive.SetIcon(itemID, iconType, amount);
            }
        }

        public IEnumerator Animation_Receive_Destroy(GameObject go)
        {
            // As a coroutine, this waits 1.5 seconds, destroys the given object, then unloads
            // assets that are no longer referenced. Clearing go only drops the local reference.
            float seconds = 1.5f;
            yield return new WaitForSeconds(seconds);
            GameObject.Destroy(go);
            go = null;
            Resources.UnloadUnusedAssets();
        }

        public void Animation_ReceiveAllFriendMail(int rewardAmount)
        {
            // Receive-all always reports beans, with no item id.
            var iconType = Receive.IconType.Bean;
            var receive = UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive) as Receive;
            if (receive == null)
            {
                return;
            }
            receive.SetIcon(null, iconType, rewardAmount);
        }

        private void RefreshList()
        {
            // Clearing first keeps rows from piling up across rebuilds. The empty tip is decided
            // from the Data list counts, not from rows in the grid.
            ClearList();
            ShowOrHideEmptyTip();

            if (NoMailForCurrentType() == false)
            {
                var mails = MailsForCurrentType();
                Logger.Log("currentTab={0},mails.Count={1}",currentTab.ToString(),mails.Count);

                for (int i = 0; i < mails.Count; i++)
                {
                    Mail mail = mails[i];
                    GameObject newMailObject = NGUITools.AddChild(MailListGrid.gameObject, MailItemPrefab);
                    var mailItemObject = newMailObject.GetComponent<MailItemObject>();
                    mailItemObject.SetPanel(this);
                    mailItemObject.Mail = mail;
                    // Gives each row a starting position one cellHeight apart; with cellHeight
                    // 100, the third mail (i = 2) starts at y = -200. repositionNow below then
                    // lays them out on the grid's next update.
                    newMailObject.transform.localPosition = new Vector3(0, -(MailListGrid.cellHeight * i), 0);
                }

            }
            else
            {
                Logger.Log("NoMailForCurrentType=true");
            }

            // Recomputed on every rebuild because the receive-all button depends on the current
            // friend mails and remaining chances.
            SetGetAllFriendMailBtn();
            MailListGrid.repositionNow = true;
        }

        /*
         * 判断角标所在邮箱种类
         */
        private void RefreshMailNum()
        {

            // Guests get only the system badge, placed at a different position from the non-guest
            // layout, and the friend badge is left untouched.
            bool isGuestLogin = LoginManager.CurrentPlatform == ApolloPlatform.Guest;
            if (isGuestLogin)
            {
                InitSystemMailNum();
                SystemMailNum.transform.localPosition = new Vector3(88,302,0);
                return;
            }
            if (Data.FriendMails.Count == 0)
            {
                FriendMailNum.gameObject.SetActive(false);
                FriendMailNum.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                FriendMailNum.gameObject.SetActive(true);
                // More than nine mails switches to the wider two-digit sprite; for example, 12
                // mails shows "redpot_2number" with label "12". MakePixelPerfect resizes the
                // sprite to its new image.
                if(Data.FriendMails.Count>9)
                {
                    FriendMailNum.GetComponent<UISprite>().spriteName = "redpot_2number";
                    FriendMailNum.GetComponent<UISprite>().MakePixelPerfect();
                }
                else
                {
                    FriendMailNum.GetComponent<UISprite>().spriteName = "redpot_1number";
                    FriendMailNum.GetComponent<UISprite>().MakePixelPerfect();
                }
                FriendMailNum.transform.Find("Label").GetComponent<UILabel>().text = Data.FriendMails.Count.ToString();
            }
            
            InitSystemMailNum();
            SystemMailNum.transform.localPosition = new Vector3(209, 276, 0);
        }

        /// <summary>
        /// Follows the same rule as the friend badge: hidden when there is no system mail,
        /// otherwise the one- or two-digit sprite with the count. The caller sets its position.
        /// </summary>
        private void InitSystemMailNum()
        {
            // System mail
            if (Data.SystemMails.Count == 0)
            {
                SystemMailNum.gameObject.SetActive(false);
            }
            else
            {
                SystemMailNum.gameObject.SetActive(true);
                if (Data.SystemMails.Count > 9)
                {
                    SystemMailNum.GetComponent<UISprite>().spriteName = "redpot_2number";
                    SystemMailNum.GetComponent<UISprite>().MakePixelPerfect();
                }
                else
                {
                    SystemMailNum.GetComponent<UISprite>().spriteName = "redpot_1number";
                    SystemMailNum.GetComponent<UISprite>().MakePixelPerfect();
                }
                SystemMailNum.transform.Find("Label").GetComponent<UILabel>().text = Data.SystemMails.Count.ToString();
            }
        }

        private void RefreshTopBar()
        {
            // The four control objects are looked up by path on every call.
            var topBarObject = transform.Find("Panel/TopBar").gameObject;
            var controlsGuestObject = transform.Find("Panel/Controls_Guest").gameObject;
            var friendMailControlsObject = transform.Find("Panel/FriendMailControls").gameObject;
            var systemMailControlsObject = transform.Find("Panel/SystemMailControls").gameObject;

            bool isGuestLogin = LoginManager.CurrentPlatform == ApolloPlatform.Guest;
            if (isGuestLogin == false)
            {
                NGUITools.SetActive(topBarObject, true);
                NGUITools.SetActive(controlsGuestObject, false);

                // Only the two mail tabs are handled; any other value, such as Type.None, leaves
                // both control groups as they were.
                switch (currentTab)
                {
                    case Type.FriendMail:
                        NGUITools.SetActive(friendMailControlsObject, true);
                        NGUITools.SetActive(systemMailControlsObject, false);
                        SetGetAllFriendMailBtn();
                        break;

                    case Type.SystemMail:
                        NGUITools.SetActive(systemMailControlsObject, true);
                        NGUITools.SetActive(friendMailControlsObject, false);
                        break;
                }
            }
            else  // Guest login
            {
                NGUITools.SetActive(topBarObject, false);
                NGUITools.SetActive(controlsGuestObject, true);
                NGUITools.SetActive(friendMailControlsObject, false);
                NGUITools.SetActive(systemMailControlsObject, false);
                // Guest always have not give bean dot.
                _giveBeanDot.SetActive(false);
            }
        }

        // Get all bean btn is the same as friend mail tip.
        public void SetGetAllFriendMailBtn()
        {
            // The button starts hidden and is shown only if remaining chances are above zero and
            // at least one friend mail carries a Bean reward, so charm-only mail keeps it hidden.
            // RefreshFriendGrid follows because the tip's position depends on the button's
            // visibility.
            NGUITools.SetActive(_getAllFriendMailBtn, false);
            if (Data.FriendMails.Count > 0 && Data.FriendMailRemainingChances > 0)
            {
                for(int i = 0; i < Data.FriendMails.Count; ++i)
                {
                    if(Data.FriendMails[i].FriendMailDetails.Reward == FriendMail.Type.Bean)
                    {
                        NGUITools.SetActive(_getAllFriendMailBtn, true);
                        break;
                    }
                }
            }

            RefreshFriendGrid();
        }

        private void ClearList()
        {
            // Rows are deactivated before Destroy because Destroy only takes effect at the end of
            // the frame. GetComponentsInChildren without true skips inactive objects, so
            // deactivated rows are not visited again.
            foreach (var mailItemObject in MailListGrid.GetComponentsInChildren<MailItemObject>())
            {
                mailItemObject.gameObject.SetActive(false);
                Destroy(mailItemObject.gameObject);
            }

            MailListGrid.GetComponent<UIGrid>().GetChildList().Clear();

            // Resetting the scroll view's position, clip offset and scroll state makes a new list
            // start at the top.
            MailListScrollView.transform.localPosition = new Vector3(-474, 200, 0);
            MailListScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            MailListScrollView.ResetPosition();
        }

        
        private void ShowOrHideEmptyTip()
        {
            // The empty icon and the list are shown exclusively of each other, and the per-tab tip
            // or chances label follows the list.
            bool noMail = NoMailForCurrentType();

            MailBoxEmptyIconObject.SetActive(noMail ? true : false);
            MailListScrollView.gameObject.SetActive(noMail ? false : true);
            LineBottom.SetActive(noMail ? false : true);
            switch (currentTab)
            {
                case Type.SystemMail:
                    SystemMailTips.gameObject.SetActive(noMail ? false : true);
                    break;
                case Type.FriendMail:
                    FriendMailChancesLeftLabel.gameObject.SetActive(noMail ? false : true);
                    // LineBottom has just changed, and RefreshFriendGrid derives FriendLine from
                    // it.
                    RefreshFriendGrid();
                    break;
            }
        }

        private bool NoMailForCurrentType()
        {
            return MailsForCurrentType().Count() == 0;
        }

        private System.Collections.Generic.List<Mail> MailsForCurrentType()
        {
            // Returns the Data lists for the two mail tabs. Any other tab gets a new empty list,
            // which makes it show as empty.
            switch (currentTab)
            {
                case Type.FriendMail:
                    return Data.FriendMails;
                case Type.SystemMail:
                    return Data.SystemMails;
                default:
                    // Just make compiler not complaint....
                    return new System.Collections.Generic.List<Mail>();
            }
        }

        public void ShowPresentBeanUI(GameObject go)
        {
            var options = LocalStorage.GiveBeanInfoList;
            // Does nothing when there are no give-bean entries; otherwise it opens GiveBean, calls
            // SetInfo on it and hides the mail window.
            if (options.Count > 0)
            {
                var tmp = UIManager.GetInstance().ShowWindow(WindowID.WindowID_GiveBean);
                var panel = tmp as GiveBean;
                panel.SetInfo();

                HideWindow();
            }
        }

        public void OnGetFetchRelationChainFaild()
        {
            Logger.Log("ShowPresentBeanUI OnGetFetchRelationChainFaild");
        }

        private void RefreshFriendGrid()
        {
            // FriendLine is shown exactly when LineBottom is not active in the hierarchy. The tip
            // moves to x = -180 when both the receive-all button and the give-bean icon are shown,
            // and to x = 0 otherwise, keeping its y.
            FriendTabGrid.repositionNow = true;
            FriendLine.SetActive(!LineBottom.activeInHierarchy);
            if (_getAllFriendMailBtn.activeSelf && _giveBeanIcon.activeSelf)
            {
                _friendMailTip.localPosition = new Vector3(-180, _friendMailTip.localPosition.y, 0);
            }
            else
            {
                _friendMailTip.localPosition = new Vector3(0, _friendMailTip.localPosition.y, 0);
            }
        }

        private void OnRemoveMial(Mail mail)
        {
            // Only the badges are refreshed here; MailItemObject removes the row of a received
            // mail itself.
            RefreshMailNum();
        }
        private void EventHandler(object[] param)
        {
            // Both are hidden first, so a null or empty give-bean list leaves them hidden. The
            // friend grid is then re-laid out for the tip position.
            _giveBeanIcon.SetActive(false);
            _giveBeanDot.SetActive(false);


            if (LocalStorage.GiveBeanInfoList != null
                && LocalStorage.GiveBeanInfoList.Count > 0)
            {
                _giveBeanIcon.SetActive(true);
                _giveBeanDot.SetActive(true);
                FriendLine.SetActive(!LineBottom.activeInHierarchy);
            }

            RefreshFriendGrid();
        }
        void OnDestroy()
        {
            // Removes exactly the handlers added in InitWindowOnAwake; without this, Data and
            // EventCenter would keep calling into a destroyed panel.
            Data.OnAnyChange -= UpdateFriendMailChancesLeft;
            Data.OnFetched -= RefreshList;
            Data.OnFriendFetched -= RefreshMailNum;
            Data.OnSystemFetched -= RefreshMailNum;
            Data.OnRemoveOne -= OnRemoveMial;
            EventCenter.RemoveEventHandler(EventID.Event_GiveBeanInfoListChanged, EventHandler);
        }

        private static class Auxiliary
        {
            public static Type TabOnLoad()
            {
                // For non-guests, no friend mail, including no mail at all, selects the system
                // tab, and no system mail selects the friend tab. With both, the first entry of
                // each list is compared by SendAt. The lifted > on nullable DateTime is false if
                // either value is null, so that case also picks the system tab. Guests always get
                // the system tab.
                bool isGuestLogin = LoginManager.CurrentPlatform == ApolloPlatform.Guest;
                if (isGuestLogin == false)
                {
                    if (Data.FriendMails.Count == 0 && Data.SystemMails.Count == 0)
                    {
                        return Type.SystemMail;
                    }
                    else if (Data.FriendMails.Count == 0)
                    {
                        return Type.SystemMail;
                    }
                    else if (Data.SystemMails.Count == 0)
                    {
                        return Type.FriendMail;
                    }
                    else
                    {
                        var lastSystemMail = Data.SystemMails.First();
                        var lastFriendMail = Data.FriendMails.First();
                        // Get the last mail
                        return lastFriendMail.SendAt > lastSystemMail.SendAt ? Type.FriendMail : Type.SystemMail;
                    }
                }
                else
                {
                    return Type.SystemMail;
                }
            }

            private static string TimeSpanText(Mail mail)
            {
                // Uses the same unit choice and edge cases as MailItemObject.Helpers.TimeSpanText.
                if (mail.SendAt.HasValue)
                {
                    var span = System.DateTime.Now - mail.SendAt.Value;
                    if (span.Days > 0)
                    {
                        return string.Format("{0}天前", (int)span.TotalDays);
                    }
                    else if (span.Hours > 0)
                    {
                        return string.Format("{0}小时前", (int)span.TotalHours);
                    }
                    else if (span.Minutes > 0)
                    {
                        return string.Format("{0}分钟前", (int)span.TotalMinutes);
                    }
                    else
                    {
                        return "刚刚";
                    }
                }
                else
                {
                    return string.Empty;
                }
            }

            
        }
    }
}
