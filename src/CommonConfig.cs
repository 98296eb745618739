/*
 * Maps a Common XML document onto nested classes. It covers a WeChat button flag, an entrance
 * entry point, a channel restriction and a PC section with banners, recommended games and text and
 * picture notices. Each nested class stands for one element, and its attributes or child elements
 * become properties. XmlSerializer fills the whole tree in one pass.
 */
using System.Xml.Serialization;

[XmlRoot("Common")]
public class CommonConfig
{
    [XmlElement("NoWechatInstall")]
    public NoWechatInstall NoWechat { set; get; }

    [XmlElement("XuanChangEntrance")]
    public XuanChangEntrance EntranceConfig { set; get; }

    [XmlElement("RestrainedChannelID")]
    public RestrainedChannelID RestrainedChannelIDStr { set; get; }

    [XmlElement("PC")]
    public PC PCConfig { set; get; }

        
    /// <summary>
    /// Read from the showWechatBtn attribute of NoWechatInstall. XmlSerializer accepts only
    /// xs:boolean text such as true, false, 1 or 0 here, and rejects other text.
    /// </summary>
    public class NoWechatInstall
    {
        [XmlAttribute(AttributeName = "showWechatBtn")]
        public bool isShowWechatBtn { set; get; }
    }

	public class XuanChangEntrance
    {
        /// <summary>
        /// Only an Android child element is mapped, so any other child under XuanChangEntrance is
        /// ignored on load.
        /// </summary>
        [XmlElement("Android")]
        public EntranceConfigItem configItem { set; get; }
    }

    public class EntranceConfigItem
    {
        /// <summary>
        /// minVersion and maxVersion stay strings, so any version range check has to parse them
        /// first.
        /// </summary>
        [XmlAttribute(AttributeName = "minVersion")]
        public string minVersion { set; get; }

        [XmlAttribute(AttributeName = "maxVersion")]
        public string maxVersion { set; get; }

        [XmlAttribute(AttributeName = "iconName")]
        public string iconName { set; get; }

        [XmlAttribute(AttributeName = "webIcon")]
        public string webIcon { set; get; }

        [XmlAttribute(AttributeName = "url")]
        public string url { set; get; }
    }

    public class RestrainedChannelID
    {
        [XmlAttribute(AttributeName = "valid")]
        public bool isValid { set; get; }

        /// <summary>
        /// Every channel ID is held in one attribute string. It is not split into a list here.
        /// </summary>
        [XmlAttribute(AttributeName = "channelID")]
        public string channelIDs { set; get; }
    }

    public class PC
    {
        /// <summary>
        /// Each XmlArray names a wrapper element, and XmlArrayItem names its repeated children. For
        /// example, Banner holds item elements. An empty wrapper gives an empty array, while a
        /// missing wrapper leaves the property null.
        /// </summary>
        [XmlArray("Banner")]
        [XmlArrayItem("item")]
        public BannerItem[] BannerItems { set; get; }

        [XmlArray("RecommendGame")]
        [XmlArrayItem("game")]
        public RecommendGame[] RecommendGames { set; get; }

        [XmlArray("textNotice")]
        [XmlArrayItem("text")]
        public NoticeTextData[] NoticeText { set; get; }

        [XmlArray("picNotice")]
        [XmlArrayItem("pic")]
        public NoticePicData[] NoticePic { set; get; }
    }

    public class BannerItem
    {
        [XmlAttribute(AttributeName = "texture_name")]
        public string textureName { set; get; }

        [XmlAttribute(AttributeName = "texture_url")]
        public string textureUrl { set; get; }

        [XmlAttribute(AttributeName = "jump_url")]
        public string jumpUrl { set; get; }
    }

    public class RecommendGame
    {
        /// <summary>
        /// gameid and number are bound as int, so non-numeric attribute text makes deserialization
        /// fail.
        /// </summary>
        [XmlAttribute(AttributeName = "gameid")]
        public int gameID { set; get; }

        [XmlAttribute(AttributeName = "number")]
        public int number { set; get; }

        [XmlAttribute(AttributeName = "fileName")]
        public string fileName { set; get; }

        [XmlAttribute(AttributeName = "icon_url")]
        public string iconUrl { set; get; }
    }

    /// <summary>
    /// A notice has a title, content, an optional link and a display window built from its start
    /// and end time elements.
    /// </summary>
    public class NoticeTextData
    {
        [XmlElement("title")]
        public FuncTextTitleData FuncTitle { set; get; }

        [XmlElement("content")]
        public FuncTextContentData FuncContent { set; get; }

        [XmlElement("openWebUrl")]
        public FuncOpenUrlData FuncUrl { set; get; }

        [XmlElement("startTime")]
        public FuncTimeData OpenStartTime { set; get; }

        [XmlElement("endTime")]
        public FuncTimeData OpenEndTime { set; get; }
    }

    public class NoticePicData
    {
        [XmlElement("tipPicUrl")]
        public FuncTipPicUrlData FuncPicUrl { set; get; }

        [XmlElement("openWebUrl")]
        public FuncOpenUrlData FuncUrl { set; get; }

        [XmlElement("startTime")]
        public FuncTimeData OpenStartTime { set; get; }

        [XmlElement("endTime")]
        public FuncTimeData OpenEndTime { set; get; }
    }
}
