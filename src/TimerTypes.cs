/// <summary>
/// 计时方式
/// </summary>
public enum TIME_TYPE
{
    /// <summary>
    /// REAL measures real elapsed time and GAME measures game time.
    /// </summary>
    REAL = 0,
    GAME = 1,
}

/// <summary>
/// 计时器销毁方式
/// </summary>
public enum TIME_DESTORY
{
    /// <summary>
    /// Only these three modes are defined for ending a timer.
    /// </summary>
    DESTORY = 0,
    ALWAY = 1,
    COUNT = 2,
}
