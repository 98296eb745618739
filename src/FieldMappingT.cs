using System.Xml.Serialization;

/// <summary>
/// One field (room family) with the names of its levels, e.g. &lt;field id="1" name="..."&gt;
/// &lt;level id="1" name="..."/&gt;&lt;/field&gt;.
/// </summary>
public class FieldMappingT
{
    [XmlAttribute("id")]
    public uint FieldID { get; set; }

    [XmlAttribute("name")]
    public string FieldName { get; set; }

    [XmlElement("level")]
    public LevelMappingT[] Levels { get; set; }
}
