using System.Xml.Serialization;

public class XiuxianConfig
{
    /// <summary>
    /// 1 shows the casual-play entry; anything else hides it.
    /// </summary>
    [XmlAttribute("enabled")]
    public int Enabled { get; set; }
}
