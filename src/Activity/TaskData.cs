/*
 * Plain data holders for the activity center: mission progress with child steps, award entries, a
 * config paired with its task and luck-mission data, and key names.
 */
using System.Collections.Generic;

namespace Activity
{
    public class ChildTask
    {
        /// <summary>
        /// Index of the parent mission in the received list, so every child of one mission shares
        /// the same value.
        /// </summary>
        public int index;
        public int id;
        public int status;
        public int total;
        public int process;
        public string descript;
    }

    public class TaskData
    {
        public int id;
        public int status;
        public List<ChildTask> children;
    }

    public class Award
    {
        public int nID;
        public int count;
    }

    public class LuckAward
    {
        public int reward_idx;
    }

    public class ActivityData
    {
        public Configuration.ActivityConfig config;
        public TaskData taskData;
        public RenviNor.TLuckMissionInfo luckTaskData;
    }

    public class Const
    {
        public const string key_image = "image";
        public const string key_link = "link";
        public const string key_text = "text";
    }
}
