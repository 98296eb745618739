using System.Xml.Serialization;

/// <summary>
/// A customer-service entry: whether it shows, and the page it opens.
/// </summary>
public class ServiceSwitch
{
    [XmlAttribute("enabled")]
    public bool Enabled { get; set; }

    [XmlAttribute("url")]
    public string Url { get; set; }
}
