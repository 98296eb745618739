/// <summary>
/// Whether the lucky wheel also has its diamond wheel (SelectUIActivities.DiamondWheelSwitch).
/// </summary>
public enum LuckWheelTypeEnum
{
    LUCK_WHEEL_TYPE_WITHOUT = 0,
}
