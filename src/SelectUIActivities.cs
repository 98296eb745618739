/// <summary>
/// One lobby activity button of the customize config 130 (btnType: SelectActTypeEnum;
/// DiamondWheelSwitch: LuckWheelTypeEnum).
/// </summary>
public class SelectUIActivities
{
    public string imageName;
    public string activitiesUrl;
    public int btnType;
    public int DiamondWheelSwitch;
}
