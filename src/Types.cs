using UnityEngine;

/// <summary>
/// Privilege codes are explicit and start from 0 for a normal user.
/// </summary>
public enum USER_PRIVILEGE_TYPE
{
    NORMAL = 0,             //默认
    SQ_MEMBER = 1,          //手机QQ会员
    WX_MEMBER = 2,          //微信会员
    QQGAME = 3,             //QQ游戏大厅
    QZONE = 4,              //空间内
    RARE = NORMAL,          // no privilege known yet: the default
}

public enum WX_PRIVILEGE_STATUS
{
    /// <summary>
    /// Numbering starts at 1, so 0 is not a defined status.
    /// </summary>
    EMPC_NONE               = 1,  //非会员
    EMPC_TODAY_OFF          = 2,  //会员,当日关闭
    EMPC_TODAY_ON           = 3,  //会员,当日开启
}
