using UnityEngine;

/// <summary>
/// The QQ member privilege popup of the lobby's top bar, opened on a tab. isValid says whether
/// the player's VIP state is known; when it is not, both flags are false.
/// </summary>
public static class QQPrivilege
{
    public static void ShowQQPrivilege(bool qqvip, bool svip, int tab, bool isValid)
    {
        Logger.Log(string.Format("QQPrivilege: vip={0} svip={1} tab={2} valid={3}", qqvip, svip, tab, isValid));
        GameObject prefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/QQPrivilege");
        GameObject popup = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, prefab);
        popup.name = "QQPrivilege";
    }
}
