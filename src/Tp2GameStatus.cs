
/// <summary>
/// 在游戏进行阶段状态枚举
/// </summary>
public enum Tp2GameStatus
{
    /// <summary>
    /// Numbering starts at 1, so a zero value is not a defined state.
    /// </summary>
    FRONTEND = 1,   //前台
    BACKEND = 2,    //后台
}
