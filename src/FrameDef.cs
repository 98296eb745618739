/// <summary>
/// Table constants: the local player's position among the four, and the continuous-room events.
/// </summary>
public static class FrameDef
{
    public enum USER_POS_TYPE
    {
        USER_POS_ME = 1,
        USER_POS_MAX = 4,
    }

    public enum CONTINUOUS_GAME_EVENT
    {
        EVENT_INVALID = 0,
        EVENT_RIGHTNOW_BUY = 1,
    }

    public static int toInt(this USER_POS_TYPE type)
    {
        return (int)type;
    }
}
