using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The missions window (WindowID_Missions): a row per mission, built by the controller once the
/// list and its status have come back. A follow-up mission takes the row of the one it replaces.
/// </summary>
public class MissionSystemGUI : UIBaseWindow
{
    private GameObject _loading;
    private GameObject _timeOut;
    private UIGrid _itemGrid;
    private GameObject _itemPrefab;
    private List<MissionItem> _items = new List<MissionItem>();

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_Missions;
        _btnClose = transform.Find("Close").gameObject;
        _loading = transform.Find("Loading").gameObject;
        _timeOut = transform.Find("TimeOut").gameObject;
        _itemGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        _itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/MissionItem") as GameObject;
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale;
    }

    public void ShowLoading()
    {
        _timeOut.SetActive(false);
        _loading.SetActive(true);
    }

    public void HideLoading()
    {
        _loading.SetActive(false);
    }

    public void ShowTimeOut()
    {
        _loading.SetActive(false);
        _timeOut.SetActive(true);
    }

    public void ShowMissionAwardTimeout()
    {
        Prompt.Show("网络错误，领取失败！");
    }

    /// <summary>
    /// One row a frame, in the order of the list.
    /// </summary>
    public IEnumerator BuildMissionItems(List<MissionModel> missions)
    {
        foreach (MissionItem item in _items)
        {
            NGUITools.Destroy(item.gameObject);
        }
        _items.Clear();

        for (int i = 0; i < missions.Count; i++)
        {
            MissionItem item = NGUITools.AddChild(_itemGrid.gameObject, _itemPrefab).GetComponent<MissionItem>();
            item.Mission = missions[i];
            _items.Add(item);
            _itemGrid.Reposition();
            yield return null;
        }
    }

    /// <summary>
    /// The cached follow-up mission id replaces the mission at oldIndex, in the list and in its row.
    /// </summary>
    public void RemoveAndInsertItem(int id, int oldIndex)
    {
        MissionSystemController controller = MissionSystemController.Instance;
        MissionModel mission = controller.newMissionDic[id].mm;
        controller.newMissionDic.Remove(id);
        if (oldIndex >= controller.MissionList.Count)
        {
            return;
        }
        controller.MissionList.RemoveAt(oldIndex);
        controller.MissionList.Insert(oldIndex, mission);
        if (oldIndex < _items.Count)
        {
            _items[oldIndex].Mission = mission;
        }
    }

    public void Animation_Receive(int amount, AwardType item)
    {
        ValviDor.Effect.Receive receive = (ValviDor.Effect.Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive);
        if (receive)
        {
            receive.SetIcon(null, item == AwardType.Diamond ? ValviDor.Effect.Receive.IconType.Diamond : ValviDor.Effect.Receive.IconType.Bean, amount);
        }
    }
}
