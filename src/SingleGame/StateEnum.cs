namespace SingleGame
{
    /// <summary>
    /// 单机游戏阶段。CardPanel 用 >= GiveCard 判断能选牌的阶段（出牌、扣底），所以扣底排在出牌之后
    /// </summary>
    public enum StateEnum
    {
        InitializeUI,
        GameStart,
        CallOrder,
        StartGiveCard,
        GiveCard,
        CKBottomConfirm,
        Balance,
    }
}
