using System.Xml.Serialization;

/// <summary>
/// The lobby's activity icons, as the server's customize config (id 130) carries them.
/// </summary>
[XmlRoot("AllSelectUIActivities")]
public class AllSelectUIActivities
{
    [XmlElement("SelectUIActivities")]
    public SelectUIActivities[] SelectUiAct;
}
