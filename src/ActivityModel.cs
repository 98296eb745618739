/*
 * Splits the activity configs, parses their awards and resets the viewed flags in SetConfig;
 * SetTaskData and SetLuckTaskData must come after it, since they only attach state to the
 * ActivityData objects SetConfig made, and a new SetConfig replaces those objects and loses the
 * links.
 */
using System.Collections.Generic;
using Activity;
using Configuration;

/// <summary>
/// The activity centre's data: the configs split into activities (type 0 and 3) and notices, the
/// mission state of each, the awards by mission id, and which pages were looked at.
/// </summary>
public class ActivityModel
{
    public List<ActivityData> activity = new List<ActivityData>();
    public List<ActivityData> announcement = new List<ActivityData>();
    public Dictionary<int, List<Award>> award = new Dictionary<int, List<Award>>();
    /// <summary>
    /// Index i is the flag for activity[i] (and NoticeCheckedArray for announcement[i]), so both
    /// lists must keep the order SetConfig sorts them into.
    /// </summary>
    public List<bool> ActivityCheckedArray = new List<bool>();
    public List<bool> NoticeCheckedArray = new List<bool>();

    /// <summary>
    /// Kept so GetTaskStatus can search missions and their children after SetTaskData.
    /// </summary>
    private List<TaskData> m_taskDatas = new List<TaskData>();

    public void SetConfig(IList<ActivityConfig> config)
    {
        // Clearing first makes a second call replace the previous configs rather than add to them.
        activity.Clear();
        announcement.Clear();
        award.Clear();
        foreach (ActivityConfig c in config)
        {
            ActivityData data = new ActivityData { config = c };
            if (c.type == ActivityController.ACTIVITY || c.type == ActivityController.LUCKACTIVITY)
            {
                activity.Add(data);
            }
            else
            {
                announcement.Add(data);
            }
            // Configs with missionID 0 or no award text get no entry; a later config with the same
            // missionID overwrites the earlier list.
            if (c.missionID != 0 && !string.IsNullOrEmpty(c.awardList))
            {
                award[c.missionID] = ParseAwards(c.awardList);
            }
        }
        // Sorting by id before ClearCheckArray keeps each checked flag lined up with its entry.
        activity.Sort((a, b) => a.config.id.CompareTo(b.config.id));
        announcement.Sort((a, b) => a.config.id.CompareTo(b.config.id));
        ClearCheckArray();
    }

    public void SetTaskData(List<TaskData> taskDatas)
    {
        // A null list becomes empty, so every activity's taskData is reset to null. Notices never
        // get task data.
        m_taskDatas = taskDatas ?? new List<TaskData>();
        foreach (ActivityData data in activity)
        {
            data.taskData = m_taskDatas.Find(t => t.id == data.config.missionID);
        }
    }

    public void SetLuckTaskData(RenviNor.TLuckMissionInfo luckTask)
    {
        foreach (ActivityData data in activity)
        {
            // Several luck activities with the same missionID all receive the same info.
            if (data.config.type == ActivityController.LUCKACTIVITY && data.config.missionID == luckTask.iMissionId)
            {
                data.luckTaskData = luckTask;
            }
        }
    }

    public void ClearCheckArray()
    {
        // Fresh arrays are all false and sized to the current lists.
        ActivityCheckedArray = new List<bool>(new bool[activity.Count]);
        NoticeCheckedArray = new List<bool>(new bool[announcement.Count]);
    }

    public ActivityData GetActivityDataByID(int id)
    {
        return activity.Find(d => d.config.id == id);
    }

    public ActivityData GetAnnouncementDataByID(int id)
    {
        return announcement.Find(d => d.config.id == id);
    }

    public int GetMaxActivityID()
    {
        // Starting at 0 means an empty list, or ids all 0 or below, returns 0.
        int max = 0;
        foreach (ActivityData data in activity)
        {
            if (data.config.id > max)
            {
                max = data.config.id;
            }
        }
        return max;
    }

    /// <summary>
    /// The status of a mission or of a child mission; -1 when none has that id.
    /// </summary>
    public int GetTaskStatus(int nID)
    {
        // A task's own id is checked before its children, and the first task in list order wins.
        foreach (TaskData task in m_taskDatas)
        {
            if (task.id == nID)
            {
                return task.status;
            }
            if (task.children != null)
            {
                ChildTask child = task.children.Find(c => c.id == nID);
                if (child != null)
                {
                    return child.status;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// A mission's gift can be taken while its status (or a child's) is 3, finished and not yet taken.
    /// </summary>
    public static bool IsTaskCanTakeGift(TaskData task)
    {
        if (task == null)
        {
            return false;
        }
        if (task.status == 3)
        {
            return true;
        }
        return task.children != null && task.children.Exists(c => c.status == 3);
    }

    /// <summary>
    /// The wheel can turn while draws are left and the progress reached its target.
    /// </summary>
    public static bool IsLuckTaskCanRolling(RenviNor.TLuckMissionInfo luckTask)
    {
        // E.g. iUsedCount 2 of 3 with progress 5 at target 5 gives true; at 3 of 3 it gives false.
        return luckTask.iActivityID > 0 && luckTask.iUsedCount < luckTask.iTotalCount && luckTask.iCurrentProgress >= luckTask.iTargetProgress;
    }

    static List<Award> ParseAwards(string awardList)
    {
        List<Award> awards = new List<Award>();
        // E.g. "1:5;2:x;" yields one award (1 with count 5): the pair with a bad number and the
        // empty piece after the last ';' are skipped.
        foreach (string pair in awardList.Split(';'))
        {
            string[] parts = pair.Split(':');
            int id, count;
            if (parts.Length == 2 && int.TryParse(parts[0], out id) && int.TryParse(parts[1], out count))
            {
                awards.Add(new Award { nID = id, count = count });
            }
        }
        return awards;
    }
}
