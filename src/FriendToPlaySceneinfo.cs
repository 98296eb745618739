using System.Xml.Serialization;

/// <summary>
/// A friend-room scene: its name, the versions that may enter, and what creating a room costs
/// (payCount1 tickets, payCount2 beans, payCount3 diamonds; all 0 means free).
/// </summary>
public class FriendToPlaySceneinfo
{
    [XmlAttribute("sceneID")]
    public uint SceneID { get; set; }

    [XmlAttribute("name")]
    public string SceneName { get; set; }

    [XmlAttribute("minVersion")]
    public string minVersion { get; set; }

    [XmlAttribute("maxVersion")]
    public string maxVersion { get; set; }

    [XmlAttribute("payCount1")]
    public int payCount1 { get; set; }

    [XmlAttribute("payCount2")]
    public int payCount2 { get; set; }

    [XmlAttribute("payCount3")]
    public int payCount3 { get; set; }
}
