/*
 * Describes one match entry that XmlSerializer reads from XML. Each public property binds to an
 * attribute, a child element or a wrapped array of the match element, and the small classes below
 * model those children. Raw attribute strings are kept as they are. [XmlIgnore] properties derive
 * typed values from them on every read: a MatchType, a version Ranges per client platform, and
 * true/false availability flags. Nothing is parsed at load time beyond what XmlSerializer itself
 * converts, so a bad raw string only matters when its derived property is read.
 */
using System;
using System.Xml.Serialization;
using Ver;
using Lobby.Match;

namespace Config.Match
{
    public class MatchItem
    {
        [XmlAttribute("id")]
        public UInt32 ID { set; get; }

        [XmlAttribute("name")]
        public String Name { set; get; }

        [XmlAttribute("type")]
        public String _type { get; set; }
        [XmlIgnore]
        public MatchType Type
        {            
            get
            {
                // The match is case-insensitive because each test lowercases the raw type
                // attribute first, so "Olympic" and "OLYMPIC" both give MatchType.Olympic. The
                // attribute must be present, since ToLower on a null string throws
                // NullReferenceException.
                if (_type.ToLower() == "olympic")
                    return MatchType.Olympic;

                if (_type.ToLower() == "challenge")
                    return MatchType.Challenge;

                if (_type.ToLower() == "tst")
                    return MatchType.Tst;

                if (_type.ToLower() == "breakthrough")
                    return MatchType.Breakthrough;

                if (_type.ToLower() == "speed")
                    return MatchType.Speed;

                // Any other text, such as "knockout", yields MatchType.Max.
                return MatchType.Max;
            }
        }
		
		[XmlAttribute("showLabel")]
        public int ShowLabel{set;get;} 

        [XmlAttribute("androidClientVersion")]
        public String AndroidClientVersionString { set; get; }
        [XmlIgnore]
        public Ranges AndroidClientVersion
        {
            get
            {
                // A new Ranges is built from the raw string on every read, so the result follows
                // later changes to AndroidClientVersionString. The iOS and PC properties below
                // work the same way.
                return new Ranges(AndroidClientVersionString);
            }
        }

        [XmlAttribute("iosClientVersion")]
        public String iOSClientVersionString { set; get; }
        [XmlIgnore]
        public Ranges iOSClientVersion {
            get
            {
                return new Ranges(iOSClientVersionString);
            }
        }

        [XmlAttribute("pcClientVersion")]
        public String PCClientVersionString { set; get; }
        [XmlIgnore]
        public Ranges PCClientVersion
        {
            get
            {
                return new Ranges(PCClientVersionString);
            }
        }

        [XmlAttribute("showOnMatchList")]
        public int ShowOnMatchList { set; get; }

        /// <summary>
        /// Each element-bound property stays null when its element is absent from the XML, so
        /// readers of Icon, Period and the others must allow for null.
        /// </summary>
        [XmlElement("Icon")]
        public Icon Icon { set; get; }

        [XmlElement("Period")]
        public Period Period { set; get; }

        [XmlElement("ForbiddenHours")]
        public ForbiddenHours ForbiddenHours { set; get; }

        [XmlElement("PlayerCount")]
        public PlayerCount PlayerCount { set; get; }

        [XmlElement("SignupLimit")]
        public SignupLimit SignupLimit { set; get; }

        [XmlElement("BeanPerScore")]
        public BeanPerScore BeanPerScore { set; get; }

        /// <summary>
        /// Entries come from &lt;ExtraTicketInfo&gt;&lt;item .../&gt;&lt;/ExtraTicketInfo&gt;: the
        /// wrapper element becomes the array and each item becomes one entry.
        /// </summary>
        [XmlArray("ExtraTicketInfo"), XmlArrayItem("item")]
        public ExtraTicketInfo[] TicketInfo { set; get; }

        [XmlElement("TreasureBoxText")]
        public TreasureBoxText TreasureBoxText { set; get; }

        [XmlElement("AvailableFor")]
        public AvailableFor AvailableFor { set; get; }

        [XmlElement("Privileges")]
        public Privileges Privileges { set; get; }

        [XmlElement("SeriesId")]
        public SeriesId SeriesId { set; get; }
		
		/// <summary>
		/// This property reuses the SeriesId type, so the SceneId element's text must parse as a
		/// 32-bit integer, just like SeriesId's.
		/// </summary>
		[XmlElement("SceneId")]
        public SeriesId SceneId { set; get; }

        [XmlElement("HowToGetIfTicketOnly")]
        public TextOnly HowToGetIfTicketOnly { set; get; }

        [XmlArrayItem("Detail"), XmlArray("Details")]
        public Detail[] Details { set; get; }

        [XmlArray("Awards"), XmlArrayItem("Award")]
        public Award[] Awards { set; get; }

        [XmlElement("Rules")]
        public Rules Rules { set; get; }

        [XmlElement("Report")]
        public ReportSwitch ISReportSwitch { set; get; }
    }

    public class ReportSwitch
    {
        [XmlAttribute("enable")]
        public bool ISEnable { set; get; }
    }

    public class Icon
    {
        [XmlAttribute("type")]
        public String Type { set; get; }

        /// <summary>
        /// Name comes from the element's text content and Type from its attribute, as in &lt;Icon
        /// type="x"&gt;name&lt;/Icon&gt;.
        /// </summary>
        [XmlText]
        public String Name { set; get; }
    }

    public class Period
    {
        [XmlAttribute("begin")]
        public String Begin { set; get; }

        [XmlAttribute("end")]
        public String End { set; get; }
    }

    public class ForbiddenHours
    {
        [XmlAttribute("hours")]
        public String hours
        { set; get; }
    }

    public class PlayerCount
    {
        [XmlAttribute("min")]
        public int Min { set; get; }
    }

    public class SignupLimit
    {
        [XmlAttribute("minBean")]
        public int MinBean { set; get; }

        [XmlAttribute("maxBean")]
        public int MaxBean { set; get; }
    }

    public class BeanPerScore
    {
        [XmlAttribute("difen")]  // 底分
        public int Difen { set; get; }

        [XmlAttribute("ticked")]  // 入场券
        public int Ticked { set; get; }

        [XmlAttribute("maxbean")]
        public int Maxbean { set; get; }
    }

    public class ExtraTicketInfo
    {
        [XmlAttribute("id")]
        public int TickedID { set; get; }

        [XmlAttribute("num")]
        public int TickedNum { set; get; }

        [XmlAttribute("default")]
        public int DefaultTicked { set; get; }
    }

    public class TreasureBoxText
    {
        [XmlAttribute("text")]
        public string text
        { set; get; }
    }

    public class AvailableFor
    {
        /// <summary>
        /// Each of the three flags below is true only for the exact string "1"; "true", " 1" or a
        /// missing attribute (null) all give false.
        /// </summary>
        [XmlAttribute("qq")]
        public String _qq { set; get; }
        [XmlIgnore]
        public bool QQ
        {
            get
            {
                return _qq == "1";
            }
        }

        [XmlAttribute("wechat")]
        public String _wechat { set; get; }
        [XmlIgnore]
        public bool WeChat
        {
            get
            {
                return _wechat == "1";
            }
        }

        [XmlAttribute("guest")]
        public String _guest { set; get; }
        [XmlIgnore]
        public bool Guest
        {
            get
            {
                return _guest == "1";
            }
        }
    }

    public class Privileges
    {
        [XmlAttribute("require")]
        public String _require { set; get; }

        /// <summary>
        /// The configured list is lowercased but the argument is not, and the test is a substring
        /// match. For require="VIP,Admin", Require("vip") and Require("adm") are true but
        /// Require("VIP") is false. A missing require attribute makes this throw
        /// NullReferenceException.
        /// </summary>
        public bool Require(String privilege)
        {
            return _require.ToLower().Contains(privilege);
        }
    }

    public class Detail
    {
        [XmlText]
        public String Text { set; get; }
    }

    public class Award
    {
        [XmlAttribute("label")]
        public String Label { set; get; }

        [XmlText]
        public String Name { set; get; }
    }

    public class Rules
    {
        [XmlText]
        public String Text { set; get; }
    }

    public class SeriesId
    {
        [XmlText]
        public Int32 Value { set; get; }
    }

    public class MatchId
    {
        [XmlText]
        public Int32 Value { set; get; }
    }
}
