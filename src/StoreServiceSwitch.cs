using System.Xml.Serialization;

/// <summary>
/// The shop's customer-service entry, with one page per goods tab.
/// </summary>
public class StoreServiceSwitch
{
    [XmlAttribute("enabled")]
    public bool Enabled { get; set; }

    [XmlAttribute("diamondUrl")]
    public string DiamondUrl { get; set; }

    [XmlAttribute("beanUrl")]
    public string BeanUrl { get; set; }

    [XmlAttribute("exchangeUrl")]
    public string ExchangeUrl { get; set; }
}
