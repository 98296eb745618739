/*
 * Holds store settings read from XML (goods, gift items, available items and a diamond picture
 * string) and picks the goods that suit the current login platform, client version and server
 * time. The filter reads ItemSet on each call, so ItemSet must be filled first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Apollo;

public class StorePlatformConfig
{
	public StorePlatformConfig ()
	{
	}

	[XmlArrayAttribute("itemset"), XmlArrayItemAttribute("Item")]
	public GoodsItem[] ItemSet { get; set; }

    [XmlElementAttribute("diamondpicture")]
    public string DiamondPicture { get; set; }

	public IEnumerable<GoodsItem> GetActiveItemSet(string type = "all")
	{
		// Any platform other than these three leaves this null, so only items with an empty
		// Platform can match.
		string activePlatform = null;
		switch (LoginManager.CurrentPlatform) {
		case ApolloPlatform.QQ:
			activePlatform = "qq";
			break;
		case ApolloPlatform.Wechat:
			activePlatform = "weixin";
			break;
		case ApolloPlatform.Guest:
			activePlatform = "guest";
			break;
		}

		var serverTime = LocalStorage.ToServerTime (DateTime.Now);
		// Where is lazy, so the items are tested only when the result is enumerated, against the
		// server time taken above.
		return ItemSet.Where (item => {
			// An item passes only if every non-empty field accepts it. Version is a minimum and
			// MaxVersion a maximum, both inclusive. OnShelf and OffShelf are exclusive bounds on
			// server time. Of these fields, only MaxVersion is checked for null.
			return (type.Equals ("all") || type.Equals (item.Type)) && 
				(item.Platform.Equals (string.Empty) || item.Platform.Equals (activePlatform)) &&
				(item.Version.Equals (string.Empty) || new Ver0 (item.Version) <= Ver0.Current) &&
				(item.MaxVersion == null || item.MaxVersion.Equals(string.Empty) || new Ver0 (item.MaxVersion) >= Ver0.Current) &&
				(item.OnShelf.Equals (string.Empty) ||  DateTime.Parse(item.OnShelf) < serverTime) &&
				(item.OffShelf.Equals (string.Empty) ||  DateTime.Parse(item.OffShelf) > serverTime)
				;
		});
	}

    [System.Xml.Serialization.XmlArrayAttribute("gift")]
    [System.Xml.Serialization.XmlArrayItemAttribute("item")]
    public GiftItem[] GiftItemSet { get; set; }

    [XmlArrayAttribute("AvailableItems"), XmlArrayItemAttribute("Item")]
    public CfgAvailableItem[] AvailableItems { get; set; }
}
