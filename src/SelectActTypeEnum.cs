/// <summary>
/// The kind of a lobby activity button (SelectUIActivities.btnType).
/// </summary>
public enum SelectActTypeEnum
{
    EX_ACTIVITIES_SEPERATE_TYPE_NULL = 0,
    EX_ACTIVITIES_SEPERATE_TYPE_LUCKY = 1,
}
