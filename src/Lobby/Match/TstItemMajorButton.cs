#define CAN_QUICK_ENTER


using UnityEngine;
using System;
using Config;




namespace Lobby.Match
{
    public class TstItemMajorButton : MonoBehaviour
    {
        #region Internals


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


        enum ClickAction
        {
            No,
            ChallengeEnterGame,
            OlympicSignup,
            OlympicEnter,
        }


        static class TstHelpers
        {
            #region Status


            public enum Status
            {
                Disabled,

                Green,
                Blue,
                Yellow,
            }


            #endregion

            #region Constants _

            const string SPRITE_BUTTON_BG_DISABLE = "button_grey";
            const string SPRITE_BUTTON_BG_ENTER = "button_blue";
            const string SPRITE_BUTTON_BG_SIGNUP = "button_green";
            const string SPRITE_BUTTON_BG_TIP = "button_incarnadine";

            const string SPRITE_BUTTON_ICON_BEAN = "button_icon_bean";
            const string SPRITE_BUTTON_ICON_DIAMOND = "button_icon_diamond";
            const string SPRITE_BUTTON_ICON_TICKET = "button_tickets_mini";


            #endregion

            #region APIs


            public static void SetStatus(TstItemMajorButton context, Status status)
            {
                var bg_sprite = context.ButtonBackground.gameObject.GetComponent<UISprite>();
                var bg_button = context.ButtonBackground.gameObject.GetComponent<UIButton>();

                switch (status)
                {
                    case Status.Disabled:
                        bg_sprite.spriteName = SPRITE_BUTTON_BG_DISABLE;
                        bg_button.normalSprite = bg_sprite.spriteName;
                        context.TextCenter.Label.effectColor = new Color(0.46666667f, 0.46666667f, 0.46666667f);
                        bg_button.enabled = false;
                        break;

                    case Status.Yellow:
                        bg_sprite.spriteName = SPRITE_BUTTON_BG_TIP;
                        bg_button.normalSprite = bg_sprite.spriteName;
                        context.TextCenter.Label.effectColor = new Color(0.67058825f, 0.4862745f, 0.19607843f);
                        bg_button.enabled = false;
                        break;

                    case Status.Blue:
                        bg_sprite.spriteName = SPRITE_BUTTON_BG_ENTER;
                        bg_button.normalSprite = bg_sprite.spriteName;
                        context.TextCenter.Label.effectColor = new Color(0.007843138f, 0.52156866f, 0.6313726f);
                        bg_button.enabled = true;
                        break;

                    case Status.Green:
                        bg_sprite.spriteName = SPRITE_BUTTON_BG_SIGNUP;
                        bg_button.normalSprite = bg_sprite.spriteName;
                        context.TextCenter.Label.effectColor = new Color(0.2901961f, 0.6117647f, 0.09019608f);
                        bg_button.enabled = true;
                        break;

                    default:
                        throw new InvalidOperationException();
                }
            }


            public static void SetSignupAppearance(TstItemMajorButton context, Olympic.Volatile v)
            {
                NGUITools.SetActive(context.TextCenter.Whole, false);
                NGUITools.SetActive(context.TextTop.Whole, false);
                NGUITools.SetActive(context.DescriptionFeeIcon.Whole, false);
                NGUITools.SetActive(context.DescriptionTextOnly.Whole, false);

                int tickets = MyBag.Data.Get(v.Fee.TicketID).Count;
                if ((v.Fee.TicketNum > 0 && tickets >= v.Fee.TicketNum) ||
                    (v.Fee.TicketNum > 0 && v.Fee.BeanNum == 0 && v.Fee.DiamondNum == 0))
                {
                    NGUITools.SetActive(context.TextTop.Whole, true);
                    NGUITools.SetActive(context.DescriptionFeeIcon.Whole, true);
                    NGUITools.SetActive(context.DescriptionTextOnly.Whole, true);
                    context.DescriptionTextOnly.Label.text = string.Format("您有{0}张", tickets);
                    context.DescriptionFeeIcon.Icon.spriteName = SPRITE_BUTTON_ICON_TICKET;
                    context.DescriptionFeeIcon.Amount.text = string.Format("×[FFEC16]{0}[-]", v.Fee.TicketNum);
                }
                else
                {
                    int fee;

                    if (v.Fee.BeanNum > 0)
                    {
                        fee = v.Fee.BeanNum;

                        if (v.Fee.TicketNum > 0)
                        {
                            fee *= v.Fee.TicketNum;
                        }
                    }
                    else if (v.Fee.DiamondNum > 0)
                    {
                        fee = v.Fee.DiamondNum;

                        if (v.Fee.TicketNum > 0)
                        {
                            fee *= v.Fee.TicketNum;
                        }
                    }
                    else
                    {
                        fee = 0;
                    }

                    if (fee > 0)
                    {
                        NGUITools.SetActive(context.TextTop.Whole, true);
                        NGUITools.SetActive(context.DescriptionFeeIcon.Whole, true);
                        context.DescriptionFeeIcon.Icon.spriteName = v.Fee.BeanNum > 0 ? SPRITE_BUTTON_ICON_BEAN : SPRITE_BUTTON_ICON_DIAMOND;
                        context.DescriptionFeeIcon.Amount.text = fee.ToString();
                    }
                    else
                    {
                        NGUITools.SetActive(context.TextCenter.Whole, true);
                        context.TextCenter.Label.text = "免费报名";
                    }
                }
            }


            #endregion
        }


        #endregion

        #region Constants

        const string LOG_PREFIX = "Tst item, button: ";

        #endregion

        #region Inspector



        public UISprite ButtonBackground;


        [Header("指定按钮图文中 “仅有文字且居中” 的一行内容")]
        public UIElements.TextOnly TextCenter;


        [Header("指定按钮图文中 “仅有文字且在顶端” 的一行内容")]
        public UIElements.TextOnly TextTop;


        [Header("指定按钮图文中 “下方图标+报名费描述条” 的一行内容")]
        public UIElements.DescriptionFeeIcon DescriptionFeeIcon;


        [Header("指定按钮图文中 “下方单行文字描述条” 的一行内容")]
        public UIElements.DescriptionTextOnly DescriptionTextOnly;


        #endregion

        #region Logic



        TstItemObject parent;
        ClickAction Action;


        void Awake()
        {
            parent = GetComponentInParent<TstItemObject>();
            Hide();
        }


        public void Refresh()
        {
            if (parent == null || parent.item == null)
            {
                Logger.Log(LOG_PREFIX + "parent or it's id is null");
                return;
            }

            var v = Tst.VolatileProvider.Get(parent.item.SeriesId.Value);

            if (v != null)
            {
                NGUITools.SetActive(ButtonBackground.gameObject, true);
                NGUITools.SetActive(TextCenter.Whole, false);
                NGUITools.SetActive(TextTop.Whole, false);
                NGUITools.SetActive(DescriptionFeeIcon.Whole, false);
                NGUITools.SetActive(DescriptionTextOnly.Whole, false);

                switch (v.Status)
                {
                    case Olympic.Status.Init:
                    {
                        TstHelpers.SetStatus(this, TstHelpers.Status.Disabled);
                        NGUITools.SetActive(TextCenter.Whole, true);
                        TextCenter.Label.text = "即将开启";
                        Action = ClickAction.No;
                    }
                        break;


                    case Olympic.Status.NotStarted:
                    {
                        TstHelpers.SetStatus(this, TstHelpers.Status.Disabled);
                        NGUITools.SetActive(TextCenter.Whole, true);
                        TextCenter.Label.text = "即将开启";
                        Action = ClickAction.No;
                    }
                        break;


                    case Olympic.Status.OpenForSignup:
                    {
                        if (!v.Joined)
                        {
                            TstHelpers.SetStatus(this, TstHelpers.Status.Green);
                            TstHelpers.SetSignupAppearance(this, v);
                            Action = ClickAction.OlympicSignup;
                        }
                        else
                        {
                            TstHelpers.SetStatus(this, TstHelpers.Status.Yellow);
                            NGUITools.SetActive(TextCenter.Whole, true);
                            TextCenter.Label.text = "等待进入";
                            Action = ClickAction.No;
                        }
                    }
                        break;


                    case Olympic.Status.OpenForEnter:
                    {
                        if (v.Joined)
                        {
                            TstHelpers.SetStatus(this, TstHelpers.Status.Blue);
                            NGUITools.SetActive(TextCenter.Whole, true);
                            TextCenter.Label.text = "进入比赛";
                            Action = ClickAction.OlympicEnter;
                        }
                        else
                        {
                            TstHelpers.SetStatus(this, TstHelpers.Status.Green);
                            TstHelpers.SetSignupAppearance(this, v);
                            Action = ClickAction.OlympicSignup;
                        }
                    }
                        break;


                    case Olympic.Status.Running:
                    {
                        TstHelpers.SetStatus(this, TstHelpers.Status.Yellow);
                        NGUITools.SetActive(TextCenter.Whole, true);
                        TextCenter.Label.text = "正在进行";
                        Action = ClickAction.No;
                    }
                        break;


                    case Olympic.Status.End:
                    {
                        TstHelpers.SetStatus(this, TstHelpers.Status.Disabled);
                        NGUITools.SetActive(TextCenter.Whole, true);
                        TextCenter.Label.text = "已经结束";
                        Action = ClickAction.No;
                    }
                        break;


                    default:
                        throw new InvalidOperationException();
                }
            }
            else
            {
                Hide();
            }
        }


        void Hide()
        {
            NGUITools.SetActive(ButtonBackground.gameObject, false);
            Action = ClickAction.No;
        }


        public void OnClick()
        {
            switch (Action)
            {
                case ClickAction.No:
                    break;


                case ClickAction.ChallengeEnterGame:
                    ChallengeEnterGame();
                    break;


                case ClickAction.OlympicEnter:
                    var enter = NGUITools.AddChild<OlympicEnter>(gameObject);
                    enter.Invoke(parent.item);
                    break;


                case ClickAction.OlympicSignup:
                    var signup = NGUITools.AddChild<OlympicSignup>(gameObject);
                    signup.Invoke(parent.item);
                    break;


                default:
                    throw new InvalidOperationException();
            }
        }


        void ChallengeEnterGame()
        {
            if (!parent.ID.HasValue)
            {
                throw new InvalidOperationException("id is null");
            }

#if CAN_QUICK_ENTER
            if (parent.minBean >= 0 && LocalStorage.Coin.HasValue && LocalStorage.Coin.Value < parent.minBean)
            {
                UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧！", () => RequestBean.ShowRequestBeanTimeLimit(), () =>
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0);
                }, false, "quedingbutton");
            }
            else if (parent.maxBean >= 0 && LocalStorage.Coin.HasValue && LocalStorage.Coin.Value > parent.maxBean)
            {
                UIManager.GetInstance().ShowMessageBox("您的豆子太多啦，欢迎您参加其他比赛！", () => { });
            }
            else
            {
                QuickEnterGame.Enter(parent.ID.Value, -1,-1,"正在进入比赛，请稍候…", ROOM_TYPE.CHALLENGE_MATCH);
            }
#endif
        }


        #endregion
    }
}
