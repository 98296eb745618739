/*
 * Drives the signup button on a match details panel. Set stores a match config row and calls
 * UpdateAppearance, which picks a colour style, a label text and a click action. The choice
 * depends on the match type and, for some types, on the current time or the live Olympic/Tst
 * status. UpdateAppearance hides the sprite and centred text first, shows them again only for
 * handled cases, and calls SetButton to apply the chosen style. SetButton swaps the sprite, the
 * label outline colour and whether the UIButton component is enabled. The chosen action is kept in
 * actionOnClick, and for Olympic/Tst rows the status object is kept in m_Volatile.
 */
using System;
using UnityEngine;

namespace Lobby.Match
{
    public class DetailsPanelSignupButton : MonoBehaviour
    {
        /// <summary>
        /// What a click should do; UpdateAppearance assigns it together with the style in each
        /// branch.
        /// </summary>
        private enum ClickAction
        {
            No = 0, //Click to nothing
            ChallengeEnterGame = 1, //Click to Join the normoal match
            OlympicSignup = 2, //Click to Sign-UP an Olympic Match
            OlympicEnter = 3,  //Click to Enter an Olympic Match
        }

        /// <summary>
        /// Style keys for SetButton; only Yellow, Green and Blue leave the UIButton component
        /// enabled.
        /// </summary>
        private enum ButtonAppearance
        {
            Gray = 0,
            LightYellow = 1,
            Green = 2,
            Blue = 3,
            Yellow = 4,
        }

        /// <summary>
        /// Background sprite; SetButton changes its spriteName, and UpdateAppearance hides or shows
        /// its GameObject.
        /// </summary>
        public UISprite ButtonSprite;
        /// <summary>
        /// Receives the current sprite name as its normal sprite, and is disabled for the gray and
        /// light-yellow styles.
        /// </summary>
        public UIButton ButtonAction;

        // 单击按钮后的动作编号
        private ClickAction actionOnClick = ClickAction.No;

        // 关联的赛事配置行数据
        private Config.Match.MatchItem m_Item;
        // 如果是 Olympic 或 Tst，则此项指向活动状态数据
        private Olympic.Volatile m_Volatile;

        /// <summary>
        /// Text-only centred layout; hidden at the start of every UpdateAppearance and shown again
        /// by each handled branch.
        /// </summary>
        [Header("指定按钮图文中 “仅有文字且居中” 的风格")]
        public UIElements.TextCenter TextCenter;

        /// <summary>
        /// Plain container type that only nests serializable view groups for the inspector.
        /// </summary>
        public class UIElements
        {
            [Serializable]
            public class TextCenter
            {
                /// <summary>
                /// Root object toggled to show or hide the whole centred text.
                /// </summary>
                public GameObject Whole;
                /// <summary>
                /// Text and outline target written by both UpdateAppearance and SetButton.
                /// </summary>
                public UILabel Label;
            }
        }

        /// <summary>
        /// Clears m_Volatile because the new row may not be Olympic or Tst; it is filled again only
        /// when a status object is found.
        /// </summary>
        public void Set(Config.Match.MatchItem item)
        {
            m_Item = item;
            m_Volatile = null;
            UpdateAppearance();
        }


        /// <summary>
        /// Needs a prior Set call, since it reads m_Item's Type without a null check. It can be
        /// called again to refresh against the current clock or updated status data.
        /// </summary>
        public void UpdateAppearance()
        {
            Config.Match.MatchItem item = m_Item;
            Logger.Log("DetailsPanelSignupButton   UpdateAppearance ===========");
            // 开始时，关掉所有按钮图文
            NGUITools.SetActive(ButtonSprite.gameObject, false);
            NGUITools.SetActive(TextCenter.Whole, false);

            // Challenge ignores any period or forbidden hours and always shows yellow free entry.
            if (item.Type == MatchType.Challenge)
            {
                NGUITools.SetActive(ButtonSprite.gameObject, true);
                NGUITools.SetActive(TextCenter.Whole, true);
                SetButton(ButtonAppearance.Yellow);
                TextCenter.Label.text = "免费进入";
                actionOnClick = ClickAction.ChallengeEnterGame;
            }
            else if (item.Type == MatchType.Speed)
            {
                NGUITools.SetActive(ButtonSprite.gameObject, true);
                NGUITools.SetActive(TextCenter.Whole, true);
                // Without a full begin/end period, the match is treated as always open.
                if (item.Period != null && item.Period.Begin != null && item.Period.End != null)
                {
                    try
                    {
                        bool allow = true;
                        DateTime dateBegin, dateEnd;
                        bool ret = DateTime.TryParse(item.Period.Begin, out dateBegin);
                        ret = DateTime.TryParse(item.Period.End, out dateEnd);
                        if (ret)
                        {
                            // Outside the window the button turns gray "opening soon", and
                            // allow=false makes the else branch below apply the same style again.
                            if (DateTime.Now < dateBegin || DateTime.Now > dateEnd)
                            {
                                allow = false;
                                SetButton(ButtonAppearance.Gray);
                                TextCenter.Label.text = "即将开启";
                                actionOnClick = ClickAction.No;
                            }
                        }

                        // ForbiddenHours is a comma-separated list of hours of the day. For
                        // example, "3,4,22" at 22:15 local time matches 22 and blocks signup.
                        if (allow && item.ForbiddenHours != null && item.ForbiddenHours.hours != null && !item.ForbiddenHours.hours.Equals(String.Empty))
                        {
                            string[] hours = item.ForbiddenHours.hours.Split(new char[] { ',' });
                            for (int index = 0; index < hours.Length; ++index)
                            {
                                // A non-numeric entry throws here; the empty catch then leaves the
                                // sprite and text shown with whatever style and action were set
                                // before.
                                int hour = Int32.Parse(hours[index]);
                                if (hour == DateTime.Now.Hour)
                                {
                                    allow = false;
                                    break;
                                }
                            }
                        }
                        // Yellow sign-up uses the same action as Challenge, so Speed enters like a
                        // normal match.
                        if (allow)
                        {
                            SetButton(ButtonAppearance.Yellow);
                            TextCenter.Label.text = "报名";
                            actionOnClick = ClickAction.ChallengeEnterGame;
                        }
                        else
                        {
                            SetButton(ButtonAppearance.Gray);
                            TextCenter.Label.text = "即将开启";
                            actionOnClick = ClickAction.No;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    SetButton(ButtonAppearance.Yellow);
                    TextCenter.Label.text = "报名";
                    actionOnClick = ClickAction.ChallengeEnterGame;
                }
            }
            else if (item.Type == MatchType.Olympic || item.Type == MatchType.Tst)
            {
                // Olympic and Tst read live state from different providers but share
                // Olympic.Volatile and Olympic.Status. SeriesId must have a value or Value throws.
                Olympic.Volatile volatil = item.Type == MatchType.Olympic ?
                    Olympic.VolatileProvider.Get(item.SeriesId.Value) :
                    Tst.VolatileProvider.Get(item.SeriesId.Value);
                if (volatil != null)
                {
                    NGUITools.SetActive(ButtonSprite.gameObject, true);
                    NGUITools.SetActive(TextCenter.Whole, true);
                    // Stored only when found, so after Set m_Volatile stays null for rows without
                    // status.
                    m_Volatile = volatil;
                    switch (volatil.Status)

                    {
                        case Olympic.Status.Init:
                            SetButton(ButtonAppearance.Gray);
                            TextCenter.Label.text = "即将开启";
                            actionOnClick = ClickAction.No;
                            break;
                        case Olympic.Status.NotStarted:
                            SetButton(ButtonAppearance.Gray);
                            TextCenter.Label.text = "即将开启";
                            actionOnClick = ClickAction.No;
                            break;
                        // Signup is open: a player who has not joined sees green sign-up, and one
                        // who has joined sees disabled light-yellow "waiting to enter".
                        case Olympic.Status.OpenForSignup:
                            if (volatil.Joined == false)
                            {
                                SetButton(ButtonAppearance.Green);
                                TextCenter.Label.text = "报 名";
                                actionOnClick = ClickAction.OlympicSignup;
                            }
                            else
                            {
                                SetButton(ButtonAppearance.LightYellow);
                                TextCenter.Label.text = "等待进入";
                                actionOnClick = ClickAction.No;
                            }
                            break;
                        // Entry is open: joined players get blue "enter match", while others can
                        // still sign up.
                        case Olympic.Status.OpenForEnter:
                            if (volatil.Joined == true)
                            {
                                SetButton(ButtonAppearance.Blue);
                                TextCenter.Label.text = "进入比赛";
                                actionOnClick = ClickAction.OlympicEnter;
                            }
                            else
                            {
                                SetButton(ButtonAppearance.Green);
                                TextCenter.Label.text = "报 名";
                                actionOnClick = ClickAction.OlympicSignup;
                            }
                            break;
                        // Running and End both leave the button disabled and only change colour
                        // and text.
                        case Olympic.Status.Running:
                            SetButton(ButtonAppearance.LightYellow);
                            TextCenter.Label.text = "正在进行";
                            actionOnClick = ClickAction.No;
                            break;
                        case Olympic.Status.End:
                            SetButton(ButtonAppearance.Gray);
                            TextCenter.Label.text = "已经结束";
                            actionOnClick = ClickAction.No;
                            break;
                        default:
                            // An unlisted status hides the sprite but leaves the centred text
                            // group active.
                            NGUITools.SetActive(ButtonSprite.gameObject, false);
                            break;
                    }
                }
                else
                {
                    // No status data yet, so the button stays hidden.
                    NGUITools.SetActive(ButtonSprite.gameObject, false);
                }
            }
            else if (item.Type == MatchType.Breakthrough)
            {
                NGUITools.SetActive(ButtonSprite.gameObject, true);
                NGUITools.SetActive(TextCenter.Whole, true);

                // Uses the same time-window check as Speed, but without forbidden hours, and the
                // open label is free entry.
                if (item.Period != null && item.Period.Begin != null && item.Period.End != null)
                {
                    try
                    {
                        bool inPeriod = true;
                        DateTime dateBegin, dateEnd;
                        bool ret = DateTime.TryParse(item.Period.Begin, out dateBegin);
                        ret = DateTime.TryParse(item.Period.End, out dateEnd);
                        if (ret)
                        {
                            if (DateTime.Now < dateBegin || DateTime.Now > dateEnd)
                            {
                                inPeriod = false;
                                SetButton(ButtonAppearance.Gray);
                                TextCenter.Label.text = "即将开启";
                                actionOnClick = ClickAction.No;
                            }
                        }

                        if (inPeriod)
                        {
                            SetButton(ButtonAppearance.Yellow);
                            TextCenter.Label.text = "免费进入";
                            actionOnClick = ClickAction.ChallengeEnterGame;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    SetButton(ButtonAppearance.Yellow);
                    TextCenter.Label.text = "免费进入";
                    actionOnClick = ClickAction.ChallengeEnterGame;
                }
            }
            else
            {
                // Any other match type stays hidden from the first step.
                NGUITools.SetActive(ButtonSprite.gameObject, false);
            }
        }

        /// <summary>
        /// Maps a style to a sprite name, an outline colour, a child label colour type and an
        /// enabled state. Any value outside the five enum styles throws InvalidOperationException.
        /// </summary>
        private void SetButton(ButtonAppearance appearance)
        {
            bool enable;
            // Outline colour, set per case; the label text colour itself stays white.
            Color colorEffect = new Color();
            Color colorText = new Color(1f, 1f, 1f);
            bool hasTextEffect = true;
            UIButtonChild.ColorType colorType = UIButtonChild.ColorType.None;

            switch (appearance)
            {
                case ButtonAppearance.Yellow:
                    ButtonSprite.spriteName = "small_Btn_popup_yellow";
                    colorEffect = new Color(0.8f, 0.32156864f, 0.0f);
                    colorType = UIButtonChild.ColorType.Yellow;
                    enable = true;
                    break;
                case ButtonAppearance.Green:
                    ButtonSprite.spriteName = "small_Btn_popup_green";
                    colorEffect = new Color(0.0f, 0.5176471f, 0.09803922f);
                    colorType = UIButtonChild.ColorType.Green;
                    enable = true;
                    break;
                case ButtonAppearance.Blue:
                    ButtonSprite.spriteName = "small_Btn_popup_blue";
                    colorEffect = new Color(0.0f, 0.42745098f, 0.6745098f);
                    colorType = UIButtonChild.ColorType.Blue;
                    enable = true;
                    break;
                case ButtonAppearance.LightYellow:
                    ButtonSprite.spriteName = "small_Btn_popup_none";
                    colorEffect = new Color(0.654902f, 0.44313726f, 0.2627451f);
                    colorType = UIButtonChild.ColorType.LightYellow;
                    enable = false;
                    break;
                case ButtonAppearance.Gray:
                    ButtonSprite.spriteName = "small_Btn_popup_grey";
                    colorEffect = new Color(0.3372549f, 0.3372549f, 0.3372549f);
                    colorType = UIButtonChild.ColorType.Grey;
                    enable = false;
                    break;
                default:
                    throw new InvalidOperationException();
            }

            // Resizes the sprite to the new image's native size, then copies the name into the
            // button's normal sprite so its normal state shows the new image.
            ButtonSprite.MakePixelPerfect();
            ButtonAction.normalSprite = ButtonSprite.spriteName;

            TextCenter.Label.color = colorText;
            if (hasTextEffect)
            {
                TextCenter.Label.effectStyle = UILabel.Effect.Outline8;
                TextCenter.Label.effectColor = colorEffect;
                // An optional UIButtonChild on the sprite also receives the colour type; if it is
                // absent, that step is skipped.
                UIButtonChild child = ButtonSprite.transform.GetComponent<UIButtonChild>();
                if (child != null)
                {
                    child.SetLabelEffectColor(colorType);
                }
            }
            else
            {
                TextCenter.Label.effectStyle = UILabel.Effect.None;
            }

            // Off for Gray and LightYellow and on for the other three styles, matching the enable
            // values chosen in the switch.
            ButtonAction.enabled = enable;
        }
    }
}
