/// <summary>
/// Values are stored as integers, so FREE must stay 0 and PAY 1.
/// </summary>
public enum LUCKY_WHEEL_TYPE
{
    FREE =0,
    PAY,
    DIAMOND = PAY, // the diamond wheel, paid with diamonds
}
