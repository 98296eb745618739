/*
 * Schedules, cancels and counts local notifications by calling static methods on an Android Java
 * class through one lazily created AndroidJavaObject. Every public method first calls
 * InitLocalNotificationBroadCast, which creates the Java object on first use and returns false if
 * that fails, so the call is skipped. Exceptions from the Java calls are caught and logged rather
 * than thrown. Register converts the trigger time to whole seconds since the Unix epoch before
 * passing it on. Dispose releases the Java object; a later call creates a new one.
 */
using UnityEngine;
using System;
public class AndroidNotification : IDisposable, INotification
{
    /// <summary>
    /// Null until the first successful InitLocalNotificationBroadCast, and set back to null by
    /// Dispose.
    /// </summary>
    private AndroidJavaObject m_JavaObj = null;
    public void Register(int id, DateTime triggerTime, string appName, string title, string content)
    {
        // Past trigger times are logged and dropped without reaching Java.
        if (triggerTime < DateTime.Now)
        {
            Logger.Log("Register triggerTime is invalid! triggerTime={0}",triggerTime.ToString());
            return;
        }

        Logger.Log("Register triggerTime=" + triggerTime.ToString());
        // ToLocalTime treats the unspecified-kind 1970-01-01 as UTC, so this is the epoch in local
        // clock time, matching the local triggerTime subtracted from it.
        DateTime utc = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        TimeSpan time = triggerTime.Subtract(utc);
        // Ticks are 100 ns units, so cutting the last seven decimal digits divides by 10^7 and
        // truncates to seconds, e.g. 900,000,000 ticks becomes "90", which is 90 seconds.
        long triggerTimestamp = long.Parse(time.Ticks.ToString().Substring(0,time.Ticks.ToString().Length - 7));
        if (InitLocalNotificationBroadCast())
        {
            try
            {
                m_JavaObj.CallStatic("startNotificationWithAlarm", id,triggerTimestamp, appName, title, content);
                Logger.Log("AndroidNotification Register  Success!");
            }
            catch (Exception e)
            {
                Logger.Log("AndroidNotification Register Fail Exception:" + e.ToString());
            }
        }
    }
    public void UnRegister(int id)
    {
        if (InitLocalNotificationBroadCast())
        {
            try
            {
                m_JavaObj.CallStatic("cancleNotificationAlarm", id);
                Logger.Log("UnRegister Success");
            }
            catch (Exception e)
            {
                Logger.Log("UnRegister Fail Exception:"+e.ToString());
            }
        }
    }
    public void ClearAll()
    {
        if (InitLocalNotificationBroadCast())
        {
            try
            {
                m_JavaObj.CallStatic("cancleAllNotificationAlarm");
                Logger.Log("AndroidNotification ClearAll Success");
            }
            catch (Exception e)
            {
                Logger.Log("ClearAll Fail Exception:"+e.ToString());
            }
        }
    }
    public int GetReceiveNotificationCount()
    {
        if (InitLocalNotificationBroadCast())
        {
            try
            {
                int count = m_JavaObj.CallStatic<int>("getReceiceNotificationCount");
                Logger.Log("AndroidNotification getReceiceNotificationCount Success");
                return count;
            }
            catch (Exception e)
            {
                Logger.Log("getReceiceNotificationCount Fail Exception:"+e.ToString());

                // Both failure paths report 0 received notifications.
                return 0;
            }
        }
        return 0;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
        // Only the explicit Dispose path releases the Java object; the finalizer passes false and
        // leaves it alone.
        if (disposing && m_JavaObj != null)
        {
            m_JavaObj.Dispose();
            m_JavaObj = null;
        }
    }
    ~AndroidNotification()
    {
        Dispose(false);
    }

    public bool InitLocalNotificationBroadCast()
    {
        if (m_JavaObj == null)
        {
            try
            {
                m_JavaObj = new AndroidJavaObject("com.tencent.qqgame.qqhlupwvga.LocalNotificationBroadCast");
            }
            catch (Exception e)
            {
                Logger.Log("InitLocalNotificationBroadCast Exception:"+e.ToString());
                return false;
            }
        }

        if (m_JavaObj == null)
            return false;

        return true;
    }
}
