/*
 * Defines the store configuration document for XmlSerializer. The itemcfg root gathers a platform
 * store section, gift definitions with price levels, the list of available items, exchange
 * settings, first-recharge goods and scene-skin entries. Most values are kept as raw attribute
 * strings, and only a few properties derive something on read, such as the comma-split scene id
 * list and the cached item type. Several element names carry version suffixes and are bound only
 * under exactly those names; XmlSerializer skips unknown elements, so a section renamed in the XML
 * comes back null.
 */
using System;
using System.Xml.Serialization;

public class CfgTextOnly
{
    [XmlText]
    public String Text { set; get; }
}

/// <summary>
/// Every goods attribute, including price, discount and version, is kept as an unparsed string, so
/// conversion and handling of missing values fall to the code that reads them.
/// </summary>
public class GoodsItem
{
    [XmlAttribute("platform")]
    public string Platform { set; get; }

    [XmlAttribute("version")]
    public string Version { set; get; }

    [XmlAttribute("maxversion")]
    public string MaxVersion { set; get; }

    [XmlAttribute("name")]
    public string Name { set; get; }

    [XmlAttribute("onshelf")]
    public string OnShelf { set; get; }

    [XmlAttribute("offshelf")]
    public string OffShelf { set; get; }

    [XmlAttribute("timelimit")]
    public string TimeLimit { set; get; }

    [XmlAttribute("type")]
    public string Type { set; get; }

    [XmlAttribute("paytype")]
    public string PayType { set; get; }

    [XmlAttribute("proportion")]
    public string Proportion { set; get; }

    [XmlAttribute("price")]
    public string Price { set; get; }

    [XmlAttribute("discount")]
    public string Discount { set; get; }

    [XmlAttribute("number")]
    public string Number { set; get; }

    [XmlAttribute("image")]
    public string Image { set; get; }

    [XmlAttribute("seen")]
    public string Seen { set; get; }

    [XmlAttribute("flag")]
    public string Flag { set; get; }

    [XmlAttribute("explain")]
    public string ItemExplain { set; get; }

    [XmlAttribute("mapItemId")]
    public string MapItemId { set; get; }

    [XmlAttribute("goodindex")]
    public string GoodIndex { set; get; }

}

public class GiftItem
{ 
	[XmlAttribute("name")]
    public string name { get; set; }

    [XmlAttribute("id")]
    public int id { get; set; }

    [XmlAttribute("animation")]
    public string animation { get; set; }

    [XmlAttribute("atlasname")]
    public string atlasname { get; set; }

    [XmlAttribute("version")]
    public string version { get; set; }

    /// <summary>
    /// 默认档位
    /// </summary>
    [XmlAttribute("defaultlevel")]
    public int defaultlevel { get; set; }

    [XmlArray("itemLevel"), XmlArrayItem("level")]
    public GiftLevelInfo[] giftLevelList { get; set; }

}

public class GiftLevelInfo
{
    [XmlAttribute("id")]
    public int levelid { get; set; }
    [XmlAttribute("price")]
    public int price { get; set; }
    [XmlAttribute("originalprice")]
    public int originalprice { get; set; }
    [XmlAttribute("charm")]
    public int charm { get; set; }
    [XmlAttribute("sceneidlist")]
    public string sceneidlist { get; set; }
    public String[] sceneides
    { get {
        // The raw list is split on commas on each read, so "1,2,,3" gives "1", "2", "" and "3".
        // Spaces are kept, and a missing sceneidlist attribute throws NullReferenceException.
        return sceneidlist.Split(",".ToCharArray());        
    }

       
    }
}


public class GiftConfigT
{
    [XmlArray("itemset3.0"), XmlArrayItem("item")]

    public GiftItem[] ItemSet { set; get; }
}

public class CfgAvailableItem
{
   
    [XmlAttribute("ID")]
    public int ID { set; get; }

    [XmlAttribute("name")]
    public String Name { set; get; }

    [XmlAttribute("type")]
    public String _type { get; set; }

	/// <summary>
	/// A value of 0 means the type has not been mapped yet.
	/// </summary>
	[XmlIgnore]
    private Item.Type _type_cache = 0;
    [XmlIgnore]
    public Item.Type Type
    {
        get
        {
            // The first read lowercases the type attribute and maps it: "JiPaiQi" gives
            // Item.Type.RemanberCard, and unknown text gives Other. The result is stored, so a
            // change to _type after that read does not change Type.
            if (_type_cache == 0)
            {
                // _type must be set before the first read, because ToLower on a null value throws.
                switch (_type.ToLower())
                {
                    case "bean": _type_cache = Item.Type.Bean; break;
                    case "diamond": _type_cache = Item.Type.Diamond; break;
                    case "gift": _type_cache = Item.Type.Gift; break;
                    case "jipaiqi": _type_cache = Item.Type.RemanberCard; break;
                    case "doublecard": _type_cache = Item.Type.DoubleCard; break;
                    case "ticket": _type_cache = Item.Type.Ticket; break;
                    case "exchangeticket": _type_cache = Item.Type.ExchangeTicket; break;
                    case "sceneskin": _type_cache = Item.Type.SceneSkin; break;
                    default: _type_cache = Item.Type.Other; break;
                }
            }

            return _type_cache;
        }
    }

    [XmlAttribute("useType")]
    public String UseType { set; get; }

    [XmlAttribute("isBundle")]
    public String IsBundle { set; get; }

    [XmlAttribute("unit")]
    public String Unit { set; get; }

    [XmlAttribute("URL")]
    public String _url { set; get; }

    [XmlAttribute("fileName")]
    public String FileName { set; get; }

    [XmlAttribute("minVer")]
    public String MinVer { set; get; }


    /// <summary>
    /// MinVer and NotShowVer stay raw strings; no version comparison happens in this class.
    /// </summary>
    [XmlAttribute("notShowVer")]

    public String NotShowVer { set; get; }
}


public class CfgItemToolRememberCard
{
    [XmlAttribute("type")]
    public String Type { set; get; }
}

public class PCForumCGI
{
    [XmlAttribute("url")]
    public String Value { set; get; }
}

[XmlRoot("itemcfg")]
public class StoreConfig
{
    [XmlElement("Android2.8")]
    public StorePlatformConfig Config { set; get; }


    [XmlElement("gift")]
    public GiftConfigT GiftConfig { set; get; }

    [XmlArray("AvailableItems3.2"), XmlArrayItem("Item")]
    public CfgAvailableItem[] AvailableItems { set; get; }
		
    [XmlElement("Exchange")]
    public Config.Exchange.Root Exchange { set; get; }

    /// <summary>
    /// ShowExchange binds to an element's text, which must be an integer; when the element is
    /// absent the value stays 0.
    /// </summary>
    [XmlElement("ShowExchange")]
    public int ShowExchange { set; get; }

	[XmlArray("IOSFirstRecharge"), XmlArrayItem("Item")]
    public GoodsItem[] IOSRechargeItemSet { get; set; }

    [XmlArray("SceneSkin_v3.9"), XmlArrayItem("SkinItem")]
    public SceneSkinItemInfo[] SceneSkinItems { get; set; }
  
}
public class SceneSkinItemInfo
{
    /// <summary>
    /// Each skin entry holds an id, a name, mobile and PC URLs in _shop and _SC variants, and a
    /// file name, all as raw strings.
    /// </summary>
    [XmlAttribute("id")]
    public string ItemID { set; get; }
    [XmlAttribute("name")]
    public string ItemName { set; get; }
    [XmlAttribute("mobileUrl_shop")]
    public string ItemMobileUrl_shop { set; get; }
    [XmlAttribute("mobileUrl_SC")]
    public string ItemMobileUrl_SC { set; get; }
    [XmlAttribute("PCUrl_shop")]
    public string ItemPCUrl_shop { set; get; }
    [XmlAttribute("PCUrl_SC")]
    public string ItemPCUrl_SC { set; get; }
    [XmlAttribute("fileName")]
    public string ItemFileName { set; get; }
}
