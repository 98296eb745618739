using System.Xml.Serialization;

/// <summary>
/// Settings of the PC build, e.g. &lt;PC&gt;&lt;QQGroupUrl&gt;...&lt;/QQGroupUrl&gt;&lt;/PC&gt;.
/// </summary>
public class PCData
{
    [XmlElement("QQGroupUrl")]
    public UrlText PC_QQGroupUrl { get; set; }

    public class UrlText
    {
        [XmlText]
        public string Value { get; set; }
    }
}
