/*
 * Lazily created singleton that forwards notification calls to one INotification backend, built in
 * the constructor by CreateObj, which returns AndroidNotification. RegisterNotification checks its
 * arguments before forwarding; the other methods forward directly. DefaultNotification implements
 * every member as a no-op, with a received count of 0.
 */
using System;
using UnityEngine;
public class NotificationManager : IDisposable
{
    private INotification m_Notification = null;
    public static NotificationManager Instance
    {
        get
        {
            // Created on first access to Instance and kept in s_Instance from then on.
            if (s_Instance == null)
            {
                s_Instance = new NotificationManager();
            }
            return s_Instance;
        }
    }

	private NotificationManager()
    {
        m_Notification = CreateObj();
    }
    private class DefaultNotification : IDisposable, INotification
    {
        public DefaultNotification()
        {
        }
        public void Register(int id, DateTime triggerTime, string appName, string title, string content)
        {
        }
        public void UnRegister(int id)
        {
        }
        public void ClearAll()
        {
        }

        public int GetReceiveNotificationCount()
        {
            return 0;
        }

        public void Dispose()
        {
        }
    }

    private INotification CreateObj()
    {
        return new AndroidNotification();
    }

    public void RegisterNotification(int typeID, DateTime triggerTime , string appName, string title, string content)
    {
        // Rejects past times and null or empty strings; AndroidNotification checks the time again
        // on its side.
        if (triggerTime < DateTime.Now || string.IsNullOrEmpty(appName) || string.IsNullOrEmpty(title) || string.IsNullOrEmpty(content))
        {
            Logger.Log("NotificationManager RegisterNotification Error!");
            return;
        }
        m_Notification.Register(typeID, triggerTime, appName, title,content);
        // Logged after forwarding, whatever the outcome; the backend logs its own failures.
        Logger.Log(string.Format("RegisterNotification,id:{0},Time:{1},appName:{2},title:{3},content:{4}", typeID,triggerTime.ToString(),appName,title,content));
    }
    public void UnRegisterNotification(int typeID)
    {
        m_Notification.UnRegister(typeID);
    }
    public void ClearAll()
    {
        m_Notification.ClearAll();
    }
    public int GetReceiveNotificationCount()
    {
        return m_Notification.GetReceiveNotificationCount();
    }
    public void Dispose()
    {
        // s_Instance is kept, so later calls reuse this manager, and AndroidNotification recreates
        // its Java object on its next call.
        m_Notification.Dispose();
    }

    private static NotificationManager s_Instance;

}
