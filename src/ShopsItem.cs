/*
 * Drives one shop entry in an NGUI-based Unity store list: Awake caches the child widgets by path,
 * SetInfo fills them from a GoodsItem, and SetMpInfo then adds promotional bonus tags. SetInfo
 * clears any BrokeShopItem, so SetBroken must be called after SetInfo and before SetMpInfo for the
 * null-info branch to use it. SetMpInfo reads m_goodsInfo, so it also needs SetInfo first. Update
 * counts down to TimeLimit while the countdown flag that SetInfo raises stays on.
 */
using System;
using UnityEngine;

public class ShopsItem : MonoBehaviour 
{
	GoodsItem m_goodsInfo = null;
	BrokeShopItem m_brokeInfo = null;
	UITexture Icon = null;
	UISprite SpecialTag = null;
	UILabel SpecialTagLabel = null;
	UISprite PriceTag = null;
	UILabel Name = null;
	UILabel Price = null;
	[HideInInspector]
	public UIButton BuyButton = null;

	GameObject CountTime = null;
	UILabel CountTimeLabel = null;
	bool m_showCountTime = false;

	GameObject LastDay = null;

	GameObject BlueTag = null;
	GameObject RedTag = null;

	GameObject Original = null;
	UILabel OriginalPrice = null;

	public GoodsItem Info { get { return m_goodsInfo; } }
	/// <summary>
	/// Yields the discounted price when Discount is non-empty, otherwise the normal Price, and an
	/// empty string before SetInfo has run.
	/// </summary>
	public string BuyPrice 
	{
		get 
		{
			if(m_goodsInfo !=null)
			{
				if(m_goodsInfo.Discount != string.Empty)
				{
					return m_goodsInfo.Discount;
				}
				else
				{
					return m_goodsInfo.Price;
				}
			}
			return string.Empty;
		}
	}
	

	
	/// <summary>
	/// Transform.Find returns null for a missing path, so a renamed child in the prefab makes
	/// GetComponent throw here.
	/// </summary>
	void Awake()
	{
		Icon = transform.Find("Icon").GetComponent<UITexture>();
		SpecialTag = transform.Find("Special Tag").GetComponent<UISprite>();
		SpecialTagLabel = transform.Find("Special Tag/Label").GetComponent<UILabel>();
		PriceTag = transform.Find("Buy Button/Price Tag").GetComponent<UISprite>();
		Price = transform.Find("Buy Button/Price").GetComponent<UILabel>();
		Name = transform.Find("Name").GetComponent<UILabel>();
		BuyButton = transform.Find("Buy Button").GetComponent<UIButton>();

		CountTime = transform.Find("countTime").gameObject;
		CountTimeLabel = transform.Find("countTime/Description").GetComponent<UILabel>();

		LastDay = transform.Find("lastDay").gameObject;

		BlueTag = transform.Find("SongBlueTag").gameObject;
		RedTag = transform.Find("SongRedTag").gameObject;

		Original = transform.Find("Original").gameObject;
		OriginalPrice = transform.Find("Original/Original Price").GetComponent<UILabel>();

		transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Resets the countdown and the BrokeShopItem first, so reusing an item for other goods leaves
	/// no stale timer or discount.
	/// </summary>
	public void SetInfo(GoodsItem info)
	{
		CountTime.SetActive(false);
		m_showCountTime = false;
		m_brokeInfo = null;
		m_goodsInfo = info;

		// Only images with an http or https prefix load remotely; any other value is treated as a
		// local image name.
		if(m_goodsInfo.Image.StartsWith("http://")||m_goodsInfo.Image.StartsWith("https://"))
			ImageProvider.Instance.SetRemoteImage(Icon, m_goodsInfo.Image, false, false);
		else
			ImageProvider.Instance.SetLocalImage(Icon, m_goodsInfo.Image);

		if(m_goodsInfo.Type == "tools")
		{
			// This one GoodIndex keeps its plain Name; other tools with a Number get a label built
			// from Number instead.
			if(m_goodsInfo.GoodIndex.Equals("243010016"))
			{
				Name.text = m_goodsInfo.Name;
			}
			else
			{
				if(m_goodsInfo.Number != string.Empty)
				{
					Name.text = m_goodsInfo.Number+"天记牌器";
				}
				else
				{
					Name.text = m_goodsInfo.Name;
				}
			}
		}
		else
		{
			Name.text = StoreNew.NumberToString(m_goodsInfo.Number);
		}
		
		if(m_goodsInfo.Type == "tools"&&m_goodsInfo.Number != string.Empty)
		{
			LastDay.SetActive(true);
			LastDay.transform.Find("Description").GetComponent<UILabel>().text = m_goodsInfo.Number + "天";
		}
		else
		{
			LastDay.SetActive(false);
		}
		

		// The rmb icon gets a fixed 24x28 size, while the other two currencies are sized to their
		// sprite with MakePixelPerfect.
		if(m_goodsInfo.PayType == "rmb")
		{
			PriceTag.spriteName = "renminbi";
			PriceTag.height = 28; PriceTag.width = 24;
			
		}
		else if(m_goodsInfo.PayType == "happydou")
		{
			PriceTag.spriteName = "jinbishuliang";
			PriceTag.GetComponent<UISprite>().MakePixelPerfect();
		}
		else
		{
			PriceTag.spriteName = "zuanshishuliang";
			PriceTag.GetComponent<UISprite>().MakePixelPerfect();
		}

		// With a Discount, the big price shows the discount and the original price is shown struck
		// through; e.g. Price "100", Discount "80" shows 80 with a struck-out 100.
		if(m_goodsInfo.Discount != string.Empty)
		{
			Original.SetActive(true);
			Price.text = m_goodsInfo.Discount;
			OriginalPrice.text = string.Format("[s]原价{0}[/s]",m_goodsInfo.Price);
		}
		else
		{
			Original.SetActive(false);
			Price.text = m_goodsInfo.Price;
		}

		if(m_goodsInfo.TimeLimit != string.Empty)
		{
			CountTime.SetActive(true);
			m_showCountTime = true;
		}


		// Clears the special tag so SetMpInfo alone decides whether it appears.
		SpecialTag.spriteName = string.Empty;
	}

	public void SetBroken(BrokeShopItem info)
	{
		m_brokeInfo = info;
	}

	/// <summary>
	/// A null info uses the broken-price data or Proportion instead of StoreMPInfo; type 1 selects
	/// the first-recharge wording.
	/// </summary>
	public void SetMpInfo(int type, StoreMPInfo info, int rate = 1)
	{
		if(info == null) 
		{
			if(m_brokeInfo != null)
			{
				BlueTag.SetActive(true);
				BlueTag.transform.Find("Description").GetComponent<UILabel>().text = m_brokeInfo.discount;
				Price.text = m_brokeInfo.price;

				// Both prices go through int.Parse, which throws on non-numeric text; the original
				// price appears only when they differ, e.g. 100 against 80.
				if(int.Parse(m_goodsInfo.Price) != int.Parse(m_brokeInfo.price))
				{
					Original.SetActive(true);
					OriginalPrice.text = string.Format("[s]原价{0}[/s]",m_goodsInfo.Price);
				}
			}
			else if(m_goodsInfo.Proportion != string.Empty)
			{
				BlueTag.SetActive(true);
				BlueTag.transform.Find("Description").GetComponent<UILabel>().text = "多送" + m_goodsInfo.Proportion + "%";
			}
			else
			{
				BlueTag.SetActive(false);
			}

			RedTag.SetActive(false);
			if(m_goodsInfo.Flag != null)
			{
				SpecialTag.spriteName = "remai";
				SpecialTagLabel.GetComponent<UILabel>().text = "促销";
			}
			return;
		}

		BlueTag.SetActive(false);
		RedTag.SetActive(false);

		// SendType 1 is a percentage bonus shown on the blue tag; a rate of exactly 100 gets its
		// own first-recharge text.
		if(info.SendType == 1 && info.SendRate > 0) {
			BlueTag.SetActive(true);
			UILabel label = BlueTag.transform.Find("Description").GetComponent<UILabel>();
			if(type == 1) {
				if(info.SendRate == 100) label.text = "首充双倍";
				else label.text = "首充多送" + info.SendRate + "%";
			} else
				label.text = "多送" + info.SendRate + "%";
		} else if(info.SendType == 2 & info.SendNum > 0) {
			RedTag.SetActive(true);
			UILabel label = RedTag.transform.Find("Description").GetComponent<UILabel>();
			if(type == 1) {
				// Compares the bonus with price times rate; e.g. Price "6", rate 10 and SendNum 60
				// match and get the first-recharge text.
				if(info.SendNum == int.Parse(m_goodsInfo.Price) * rate)
					label.text = "首充双倍";
				else 
					label.text = "首充多送" + info.SendNum + "钻";
			} else 
				label.text = "多送" + info.SendNum + "钻";
		}

		// ExSend reuses the red tag and overwrites any SendNum text set just above, showing only
		// its first element.
		if(info.ExSend != null) {
			if(type == 1) {
				RedTag.SetActive(true);
				UILabel label = RedTag.transform.Find("Description").GetComponent<UILabel>();
				label.text = "首充送" + info.ExSend[0];
			} else {
				RedTag.SetActive(true);
				UILabel label = RedTag.transform.Find("Description").GetComponent<UILabel>();
				label.text = "送" + info.ExSend[0];
			}
		}

		// activeInHierarchy is also false when a parent is inactive, so the special tag is set
		// only while the item is shown.
		if(BlueTag.activeInHierarchy || RedTag.activeInHierarchy) {
			if(info.Only) {
				SpecialTag.spriteName = "remai";
				SpecialTagLabel.GetComponent<UILabel>().text = "限一次";
			} else {
				SpecialTag.spriteName = "remai";
				SpecialTagLabel.GetComponent<UILabel>().text = "限时";
			}
		}
	}

	void Update()
	{
		if(m_showCountTime)
		{
			DateTime nowTime = LocalStorage.ToServerTime(DateTime.Now);
			
			// TimeLimit is parsed again on every frame while the countdown runs.
			DateTime compareTime = Convert.ToDateTime(m_goodsInfo.TimeLimit);
			
			TimeSpan ts = compareTime - nowTime;
			
			// Hides the countdown once two seconds or less remain; e.g. 1 day 3 h 5 min 7 s shows
			// "27:5:7", with no zero padding.
			if(ts > new TimeSpan(0, 0, 2))
			{
				
				CountTimeLabel.text = (ts.Days * 24 + ts.Hours).ToString() + ":"  + ts.Minutes +":" +ts.Seconds;
			}
			else
			{
				m_showCountTime = false;
				CountTime.SetActive(false);
			}
		}
	}
}



public class StoreCountTime : MonoBehaviour 
{
	public int countTime = 0;
	
	UILabel countTimeLabel = null;
	/// <summary>
	/// Caches the UILabel on the same GameObject.
	/// </summary>
	void Start () 
	{
		countTimeLabel = GetComponent<UILabel>();
	}
}
