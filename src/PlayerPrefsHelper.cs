/*
 * Persists small settings in two independent ways. The private UserData methods keep values in
 * memory under keys marked "i" or "s", usually behind the Uin prefix. SavePlayerPrefsToLocal
 * writes them as key^value lines, and InItGamePlayerPrefsHelper reads them back at startup. The
 * public Get, Set, HasKey and DeleteKey methods go straight to PlayerPrefs through KeyAddUserInfo,
 * while the Device and NoUserInfo variants use the key as given.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Two stores: the UserData dictionary, saved as a text file under persistentDataPath, and Unity
/// PlayerPrefs. Per-user keys get the Uin prefix from KeyAddUserInfo.
/// </summary>
public class PlayerPrefsHelper
{
    private static string ConfigPath = Application.persistentDataPath + "/PlayerPrefsData/";
    private static string ConfigInfoName = "XL"; 
    /// <summary>
    /// In-memory copy of the file; changes reach disk only through SavePlayerPrefsToLocal.
    /// </summary>
    private static Dictionary<string, string> UserData = new Dictionary<string, string>();

    /// <summary>
    ///  游戏启动时，加载本地存储信息
    /// </summary>
    public static void InItGamePlayerPrefsHelper()
    {
        // The directory is created even when no file exists yet, so a later save has somewhere to
        // write.
        if (!System.IO.Directory.Exists(ConfigPath))
        {
            Directory.CreateDirectory(ConfigPath);
        }

        if (!File.Exists(ConfigPath + ConfigInfoName))
        {
            return;
        }
        StreamReader r = new StreamReader(ConfigPath + ConfigInfoName);
        string info = r.ReadToEnd();
        r.Close();
        r.Dispose();
        // Dropping carriage returns makes lines ending in \r\n, as SavePlayerPrefsToLocal writes
        // them, split the same way as lines ending in \n.
        info = info.Replace("\r", string.Empty);
        string[] tData = info.Split('\n');
        for (int i = 0, len = tData.Length; i < len; i++)
        {
            // Lines without a caret are skipped; "i123_level^5" gives key "i123_level" and value
            // "5", and any text after a second caret is dropped. Later duplicates overwrite
            // earlier ones.
            if (tData[i].IndexOf("^") >= 0)
            {
                string[] aa = tData[i].Split("^".ToCharArray());
                UserData[aa[0]] = aa[1];
            }
        }
    }

    private static void SetUserDataString(string key, string value, bool noUserInfo = false)
    {
        if (noUserInfo)
        {
            // The "s" marker keeps a string and an int saved under the same name from colliding.
            UserData["s" + key] = value;
        }
        else
        {
            UserData["s" + KeyAddUserInfo(key)] = value;
        }
        GameManager.GetTsdkManager().StartPlayerkeySaveinvoke();//密钥变量存储到内存然后存储到本地
    }

    private static void SetUserDataInt(string Key, int value, bool noUserInfo = false)
    {
        if (noUserInfo)
        {
            UserData["i" + Key] = value + string.Empty;
        }
        else
        {
            UserData["i" + KeyAddUserInfo(Key)] = value + string.Empty;
        }
        GameManager.GetTsdkManager().StartPlayerkeySaveinvoke();//密钥变量存储到内存然后存储到本地
    }

    private static string GetUserDataString(string key, string def = "", bool noUserInfo = false)
    {
        string obj = def;
        if (noUserInfo)
        {
            key = "s" + key;
        }
        else
        {
            key = "s" + KeyAddUserInfo(key);
        }
        if (UserData.ContainsKey(key))
        {
            return UserData[key];
        }
        return obj;
    }

    private static int GetUserDataInt(string key, int def = 0, bool noUserInfo = false)
    {
        int obj = def;
        if (noUserInfo)
        {
            key = "i" + key;
        }
        else
        {
            key = "i" + KeyAddUserInfo(key);
        }
        if (UserData.ContainsKey(key))
        {
            // Stored text that is not an int makes TryParse set obj to 0, so 0 is returned rather
            // than def.
            int.TryParse(UserData[key], out obj);
        }
        return obj;
    }

    public static void SavePlayerPrefsToLocal()
    {
        string temp = string.Empty;
        foreach (var item in UserData.Keys)
        {
            // Rewrites the whole file every time; entries a→1 and b→2 produce "a^1\r\nb^2\r\n".
            temp += item + "^" + UserData[item] + "\r\n";
        }
        File.WriteAllText(ConfigPath + ConfigInfoName, temp, Encoding.UTF8); 
    }

    /// <summary>
    /// 检查用户数据里存储的KEY 是不是包含
    /// </summary>
    private static bool GetUserDataHasKey(string key)
    {
        // Looks for the int form first, then the string form, both under the Uin-prefixed key.
        string intkey = "i" + KeyAddUserInfo(key);
        if (UserData.ContainsKey(intkey))
        {
            return true;
        }
        else
        {
            string strKey = "s" + KeyAddUserInfo(key);
            if (UserData.ContainsKey(strKey))
            {
                return true;
            }
        }
        return false;
    }




    /// <summary>
    /// 存ｆｌｏａｔ
    /// </summary>
    public static void SetFloat(string key, float value)
    {
        // Every key here is made per user by KeyAddUserInfo, so the same name holds separate
        // values for different Uin values.
        PlayerPrefs.SetFloat(KeyAddUserInfo(key), value);
    }
    /// <summary>
    /// 存Ｉｎｔ
    /// </summary>
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(KeyAddUserInfo(key), value);
    }
    /// <summary>
    /// 存string
    /// </summary>
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(KeyAddUserInfo(key), value);
    }
    /// <summary>
    /// 取float
    /// </summary>
    public static float GetFloat(string key)
    {
        // A missing key yields PlayerPrefs' own default: 0 for float and int, and the given
        // default for strings.
        return PlayerPrefs.GetFloat(KeyAddUserInfo(key));
    }
    /// <summary>
    /// 取Ｉｎｔ
    /// </summary>
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(KeyAddUserInfo(key));
    }
    /// <summary>
    /// 取Ｉｎｔ
    /// </summary>
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(KeyAddUserInfo(key), defaultValue);
    }
    /// <summary>
    /// 取string
    /// </summary>
    public static string GetString(string key, string def = "")
    {
        return PlayerPrefs.GetString(KeyAddUserInfo(key), def);
    }
    /// <summary>
    /// 删除key
    /// </summary>
    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(KeyAddUserInfo(key));
    }
    /// <summary>
    /// 检查本地存储中有没有这个Key
    /// </summary>
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(KeyAddUserInfo(key));
    }

    /// <summary>
    ///  获取游戏设备信息
    /// </summary>
    public static int GetIntOfDevice(string sKey)
    {
        // No Uin prefix: these values are shared by every user on the device.
        return PlayerPrefs.GetInt(sKey);
    }
    /// <summary>
    /// 游戏的设备信息
    /// </summary>
    public static void SetIntOfDevice(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    /// <summary>
    /// 这个key是否存在。
    /// </summary>
    public static bool HasKeyOfDevice(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    /// <summary>
    ///获取基础数据的存储  取Ｉｎｔ
    /// </summary>
    public static int GetIntNoUserInfo(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }
    /// <summary>
    ///获取基础数据的存储  存Ｉｎｔ
    /// </summary>
    public static void SetIntNoUserInfo(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetStringNoUserInfo(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetStringNoUserInfo(string key, string defaultvalue = "")
    {
        return PlayerPrefs.GetString(key, defaultvalue);
    }
    /// <summary>
    /// 生成带用户信息的Key
    /// </summary>
    public static string KeyAddUserInfo(string sKey)
    {
        // Example: Uin 12345 and key "lastMaxActivityID" give "12345_lastMaxActivityID".
        StringBuilder strb = new StringBuilder();
        strb.Append(LocalStorage.Uin);
        strb.Append("_");
        strb.Append(sKey);
        return strb.ToString();

    }


}
