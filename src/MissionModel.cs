using System;

/// <summary>
/// One mission of the mission list: its id and type from the server, its texts, goal and reward
/// from MissionSysConfig, its progress and status. NotityStatusChanged tells its views to redraw.
/// </summary>
public class MissionModel
{
    public int ID;
    public int Type;
    public string Name;
    public string Description;
    public int TotalProgress;
    public int CurrentProgress;
    public AwardType RewardItem;
    public int RewardAmount;
    TaskLinkStatus status;

    public event Action NotityStatusChanged;

    /// <summary>
    /// Each assignment redraws the views (the callers set the progress first).
    /// </summary>
    public TaskLinkStatus Status
    {
        get { return status; }
        set { status = value; UpdateStatus(); }
    }

    /// <summary>
    /// Whether the config gave the mission its texts.
    /// </summary>
    public bool isDataComplete()
    {
        return !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Description);
    }

    public void UpdateStatus()
    {
        if (NotityStatusChanged != null)
        {
            NotityStatusChanged();
        }
    }
}
