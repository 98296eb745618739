/// <summary>
/// A mission's state: in progress (0), its award to claim, claimed, and the server's received,
/// over and ended states; Refresh redraws an item, Unknown is a state no reply has given yet.
/// </summary>
public enum TaskLinkStatus
{
    Doing = 0,
    CanAward,
    AwardSuccess,
    Received,
    Over,
    Ended,
    Refresh,
    Unknown,
}
