using System.Xml.Serialization;

/// <summary>
/// One room of the lobby: its field and level, its place on the tab (Index), the bean range to
/// enter (MinBean..MaxBean) and the range it is recommended for (RecommendMaxBean -1 means no
/// limit), and its rule flags.
/// </summary>
public class NewSceneDetailItem
{
    [XmlAttribute("sceneID")]
    public uint SceneID { get; set; }

    [XmlAttribute("fieldType")]
    public uint FieldType { get; set; }

    [XmlAttribute("levelType")]
    public uint LevelType { get; set; }

    [XmlAttribute("index")]
    public int Index { get; set; }

    [XmlAttribute("minBean")]
    public int MinBean { get; set; }

    [XmlAttribute("maxBean")]
    public int MaxBean { get; set; }

    [XmlAttribute("recommendMinBean")]
    public int RecommendMinBean { get; set; }

    [XmlAttribute("recommendMaxBean")]
    public int RecommendMaxBean { get; set; }

    [XmlAttribute("difen")]
    public int DiFen { get; set; }

    [XmlAttribute("ticket")]
    public int Ticket { get; set; }

    [XmlAttribute("resultMaxBean")]
    public int ResultMaxBean { get; set; }

    [XmlAttribute("minVersion")]
    public string MinVersion { get; set; }

    [XmlAttribute("maxVersion")]
    public string MaxVersion { get; set; }

    [XmlAttribute("leftLabel")]
    public string IsLeftLable { get; set; }

    [XmlAttribute("randomTrump")]
    public bool IsRandomTrumpEnabled { get; set; }

    [XmlAttribute("chaodi")]
    public bool IsChaodiEnabled { get; set; }

    [XmlAttribute("noShuffle")]
    public bool IsNoShuffle { get; set; }

    [XmlAttribute("fiveCross")]
    public bool IsFiveCross { get; set; }

    [XmlAttribute("showReport")]
    public bool IsShowReportEnabled { get; set; }

    /// <summary>
    /// Players in the room as last pushed by the server; not part of the file.
    /// </summary>
    public int OnlineNum
    {
        get { return SceneOnlineNum.GetOnlineNumber(SceneID); }
    }
}
