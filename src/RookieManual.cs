/*
 * Counts per player device how many times each named tip has been shown, storing the count as a
 * string in PlayerPrefs under the key "identifier-item". A missing key is read back as "-" and
 * counts as 0. IsDoable allows the tip only while the count is below frequence, and WriteTipRecord
 * raises the count up to that cap.
 */
using System;
using UnityEngine;

public class RookieManual
{
    private string identifier = "-";
    /// <summary>
    /// Cap on shown-count; WriteTipRecord never raises a stored count above it.
    /// </summary>
    private int frequence = 3;

    public RookieManual(string name, int times)
    {
        identifier = name;
        frequence = times;
    }

    public void WriteTipRecord(string itemDsp)
    {
        string key = string.Format("{0}-{1}", identifier, itemDsp);
        String str = PlayerPrefsHelper.GetString(key, "-");
        int value = 0;
        // A missing key leaves value at 0, so the first write stores "1".
        if (!str.Equals("-"))
        {
            bool pd = int.TryParse(str, out value);
            if (!pd)
                {
                Logger.Log("RookieManual Collapsed " + key + " Value");
                // A stored value that does not parse is left untouched and is not incremented.
                return;
                }

            Logger.Log("RookieManual before Update key = " + key + " Value" + value.ToString());
        }

        // For example, with frequence 3 and a stored "2", this writes "3"; later calls keep it at
        // 3.
        if (value < frequence)
            {
            value += 1;
            try
            {
                PlayerPrefsHelper.SetString(key, value.ToString());
            }
            catch
            {
                Logger.Log("RookieManual PlayerPrefs Failed");
            }
        }
        Logger.Log("RookieManual after Update key = " + key + " Value" + value.ToString());
    }

    public void ClearTipRecord(string itemDsp)
    {
        string key = string.Format("{0}-{1}", identifier, itemDsp);
        String str = PlayerPrefsHelper.GetString(key, "-");
        // Only keys that already exist are reset to "0"; missing keys stay missing.
        if (!str.Equals("-"))
        {
            try
            {
                PlayerPrefsHelper.SetString(key, "0");
            }
            catch
            {
                Logger.Log("RookieManual PlayerPrefs Failed");
            }
        }
    }

    public int ReadTipRecord(string itemDsp)
    {
        string key = string.Format("{0}-{1}", identifier, itemDsp);
        String str = PlayerPrefsHelper.GetString(key, "-");
        int value = 0;
        if (!str.Equals("-"))
        {
            bool pd = int.TryParse(str, out value);
            if (!pd)
                return -1;
                
        }
        else
        {
            value = 0;
        }

        return value;
    }
    
    public bool IsDoable(string item)
    {
        var times = ReadTipRecord(item);
        Logger.Log("RookieManual item:" + item + " times:" + times.ToString());
        if (times < frequence)
            return true;

        return false;
    }
}
