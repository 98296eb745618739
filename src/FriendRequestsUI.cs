/*
 * Renders the pending requests held in the friend manager's request box into a UIGrid and keeps
 * the grid in step with the box. Start draws the current list once, then subscribes to the box's
 * refresh, remove and any-modification events, and OnDestroy unsubscribes them. A refresh rebuilds
 * every row from the prefab and pads the grid with hidden placeholder rows up to four. A removal
 * destroys only the matching row. Every modification switches between the empty and non-empty
 * indicators. CloseExistingInstance and Close destroy the panel synchronously.
 */
using System.Collections.ObjectModel;
using UnityEngine;

public class FriendRequestsUI : MonoBehaviour
{
    [System.Serializable]
    public class UIElements
    {
        [Header("指定容纳好友请求列表的 UIGrid 对象.")]
        public UIGrid RequestGrid;
        [Header("指定请求列表为空时的指示元素.")]
        public GameObject NoItemTip;
        [Header("指定请求列表为空时的提示文本.")]
        public UILabel NoItemPromptText;
        [Header("指定请求列表不为空时的指示元素.")]
        public GameObject HasItemTip;
        [Header("指定背景遮罩.")]
        public UIWidget Mask;
    }
    [Header("指定所需的 UI 元素.")]
    public UIElements Elements;

    /// <summary>
    /// Cached in Awake. If it is null, Start neither renders nor subscribes.
    /// </summary>
    private FriendManager Manager;
    #region Unity callbacks
    void Awake()
    {
        Manager = GameManager.GetFriendManager();
    }

    void Start()
    {
        if (Manager != null)
        {
            InitialRender();
            Manager.Requests.OnRefresh += RenderFriendRequestList;
            Manager.Requests.OnRemove += RemoveFriendRequestItem;
            Manager.Requests.OnAnyModification += ShowOrHideNoItemIndicator;
        }
    }
    void OnDestroy()
    {
        // Checks the manager afresh rather than the cached field, so teardown still works if the
        // manager or its box is gone by now.
        if (GameManager.GetFriendManager() != null && GameManager.GetFriendManager().Requests != null)
        {
            GameManager.GetFriendManager().Requests.OnRefresh -= RenderFriendRequestList;
            GameManager.GetFriendManager().Requests.OnRemove -= RemoveFriendRequestItem;
            GameManager.GetFriendManager().Requests.OnAnyModification -= ShowOrHideNoItemIndicator;
        }
    }
    #endregion

    #region Actions
    void InitialRender()
    {
        if (Manager != null)
        {
            RenderFriendRequestList(Manager.Requests.Get());
            ShowOrHideNoItemIndicator();
        }
    }

    /// <summary>
    /// 将给定的好友请求一一渲染到列表中
    /// </summary>
    /// <param name="requests">给定好友请求列表</param>
    void RenderFriendRequestList(ReadOnlyCollection<ValviDor.Friend.Request> requests)
    {
        if (requests != null)
        {
            // A null list is still accepted; it only clears the grid and renders no rows.
            Logger.Log(string.Format(
                "Friend, Requests UI: Start rendering {0} requests.",
                requests.Count
            ));
        }

        // Clears every existing row, including placeholders, before rebuilding. DestroyImmediate
        // lets the later GetComponentsInChildren call see only the new rows.
        FriendRequestItemUI[] existingItems = Elements.RequestGrid.transform.GetComponentsInChildren<FriendRequestItemUI>();
        foreach (FriendRequestItemUI item in existingItems)
        {
            DestroyImmediate(item.gameObject);
        }
            // 用于渲染列表的空模板资源
        Object prefab = (Object)GameManager.GetResManager().LoadResource("Prefabs/FriendRequestItem");

        for (int i = 0; requests != null && i < requests.Count; i++)
        {
            // 创建模板实例
            GameObject instance = NGUITools.AddChild(
                Elements.RequestGrid.gameObject,
                prefab as GameObject
            );

            // 从模板实例内获取 FriendRequestItem 组件
            FriendRequestItemUI item = instance.GetComponent<FriendRequestItemUI>();
            ValviDor.Friend.Request request = requests[i];

            // The prefab also serves as a placeholder, so the content container is shown
            // explicitly for real rows.
            item.SetAsPlaceholder(placeholder: false);
            item.Uin = request.Uin;

            // 设置头像、昵称文本和指向的 Uin
            ImageProvider.Instance.SetRemoteImage(item.Elements.Avatar, request.AvatarUrl);
            item.Elements.Nickname.text = request.Nickname;
        }
        // Placeholders have not been added yet, so the last item found here belongs to the last
        // real request.
        FriendRequestItemUI[] allItems = Elements.RequestGrid.transform.GetComponentsInChildren<FriendRequestItemUI>();
        // 强制设定最后一行的底部分隔线不可见
        if(allItems.Length > 0) allItems[allItems.Length - 1].SetSeparatorVisible(false);

        // Padding is added only when at least one request exists. An empty list leaves the grid
        // empty and relies on the no-item tip instead.
        if(requests != null && requests.Count > 0) AddPlaceholders(requests.Count);
        // 强制 UIGrid 立刻重新排列
        Elements.RequestGrid.repositionNow = true;

        Logger.Log(string.Format(
            "Friend, Requests UI: Requests rendering ended."
        ));
    }
    /// <summary>
    /// 将给定的好友请求从列表中移除，如果好友请求原本就不存在，就不予操作。
    /// </summary>
    ///<param name="req">给定好友请求</param>
    void RemoveFriendRequestItem(ValviDor.Friend.Request req)
    {
        FriendRequestItemUI[] items = Elements.RequestGrid.transform.GetComponentsInChildren<FriendRequestItemUI>();
        Logger.Log(string.Format(
            "Friend, Requests UI, Remove: Finding Uin {0} from {1} items.",
            req.Uin,
            items.Length
        ));
        for (int i = 0; i < items.Length; i++)
        {
            Logger.Log(string.Format(
                "Friend, Requests UI, Remove: Uin of #{0} is {1}",
                i,
                items[i].Uin == null ? "NaN" : items[i].Uin.Value.ToString()
            ));
            // Rows without a Uin, such as placeholders, are skipped, and only the first matching
            // row is destroyed.
            if (items[i].Uin == null || items[i].Uin != req.Uin) continue;

            Logger.Log(string.Format(
                "Friend, Requests UI, Remove: Removing {0}th item.",
                i
            ));
            // 找到了 Uin 相符的请求，将其从列表中移除
            DestroyImmediate(items[i].gameObject);
            Elements.RequestGrid.repositionNow = true;
            break;
        }
    }
    /// <summary>
    /// 当请求列表不存在任何行时展示无行指示器并隐藏已有行指示器；反之则隐藏无行指示器并展示已有行指示器。
    /// </summary>
    void ShowOrHideNoItemIndicator()
    {
        // Reads the request box's count rather than the grid, so placeholder rows never count as
        // requests.
        if (Manager.Requests.Count == 0)
        {
            NGUITools.SetActive(Elements.NoItemTip, true);

            // Value is false for guests and when receiving requests is turned off, so either case
            // shows the second message.
            if (Manager.EnableRequest.Value)
            {
                Elements.NoItemPromptText.text = "您还没有好友申请哦\n队友牌技不错，您也可以加TA为好友哦！";
            }
            else
            {
                Elements.NoItemPromptText.text = "您关闭了好友申请，不能接受别人的好友申请了\n独乐乐不如众乐乐，快去设置中开启好友申请吧！";
            }
            NGUITools.SetActive(Elements.HasItemTip, false);
        }
        else
        {
            NGUITools.SetActive(Elements.NoItemTip, false);
            NGUITools.SetActive(Elements.HasItemTip, true);
        }
    }

    void AddPlaceholders(int actualItems)
    {
        // Pads to four rows in total. For example, 1 request adds 3 placeholders, 4 requests add
        // none, and 6 requests also add none.
        var existingItemCnt = actualItems <= 4 ? 4 - actualItems : 0;

        for(int i = 0; i < existingItemCnt; i++)
        {
            // 用于渲染列表的空模板资源
            Object prefab = (Object)GameManager.GetResManager().LoadResource("Prefabs/FriendRequestItem");
            // 创建模板实例
            GameObject instance = NGUITools.AddChild(
                Elements.RequestGrid.gameObject,
                prefab as GameObject
            );

            // 从模板实例内获取 FriendRequestItem 组件
            FriendRequestItemUI item = instance.GetComponent<FriendRequestItemUI>();

            // Hides the row's content container, so only the empty slot remains in the grid
            // layout.
            item.SetAsPlaceholder(placeholder: true);
        }
    }
    #endregion

    #region Static methods
    /// <summary>
    /// 强制清除场景中已经存在的一个 FriendRequestsUI，如果场景中没有现存的实例，不做任何处理。
    /// </summary>
    /// <remarks>调用此方法将强制同步销毁当前好友请求列表面板。</remarks>
    public static void CloseExistingInstance()
    {
        // Closes at most one panel, the first one FindObjectOfType returns.
        FriendRequestsUI ui = FindObjectOfType<FriendRequestsUI>();
        if (ui != null)
        {
            ui.Close();
        }
    }
    /// <summary>
    /// 强制同步销毁当前 FriendRequestsUI
    /// </summary>
    /// <remarks>直接调用此方法将强制同步销毁当前好友请求列表面板。</remarks>
    public void Close()
    {
        // Destroying the panel's object runs OnDestroy, which removes the event subscriptions from
        // the request box.
        DestroyImmediate(gameObject);
    }
    #endregion
}
