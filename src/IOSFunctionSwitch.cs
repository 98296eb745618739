using System.Xml.Serialization;

/// <summary>
/// One iOS feature switch: either version ranges with a default, or a plain enabled attribute,
/// e.g. &lt;share&gt;&lt;default enabled="1"/&gt;&lt;version from="3.9.33" to="3.9.33"
/// enabled="0"/&gt;&lt;/share&gt;.
/// </summary>
public class IOSFunctionSwitch
{
    [XmlElement("version")]
    public IOSVersionRange[] VersionOverrides { get; set; }

    [XmlElement("default")]
    public IOSDefaultVersionRange Default { get; set; }

    [XmlAttribute("enabled")]
    public int _enabled { get; set; }

    public bool Enabled
    {
        get { return _enabled == 1; }
    }
}
