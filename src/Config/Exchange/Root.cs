using System.Xml.Serialization;

namespace Config.Exchange
{
    /// <summary>
    /// The voucher exchange block of the store config: the client versions it is offered to, the
    /// notice text of its popup, and its entries.
    /// </summary>
    public class Root
    {
        [XmlElement("Available")]
        public Available Available { get; set; }

        [XmlElement("Notice")]
        public Notice Notice { get; set; }

        [XmlArray("Entries"), XmlArrayItem("Entry")]
        public Entry[] Entries { get; set; }
    }

    public class Available
    {
        /// <summary>
        /// Version ranges in the form Ver.Ranges reads, e.g. "3.0.0~9.9.99".
        /// </summary>
        [XmlElement("Versions")]
        public CfgTextOnly VersionsText { get; set; }
    }

    public class Notice
    {
        [XmlElement("Text")]
        public CfgTextOnly NoticeText { get; set; }
    }
}
