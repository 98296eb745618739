using System;
using UnityEngine;

/// <summary>
/// When the lobby asks a guest to sign in with QQ or WeChat: at the guest's first lobby visit of
/// a day. The last visit is kept in PlayerPrefs.
/// </summary>
public static class GuestNotice
{
    private const string LAST_LOGIN_ON = "GuestNotice.LastLoginOn";

    public static bool ShouldDisplay()
    {
        return LoginManager.IsGuest && PlayerPrefs.GetString(LAST_LOGIN_ON, string.Empty) != DateTime.Now.ToString("yyyy-MM-dd");
    }

    public static void SetLastLoginOnToNow()
    {
        PlayerPrefs.SetString(LAST_LOGIN_ON, DateTime.Now.ToString("yyyy-MM-dd"));
        PlayerPrefs.Save();
    }
}
