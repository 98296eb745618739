/*
 * Displays one scene skin in the store list. InitItem parses the skin's ids, fills the name and
 * explanation labels, loads the texture using the file name and URL from the available-items
 * table, and then calls RefrashSkinState. RefrashSkinState turns on the "using" sign for the
 * currently used skin and the "own" sign for skins missing from the bag. skinSelect refreshes
 * these signs and passes the item to the callback only while the toggle is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreSceneSkinItem : MonoBehaviour
{
	public UITexture skin;
	public GameObject usingSign;
	public GameObject selectSign;
	public GameObject ownSign;
	public GameObject skinName;
	public UIToggle currentState;
	public GameObject explain;

	private string textureUrl = string.Empty;

	private GoodsItem _item;
	private int _skinItemID;
	private int _skinGoodID;
	private System.Action<GoodsItem> selectAction;
	private Dictionary<int, CfgAvailableItem> itemDict;

	public void InitItem(GoodsItem item, System.Action<GoodsItem> click)
	{
		_item = item;
		itemDict = MyBag.Data.AllAvailableItems (Item.Type.SceneSkin);
		selectAction = click;
		// int.Parse throws FormatException if GoodIndex or MapItemId is not plain integer text.
		_skinGoodID = int.Parse(_item.GoodIndex);
		_skinItemID = int.Parse(_item.MapItemId);
		string filename = string.Empty;
		string url = string.Empty;

		// If the id is not in the table, the file name and URL stay empty for SetLoadItemImage.
		if (itemDict.ContainsKey(_skinItemID)) {
			filename = itemDict [_skinItemID].FileName;
			url = itemDict [_skinItemID]._url;
		}

		skinName.GetComponent<UILabel> ().text = _item.Name;
		ImageProvider.Instance.SetLoadItemImage (skin, filename, url);

		// Item 243040002 shows the fixed label "免费" instead of its explanation; RefrashSkinState
		// also exempts this id from ownSign.
		explain.GetComponent<UILabel> ().text = _item.MapItemId.Equals (243040002.ToString ()) ? "免费" : _item.ItemExplain;

		RefrashSkinState ();
	}

	public void RefrashSkinState()
	{
		bool usingState = (LocalStorage.currentUsingSceneSkin) == _skinItemID;
		usingSign.SetActive(usingState);

		Dictionary<int, MyBag.Item> items = MyBag.Data.GetTypeItem(Item.Type.SceneSkin);
		// Example: an id absent from the bag, other than 243040002, turns ownSign on; an id in the
		// bag or 243040002 turns it off.
		ownSign.SetActive (!items.ContainsKey(_skinItemID) && _skinItemID != 243040002);
	}

	public void skinSelect ()
	{
		RefrashSkinState ();
		// Turning the toggle off only refreshes the signs and does not call selectAction.
		if (currentState.value) {
			if (selectAction != null) {
				selectAction (_item);
			}
		}
	}

	void Start(){
	}

	void Update ()
	{
		
	}
}
