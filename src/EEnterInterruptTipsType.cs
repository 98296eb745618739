/// <summary>
/// The value the lobby hands TSDKWrapper.EnterInterrupt when the app goes to the background
/// (the tables hand it 5 or 8): ewithout, with no tips.
/// </summary>
public static class EEnterInterruptTipsType
{
    public const int ewithout = 0;
}
