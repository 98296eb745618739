/*
 * One row of the friend request list: it shows or hides its separator and content, and passes
 * accept or decline for its Uin to the friend manager.
 */
using UnityEngine;

public class FriendRequestItemUI : MonoBehaviour
{
    [System.Serializable]
    public class UIElements
    {
        [Header("指定放置所有控件容器. (这个容器用于方便全局显隐所有控件)")]
        public GameObject Container;
        [Header("指定头像的 UITexture. ")]
        public UITexture Avatar;
        [Header("指定昵称的 UILabel. ")]
        public UILabel Nickname;
        [Header("指定分隔线. ")]
        public GameObject Separator;
    }
    [Header("指定所需的 UI 元素. ")]
    public UIElements Elements;

    [Header("指定本行数据的 Uin.")]
    public uint? Uin;

    public void SetSeparatorVisible(bool visible)
    {
        NGUITools.SetActive(Elements.Separator, visible);
    }
    public void SetAsPlaceholder(bool placeholder)
    {
        NGUITools.SetActive(Elements.Container, !placeholder);
    }
    public void AcceptAction()
    {
        // FriendRequestsUI never assigns a Uin to placeholder rows, so their buttons do nothing.
        if (Uin == null) return;
        GameManager.GetFriendManager().AcceptRequest(Uin.Value);
    }
    public void DeclineAction()
    {
        if (Uin == null) return;
        GameManager.GetFriendManager().DeclineRequest(Uin.Value);
    }
}
