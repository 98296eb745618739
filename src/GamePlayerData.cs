//联赛赛制
public enum MatchShareType : int
{
    /// <summary>
    /// This enum has the same values as SpecialShareType, so the two must be changed together.
    /// </summary>
    Daguang = 0,//大光明
    Xiaoguang = 1,//小光明
    Chaodi = 2, //抄底
    Exceed = 3
}

//天天赛赛制
public enum SpecialShareType : int
{
    Daguang = 0,//大光明
    Xiaoguang = 1,//小光明
    Chaodi = 2, //抄底
    Exceed = 3,
    Win_Diff40 = Xiaoguang,
    Dabai = Daguang,
}
