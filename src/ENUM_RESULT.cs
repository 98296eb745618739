/// <summary>
/// Result of the daily room-card gift query (T2UFriendRoomCardInfo.iResult).
/// </summary>
public enum ENUM_RESULT
{
    RESULT_SUCCESS = 0,
    RESULT_TODAY_GET_GIFT_SCOND = 1,
    RESULT_TODAY_NOT_HAVE_ROOM_CARD = 2,
    RESULT_TODAY_GET_COUNT_OVER = 3,
}
