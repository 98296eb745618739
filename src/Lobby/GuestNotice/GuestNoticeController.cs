/*
 * Decides at lobby entry whether to show the guest-account notice and then records the current
 * login time. When shown, the popup prefab is added under the UI root, and this controller
 * destroys itself when the popup raises its destroy event. PopupEvents handles the popup's
 * buttons: switching to a QQ or Wechat account terminates the popup controller, stores the chosen
 * platform and logs the guest out.
 */
using System;
using UnityEngine;

namespace Lobby.GuestNotice
{
    public sealed class PopupController : MonoBehaviour
    {
        private const string LOGPREFIX = "Guest Notice, Popup: ";

        void Start()
        {
            // The decision is read before SetLastLoginOnToNow runs, so it reflects the state
            // before the timestamp is refreshed.
            bool shouldDisplay = global::GuestNotice.ShouldDisplay();

            global::GuestNotice.SetLastLoginOnToNow();

            if (shouldDisplay)
            {
                Logger.Log(LOGPREFIX + "Should display.");
                ShowPopup();
            }
            else
            {
                Logger.Log(LOGPREFIX + "Should NOT display.");
                OnEnd();
            }
        }

        private void ShowPopup()
        {
            try
            {
                UIRoot root = UIManager.GetInstance().uiroot;

                GameObject loadRes = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/GuestGuideInGame");

                if (loadRes == null)
                {
                    throw new InvalidOperationException("Component loading failed!");
                }

                // NGUITools.AddChild parents the instance under the root so that NGUI renders it.
                GameObject popupObj = NGUITools.AddChild(root.transform.gameObject, loadRes);

                if (popupObj == null)
                {
                    throw new InvalidOperationException("Instantiate failed!");
                }

                WithEvents.Destroy withEvents = popupObj.GetComponent<WithEvents.Destroy>();

                if (withEvents == null)
                {
                    // Without the destroy event nothing would remove the popup, so it is removed
                    // before throwing.
                    Destroy(popupObj);  // Necessary

                    throw new InvalidOperationException("WithEvents.Destroy is absent!");
                }

                Logger.Log(LOGPREFIX + "Popup OK.");

                // Tying self-destruction to the popup's destroy event keeps this controller alive
                // exactly as long as the popup.
                withEvents.Event += DestroyMyself;
            }
            catch (InvalidOperationException ex)
            {
                Logger.Log(LOGPREFIX + ex.Message);
                OnFailure();
            }
        }

        private void OnFailure()
        {
            DestroyMyself();
        }

        private void OnEnd()
        {
            DestroyMyself();
        }

        private void DestroyMyself()
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public class PopupEvents : MonoBehaviour
    {
        public GameObject QQButton;
        public GameObject WXButton;
        public UILabel Prompt;

        public void QQButton_Click()
        {
            // Any running popups controller is terminated before the guest logout begins.
            PopupsController ctr = PopupsController.Find();

            if (ctr)
            {
                ctr.Terminate();
            }

            LocalStorage.ChangeAccountType = Apollo.ApolloPlatform.QQ;
            GameManager.GetTsdkManager().LogoutInGuest();
        }

        public void QQButton_AnimationFinished()
        {
            Destroy(gameObject);
        }

        public void WXButton_Click()
        {
            PopupsController ctr = PopupsController.Find();

            if (ctr)
            {
                ctr.Terminate();
            }

            LocalStorage.ChangeAccountType = Apollo.ApolloPlatform.Wechat;
            GameManager.GetTsdkManager().LogoutInGuest();
        }

        public void WXButton_AnimationFinished()
        {
            Destroy(gameObject);
        }

        public void CloseButton_AnimationFinished()
        {
            Destroy(gameObject);
        }

        void Start()
        {
            QQButton.gameObject.SetActive(true);

            if (LocalStorage.isWechatInstalled)
            {
                if (WXButton != null)
                {
                    WXButton.gameObject.SetActive(true);
                }
            }
            else
            {
                // Without Wechat installed, only the QQ button shows, so it moves to a fixed
                // position and the prompt text is replaced.
                QQButton.transform.localPosition = new Vector3(0, -164, 0);
                this.Prompt.text = "　更换QQ帐号登录，\n可以跟好友一起玩，体验完整游戏！";
            }
        }
    }
}
