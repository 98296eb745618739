/// <summary>
/// What CompetitionGameUI.BuyDiamond buys: beans paid with diamonds, or diamonds paid with money.
/// </summary>
public enum DIAMOND_TYPE
{
    JOY_BEAN = 1,
    MONEY = 2,
}
