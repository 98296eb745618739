/*
 * Maps an XML document whose root is MIC onto a tree of objects through XmlSerializer attributes,
 * holding update, shop, scene, friend-room, voice and match settings. It also turns a scene id
 * into a display name. GetSceneName tries its sources in a fixed order: a hard-coded id, then the
 * scene-detail list joined with the field mapping table, then the friend-to-play scene list, then
 * the match config from the game's config manager, and last a field-type check through GetScene.
 * The nested classes describe sub-elements and attributes, and the serializer fills their
 * properties.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;
using System.Linq;
using Config.Match;

/// <summary>
/// XmlRoot requires the document's root element to be named MIC for deserialization into this type
/// to match.
/// </summary>
[XmlRoot("MIC")]
public class IOSPrivateConfig
{
    [XmlElement("com.tencent.qqgame.qqhlupwvga")]
    public UpdateConfig UpdateInfo { get; set; }

    [XmlElement("CGIDomain")]
    public CGIDomain CgiDomain { get; set; }
    
    [XmlArray("FieldMappingTable")]
    [XmlArrayItem("field")]
    public FieldMappingT[] FieldMapping { get; set; }

    [XmlArray("NewSceneDetail")]
    [XmlArrayItem("scene")]
    public NewSceneDetailItem[] NewSceneDetailList { get; set; }

    [XmlArray("FriendToPlaySceneinfo")]
    [XmlArrayItem("scene")]
    public FriendToPlaySceneinfo[] FriendToPlayinfo { get; set; }

    [XmlElement("ShopTipLabel")]
    public TipConfig ShopTip { get; set; }

    [XmlArray("ShopTip")]
    [XmlArrayItem("starAndEndtime")]
    public TipTimeConfig[] ShopTime { get; set; }

    [XmlElement("BuyDiamonTipLabel")]
    public TipConfig BuyDiamondTip { get; set; }

    [XmlArray("BuyDiamonTip")]
    [XmlArrayItem("starAndEndtime")]
    public TipTimeConfig[] BuyDiamondTime { get; set; }

    [XmlElement("xiuxian")]
    public XiuxianConfig Xiuxian { get; set; }

    [XmlElement("XuanWanFaToMatch")]
    public string XuanWanFaToMatch { get; set; }

    [XmlElement("VipSetting")]
    public VipSettingT VipSetting { get; set; }

    [XmlElement("iosfunction")]
    public IOSFunctionConfig IOSFunction { get; set; }
    
    /// <summary>
    /// Switches like this one are kept as the raw element text rather than as bool, so callers
    /// compare the string themselves.
    /// </summary>
    [XmlElement("BrokeShopEnabled")]
    public string BrokeShopEnabled { get; set; }

    [XmlElement("NormalShopEnabled")]
    public string NormalShopEnabled { get; set; }

    [XmlElement("FriendRoomBtnEnabled")]
    public string FriendRoomBtnEnabled { get; set; }

    [XmlElement("xuanchangService")]
    public ServiceSwitch XuanchangService { get; set; }

    [XmlElement("feedbackService")]
    public ServiceSwitch FeedbackService { get; set; }

    /// <summary>
    /// Stored as int, so a missing element leaves 0, and non-numeric text makes XmlSerializer throw
    /// while deserializing.
    /// </summary>
    [XmlElement("requestBeanIntervals")]
    public int RequestBeanIntervals { get; set; }

    [XmlElement("storeServiceAndroid")]
    public StoreServiceSwitch StoreService { get; set; }

    [XmlElement("EnableYYBupdate")]
    public string UpdateFromYYBEnable { get; set; }

    [XmlElement("AlternativeOrCompelled")]
    public string AlternativeOrCompelledEnable { get; set; }

    [XmlElement("FriendCreateOption")]
    public FriendCreateOption friendCreateOption { get; set; }

    [XmlElement("FriendSwitch")]
    public FriendSwitch friendSwitch { get; set; }

    [XmlElement("FriendTicket")]
    public FriendTicketInfo friendTicketInfo { get; set; }

    [XmlElement("CloudVoiceConfig")]
    public CloudVoiceConfig voiceConfig { get; set; }

    [XmlElement("TstMatchConfig")]
    public TstMatchConfig tstMatchConfig { get; set; }

    [XmlElement("PresentGiftInterval")]
    public PresentGiftInterval GiftInterval { get; set; }

    [XmlElement("TuolajiUIShowSwitch")]
    public TuolajiUIShowSwitch tuolaji { get; set; }

    [XmlElement("TSTRankID")]
    public string TstRankId { get; set; }

    [XmlElement("PC")]
    public PCData PCdata { get; set; }

    //新版的场
    public string GetSceneName(uint sceneId)
    {
        // This id gets a fixed name before any list is searched, so it wins even if the lists also
        // contain it.
        if (sceneId == 9243)
        {
            return "休闲场";
        }

        // First source: find the detail entry for the id, then its field entry by FieldType, then
        // the level by LevelType. Only a full field-and-level match returns; for example, field
        // name "A" with level name "B" gives "A-B". A field match without a matching level leaves
        // strName unused, and the search moves on to the later sources.
        foreach (NewSceneDetailItem item in NewSceneDetailList)
        {
            if (item.SceneID == sceneId)
            {
                string strName = "-";
                uint fieldType = item.FieldType;
                uint levelType = item.LevelType;

                foreach (FieldMappingT field in FieldMapping)
                {
                    if (field.FieldID == fieldType)
                    {
                        strName = field.FieldName;
                        if (field.Levels != null)
                        {
                            foreach (LevelMappingT level in field.Levels)
                            {
                                if (level.LevelID == levelType)
                                {
                                    strName += "-" + level.LevelName;
                                    return strName;
                                }
                            }
                        }
                    }
                }
            }
        }

        // The remaining sources run in order: friend-to-play scenes, then match config, then the
        // scene entry's field type.
        FriendToPlaySceneinfo info = GetPlaySceneInfo(sceneId);
        if (info != null)
        {
            return info.SceneName;
        }

        // The null check skips this source when GetConfig yields no match config. HasMatchID is
        // tested first so that GetMatch is only called for known ids.
        Config.Match.Root root = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
        if (root != null && root.HasMatchID(sceneId))
        {
            return root.GetMatch(sceneId).Name;
        }

        // GetScene scans the same detail list as the first pass, so this step only sees entries
        // whose field and level did not resolve there. A FieldType of 4 gets a fixed label.
        NewSceneDetailItem newsceneitem = GetScene(sceneId);
        if (newsceneitem != null)
        {
            if(newsceneitem.FieldType == 4)
            {
                return "找朋友玩法";
            }
        }

        // Null means no source knew the id, and callers must handle it.
        return null;
    }

    public NewSceneDetailItem GetScene(uint sceneId)
    {
        // FirstOrDefault returns the earliest entry with the id when ids repeat, and null when
        // none matches.
        return NewSceneDetailList.FirstOrDefault(item => item.SceneID == sceneId);
    }

    public FriendToPlaySceneinfo GetPlaySceneInfo(uint sceneId)
    {
        // Uses the same first-match rule as GetScene, over the friend-to-play list.
        return FriendToPlayinfo.FirstOrDefault(item => item.SceneID == sceneId);
    }

    /// <summary>
    /// Maps one Method element under PlayMethod. All four values are attributes read as strings, so
    /// numeric ones such as limit and sceneID are left for callers to parse.
    /// </summary>
    public class FriendCreateRoomType
    {
        [XmlAttribute("name")]
        public string RoomTypeName { get; set; }

        [XmlAttribute("limit")]
        public string OptionLimit { get; set; }

        [XmlAttribute("sceneID")]
        public string FriendSceneID { get; set; }

        [XmlAttribute("id")]
        public string RoomTypeID { get; set; }
    }

    /// <summary>
    /// Maps one OptionItem; its choices sit inside an items wrapper element, one item element per
    /// choice.
    /// </summary>
    public class FriendCreateRoomOptions
    {
        [XmlAttribute("id")]
        public string RoomOptionsID { get; set; }

        [XmlAttribute("name")]
        public string RoomOptionsName { get; set; }

        [XmlAttribute("style")]
        public string RoomOptionsStyle { get; set; }

        [XmlAttribute("default")]
        public string RoomDefaultOption { get; set; }

        [XmlArray("items")]
        [XmlArrayItem("item")]
        public OptionsInfo[] optionsInfo { get; set; }
    }

    public class OptionsInfo
    {
        [XmlAttribute("lab")]
        public string OptionsInfoLab { get; set; }

        [XmlAttribute("ObjNum")]
        public string OptionsInfoObjNum { get; set; }

        [XmlAttribute("arg")]
        public string OptionsInfoArg { get; set; }
    }

    /// <summary>
    /// Holds the PlayMethod and Options lists for friend room creation, each a wrapper element with
    /// repeated children.
    /// </summary>
    public class FriendCreateOption
    {
        [XmlArray("PlayMethod")]
        [XmlArrayItem("Method")]
        public FriendCreateRoomType[] friendCreateRoomType { get; set; }

        [XmlArray("Options")]
        [XmlArrayItem("OptionItem")]
        public FriendCreateRoomOptions[] friendCreateRoomOptions { get; set; }
    }

    /// <summary>
    /// EntranceOnOff and ActionOnOff carry the same attributes but are separate types, each bound
    /// to its own element inside FriendSwitch.
    /// </summary>
    public class EntranceOnOff
    {
        [XmlAttribute("accountType")]
        public string accountType { get; set; }

        [XmlAttribute("clientType")]
        public string clientType { get; set; }
    }

    public class ActionOnOff
    {
        [XmlAttribute("accountType")]
        public string accountType { get; set; }

        [XmlAttribute("clientType")]
        public string clientType { get; set; }
    }

    public class FriendSwitch
    {
        [XmlElement("EntranceOnOff")]
        public EntranceOnOff entranceOnOff { get; set; }

        [XmlElement("ActionOnOff")]
        public ActionOnOff actionOnOff { get; set; }
    }

    public class FriendTicketInfo
    {
        [XmlAttribute("id")]
        public string itemId { get; set; }

        [XmlAttribute("price")]
        public string itemPrice { get; set; }

        [XmlAttribute("priceType")]
        public string priceType { get; set; }
    }

    public class TuolajiUIShowSwitch
    {
        /// <summary>
        /// Read as int, so an absent switch attribute leaves 0 and non-numeric text makes
        /// deserialization throw.
        /// </summary>
        [XmlAttribute("switch")]
        public int isShow { get; set; }
    }

    public class PresentGiftInterval
    {
        /// <summary>
        /// Follows the same int rule: a missing time attribute leaves 0.
        /// </summary>
        [XmlAttribute("time")]    
        public int time { get; set; }
    }

    /// <summary>
    /// All three limits are int attributes, so any one that is missing stays 0.
    /// </summary>
    public class CloudVoiceConfig
    {
        [XmlAttribute("MaxMessageLength")]
        public int MaxMessageLength { get; set; }

        [XmlAttribute("SpaceTime")]
        public int SpaceTime { get; set; }

        [XmlAttribute("ShortTime")]
        public int ShortTime { get; set; }
    }

    public class TstMatchConfig
    {
        /// <summary>
        /// Only an Android child is mapped; XmlSerializer skips other child elements by default.
        /// </summary>
        [XmlElement("Android")]
        public TstConfigItem configItem { get; set; }
    }

    /// <summary>
    /// The WeChat game-centre privilege states kept in LocalStorage.WXMemberStatus.
    /// </summary>
    public enum WXVIP
    {
        NOT_SIGNED = 0,
        ALREADY_SIGNED = 1,
        /// <summary>
        /// Shares value 1 with ALREADY_SIGNED, so a stored 1 compares equal to both names.
        /// </summary>
        SIGNED_ONEDAY = 1,
        SIGNED_SEVENDAY = 2,
    }

    public class TstConfigItem
    {
        [XmlAttribute("XuanChangOpen")]
        public int XuanChangOpen { get; set; }

        [XmlAttribute("MatchListOpen")]
        public int MatchListOpen { get; set; }

        /// <summary>
        /// Versions are kept as strings, so any comparison of ranges is left to callers.
        /// </summary>
        [XmlAttribute("minVersion")]
        public string minVersion { get; set; }

        [XmlAttribute("maxVersion")]
        public string maxVersion { get; set; }

        [XmlAttribute("imageName")]
        public string imageName { get; set; }
    }
}
