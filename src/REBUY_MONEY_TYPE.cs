/// <summary>
/// What a match rebuy is paid in (LocalStorage.RebuyInfo's RebuyMoneyType: 1 beans, 2 diamonds).
/// </summary>
public enum REBUY_MONEY_TYPE
{
    JOY_BEAN = 1,
    DIAMOND = 2,
}
