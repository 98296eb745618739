/*
 * Keeps the mail launch button's badges in step with the data. The count badge follows Data.Count
 * on every Data change, and the friend dot follows whether the give-bean list has entries. Awake
 * adds both handlers and requests the friend bean list; OnDestroy removes them.
 */
using System.Linq;
using UnityEngine;

namespace Mail2
{
    public class MailPanelLaunchButtonRedDot : MonoBehaviour
    {
        public GameObject RedDot;
        public UILabel NumberLabel;
        public GameObject FriendRedDot;

        private void Awake()
        {
            Mail2.Data.OnAnyChange += OnAnyChange; 
            EventCenter.AddEventHandler(EventID.Event_GiveBeanInfoListChanged, EventHandler);
            GameManager.GetTsdkManager().QueryFriendBeanList();
        }

        void OnDestroy()
        {
            Mail2.Data.OnAnyChange -= OnAnyChange;
            EventCenter.RemoveEventHandler(EventID.Event_GiveBeanInfoListChanged, EventHandler);
        }

        private void OnAnyChange()
        {
            Logger.Log("MainPanelLaunchButtonRedDot:OnAnyChange:Data.Count:" + Mail2.Data.Count);
            // A count of zero hides the badge but leaves the old number in the label, unseen while
            // hidden.
            if (Mail2.Data.Count == 0)
            {
                RedDot.SetActive(false);
            }
            else
            {
                RedDot.SetActive(true);
                NumberLabel.text = Mail2.Data.Count.ToString();
            }
        }

        private void EventHandler(object[] param)
        {
            Logger.Log("MainPanelLaunchButtonRedDot:EventHandler: GiveBeanInfoList.Count = {0}", LocalStorage.GiveBeanInfoList.Count);
            // The friend dot is on exactly when the give-bean list has at least one entry.
            FriendRedDot.SetActive(LocalStorage.GiveBeanInfoList.Count > 0);
        }
    }
}
