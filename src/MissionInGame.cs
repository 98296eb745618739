/*
 * Drives the mission entry button in the game view. A red dot and an eight-second tip react to the
 * controller's completion event, which is subscribed only while the object is enabled. Start shows
 * the dot for missions that can already be claimed. Clicking opens the mission window through the
 * controller's ShowView coroutine.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MissionInGame :挂在作为MissionInGame预制的GameObject根节点上
/// 当按钮的MissionSystemGUI被触发时，调用NGUI面板生成UI。
/// </summary>
public class MissionInGame : MonoBehaviour
{
    public GameObject MissionNotifyRedDot;
    public UISprite TipsBg;
    public UILabel Tips;

    const string btnNormalName = "renwu";
    const string btnPressedName = "renwu2";
    const string btnName = "renwu3";

    private UIButton missionBtn
    {
        get;
        set;
    }

    void Awake()
    {
        // Children are found by fixed paths; if a path is missing, Find returns null and the
        // member access throws here.
        MissionNotifyRedDot = transform.Find("RedDot").gameObject;
        TipsBg = transform.Find("Tips").GetComponent<UISprite>();
        Tips = transform.Find("Tips/Label").GetComponent<UILabel>();
        missionBtn = GetComponent<UIButton>();
    }

    void OnEnable()
    {
        MissionSystemController.Instance.missionCompletedDelegate += ShowMissionRedDot;
    }

    void OnDisable()
    {
        MissionSystemController.Instance.missionCompletedDelegate -= ShowMissionRedDot;
    }

    // Use this for initialization
    void Start()
    {
        // The completion event only reports later changes, so missions that can already be claimed
        // when the button appears are checked here.
        if (MissionSystemController.Instance.bShowRedDot)
        {
            ShowMissionRedDot(true);
        }
    }

    private void ShowMissionRedDot(bool acitve, MissionModel mission = null)
    {
        if (MissionNotifyRedDot != null)
        {
            MissionNotifyRedDot.SetActive(acitve);
            missionBtn.normalSprite = btnNormalName;
            missionBtn.pressedSprite = btnPressedName;
            // The tip background only appears for calls that carry a mission; calls with just a
            // flag touch the red dot alone.
            if (mission == null)
            {
                TipsBg.gameObject.SetActive(false);
            }
            else
            {
                TipsBg.gameObject.SetActive(acitve);
            }
        }
        // hasShowtips limits this to one tip per completion; the controller clears it just before
        // it fires with a mission.
        if (acitve & Tips != null && TipsBg.gameObject.activeSelf && !MissionSystemController.Instance.hasShowtips)
        {
            MissionSystemController.Instance.hasShowtips = true;
            if (mission.Description == null)
            {
                return;
            }
            string descrip;
            // The placeholder becomes the target count: a description containing %d with
            // TotalProgress 5 shows 5 in that spot.
            if (mission.Description.Contains("%d"))
            {
                descrip = mission.Description.Replace("%d", mission.TotalProgress.ToString());
            }
            else
            {
                descrip = mission.Description;
            }
            Tips.text = string.Format("恭喜亲完成\"{0}\"任务哦！", descrip);
            // Both button states use the highlighted sprite while the tip is up; the next call
            // that finds a red dot restores them at the top of this method.
            missionBtn.normalSprite = missionBtn.pressedSprite = btnName;
            StartCoroutine(DelayHideTips(DefaultHideTime));
        }
    }

    const float DefaultHideTime = 8.0f;

    IEnumerator DelayHideTips(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (TipsBg != null && TipsBg.gameObject.activeSelf)
        {
            TipsBg.gameObject.SetActive(false);
        }
    }

    public void ShowMissionSystemGUI()
    {
        MissionSystemController.Instance.ShowViewCoroutine = StartCoroutine(MissionSystemController.Instance.ShowView());
    }
}
