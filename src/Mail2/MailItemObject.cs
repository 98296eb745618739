/*
 * Renders one mail entry in the mail list and runs the receive action for it. MailPanel creates
 * each item from a prefab, calls SetPanel and then assigns Mail, whose setter hands off to Set to
 * fill the icon and labels by mail type. A click on the receive button passes through the panel's
 * shared Loading flag and asks Data to read or receive the mail. On success the item destroys
 * itself and has the panel re-lay out the list and the receive-all button.
 */
using ValviDor.Effect;
using static Mail2.Mail;
using System;
using UnityEngine;

namespace Mail2
{
    public class MailItemObject : MonoBehaviour
    {
        /// <summary>
        /// Only Set writes this field. OnClick_ReceiveButton reads its Type and details, so a click
        /// before any assignment throws.
        /// </summary>
        private Mail _mail;
        /// <summary>
        /// OnClick_ReceiveButton uses this without a null check, so SetPanel has to run before the
        /// button can be clicked.
        /// </summary>
        private MailPanel Panel;

        public UITexture IconTexure;
        public UISprite IconSprite;
        public UILabel Name;
        public UILabel Description;
        public UILabel Time;

        public UILabel BtnType;

        /* JustRemoved keeps track of the state that the go has just been set to remove,
         * not yet destroyed.
         */
        public bool JustRemoved { get; private set; }

        public GameObject Seperator;

        public Texture SystemMailDefaultTexture;

        public Mail Mail
        {
            get
            {
                return _mail;
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Always shows the texture icon and hides the sprite, then fills the labels from the
        /// details object that matches mail.Type. Any type other than friend or system mail blanks
        /// the three labels. BtnType is only written on the system-mail path, so other types keep
        /// whatever caption the prefab or an earlier Set left.
        /// </summary>
        public void Set(Mail mail)
        {
            _mail = mail;

            IconSprite.gameObject.SetActive(false);
            IconTexure.gameObject.SetActive(true);

            if (mail.Type == Type.FriendMail)
            {
                ImageProvider.Instance.SetRemoteImage(IconTexure, mail.FriendMailDetails.AvatarUrl);
                Name.text = mail.FriendMailDetails.NickName;
                Time.text = Helpers.TimeSpanText(mail);

                switch (mail.FriendMailDetails.Reward)
                {
                    case FriendMail.Type.Bean:
                        Description.text = string.Format("送你{0}欢乐豆", mail.FriendMailDetails.RewardAmount);
                        break;
                        
                    case FriendMail.Type.Charm:
                        Description.text = string.Format("送了你一个{0}", mail.FriendMailDetails.AdditionalText);
                        break;
                        
                    default:
                        Description.text = string.Empty;
                        break;
                }
            }
            else if (mail.Type == Type.SystemMail)
            {
                IconTexure.mainTexture = SystemMailDefaultTexture;

                Name.text = mail.SystemMailDetails.NickName;
                Description.text = mail.SystemMailDetails.Text;
                Time.text = Helpers.TimeSpanText(mail);
                // OnClick_ReceiveButton uses the same Action == 1 test to choose ReadMail over
                // Receive, so the caption and the click path stay matched.
                if (mail.SystemMailDetails.Action == 1)
                {
                    BtnType.text = "查看";
                }
                else
                {
                    BtnType.text = "领取";
                }

            }
            else
            {
                IconTexure.mainTexture = SystemMailDefaultTexture;

                Name.text = Description.text = Time.text = string.Empty;
            }
        }

        public void SetPanel(MailPanel panel)
        {
            Panel = panel;
        }
        
        public void OnClick_ReceiveButton()
        {
            // This check runs before the Loading guard, so a friend mail with no chances left only
            // shows the message box and never starts a request or touches Loading.
            if (_mail.Type == Type.FriendMail && Data.FriendMailRemainingChances <= 0)
            {
                UIManager.GetInstance().ShowMessageBox("今天领取次数没有了，明天再来吧！", () =>
                {

                }, false, false);
                return;
            }
            // Every item in the panel shares Loading. It is set before the request starts, so
            // clicks on any item are ignored until the final callback clears it.
            if (Panel.Loading == false)
            {
                Panel.Loading = true;

                if (_mail.Type == Type.SystemMail && _mail.SystemMailDetails.Action == 1)
                {
                    Data.ReadMail(_mail, 
                        deleted =>
                        {
                            UIManager.GetInstance().ShowWindow(WindowID.WindowID_MailTextView, _mail.SystemMailDetails);
                            // JustRemoved is set before Destroy because Unity destroys the
                            // GameObject only at the end of the frame, and until then the item is
                            // still a child of the grid.
                            JustRemoved = true;
                            GameObject.Destroy(this.gameObject);
                            Panel.AfterDestroyingReceivedMail();
                            Panel.SetGetAllFriendMailBtn();
                        },
                        errNo =>
                        {
                            // Appends the error number when there is one; for example, errNo 5
                            // adds "(5)" after the text.
                            string text = "出错了，请稍后再试。";
                            if (errNo.HasValue)
                        {
                                text += string.Format("({0})", errNo.Value);
                            }
                            UIManager.GetInstance().ShowMessageBox(text, () => { }, false, false);
                        }, 
                        () =>
                        {
                            Panel.Loading = false;
                        });
                }
                else
                {
                    Data.Receive(_mail,
                      deleted =>
                      {
                          Panel.Animation_Receive(deleted);
                          JustRemoved = true;
                          GameObject.Destroy(this.gameObject);
                          Panel.AfterDestroyingReceivedMail();
                          Panel.SetGetAllFriendMailBtn();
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
                            Panel.Loading = false;
                        });
                }
            }
        }

        private static class Helpers
        {
            /// <summary>
            /// Picks the largest non-zero unit and truncates the total to it: 1 day 3 hours gives
            /// "1天前", 90 minutes gives "1小时前", and 45 seconds gives "刚刚". A null SendAt yields an
            /// empty string. A SendAt later than local DateTime.Now has no positive component and
            /// also gives "刚刚".
            /// </summary>
            public static string TimeSpanText(Mail mail)
            {
                if (mail.SendAt.HasValue)
                {
                    var span = DateTime.Now - mail.SendAt.Value;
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
