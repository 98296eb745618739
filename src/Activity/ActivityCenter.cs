/*
 * Declares the activity module's shared codes: events for task and award replies, internal error
 * codes, mission states, one mission ID and title tags. Every member except the TitleTag ones has
 * an explicit number, so reordering those members keeps their values.
 */
using UnityEngine;

namespace Activity
{
    public enum Event
    {
        OnRecvTaskRsp = 1,
        OnRecvTaskFailed = 2,

        OnRecvTakeAwardRsp = 3,
        OnRecvTakeAwardFailed = 4,
    }

    //内部错误码
    public enum ERR_CODE
    {
        ERR_Input_para = 1,
        ERR_Fetch_mission = 2,
        ERR_NotMatch_mission = 3,
        ERR_Can_Not_Reward = 4,
        ERR_Award_Failed = 5,
        ERR_AWARDED = 6,

        /// <summary>
        /// ERR_SYSTEM stands at 100, well apart from the specific errors numbered 1 to 6.
        /// </summary>
        ERR_SYSTEM = 100,
    }

    //活动状态
    public enum Status
    {
        EMF_CanAccepted = 1,
        EMF_NotFinished = 2,
        EMF_NotAward = 3,
        EMF_Award = 4,
        EMF_Failed = 5,
        EMF_OverDue = 6,
    }

    //任务ID
    public enum MissionID
    {
        UpgradeAward = 654,//升级奖励任务ID

    }

    //活动标签
    public enum TitleTag
    {
        None,
        Hot,    //热门
        New,    //最新
        TimeLimite, //时限
    }

}
