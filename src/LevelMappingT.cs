using System.Xml.Serialization;

/// <summary>
/// One level's id and name, read from the id and name XML attributes.
/// </summary>
public class LevelMappingT
{
    [XmlAttribute("id")]
    public uint LevelID { get; set; }

    [XmlAttribute("name")]
    public string LevelName { get; set; }
}
