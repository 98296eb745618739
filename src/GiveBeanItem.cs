/*
 * One row in the give window: it shows the friend's name, the requested bean count and the avatar,
 * and its agree and ignore buttons forward to the open GiveBean window's OnGive or OnIgnore. Dele
 * is passed as the callback, so after a successful reply the row removes its entry from
 * LocalStorage.GiveBeanInfoList, updates the window labels and destroys itself.
 */
using UnityEngine;



public class GiveBeanItem : MonoBehaviour
{
    /// <summary>
    /// 索豆对象的信息
    /// </summary>
    public GiveBeanInfo ItemInfo;

    // 昵称
    public UILabel NameLabel;

    // 内容 消息
    public UILabel DescLabel;

    public UITexture IconTexture;

    // 同意按钮
    private GameObject _btnAgree;

    // 忽略按钮
    private GameObject _btnIgnore;

    /// <summary>
    /// The prefab must have children named "agree" and "ignore"; Find returns null otherwise.
    /// </summary>
    void Awake()
    {
        _btnAgree = transform.Find("agree").gameObject;
        _btnIgnore = transform.Find("ignore").gameObject;

        UIEventListener.Get(_btnAgree).onClick = Give;
        UIEventListener.Get(_btnIgnore).onClick = Ignore;

        Logger.Log("GiveBeanItem  Awake");

    }


    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="info"></param>
    public void SetInfo(GiveBeanInfo info)
    {

        ItemInfo = info;
        NameLabel.text = ItemInfo.name;
        DescLabel.text = string.Format("邀请您赠送{0}欢乐豆", LocalStorage.PresentDonerCount);
        //设置头像
        ImageProvider.Instance.SetRemoteImage(IconTexture, ItemInfo.avarturl, false, false);
    }

    /// <summary>
    /// 同意索豆
    /// </summary>
    /// <param name="go"></param>
    private void Give(GameObject go)
    {
        // Unity's bool test on g skips the request when no GiveBean window is shown or it has been
        // destroyed.
        GiveBean g = (GiveBean)UIManager.GetInstance().GetShowWindow(WindowID.WindowID_GiveBean);
        // 发送数据，并且在回调函数里面删除
        if (g)
        {
            g.OnGive(ItemInfo, Dele);
        }
    }

    /// <summary>
    /// 忽略
    /// </summary>
    /// <param name="go"></param>
    private void Ignore(GameObject go)
    {
        GiveBean g = (GiveBean)UIManager.GetInstance().GetShowWindow(WindowID.WindowID_GiveBean);
        // 发送数据，并且在回调函数里面删除
        if (g)
        {
            g.OnIgnore(ItemInfo, Dele);
        }
    }


    /// <summary>
    /// 刷新数据
    /// </summary>
    public void Dele()
    {
        GiveBean g = (GiveBean)UIManager.GetInstance().GetShowWindow(WindowID.WindowID_GiveBean);
        // The loop does not break, so with duplicate uins the last match is removed.
        int ListIndex = -1;
        for (int i = 0; i < LocalStorage.GiveBeanInfoList.Count; i++)
        {
            if (ItemInfo.uin == LocalStorage.GiveBeanInfoList[i].uin)
            {
                ListIndex = i;
            }
        }

        if (ListIndex >= 0)
        {
            LocalStorage.GiveBeanInfoList.RemoveAt(ListIndex);

            g.SetLabel();

            EventCenter.RaiseEvent(EventID.Event_GiveBeanInfoListChanged);

            // 刷新另一边的数据
            EventCenter.RaiseEvent(EventID.Event_ResetBeanButton);

            ValviDor.Report.UserBehavior.GiveBean();

            Destroy(gameObject);
        }
        else
        {            
            // When the entry is already gone, the whole list is reloaded from the server and this
            // row is still destroyed.
            g.Loading = true;

            g.RefreshList();
            Destroy(gameObject);    
        }
    }
}
