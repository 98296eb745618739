/*
 * Holds the friend-feature events and one raising method for each. Every raise first checks for
 * subscribers, then catches and logs any exception a handler throws, so the failure does not reach
 * the caller. All four raising methods follow this same pattern.
 */
using System;
using UnityEngine;

namespace ValviDor.Friend
{
    public class EventManager
    {
        public event System.Action OnNotification;
        public event Action<uint> OnNotificationOfNewRequestArrived;
        public event Action<uint> OnRequestSent;
        public event System.Action OnRemoveFriend;

        /// <summary>
        /// Prefix shared by all four error log lines.
        /// </summary>
        private const string LOG_PREFIX = "Friend (Event Hooks), ";
        public void OnNotificationInvoke()
        {
            if (OnNotification != null)
            {
                try
                {
                    // All handlers run in one multicast invoke, so a handler that throws skips the
                    // handlers after it. Only the exception message is logged.
                    OnNotification.Invoke();
                }
                catch (Exception ex)
                {
                    Logger.Log(LOG_PREFIX + "Notification, " + ex.Message);
                }
            }
        }
        public void OnNotificationOfNewRequestArrivedInvoke(uint from)
        {
            if (OnNotificationOfNewRequestArrived != null)
            {
                try
                {
                    OnNotificationOfNewRequestArrived.Invoke(from);
                }
                catch (Exception ex)
                {
                    Logger.Log(LOG_PREFIX + "Notification (New Request Arrived), " + ex.Message);
                }
            }
        }
        public void OnRequestSentInvoke(uint to)
        {
            if (OnRequestSent != null)
            {
                try
                {
                    OnRequestSent.Invoke(to);
                }
                catch (Exception ex)
                {
                    Logger.Log(LOG_PREFIX + "Request Sent, " + ex.Message);
                }
            }
        }
        public void OnRemoveFriendInvoke()
        {
            if (OnRemoveFriend != null)
            {
                try
                {
                    OnRemoveFriend.Invoke();
                }
                catch (Exception ex)
                {
                    Logger.Log(LOG_PREFIX + "Friend Removed, " + ex.Message);
                }
            }
        }
    }
}
