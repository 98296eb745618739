/*
 * Holds static web-view state: a native window handle, the page URL, a shown flag, the web object
 * and a no-op close callback.
 */
using UnityEngine;
using System;
using ValviDor;

public class GH_ViewManager : MonoBehaviour
{
    public static IntPtr WebIntPtr;
    public static string URL = string.Empty;   //用于网页的URL
    public static bool ISShow = false;

    private static GameObject _webObj = null;

    /// <summary>
    /// 点击事件
    /// 作用：用于当网页关闭后同时winfrom窗口也关闭
    /// </summary>
    private static Action OnWebCloseEvent = delegate () { };
}
