/*
 * Shows a seconds countdown for a match. InitServerTime seeds the remaining seconds, and Update
 * calls ResidueTime every frame. Each full second of accumulated frame time lowers the count by
 * one and rewrites the label. At zero it closes the message window if one is showing, then hides
 * itself; OnDisable blanks the label and zeroes both counters.
 */
using System;
using UnityEngine;
public class CountDown : UIBaseWindow

{
    UILabel _timeLabel;

    private float _totalTime;

    private float _serveTime;


    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_InMatchTime;
       
        _timeLabel = transform.Find("TimeLabe").GetComponent<UILabel>();
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
        windowData.ColliderMode = UIWindowColliderMode.None;
    }

    //初始化服务器时间
    public void InitServerTime(int serverTime)
    {
        _totalTime = 0f;

        _serveTime = serverTime;
    }

    public override void ShowWindow(params object[] data)
    {

        base.ShowWindow(data);

    }

    public override void HideWindow(Action action = null)
    {
        base.HideWindow(action);

    }

    //计算剩余时间
    public void ResidueTime()
    {

        // Frame time accumulates until it reaches one second, and the accumulator then resets to 0
        // rather than subtracting 1, so 1.03 s counts as one tick and the 0.03 s is dropped.
        _totalTime += Time.deltaTime;

        if (_totalTime >= 1)
        {
          
            _serveTime--;

            _timeLabel.GetComponent<UILabel>().text = "剩余" + _serveTime + "秒";

            _totalTime = 0f;

            if (_serveTime <= 0)
            {

                if (UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Message) != null)
                {
                    UIManager.GetInstance().HideWindow(WindowID.WindowID_Message );
                    EventCenter.RaiseEvent(EventID.Event_CloseMessageWindow);
                }
           
                UIManager.GetInstance().HideWindow (WindowID.WindowID_InMatchTime);
            }
           
        }


    }

    void OnDisable()
    {
        _timeLabel.GetComponent<UILabel>().text = " ";
        _totalTime = 0f;
        _serveTime = 0;
    }
    void Update()
    {
        ResidueTime();
    }
}
