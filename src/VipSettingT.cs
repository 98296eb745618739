using System.Xml.Serialization;

/// <summary>
/// The VIP marks switch and the bonus percentages shown for each privilege, e.g. "5%".
/// </summary>
public class VipSettingT
{
    [XmlAttribute("enabled")]
    public bool Enabled { get; set; }

    [XmlAttribute("qqVipPercent")]
    public string QQVipPercent { get; set; }

    [XmlAttribute("qqSvipPercent")]
    public string QQSvipPercent { get; set; }

    [XmlAttribute("sqGameCenterPercent")]
    public string SQGameCenterPercent { get; set; }

    [XmlAttribute("wxGameCenterPercent")]
    public string WXGameCenterPercent { get; set; }
}
