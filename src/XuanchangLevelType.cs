/// <summary>
/// The level of a lobby scene (the levelType of the scene list): new players, beginner,
/// intermediate, expert, and the no-shuffle rooms.
/// </summary>
public enum XuanchangLevelType : uint
{
    XLT_XinShou = 1,
    XLT_ChuJi = 2,
    XLT_ZhongJi = 3,
    XLT_GaoShou = 4,
    XLT_NoShuffle = 5,
}
