using System.Xml.Serialization;

/// <summary>
/// One lobby activity icon: its picture, its jump link, its kind (SelectActTypeEnum) and, for the
/// lucky wheel, whether the diamond wheel is on (LuckWheelTypeEnum).
/// </summary>
public class SelectUIActivities
{
    [XmlAttribute("imageName")]
    public string imageName;

    [XmlAttribute("activitiesUrl")]
    public string activitiesUrl;

    [XmlAttribute("btnType")]
    public int btnType;

    [XmlAttribute("DiamondWheelSwitch")]
    public int DiamondWheelSwitch;
}
