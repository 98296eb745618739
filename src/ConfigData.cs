/*
 * Holds XmlSerializer models for two reward configurations: a continuous-login reward list under
 * ContLoginRewards and a roulette setup under RouletteConfig, each with one item element per
 * reward whose details are carried as attributes.
 */
using System.Xml.Serialization;

public class LoginRewardsItem
{
    [XmlAttribute("strItemType")]
    public string strItemType { get; set; }

    /// <summary>
    /// Despite the str prefix, strItemID here and strDayIndex below are read as integers, so a
    /// non-numeric attribute makes deserialization fail.
    /// </summary>
    [XmlAttribute("strItemID")]
    public int strItemID { get; set; }

    [XmlAttribute("nItemNum")]
    public int nItemNum { get; set; }

    [XmlAttribute("strIconURL")]
    public string strIconURL { get; set; }

    [XmlAttribute("strItemName")]
    public string strItemName { get; set; }

    [XmlAttribute("strExtraDesc")]
    public string strExtraDesc { get; set; }

    [XmlAttribute("strDayIndex")]
    public int strDayIndex { get; set; }

    [XmlAttribute("strItemNameOnWheel")]
    public string strItemNameOnWheel { get; set; }
}

[XmlRoot("ContLoginRewards")]
public class LoginRewardsConfig
{
    [XmlArray("RewardItems")]
    [XmlArrayItem("item")]
    public LoginRewardsItem[] LoginRewardsItems { get; set; }
}

/// <summary>
/// Carries the same attributes as LoginRewardsItem, minus the day index.
/// </summary>
public class RouletteItem
{
    [XmlAttribute("strItemType")]
    public string strItemType { get; set; }

    [XmlAttribute("strItemID")]
    public int strItemID { get; set; }

    [XmlAttribute("nItemNum")]
    public int nItemNum { get; set; }

    [XmlAttribute("strIconURL")]
    public string strIconURL { get; set; }

    [XmlAttribute("strItemName")]
    public string strItemName { get; set; }

    [XmlAttribute("strExtraDesc")]
    public string strExtraDesc { get; set; }

    [XmlAttribute("strItemNameOnWheel")]
    public string strItemNameOnWheel { get; set; }
}

[XmlRoot("RouletteConfig")]
public class LuckyWheelConfig
{
    /// <summary>
    /// DiamondPrice and MaxRouletteItem are child elements rather than attributes, and their text
    /// has to be an integer for deserialization to succeed.
    /// </summary>
    [XmlElement("DiamondPrice")]
    public int DiamondPrice { get; set; }

    [XmlElement("MaxRouletteItem")]
    public int MaxRouletteItem { get; set; }

    [XmlArray("RouletteItems")]
    [XmlArrayItem("item")]
    public RouletteItem[] RouletteItems { get; set; }
}
