/// <summary>
/// The kind of a lobby activity button (SelectUIActivities.btnType); config is the lucky wheel's.
/// </summary>
public enum ACTIVITY_TYPE
{
    config = 1,
}
