/// <summary>
/// The level of a lobby scene (the levelType of the scene list): new players, beginner,
/// intermediate, expert (0 to 3, as the table's tips read them), and the no-shuffle rooms (5).
/// </summary>
public enum XuanchangLevelType : uint
{
    XLT_XinShou = 0,
    XLT_ChuJi = 1,
    XLT_ZhongJi = 2,
    XLT_GaoShou = 3,
    XLT_NoShuffle = 5,
}
