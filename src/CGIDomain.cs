using System.Xml.Serialization;

/// <summary>
/// Domains put in front of CGI paths: NormalDomain for CGIType 0, ExchangeDomain for the others.
/// </summary>
public class CGIDomain
{
    [XmlAttribute("normal")]
    public string NormalDomain { get; set; }

    [XmlAttribute("exchange")]
    public string ExchangeDomain { get; set; }
}
