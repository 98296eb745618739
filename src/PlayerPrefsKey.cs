using UnityEngine;
// 存储信息的Key
public class PlayerPrefsKey
{
    // 上次打开活动时间
    public const string string_lastOpenActivityTime = "lastOpenActivityTime";
    // 上次最后的活动ID
    public const string int_lastMaxActivityID = "lastMaxActivityID";

}
