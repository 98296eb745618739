using System.Xml.Serialization;

namespace Config.Exchange
{
    /// <summary>
    /// One exchange: UseItemCount of item UseItemID buy DestItemCount of item DestItemID, named and
    /// pictured by GetItemName and GetItemIcon. Type says which detail the prize needs (a real
    /// prize the stored personal info, otherwise a phone or QQ number); MatchSeriesID, when not 0,
    /// is the match series that hands out the vouchers.
    /// </summary>
    public class Entry
    {
        [XmlAttribute("id")]
        public int ID { get; set; }

        [XmlAttribute("type")]
        public ValviDor.Exchange.PersonalInfo.Type Type { get; set; }

        [XmlAttribute("useItemID")]
        public int UseItemID { get; set; }

        [XmlAttribute("useItemCount")]
        public int UseItemCount { get; set; }

        [XmlAttribute("destItemID")]
        public int DestItemID { get; set; }

        [XmlAttribute("destItemCount")]
        public int DestItemCount { get; set; }

        [XmlAttribute("getItemName")]
        public string GetItemName { get; set; }

        [XmlAttribute("getItemIcon")]
        public string GetItemIcon { get; set; }

        [XmlAttribute("matchSeriesID")]
        public int MatchSeriesID { get; set; }
    }
}
