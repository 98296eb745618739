using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The missions window: a grid of MissionItem rows built from MissionSystemController's list,
/// with a loading and a time-out state.
/// </summary>
public class MissionSystemGUI : UIBaseWindow
{
    public UIGrid grid;
    public GameObject missionItemPrefab;
    public GameObject loading;
    public GameObject timeOut;

    private List<MissionItem> items = new List<MissionItem>();

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_Missions;
        _btnClose = transform.Find("Close").gameObject;
    }

    public void ShowLoading()
    {
        NGUITools.SetActive(loading, true);
        NGUITools.SetActive(timeOut, false);
    }

    public void HideLoading()
    {
        NGUITools.SetActive(loading, false);
    }

    public void ShowTimeOut()
    {
        NGUITools.SetActive(loading, false);
        NGUITools.SetActive(timeOut, true);
    }

    public void ShowMissionAwardTimeout()
    {
        Prompt.Show("领取奖励超时，请稍后重试");
    }

    /// <summary>
    /// One row a frame, in the list's order.
    /// </summary>
    public IEnumerator BuildMissionItems(List<MissionModel> missions)
    {
        // Old rows go first; the grid is laid out once, after the last row.
        foreach (MissionItem item in items)
        {
            NGUITools.Destroy(item.gameObject);
        }
        items.Clear();
        for (int i = 0; i < missions.Count; i++)
        {
            items.Add(AddItem(missions[i], i));
            yield return null;
        }
        grid.Reposition();
    }

    /// <summary>
    /// The follow-up mission cached under id takes the place of the finished one at oldIndex.
    /// </summary>
    public void RemoveAndInsertItem(int id, int oldIndex)
    {
        MissionSystemController.NewMissionCache cache;
        List<MissionModel> missions = MissionSystemController.Instance.MissionList;
        // An unknown id or an index outside the mission list changes nothing.
        if (!MissionSystemController.Instance.newMissionDic.TryGetValue(id, out cache) || oldIndex < 0 || oldIndex >= missions.Count)
        {
            return;
        }
        // The model is replaced even if its row is not built yet; only an existing row is rebuilt,
        // at the same index and name.
        missions[oldIndex] = cache.mm;
        if (oldIndex < items.Count)
        {
            NGUITools.Destroy(items[oldIndex].gameObject);
            items[oldIndex] = AddItem(cache.mm, oldIndex);
            grid.Reposition();
        }
    }

    public void Animation_Receive(int amount, AwardType item)
    {
        ValviDor.Effect.Receive receiveWindow = (ValviDor.Effect.Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive);
        // Unity's bool test also fails for a destroyed window. Only Diamond gets the diamond icon;
        // every other award shows beans.
        if (receiveWindow)
        {
            receiveWindow.SetIcon(null, item == AwardType.Diamond ? ValviDor.Effect.Receive.IconType.Diamond : ValviDor.Effect.Receive.IconType.Bean, amount);
        }
    }

    MissionItem AddItem(MissionModel mission, int index)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, missionItemPrefab);
        // Two-digit name, 3 giving "03", so names sort in list order up to index 99.
        go.name = index.ToString("D2");
        MissionItem item = go.GetComponent<MissionItem>();
        item.Mission = mission;
        return item;
    }
}
