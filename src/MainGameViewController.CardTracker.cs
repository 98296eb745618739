/*
 * Builds the in-game dropdown menu and a card-tracker panel that shows which cards have been
 * played. InitScrollMenu binds every menu button to OnScrollMenuItemClicked, and DrawScrollMenu
 * re-reads psd state each time the menu is toggled. InitRemeberCard builds a suit grid of 108 card
 * slots and a seat grid of 4×25 slots, then calls InitRemeberCardStatus to reset both and request
 * item info. OnGetRemeberCardInfoSuccess can show the tracker button. Each played set of cards,
 * whether live or replayed by ReconnectRemeberCard, goes through UpdateRemeberCardBaseStatus,
 * which appends the cards to a seat row and dims the matching suit slot. remberCardBase holds
 * per-slot marks that SetRemeberCardTrumpStatus writes and GetLineString and GetJokerString render
 * as colour-tagged text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ValviDor.Model;
using RenviNor;
using ValviDor.Report;

public partial class MainGameViewController : MonoBehaviour
{
    /// <summary>
    /// Must run before DrawScrollMenu or OnScrollMenuItemClicked, which both use the fields
    /// assigned here. Making the panel's sprite the toggle's activeSprite lets the toggle value
    /// drive the panel's visibility.
    /// </summary>
    private void InitScrollMenu()
    {
        scrollMenu = transform.Find("topleft/XiaLaButton").GetComponent<UIToggle>();
        scrollMenuGroup = transform.Find("topleft/XiaLaButton/Panel/background1");
        scrollMenu.activeSprite = scrollMenuGroup.GetComponent<UISprite>();
        // Runs on every click of the dropdown button, so the enabled state of the items is
        // recomputed each time the menu is toggled.
        EventDelegate.Set(transform.Find("topleft/XiaLaButton").GetComponent<UIButton>().onClick, () => DrawScrollMenu());
        foreach (UIButton button in scrollMenuGroup.GetComponentsInChildren<UIButton>())
        {
            // Copies the loop variable so that each closure captures its own button.
            UIButton localButton = button;
            // Every UIButton under the panel gets this handler, including the change-table, trust
            // and dismiss buttons. OnScrollMenuItemClicked then tells them apart by GameObject
            // name.
            button.onClick.Add(new EventDelegate(() => OnScrollMenuItemClicked(localButton)));
        }
        changeTableButton = scrollMenuGroup.Find("changTableBtn").GetComponent<UIButton>();
        trustButton = scrollMenuGroup.Find("tuoguanBtn").GetComponent<UIButton>();
        // Starts disabled. DrawScrollMenu enables it only while the game is in a give phase.
        trustButton.isEnabled = false;

        dismissObject = scrollMenuGroup.Find("DismissObject").gameObject;
        dismissBtn = scrollMenuGroup.Find("DismissObject/DismissBtn").GetComponent<UIButton>();
        // Friend rooms show the dismiss entry, so the background grows from 300 to 370 to fit the
        // extra row.
        if (LocalStorage.RoomType == ROOM_TYPE.FRIEND_ROOM)
        {
            dismissObject.SetActive(true);
            scrollMenuGroup.GetComponent<UISprite>().height = 370;
        }
        else
        {
            dismissObject.SetActive(false);
            scrollMenuGroup.GetComponent<UISprite>().height = 300;
        }
    }
    /// <summary>
    /// Change table needs psd.CanChangeTable and no balance display in progress. Trust and dismiss
    /// are allowed only in GS_GIVE or GS_GIVE_CARD_SF.
    /// </summary>
    private void DrawScrollMenu()
    {
        changeTableButton.isEnabled = psd.CanChangeTable && !displayingBalance;
        trustButton.isEnabled = psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE_CARD_SF;
        dismissBtn.isEnabled = psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE_CARD_SF;
    }
    public void OnScrollMenuItemClicked(UIButton button)
    {
        // Closes the dropdown first, so the panel hides whichever item was picked.
        scrollMenu.value = false;
        // Dispatch is by GameObject name. Renaming a button in the scene means its click matches
        // no case and does nothing.
        switch (button.name)
        {
            case "exitBtn":
                {
                    ExitGame();
                    break;
                }

            case "settingBtn":
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_InGameSetting);
                    break;
                }
            case "tuoguanBtn":
                {
                    // Turning trust on also files an AFK report of the initiative type.
                    psd.GameExecuteTrust(TrustState.TRUST_ON);
                    UserBehavior.AFKReport(UserBehavior.AFKType.AFK_Initiative);
                    break;
                }
            case "changTableBtn":
                {
                    // CanChangeTable is checked again here because state can change between
                    // opening the menu and clicking. The reset steps run before ChangeTableClicked
                    // is set.
                    if (psd.CanChangeTable == true)
                    {
                        ResetPlayerInfo();
                        StartOrContinue(true);
                        DrawBankerIcon(0, false); //消除庄家显示
                        DrawScoreBoard(false);    //消除分牌
                        ResetHands();
                        RequestBean.DestroyRequestBeanPanel();
                        psd.ChangeTableClicked = true;
                    }
                    break;
                }
            case "DismissBtn":
                {
                    // Asks for confirmation before the friend-room end-game vote. The empty lambda
                    // and RequestEndGameByFriendRoom are the two callbacks handed to
                    // ShowMessageBox.
                    UIManager.GetInstance().ShowMessageBox("是否确认发起解散对局投票？", () => { }, psd.gameMsgCenter.RequestEndGameByFriendRoom, false, "quedingbutton", false);
                    break;
                }
        }
    }

	
	/********************************************************************/
	//初始化背牌相关
	private void InitRemeberCard()
	{
        Logger.Log("beyond InitRemeberCard()");
		remeberCardUIButton = transform.Find("RemeberCardSprite").GetComponent<UIButton>();
		remeberCardUIButton.onClick.Add(new EventDelegate(() => OnRemeberNumButtonClick()));
		// The tracker button starts hidden. OnGetRemeberCardInfoSuccess shows it once the player
		// is found to own a tracker item.
		remeberCardUIButton.gameObject.SetActive(false);
		
		backgroundWidget = transform.Find("RemeberCardSprite/BackgroundWidget").GetComponent<UIWidget>();
		seatButton = transform.Find("RemeberCardSprite/BackgroundWidget/SeatWidget").GetComponent<UIButton>();
		seatButton.onClick.Add(new EventDelegate(() => OnSeatButtonClick()));
		
		seatButtonSpriteSeclet = transform.Find("RemeberCardSprite/BackgroundWidget/SeatWidget/SeatButtonSpriteSeclet").GetComponent<UISprite>();
		seatButtonSpriteNotSeclet = transform.Find("RemeberCardSprite/BackgroundWidget/SeatWidget/SeatButtonSpriteNotSeclet").GetComponent<UISprite>();
		colorButton = transform.Find("RemeberCardSprite/BackgroundWidget/ColorWidget").GetComponent<UIButton>();
		colorButton.onClick.Add(new EventDelegate(() => OnColorButtonClick()));
		colorButtonSpriteSeclet = transform.Find("RemeberCardSprite/BackgroundWidget/ColorWidget/ColorButtonSpriteSelect").GetComponent<UISprite>();
		colorButtonSpriteNotSeclet = transform.Find("RemeberCardSprite/BackgroundWidget/ColorWidget/ColorButtonSpriteNotSelect").GetComponent<UISprite>();
		seatBackgroundSprite = transform.Find("RemeberCardSprite/BackgroundWidget/SeatBackgroundSprite").gameObject;
		colorBackgroundSprite = transform.Find("RemeberCardSprite/BackgroundWidget/ColorBackgroundSprite").gameObject;
		closeButton = transform.Find("RemeberCardSprite/BackgroundWidget/CloseSprite").GetComponent<UIButton>();
		closeButton.onClick.Add(new EventDelegate(() => OnCloseRemeberCardSprite()));
		// The panel opens on the suit tab: the seat tab is shown unselected and the seat grid is
		// hidden.
		seatButtonSpriteSeclet.gameObject.SetActive(false);
		seatButtonSpriteNotSeclet.gameObject.SetActive(true);
		seatBackgroundSprite.gameObject.SetActive(false);
		colorButtonSpriteSeclet.gameObject.SetActive(true);
		colorButtonSpriteNotSeclet.gameObject.SetActive(false);
		colorBackgroundSprite.gameObject.SetActive(true);
		
		
		// Order matters here. colorCardObject must exist and remberCardBase must be allocated
		// before InitRemeberCardStatus clears both of them.
		InitColorBackgroundCard();
		InitSeatBackgroundCard();		
		// Uses the same 108-slot layout as colorCardObject: four suits of 26 slots, then 4 joker
		// slots starting at 104.
		remberCardBase = new byte[108];
		InitRemeberCardStatus();
	}
	
	
	/// <summary>
	/// 初始化记牌器显示状态
	/// </summary>
	void InitRemeberCardStatus()
	{
		// Fully resets the tracker. It hides the button and panel, clears validity and re-requests
		// item info, zeroes the marks, rebuilds the seat grid and restores full alpha on the suit
		// grid. The two alpha loops together cover all 108 slots.
		remeberCardUIButton.gameObject.SetActive(false);
		backgroundWidget.gameObject.SetActive(false);
		ifRemeberCardVaild = false;
		CheckRemeberCardVaild();
		for(int j = 0; j < remberCardBase.Length; j++)
		{
			remberCardBase[j] = 0;
		}
		InitSeatBackgroundCard();
		for(int i = 0; i < 52*2; i++)
		{
			UISprite colorBackgroundAlphaSprite = colorCardObject[i].transform.GetComponent<UISprite>();
            colorBackgroundAlphaSprite.alpha = 1.0f;  //清除记牌器历史背板的值
		}
		for(int i = 104;i < 108;i++) //大小皇
		{
			UISprite colorBackgroundAlphaSprite = colorCardObject[i].transform.GetComponent<UISprite>();
            colorBackgroundAlphaSprite.alpha = 1.0f;  //清除记牌器历史背板的值
		}

        // Arms the one-shot skip that UpdateRemeberCardBaseStatus applies when a shuai pai fails.
        giveCardFaild = true;
		
	}

	
	
	/// <summary>
	/// 显示记牌器按钮相应
	/// </summary>	
	private void OnRemeberNumButtonClick()
	{
		// Toggles the panel based on whether it is currently visible. Each time it opens, it is
		// placed at a fixed local position.
		backgroundWidget.gameObject.SetActive(!backgroundWidget.isVisible);
		if(backgroundWidget.gameObject.activeSelf)
		{
			backgroundWidget.transform.localPosition = new Vector3(350f, -200f, 0f);
		}

	}
	
	/// <summary>
	/// The seat and suit tabs are mutually exclusive. Each handler shows its own grid and selected
	/// sprite and hides the other's.
	/// </summary>
	private void OnSeatButtonClick()
	{
		seatButtonSpriteSeclet.gameObject.SetActive(true);
		seatButtonSpriteNotSeclet.gameObject.SetActive(false);
		seatBackgroundSprite.gameObject.SetActive(true);
		colorButtonSpriteSeclet.gameObject.SetActive(false);
		colorButtonSpriteNotSeclet.gameObject.SetActive(true);
		colorBackgroundSprite.gameObject.SetActive(false);
	}
	
	private void OnColorButtonClick()
	{	
		colorButtonSpriteSeclet.gameObject.SetActive(true);
		colorButtonSpriteNotSeclet.gameObject.SetActive(false);
		colorBackgroundSprite.gameObject.SetActive(true);
		seatButtonSpriteSeclet.gameObject.SetActive(false);
		seatButtonSpriteNotSeclet.gameObject.SetActive(true);
		seatBackgroundSprite.gameObject.SetActive(false);
	}
	
	private void OnCloseRemeberCardSprite()
	{
		backgroundWidget.gameObject.SetActive(false);
	}
	
	void InitColorBackgroundCard()         //初始化按花色排序的扑克牌
	{
		// Each suit takes two rows of 13 at indices 0–25 (spades), 26–51 (clubs), 52–77 (hearts)
		// and 78–103 (diamonds). The x position is -198 + column × 33.525. For example, index 20
		// is column 7 of the second spade row, so x = 36.675 and y = 104.
		colorCardObject = new GameObject[108]; //1-13黑桃 14-26黑桃 27-39梅花 40-52梅花 53-65红桃 66-78红桃 79-91方块 92-104方块 105 106 小王 107 108 大王
		GameObject cardPrefab = GameManager.GetResManager().LoadResource("Prefabs/CardSprite") as GameObject;
		for(int i = 0; i < 104; i++)//普通扑克
		{
			colorCardObject[i] = NGUITools.AddChild(colorBackgroundSprite.gameObject, cardPrefab);
			if(i >= 0 && i < 13)
			{
			    colorCardObject[i].transform.localPosition = new Vector3(-198f + i*33.525f , 146f, 0f);
				UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
				shapeSprite.spriteName = "黑桃";
			}
			else if(i >= 13 && i < 26)
			{
                // In find-friend rooms the second row of every suit is hidden. The first row then
                // holds one slot per rank.
                colorCardObject[i].SetActive(!psd.IsFindFriendRoom);
                colorCardObject[i].transform.localPosition = new Vector3(-198f + (i-13)*33.525f , 104f, 0f);
				UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
				shapeSprite.spriteName = "黑桃";
			}
			else if(i >= 26 && i < 39)
			{
				colorCardObject[i].transform.localPosition = new Vector3(-198f + (i-26)*33.525f , 54f, 0f);
				UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
				shapeSprite.spriteName = "梅花";
			}
			else if(i >= 39 && i < 52)
			{
                colorCardObject[i].SetActive(!psd.IsFindFriendRoom);
                colorCardObject[i].transform.localPosition = new Vector3(-198f + (i-39)*33.525f , 12f, 0f);
			    UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
			    shapeSprite.spriteName = "梅花";
			}
			else if(i >= 52 && i < 65)
			{
				colorCardObject[i].transform.localPosition = new Vector3(-198f + (i-52)*33.525f , -45f, 0f);
				UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
				shapeSprite.spriteName = "红桃";
				UILabel numLabel = colorCardObject[i].transform.Find("NumLabel").GetComponent<UILabel>();
				// Hearts and diamonds get the red label tint that UpdateRemeberCardBaseStatus also
				// uses for the seat grid.
				numLabel.color = new Color(179f/255f, 29f/255f, 70f/255f);
			}
			else if(i >= 65 && i < 78)
			{
                colorCardObject[i].SetActive(!psd.IsFindFriendRoom);
                colorCardObject[i].transform.localPosition = new Vector3(-198f + (i-65)*33.525f , -87f, 0f);
				UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
				shapeSprite.spriteName = "红桃";
				UILabel numLabel = colorCardObject[i].transform.Find("NumLabel").GetComponent<UILabel>();
				numLabel.color = new Color(179f/255f, 29f/255f, 70f/255f);
			}
			else if(i >= 78 && i < 91)
			{
				colorCardObject[i].transform.localPosition = new Vector3(-198f + (i-78)*33.525f , -142f, 0f);
				UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
				shapeSprite.spriteName = "方块";
				UILabel numLabel = colorCardObject[i].transform.Find("NumLabel").GetComponent<UILabel>();
				numLabel.color = new Color(179f/255f, 29f/255f, 70f/255f);
			}
			else if(i >= 91 && i < 104)
			{
                colorCardObject[i].SetActive(!psd.IsFindFriendRoom);
                colorCardObject[i].transform.localPosition = new Vector3(-198f + (i-91)*33.525f , -184f, 0f);
				UISprite shapeSprite = colorCardObject[i].transform.Find("ShapeSprite").GetComponent<UISprite>();
				shapeSprite.spriteName = "方块";
				UILabel numLabel = colorCardObject[i].transform.Find("NumLabel").GetComponent<UILabel>();
				numLabel.color = new Color(179f/255f, 29f/255f, 70f/255f);
			}
			string textString = GetColorBackgroundCardNumString(i);
			UILabel numLabel_ = colorCardObject[i].transform.Find("NumLabel").GetComponent<UILabel>();
			numLabel_.text = textString;
		}
        
        GameObject jokerPrefab = GameManager.GetResManager().LoadResource("Prefabs/JokerSprite") as GameObject;
        for (int i = 0; i < 4; i++)//大小王
        {
            int index = 104 + i;
            colorCardObject[index] = NGUITools.AddChild(colorBackgroundSprite.gameObject, jokerPrefab);
            if (index >= 104 && index < 106)
            {
				// Small jokers sit at index 104 (y = 124) and index 105 (y = 32). Big jokers sit
				// at index 106 (y = -65) and index 107 (y = -160).
				colorCardObject[index].transform.localPosition = new Vector3(243f, 124 - (index - 104) * 92, 0f);
                UISprite bgimage = colorCardObject[index].transform.GetComponent<UISprite>();
                bgimage.spriteName = "SmallJoker";
            }
            else if (index >= 106 && index < 108)
            {
				colorCardObject[index].transform.localPosition = new Vector3(243f, -65 - (index - 104-2) * 95, 0f);
                UISprite bgimage = colorCardObject[index].transform.GetComponent<UISprite>();
                bgimage.spriteName = "BigJoker";
            }
            // Find-friend rooms hide the second small joker (index 105) and the second big joker
            // (index 107).
            if (psd.IsFindFriendRoom)
            {
                if (i == 1 || i == 3)
                {
                    colorCardObject[index].SetActive(false);
                    continue;
                }
            }
            colorCardObject[index].SetActive(true);
        }
        

	}
	
	/// <summary>
	/// Destroys any previous 4×25 seat objects and creates fresh hidden ones. Each seat uses two
	/// rows: slots 0–13 on the first and 14–24 on the second. seatCardCompareBase counts the filled
	/// slots per seat and restarts at 0.
	/// </summary>
	void InitSeatBackgroundCard()        //初始化按座位排序的扑克
	{
        Logger.Log("beyond InitSeatBackgroundCard ");
		if(seatCardObject != null)
		{
			for(int j = 0; j < 4; j++)
			{
				for(int i = 0; i < 25; i++) //每家28张牌中减掉3张大小王
				{
					Object.Destroy(seatCardObject[j][i]);
				}
			}
			seatCardObject = null;
		}
		seatCardObject = new GameObject[4][];
		seatCardCompareBase = new byte[4];
		for(int j = 0; j < 4; j++)
		{
			seatCardObject[j] = new GameObject[25];
			seatCardCompareBase[j] = 0;
		}
		GameObject cardPrefab = GameManager.GetResManager().LoadResource("Prefabs/CardSprite") as GameObject;
		for(int i = 0; i < 25; i++)
		{
			seatCardObject[0][i] = NGUITools.AddChild(seatBackgroundSprite.gameObject, cardPrefab);
			seatCardObject[1][i] = NGUITools.AddChild(seatBackgroundSprite.gameObject, cardPrefab);
			seatCardObject[2][i] = NGUITools.AddChild(seatBackgroundSprite.gameObject, cardPrefab);
			seatCardObject[3][i] = NGUITools.AddChild(seatBackgroundSprite.gameObject, cardPrefab);
			if(i < 14)
            {
				seatCardObject[0][i].transform.localPosition = new Vector3(-198f + i*33.525f , 146f, 0f);	
				seatCardObject[1][i].transform.localPosition = new Vector3(-198f + i*33.525f , 54f, 0f);	
				seatCardObject[2][i].transform.localPosition = new Vector3(-198f + i*33.525f , -45f, 0f);
				seatCardObject[3][i].transform.localPosition = new Vector3(-198f + i*33.525f , -142f, 0f);
			}
			else
			{
				seatCardObject[0][i].transform.localPosition = new Vector3(-198f + (i-14)*33.525f , 104f, 0f);	
				seatCardObject[1][i].transform.localPosition = new Vector3(-198f + (i-14)*33.525f , 12f, 0f);	
				seatCardObject[2][i].transform.localPosition = new Vector3(-198f + (i-14)*33.525f , -87f, 0f);
				seatCardObject[3][i].transform.localPosition = new Vector3(-198f + (i-14)*33.525f , -184f, 0f);
			}
			seatCardObject[0][i].transform.GetComponent<UISprite>().gameObject.SetActive(false);
			seatCardObject[1][i].transform.GetComponent<UISprite>().gameObject.SetActive(false);
			seatCardObject[2][i].transform.GetComponent<UISprite>().gameObject.SetActive(false);
			seatCardObject[3][i].transform.GetComponent<UISprite>().gameObject.SetActive(false);
		}
	}
	
	
	
	/// <summary>
	/// cardNum is the position within the suit's 26 slots. Normally ranks run high to low in pairs,
	/// as 14 - cardNum/2: slots 0 and 1 are "A", 2 and 3 are "K", and 24 and 25 are "2". For
	/// example, index 30 gives cardNum 4 and "Q".
	/// </summary>
	private string GetColorBackgroundCardNumString(int index)
	{
		int cardNum = index % 26;

        if (psd.IsFindFriendRoom)
        {
            if (cardNum >= 13)//跟牌
            {
                return "A";
            }
        }
		// In find-friend rooms the first row has one slot per rank, as 14 - cardNum: 0 is "A", 1
		// is "K" and 12 is "2". The hidden second row was already given "A" above.
		int num = psd.IsFindFriendRoom ? 14 - cardNum : 14 - cardNum / 2;
		string returnString;
		switch(num)
		{
			case 14:
				returnString = "A";
				break;
			case 11:
				returnString = "J";
				break;
			case 12:
				returnString = "Q";
				break;
			case 13:
				returnString = "K";
				break;
			default:
				returnString = num.ToString();
				break;
		}
		
		return returnString;
	}
	
	/// <summary>
	/// Takes a rank nibble and returns its label. 1 gives "A", 11–13 give J/Q/K, and other values
	/// up to 15 give their digits. Values outside 1–15 give null.
	/// </summary>
	private string GetSeatBackgroundCardNumString(int index)
	{
		if(index <= 0 || index > 15)
			return null;
		string returnString;
		switch(index)
		{
			case 1:
				returnString = "A";
				break;
			case 11:
				returnString = "J";
				break;
			case 12:
				returnString = "Q";
				break;
			case 13:
				returnString = "K";
				break;
			default:
				returnString = index+"";
				break;
		}
			
		
		return returnString;
	}
	
	//用发牌数据去刷新扑克base 传入扑克图标代码 去更新播放发牌数据
	public void UpdateRemeberCardBaseStatus(int[] giveCards, int whoGiveCards)
	{   
		if(giveCards == null)
		{
			return;
		}
        // With IsFailShuaiPai set, the first call is skipped and the flag is cleared. The next
        // call is processed and re-arms the flag, so calls alternate while IsFailShuaiPai stays
        // set.
        if (psd.IsFailShuaiPai && giveCardFaild)//甩牌失败不显示
        {
            giveCardFaild = false;
            return;
        }
        giveCardFaild = true;
		int index = GetIndexFromWhoGiveCards(whoGiveCards);
		string shapeString = string.Empty;
		for(int i = 0; i < giveCards.Length; i++)
		{
            int card = giveCards[i];
            // The high nibble is the suit: 1 spades, 2 hearts, 3 clubs, 4 diamonds. Each suit's
            // base offset matches its rows in colorCardObject. The low nibble is the rank: 1 is
            // ace, 0x0E a small joker, 0x0F a big joker.
            byte hua = (byte)((card & 0xF0) >> 4);
			byte num = (byte)(card & 0x0F);
            int baseIndex = 0;
			switch(hua)
			{
				case 1:
					baseIndex = 0;
					shapeString = "黑桃";
					break;
				case 2:
					baseIndex = 52;
					shapeString = "红桃";
					break;
				case 3:
					baseIndex = 26;
					shapeString = "梅花";
					break;
				case 4:
					baseIndex = 78;
					shapeString = "方块";
					break;
				default:
					break;
			}
			
			if(num == 0x0E)
            {
				baseIndex = 104;
			}
			else if(num == 0x0F)
            {
				baseIndex = 106;	
			}
			else 
            {
                if (psd.IsFindFriendRoom)
                {
                    // Find-friend rooms use one slot per rank. For example, 0x2D (heart K) gives
                    // 52 + 1 = 53.
                    baseIndex += num == 1 ? 0 : 14 - num;   //主跟对应的顺序不一样 
                }
                else
                {
                    // Otherwise each rank takes two slots. For example, 0x1C (spade Q) gives 0 +
                    // (14 - 12) × 2 = 4, and an ace gives the suit's base offset.
                    baseIndex += num == 1 ? 0 : (14 - num) * 2;
                }
			}

            // A whoGiveCards of 5 skips the seat grid, so only the suit grid is updated.
            if (whoGiveCards != 5)
                {
                    int compareIndex = seatCardCompareBase[index];
                    // The break leaves the whole card loop, so the remaining cards of this call
                    // also skip the suit-grid dimming.
                    if (compareIndex >= 25)                             //测试时 玩家手动连续点7次出牌 需要对超出上限进行判断
                    {
                        break;
                    }
                    UISprite cardObjectSprite = seatCardObject[index][compareIndex].transform.GetComponent<UISprite>();
                    // A joker needs a different prefab. The plain card object in this slot is
                    // destroyed and replaced with a JokerCardSprite instance at the same position.
                    if (num == 0x0E || num == 0x0F)
                    {
                        Vector3 objectpos = seatCardObject[index][compareIndex].transform.localPosition;
                        Object.Destroy(seatCardObject[index][compareIndex]);
                        GameObject jokerPrefab = GameManager.GetResManager().LoadResource("Prefabs/JokerCardSprite") as GameObject;
                        seatCardObject[index][compareIndex] = NGUITools.AddChild(seatBackgroundSprite.gameObject, jokerPrefab);
                        seatCardObject[index][compareIndex].transform.localPosition = objectpos;
                        UISprite image = seatCardObject[index][compareIndex].transform.Find("ImageSprite").GetComponent<UISprite>();
                        if (num == 0x0E)
                        {
                            image.spriteName = "GiveCardSmallJoker";
                        }
                        else if (num == 0x0F)
                        {
                            image.spriteName = "GiveCardBigJoker";
                        }
                    }
                    else
                    {
                        UILabel numLabel = seatCardObject[index][compareIndex].transform.Find("NumLabel").GetComponent<UILabel>();
                        numLabel.text = GetSeatBackgroundCardNumString(num);
                        if (shapeString == "红桃" || shapeString == "方块")
                        {
                            numLabel.color = new Color(179f / 255f, 29f / 255f, 70f / 255f);
                        }
                        UISprite shapeSprite = seatCardObject[index][compareIndex].transform.Find("ShapeSprite").GetComponent<UISprite>();
                        shapeSprite.spriteName = shapeString;
                        cardObjectSprite.gameObject.SetActive(true);
                    }
                    // Advances this seat's fill count, so the next card lands in the next slot.
                    seatCardCompareBase[index]++;
                }
			
			// Each card has two slots. If the first is already dimmed to 0.15, the next slot is
			// dimmed instead. For example, a second spade Q dims slot 5 after slot 4.
			if(baseIndex < 104)
            {
				UISprite baseColorSprite = colorCardObject[baseIndex].transform.GetComponent<UISprite>();
				if(baseColorSprite.alpha == 0.15f)
                {
					baseColorSprite = colorCardObject[baseIndex+1].transform.GetComponent<UISprite>();
				}
				baseColorSprite.alpha = 0.15f;
			}
			else if(baseIndex < 108)
            {
				UISprite baseColorSprite = colorCardObject[baseIndex].transform.GetComponent<UISprite>();
				if(baseColorSprite.alpha == 0.15f)
                {
					baseColorSprite = colorCardObject[baseIndex+1].transform.GetComponent<UISprite>();
				}
				baseColorSprite.alpha = 0.15f;			
			}
		}
		
	}
	
	/// <summary>
	/// Maps whoGiveCards to a seat row: 0→1, 1→3, 2→0, 3→2. Any other value falls back to row 0.
	/// </summary>
	private int GetIndexFromWhoGiveCards(int whoGiveCards)
	{
		switch(whoGiveCards)
		{
			case 0:
				return 1;
				
			case 1:
				return 3;
				
			case 2:
				return 0;
				
			case 3:
				return 2;
				
			default :
				break;
		}
		return 0;
	}
	
	//根据庄家牌 设置记牌器背景表盘转牌状态
	private void SetRemeberCardTrumpStatus(int trumpShape, int trumpNum)
	{
		int startIndex = 0;
		// Resets the tracker first, which also re-requests item info. Then it marks slots with 1:
		// the 26 slots of the trump suit, or the four joker slots when trumpShape is 0. The suit
		// offsets match those in UpdateRemeberCardBaseStatus.
		InitRemeberCardStatus();
		if(trumpShape < 0 || trumpShape > 4)
		{
			return;
		}
		if(trumpNum < 0 || trumpNum > 15)
		{
			return;
		}
		switch(trumpShape)
		{	
			case 0:
				startIndex = 104;
				break;
			case 1:
				startIndex = 0;
				break;
			case 2:
				startIndex = 52;
				break;
			case 3:
				startIndex = 26;
				break;
			case 4:
				startIndex = 78;
				break;
		}
		if(trumpShape == 0)
		{
			for(int i = startIndex; i < 4+startIndex; i++)
			{
				remberCardBase[i] = 1;
			}
		}
		else
		{
			for(int i = startIndex; i < 26+startIndex; i++)
			{
				remberCardBase[i] = 1;
			}
		}
		SetRemeberCardAlwaysTrumpStatus(trumpNum);
	}
	
	/// <summary>
	/// Accepts trumpNum 1–13 and marks slots 2n-2 and 2n-1 in each of the four 26-slot suit blocks.
	/// For example, trumpNum 2 marks 2, 3, 28, 29, 54, 55, 80 and 81.
	/// </summary>
	private void SetRemeberCardAlwaysTrumpStatus(int trumpNum)
	{   
		if(trumpNum < 1 || trumpNum > 13)
		{
			return;
		}
		for(int i = 0; i < 4; i++)
		{
			remberCardBase[2*trumpNum - 2 + 26*i] = 1;
			remberCardBase[2*trumpNum - 1 + 26*i] = 1;
		}
	}
	
	/// <summary>
	/// Builds one colour-tagged line for a suit; index 1–4 uses the same offsets as the card
	/// nibbles, and any other index gives null. Labels run A A 2 2 … K K from i/2 + 1. Mark 0 is
	/// black, 2 is light grey and 1 is red, and a space follows each pair.
	/// </summary>
	private string GetLineString(int index)
	{
		int startIndex = 0;
		switch(index)
		{
			case 1:
				startIndex = 0;
				break;
			case 2:
				startIndex = 52;
				break;
			case 3:
				startIndex = 26;
				break;
			case 4:
				startIndex = 78;
				break;
			default:
				return null;
		}
		string returnString = string.Empty;
		for(int i = 0; i < 26; i++)
		{

			string oneCardString = string.Empty;
            Logger.Log("beyond : i/2 + 1:" + (i / 2 + 1) + " i:" + i);
			switch(i/2 + 1)
			{
			    case 1:
				    oneCardString = "A";
				    break;
			    case 11:
				    oneCardString = "J";
				    break;
			    case 12:
				    oneCardString = "Q";
				    break;
			    case 13:
				    oneCardString = "K";
				    break;
			    default:
				    oneCardString = (i/2 + 1).ToString();
				    break;
			}
			string colorString = string.Empty;
			// A mark outside 0–2 matches no case and leaves colorString empty, so that card keeps
			// the label's default colour.
			switch(remberCardBase[i + startIndex])
			{
				case 0:
					colorString = "[000000]";
					break;
				case 2:
					colorString = "[DCDCDC]";
					break;
				case 1:
					colorString = "[FF0000]";
					break;
			}
			returnString =  returnString + colorString + oneCardString + "[-]";
			if(i%2 == 1)
			{
				returnString = returnString + " ";
			}
		}
		return returnString;
	}
	
	/// <summary>
	/// Builds four JOKER tokens. Slots 104–105 are red and slots 106–107 are black, and any slot
	/// marked 2 is grey instead.
	/// </summary>
	string GetJokerString()
	{
		string returnString = string.Empty;
		int startIndex = 104;
		for(int i = startIndex; i < startIndex + 2; i++)
		{
			string oneCardString;
			if(remberCardBase[i] == 2)
			{
				oneCardString = "[DCDCDC]JOKER [-]";
			}
			else
			{
				oneCardString = "[FF0000]JOKER [-]";
			}
			returnString = returnString + oneCardString;
		}
		for(int i = startIndex + 2; i < startIndex + 4; i++)
		{
			string oneCardString;
			if(remberCardBase[i] == 2)
			{
				oneCardString = "[DCDCDC]JOKER [-]";
			}
			else
			{
				oneCardString = "[000000]JOKER [-]";
			}
			returnString = returnString + oneCardString;
		}
		
		return returnString;
	}
	
	/// <summary>
	/// Finds the first TLV entry of type 10004 and requires exactly four seat records. It resets
	/// the tracker and replays each record's plays in order through UpdateRemeberCardBaseStatus,
	/// converting the record index to a local seat. Later TLV entries are not examined.
	/// </summary>
	public void ReconnectRemeberCard(ZalnoMex.TCMD_NOTIFY_REPLAY_INFO info)
	{
        if (info == null)
        {
            Logger.Log("ReconnectRemeberCard return null info beyond");
            return;
        }
        Logger.Log("ReconnectRemeberCard start beyond info.nTLVNum" + info.nTLVNum);
		for(int i = 0; i < info.nTLVNum; i++)
		{
            Logger.Log("ReconnectRemeberCard beyond : " + info.nTLVNum + " info.astTLVInfo[i].nType:" + info.astTLVInfo[i].nType);
			if(info.astTLVInfo[i].nType == 10004)
			{
                Logger.Log("success ------------- beyond ");
				if(info.astTLVInfo[i].stValue.stCardsRecords.astRecords.Length != 4)
				{
					return;
				}
				InitRemeberCardStatus();
				ZalnoMex.TCardsRecord[] cardsRecordArray = new ZalnoMex.TCardsRecord[4];
				cardsRecordArray = info.astTLVInfo[i].stValue.stCardsRecords.astRecords;
				for(int j = 0; j < cardsRecordArray.Length; j++)
				{
					int giveCount = cardsRecordArray[j].iGiveCount;
					ZalnoMex.TGiveCards[] giveCards = cardsRecordArray[j].astGiveCards;
					Logger.Log("give " + giveCount + " times card");
					for(int k = 0; k < giveCount; k++)
					{
						// Copies only the first iCardsNum cards of each recorded play.
						int cardNum = giveCards[k].iCardsNum;
						int[] giveCardsArray = new int[cardNum];
						for(int l = 0; l < cardNum; l++)
						{
							giveCardsArray[l] = giveCards[k].Cards[l];
						}
						// Replays pass through the shuai pai skip logic in
						// UpdateRemeberCardBaseStatus, just as live plays do.
						UpdateRemeberCardBaseStatus(giveCardsArray, PlaySceneData.Instance.GetLocalSeatFrom(j));
					}
				}
				break;
			}
		}
	}
	
	private void CheckRemeberCardVaild()
	{
		// Registers the reply handlers, with a limit of 8, before sending the request so that the
		// response has a handler waiting.
		GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgResponseItemInfos>(TSDKToUnity.RspGetItemInfo, OnGetRemeberCardInfoSuccess, OnGetRemeberCardInfoFaild, 8);
		
		U2TMsgRequestItemInfo info = new U2TMsgRequestItemInfo();
		info.cmdId = (int)UnityToTSDK.ReqGetItemInfo;
		info.uin = LocalStorage.Uin;
		GameManager.GetTsdkManager().OnRenviNor(info);
	}
	
	private void OnGetRemeberCardInfoSuccess(int len, T2UMsgResponseItemInfos itemInfo)
	{
        Logger.Log("OnGetRemeberCardInfoSuccess beyond itemInfo.count:" + itemInfo.count + "psd.GameStatus:" + psd.GameStatus);
		// Keeps the reply entries whose iD is among the available RemanberCard items. The tracker
		// counts as valid only if at least one matches and the room is not a test room.
		Dictionary<int, CfgAvailableItem> items = MyBag.Data.AllAvailableItems(Item.Type.RemanberCard);
		List<T2UMsgResponseItemInfo> validRemeberCardItems = new List<T2UMsgResponseItemInfo>();
		for (int i = 0; i < itemInfo.count; i++)
        {
			if (items.ContainsKey(itemInfo.infos[i].iD))
			{
				validRemeberCardItems.Add(itemInfo.infos[i]);
			}
		}
		
		if (validRemeberCardItems.Count > 0 &&  !psd.isTstRoom)
		{
            ifRemeberCardVaild = true;
			// The button is shown only during the deal-to-give range, the SF deal-to-give-card
			// range, GS_DOUBLE or GS_CROSS. These ranges rely on the enum's order.
			if(psd.GameStatus >= ZalnoMex.GAME_STATUS.GS_DEAL && psd.GameStatus <= ZalnoMex.GAME_STATUS.GS_GIVE
			    || (psd.GameStatus >= ZalnoMex.GAME_STATUS.GS_DEAL_SF && psd.GameStatus <= ZalnoMex.GAME_STATUS.GS_GIVE_CARD_SF)
			    || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_DOUBLE
			    || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_CROSS)
			{
                remeberCardUIButton.gameObject.SetActive(true);
			    Logger.Log("OnGetRemeberCardInfoSuccess beyond psd.GameStatus:" + psd.GameStatus);
			}
			
		}
        else
        {
            ifRemeberCardVaild = false;
        }
		
		
	}

	/// <summary>
	/// On failure or timeout only a log line is written. ifRemeberCardVaild stays false, as
	/// InitRemeberCardStatus left it, and the button stays hidden.
	/// </summary>
	private void OnGetRemeberCardInfoFaild()
	{
        Logger.Log("OnGetRemeberCardInfoFaild beyond");
	}

}
