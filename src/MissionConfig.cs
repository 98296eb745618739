/*
 * Maps a mission XML document onto objects for XmlSerializer: the root holds a list of missions,
 * each with one reward, plus a VIP settings element.
 */
using System.Xml.Serialization;

public class RewardDsp
{
    [XmlAttribute("desc")]
    public string desc { get; set; }
    [XmlAttribute("value")]
    public int value { get; set; }
    [XmlAttribute("reType")]
    public int reType { get; set; }
}

public class MissionDsp
{
    [XmlAttribute("missionType")]
    public int missionType { get; set; }
    [XmlAttribute("missionID")]
    public int missionID { get; set; }
    [XmlAttribute("desc")]
    public string description { get; set; }
    [XmlAttribute("title")]
    public string title { get; set; }
    [XmlAttribute("count")]
    public int count { get; set; }

    [XmlElement("reward")]
    public RewardDsp reward { get; set; }
}

public class Vip
{
    /// <summary>
    /// enabledios must be xs:boolean text ("true", "false", "1" or "0"), or deserialization fails;
    /// the three diamond attributes are kept as raw strings.
    /// </summary>
    [XmlAttribute("enabledios")]
    public bool ShowEnable { get; set; }
    
    [XmlAttribute("bluediamond")]
    public string bluediamond { get; set; }

	[XmlAttribute("superbluediamond")]
	public string superbluediamond { get; set; }
	
	[XmlAttribute("yearbluediamond")]
	public string yearbluediamond { get; set; }
}

/// <summary>
/// The document's root element must be named "MissonNode", spelled exactly so, or Deserialize
/// rejects the document.
/// </summary>
[XmlRoot("MissonNode")]
public class MissionConfig
{
    [XmlArray("MissonLib"), XmlArrayItem("MissionInfo")]
    public MissionDsp[] MissionDetailList { get; set; }

	[XmlElement("VipSetting")]
	public Vip VipData{set;get;}
	
}
