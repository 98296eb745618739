using System;
using System.Collections.Generic;
using RenviNor;

/// <summary>
/// A struct, so a copy gets its own counters but shares the FriendStatus dictionary. FriendStatus
/// is null until assigned.
/// </summary>
public struct FriendRecallDate
{
    /// <summary>
    /// 剩余次数
    /// </summary>
    public int SurplusCount;
    /// <summary>
    /// 已经召回的人数
    /// </summary>
    public int InviteCount;
    /// <summary>
    /// 奖励ID
    /// </summary>
    public UInt32 RewardId;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public UInt32 RewardCount;
    /// <summary>
    /// 召回好友配置信息
    /// </summary>
    public TCallRewardConfig StCallRewardConfig;
    /// <summary>
    /// 非好友对应状态
    /// </summary>
    public Dictionary<UInt32,UInt32> FriendStatus;
}
