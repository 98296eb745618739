using System.Xml.Serialization;

/// <summary>
/// One end of a time window, e.g. &lt;starAndEndtime year="2017" month="1" day="1" hour="0"
/// minute="0"/&gt;. Non-integer text fails the load.
/// </summary>
public class TipTimeConfig
{
    [XmlAttribute("year")]
    public int year { get; set; }

    [XmlAttribute("month")]
    public int month { get; set; }

    [XmlAttribute("day")]
    public int day { get; set; }

    [XmlAttribute("hour")]
    public int hour { get; set; }

    [XmlAttribute("minute")]
    public int minute { get; set; }
}
