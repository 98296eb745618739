/*
 * Models the match configuration XML for the lobby and answers lookups against it. XmlSerializer
 * fills Root from the MatchConfig element. The Olympic, challenge and entrance-slot members are
 * not read from the XML and stay null until DispatchMatchesByType and DispatchMatchEntranceByType
 * split the deserialized lists by type. GetMatch then searches the split and deserialized lists in
 * a fixed order, and FilterMatches narrows any list to entries whose Android version range and
 * login platform fit the running client.
 */
using Apollo;
using Lobby.Match;
using Ver;
using System.Xml.Serialization;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Config.Match
{
    /// <summary>
    /// Document root. MatchList holds Olympic and challenge entries mixed together, while TST,
    /// breakthrough and speed entries come in their own arrays.
    /// </summary>
    [XmlRoot("MatchConfig")]
    public class Root
    {
        private const string LOG_PREFIX = "Match root: ";
        [XmlElement("Lobby")]
        public Lobby Lobby { get; set; }
        [XmlElement("NoticeBoardWeb")]
        public NoticeWeb web { get; set; }
        [XmlElement("RollType")]
        public RollType RollType { get; set; }
        [XmlElement("OlympicSettings")]
        public OlympicSettings OlympicSettings { get; set; }

        [XmlArray("MatchList")]
        [XmlArrayItem("Item")]
        public MatchItem[] Match { get; set; }
        /// <summary>
        /// Null after deserialization; DispatchMatchesByType fills it with the Match entries of
        /// type Common.
        /// </summary>
        [XmlIgnore]
        public MatchItem[] OlympicMatch { get; set; }
        /// <summary>
        /// Null after deserialization; DispatchMatchesByType fills it with the Match entries of
        /// type Challenge.
        /// </summary>
        [XmlIgnore]
        public MatchItem[] ChallengeMatch { get; set; }

        [XmlArray("TSTList")]
        [XmlArrayItem("Item")]
        public MatchItem[] TstMatch { get; set; }

        [XmlArray("BreakthroughMatchList")]
        [XmlArrayItem("Item")]
        public MatchItem[] BreakthroughMatch { get; set; }

        [XmlArray("SpeedMatchList")]
        [XmlArrayItem("Item")]
        public MatchItem[] SpeedMatch { get; set; }

        /// <summary>
        /// Notice board texts, each read from the Title and Content attributes of a notice element.
        /// </summary>
        [XmlArray("NoticeBoardTextAndroid")]
        [XmlArrayItem("notice")]
        public MatchNoticeText[] NoticeText { get; set; }

        [XmlArray("TstNoticeBoardTextAndroid")]
        [XmlArrayItem("notice")]
        public MatchNoticeText[] TstNoticeText { get; set; }

        /// <summary>
        /// Entrance settings. Its three typed slots stay empty until DispatchMatchEntranceByType
        /// runs.
        /// </summary>
        [XmlElement("MatchEntrance")]
        public Match MatchConfig { get; set; }

        /// <summary>
        /// True when GetMatch finds the id in any list; a miss also writes GetMatch's not-found log
        /// line.
        /// </summary>
        public bool HasMatchID(uint id)
        {
            var match = GetMatch(id);
            return match != null;
        }

        /// <summary>
        /// Searches the Olympic, challenge, TST, breakthrough and speed lists in that order and
        /// returns the hit from the first list that has one, or null. Within one list the loop
        /// keeps the last hit, so a duplicate ID resolves to the later entry. For the Olympic and
        /// TST lists a miss on ID falls back to SceneId. For example, id 5 matches a TST item with
        /// SceneId 5 only when no TST item has ID 5 and no earlier list matched.
        /// </summary>
        public MatchItem GetMatch(uint id)
        {
            MatchItem match = null;
            // Look from Olympic Match
            if (Match != null)
            {
                // OlympicMatch is read here, so DispatchMatchesByType has to run before any
                // lookup.
                foreach (var t in OlympicMatch.Where(t => t.ID == id))
                {
                    match = t;
                }

                if (match == null)
                {
                    foreach (var t in OlympicMatch.Where(t => t.SceneId.Value == id))
                    {
                        match = t;
                    }
                }
            }

            // The challenge list is matched on ID only, with no SceneId fallback.
            if (match == null && ChallengeMatch != null)
            {
                foreach (var t in ChallengeMatch.Where(t => t.ID == id))
                {
                    match = t;
                }
            }

            // Look from TST Match
            if (match == null && TstMatch != null)
            {
                foreach (var t in TstMatch.Where(t => t.ID == id))
                {
                    match = t;
                }

                if (match == null)
                {
                    foreach (var t in TstMatch.Where(t => t.SceneId.Value == id))
                    {
                        match = t;
                    }
                }
            }

            // The breakthrough and speed lists are also matched on ID only.
            if (match == null && BreakthroughMatch != null)
            {
                foreach (var t in BreakthroughMatch.Where(t => t.ID == id))
                {
                    match = t;
                }
            }

            if (match == null && SpeedMatch != null)
            {
                foreach (var t in SpeedMatch.Where(t => t.ID == id))
                {
                    match = t;
                }
            }

            if (match == null)
            {
                Logger.Log("match not found  ************************");
            }
            return match;
        }

        /// <summary>
        /// Returns a new array with the entries of matchList that pass both the version check and
        /// the platform check, kept in their original order; a null list gives an empty array.
        /// </summary>
        public MatchItem[] FilterMatches(MatchItem[] matchList)
        {
            var matches = new List<MatchItem>();
            // Fixed client version that each entry's Android version range is tested against.
            var csv = new Ver0("3.9.33");
            for (int i = 0; (matchList != null) && (i < matchList.Length); i++)
            {
                var match = matchList[i];
                try
                {
                    var ver = match.AndroidClientVersion;
                    // Entries whose range does not admit the fixed version are skipped.
                    if (!ver.In(csv))
                    {
                        continue;
                    }

                    // A null AvailableFor means no platform restriction. Otherwise the current
                    // login platform decides: QQ, WeChat and Guest each need their own flag, PC
                    // login always passes, and any other platform drops the entry.
                    if (match.AvailableFor != null)
                    {
                        switch (LoginManager.CurrentPlatform)
                        {
                            case ApolloPlatform.QQ:
                                if (!match.AvailableFor.QQ) continue;
                                break;
                            case ApolloPlatform.Wechat:
                                if (!match.AvailableFor.WeChat) continue;
                                break;
                            case ApolloPlatform.Guest:
                                if (!match.AvailableFor.Guest) continue;
                                break;
                            case ApolloPlatform.PCLogin:
                                break;
                            default:
                                continue;
                        }
                    }

                    matches.Add(match);
                }
                catch 
                {
                    // Any exception while checking an entry, such as a version range that cannot
                    // be read, drops only that entry and logs its raw version string, so the loop
                    // goes on to the rest.
                    string notAVer = string.Empty;
                    notAVer = match.AndroidClientVersionString;
                    Logger.Log("Match Lobby: Match {0} contains invalid version range value ({1})", match.ID, notAVer);
                }
            }

            return matches.ToArray();
        }

        /// <summary>
        /// Splits the deserialized Match list into OlympicMatch (type Common) and ChallengeMatch
        /// (type Challenge); entries of any other type go into neither. Match must be non-null.
        /// </summary>
        public void DispatchMatchesByType()
        {
            var olympicMatchList = new List<MatchItem>();
            var challengeMatchList = new List<MatchItem>();

            for (int i = 0; i < Match.Length; i ++)
            {
                var match = Match[i];
                if (match.Type == MatchType.Common)
                {
                    olympicMatchList.Add(match);
                }
                else if (match.Type == MatchType.Challenge)
                {
                    challengeMatchList.Add(match);
                }
            }     

            // Both arrays are assigned after the loop, so each call replaces them rather than
            // appending.
            OlympicMatch = olympicMatchList.ToArray();
            ChallengeMatch = challengeMatchList.ToArray();
        }

        // Dispatch match entrance by type: 0 TST / 1 Olympic / 2 Challenge
        public void DispatchMatchEntranceByType()
        {
            // When several items share a type, the last one wins. Types other than 0, 1 and 2 are
            // ignored, and a slot keeps its old value when no item has its type. MatchConfig and
            // its Item array must be non-null.
            foreach (MatchConfigItem item in MatchConfig.Item)
            {
                switch (item.MatchType)
                {
                    case 0:
                        MatchConfig.Tst = item;
                        break;
                    case 1:
                        MatchConfig.OlymPic = item;
                        break;
                    case 2:
                        MatchConfig.Challenge = item;
                        break;
                }
            }
        }
    }

    public class Lobby
    {
        [XmlElement("MatchButtonBadge")]
        public MatchButtonBadge MatchButtonBadge { get; set; }

        [XmlElement("MatchButtonTip")]
        public MatchButtonTip MatchButtonTip { get; set; }
    }

    public class NoticeWeb
    {
        [XmlElement("web")]
        public TextOnly WebAddress { get; set; }
    }

    public class RollType
    {
        [XmlElement("Type")]
        public TypeOfRoll TypeOfRoll { get; set; }
    }

    /// <summary>
    /// One integer setting per match category; each is parsed only when its Value is read.
    /// </summary>
    public class TypeOfRoll
    {
        [XmlElement("Olympic")]
        public IntegerOnly Olympic { get; set; }

        [XmlElement("Challenge")]
        public IntegerOnly Challenge { get; set; }

        [XmlElement("TST")]
        public IntegerOnly Tst { get; set; }

        [XmlElement("Speed")]
        public IntegerOnly Speed { get; set; }
    }

	/// <summary>
	/// Uses public fields instead of properties; XmlSerializer maps both the same way.
	/// </summary>
	public class OlympicSettings{
        [XmlElement("OverallMatchId")]
        public IntegerOnly OverallMatchId;

		[XmlElement("SeriesListRefreshInterval")]
		public IntegerOnly SeriesListRefreshInterval;
	}

    public class MatchButtonBadge
    {
        [XmlElement("Android")]
        public TextOnly Android { get; set; }

        [XmlElement("iOS")]
        public TextOnly iOS { get; set; }

        [XmlElement("PC")]
        public TextOnly PC { get; set; }
    }

    public class MatchButtonTip
    {
        /// <summary>
        /// Button elements sit inside an Android element, and their type, tips and order attributes
        /// map onto each ItemButton.
        /// </summary>
        [XmlArray("Android")]
        [XmlArrayItem("Button")]
        public ItemButton[] Buttons { get; set; }
    }
    
    public class ItemButton
    {
        [XmlAttribute("type")]
        public int Type { get; set; }

        [XmlAttribute("tips")]
        public string Tips { get; set; }

        [XmlAttribute("order")]
        public int Order { get; set; }
    }

    public class TextOnly
	{
        [XmlText]
		public string Text { get; set; }
	}

    public class IntegerOnly
    {
        [XmlText]
        public string _raw_text { get; set; }

        /// <summary>
        /// Parsed again on every read: text "42" gives 42, non-numeric text throws FormatException,
        /// and null text throws ArgumentNullException.
        /// </summary>
        [XmlIgnore]
        public int Value { get { return int.Parse(_raw_text); } }
    }

    public class MatchNoticeText
    {
        [XmlAttribute("Title")]
        public string title { get; set; }

        [XmlAttribute("Content")]
        public string content { get; set; }
    }

    public class Match
    {
        [XmlArray("Android")]
        [XmlArrayItem("Item")]
        public MatchConfigItem[] Item { get; set; }

        /// <summary>
        /// Tst, OlymPic and Challenge are filled from Item by Root.DispatchMatchEntranceByType for
        /// MatchType 0, 1 and 2.
        /// </summary>
        [XmlIgnore]
        public MatchConfigItem Tst;

        [XmlIgnore]
        public MatchConfigItem OlymPic;

        [XmlIgnore]
        public MatchConfigItem Challenge;
    }

    public class MatchConfigItem
    {
        [XmlAttribute("MatchType")]
        public int MatchType { get; set; }

        [XmlAttribute("XuanChangOpen")]
        public int XuanChangOpen { get; set; }

        [XmlAttribute("MatchListOpen")]
        public int MatchListOpen { get; set; }

        /// <summary>
        /// The version bounds stay raw strings here; nothing in this file parses them.
        /// </summary>
        [XmlAttribute("minVersion")]
        public string minVersion { get; set; }

        [XmlAttribute("maxVersion")]
        public string maxVersion { get; set; }

        [XmlAttribute("imageName")]
        public string imageName { get; set; }
    }
}
