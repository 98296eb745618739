/*
 * Shows a system mail in a popup, with NickName as the title and Text as the body; MailItemObject
 * opens it with SystemMailDetails after a successful read. InitWindowOnAwake looks up the labels
 * and the confirm button by path once. Each of these that is missing is skipped by null checks
 * instead of throwing.
 */
using static Mail2.Mail;
using UnityEngine;

namespace Mail2
{
    public class MailTextViewPanel : UIBaseWindow
    {
        UILabel titleLb;
        UILabel contentLb;

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            
            windowID = WindowID.WindowID_MailTextView;
            _btnClose = transform.Find("Contain/Close").gameObject;

            //标题
            var titleObj = transform.Find("Contain/HeadLine/Label");
            if (titleObj)
            {
                titleLb = titleObj.GetComponent<UILabel>();
            }

            //内容
            var contentObj = transform.Find("Contain/Content/Scroll View/Label");
            if (contentObj)
            {
                contentLb = contentObj.GetComponent<UILabel>();
            }

            //确定
            var confirmBtnObj = transform.Find("Contain/ConfirmBtn");
            if (confirmBtnObj)
            {
                var confirmUIBtn = confirmBtnObj.GetComponent<UIButton>();
                // The confirm button closes the window through HideWindow.
                confirmUIBtn.onClick.Add(new EventDelegate(delegate
                {
                    HideWindow();
                }));
            }

        }

        public override void InitWindowData()
        {
            windowData.AniType = UIWindowAnimationType.TwScale;
        }

        public override void ShowWindow(object[] data)
        {
            base.ShowWindow(data);
            // The labels are cleared first, so when data[0] is not a SystemMail the popup opens
            // blank instead of showing the previous mail.
            ClearLable();
            
            if (data.Length > 0)
            {//邮箱
                var sysMail = data[0] as Mail.SystemMail;
                if (sysMail != null)
                {
                    SetMailViewLable(sysMail);
                }
            }
        }
        //清空label
        public void ClearLable()
        {
            if (titleLb)
            {
                titleLb.text = string.Empty;
            }
            if (contentLb)
            {
                contentLb.text = string.Empty;
            }
        }
        //设置内容
        public void SetMailViewLable(Mail.SystemMail mail)
        {
            if (titleLb)
            {
                titleLb.text = mail.NickName;
            }
            if (contentLb)
            {
                contentLb.text = mail.Text;
            }
        }
        //关闭窗口
        public override void HideWindow(System.Action action = null)
        {
            // Only forwards to the base, passing the optional action through unchanged.
            base.HideWindow(action);
        }
    }
}
