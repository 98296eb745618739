using System.Xml.Serialization;

/// <summary>
/// The customize config 130: the lobby's activity buttons.
/// </summary>
public class AllSelectUIActivities
{
    [XmlElement("SelectUIActivities")]
    public SelectUIActivities[] SelectUiAct;
}
