namespace SingleGame
{
    /// <summary>
    /// 单机游戏阶段（按进行顺序排列，代码用 >= 比较先后）
    /// </summary>
    public enum StateEnum
    {
        InitializeUI,
        GameStart,
        CallOrder,
        CKBottomConfirm,
        StartGiveCard,
        GiveCard,
        Balance,
    }
}
