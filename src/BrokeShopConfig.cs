/*
 * Describes the XML layout of a shop config: a BrokeShopConfig root holding purchasable items
 * under BrokeBuyBeanData/item, plus one marquee string.
 */
using System.Xml.Serialization;

[XmlRoot ("BrokeShopConfig")]
public class BrokeShopConfig
{
    [XmlArray("BrokeBuyBeanData")]
    [XmlArrayItem("item")]
    public BrokeShopItem[]  BrokeShopSet { set; get; }

    [XmlElement("MarqueeText")]
    public string marqueeText { set; get; }
}

public class BrokeShopItem
{
    [XmlAttribute(AttributeName = "strProductID")]
    public string productID { set; get; }
    /// <summary>
    /// Prices, counts and discounts are bound as raw attribute text and are not parsed, so any
    /// numeric check is left to the code that reads them.
    /// </summary>
    [XmlAttribute(AttributeName = "nPrice")]
    public string price { set; get; }
    [XmlAttribute(AttributeName = "nOriginalPrice")]
    public string originalPrice { set; get; }
    [XmlAttribute(AttributeName = "nProductNum")]
    public string productNum { set; get; }
    [XmlAttribute(AttributeName = "strDiscount")]
    public string discount { set; get; }
}
