using System.Xml.Serialization;

public class TipConfig
{
    /// <summary>
    /// XmlSerializer fills this from the str attribute of the element.
    /// </summary>
    [XmlAttribute("str")]
    public string str { get; set; }
}
