/*
 * Runs the doubling phase and the card-play phase of the table view for four seats, reading game
 * state from psd and updating NGUI widgets. MultipleShow lays out the doubling panel from
 * psd.MultipleState and the super double card count. MultipleSelect sends the player's choice to
 * psd, and MultipleProcess shows each seat's reply as psd reports it. The MultipleTip coroutine
 * closes the panel after a delay. IsTuolaji locks the hand, frames runs of consecutive pairs for
 * two seconds, then unlocks the hand and hands over to StartOutCard. GiveCard refreshes the table
 * on each play, ClickOutCard sends the selected cards, and UpdateOutCardData caches each seat's
 * played cards and reports which seats changed.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ValviDor.Model;
using ZalnoMex;
public partial class MainGameViewController : MonoBehaviour
{
	/// <summary>
    /// 加倍显示
	/// </summary>
	private void MultipleShow()
	{
		// Any speech bubble left from the earlier phase is removed before the doubling panel
		// appears.
		if(bubble_tip != null)
		    Destroy(bubble_tip);

        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);
        
        Logger.Log("MainGameViewCard:MultipleShow");

        //显示加倍界面
        tip1sMultiple.gameObject.SetActive(true);

        //隐藏所有提示
        for (int i = 0; i < multipleTip1.Length; i++)
        {
            if(multipleTip1[i] != null)
                multipleTip1[i].SetActive(false);
        }
        multipleScreenTip.GetComponent<UILabel>().text = string.Empty;

        //显示超级加倍卡
        int cardNum = psd.SuperDoubleCardsNum <= 0 ? 0 : psd.SuperDoubleCardsNum;
        btnsMultiple.localPosition = psd.SuperDoubleCardsNum <= 0 ? new Vector3(0, -30) : new Vector3(180, -30);
        // Counts above 99 are capped in the label: 120 shows 99+, while 7 shows 7.
        if (cardNum > 99)
        {
            multipleCardNum.text =  "99+";
        }
        else
        {
            multipleCardNum.text = string.Format("{0}", cardNum);
        }

        // The narrow badge background is used for a single digit, and the wide one for two digits
        // or 99+.
        numBg1.gameObject.SetActive(cardNum <= 9);
        numBg2.gameObject.SetActive(cardNum >9);

        bool isMultiple = false; //true 当前玩家弹加或者不加，false 已加倍。
        float delayTime = 0;

        // The plain double button goes back to its enabled green state on every call. The
        // 10-or-more branch below greys it and disables its collider, and those component settings
        // would otherwise stay in place the next time the panel opens.
        normalMultiple.GetComponent<BoxCollider>().enabled = true;
        normalMultipleLabel.GetComponent<UILabel>().effectColor = new Color(0, 0.5294118f, 0.09803922f, 1);
        normalMultiple.GetComponent<UISprite>().spriteName = "Btn_green_1";
        normalMultiple.GetComponent<UIButton>().normalSprite = "Btn_green_1";

        surperMultiple.gameObject.SetActive((psd.SuperDoubleCardsNum > 0));
        if (psd.MultipleState == 0) //0：正常加倍情况分支。
        {
            Logger.Log("MainGameViewCard:MultipleShow:0");
            multipleScreenTip.SetActive(false);
            btnsMultiple.gameObject.SetActive(true);
            isMultiple = true;
        }
        else if (psd.MultipleState == 2) //非最新版本情况分支。
        {
            Logger.Log("MainGameViewCard:MultipleShow:1");
            {
                // Text_TrumpTip is removed before the notice takes its place. A RookieGuide on it
                // is asked to remove itself; without one, the object is destroyed outright. The
                // same removal is repeated wherever a screen tip replaces it.
                Transform trumpTip = transform.Find("Text_TrumpTip");
                if (trumpTip != null)
                {
                    RookieGuide rookieGuide = trumpTip.GetComponent<RookieGuide>();
                    if (rookieGuide != null)
                    {
                        rookieGuide.DestroyImmediately();
                    }
                    else
                    {
                        Destroy(trumpTip.gameObject);
                    }
                }
            }
            multipleScreenTip.SetActive(true);
            multipleScreenTip.GetComponent<UILabel>().text = "你的同桌玩家不是最新版本，无法加倍";
            btnsMultiple.gameObject.SetActive(false);
            // The two-second delay keeps the notice on screen before MultipleTip closes the panel.
            delayTime = 2.0f;
        }
        else if (psd.MultipleState >= 10) //10以上：各种非法情况分支。
        {
            Logger.Log("MainGameViewCard:MultipleShow:2");
            // The button row is centred again because this branch hides the super button, even
            // when super cards are owned.
            btnsMultiple.localPosition = new Vector3(0, -30);
            {
                Transform trumpTip = transform.Find("Text_TrumpTip");
                if (trumpTip != null)
                {
                    RookieGuide rookieGuide = trumpTip.GetComponent<RookieGuide>();
                    if (rookieGuide != null)
                    {
                        rookieGuide.DestroyImmediately();
                    }
                    else
                    {
                        Destroy(trumpTip.gameObject);
                    }
                }
            }
            multipleScreenTip.SetActive(true);
            multipleScreenTip.GetComponent<UILabel>().text = string.Format("同桌玩家欢乐豆数量小于{0},无法加倍", psd.multiplePointLimit);
            btnsMultiple.gameObject.SetActive(true);
            normalMultiple.GetComponent<UISprite>().spriteName = "Btn_grey_1";
            normalMultiple.GetComponent<UIButton>().normalSprite = "Btn_grey_1";
            normalMultipleLabel.GetComponent<UILabel>().effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1f);
            normalMultiple.GetComponent<BoxCollider>().enabled = false;
            surperMultiple.gameObject.SetActive(false);
            delayTime = 2.0f;
            // isMultiple stays true here, so MultipleTip is not started and the notice stays on
            // screen next to the greyed button.
            isMultiple = true;
        }
        else //自动加倍的无界面情况分支。
        {
            // States 1 and 3 to 9 land here. No buttons are offered, and the panel closes through
            // MultipleTip with no delay.
            multipleScreenTip.SetActive(false);
            btnsMultiple.gameObject.SetActive(false);
        }
        
        // The UIButton component is turned off whenever no choice is offered. This is separate
        // from the collider, which only the 10-or-more branch disables.
        normalMultiple.GetComponent<UIButton>().enabled = isMultiple;
        
        libertyMultiple.gameObject.SetActive(true);
        // Shows the marker of each seat that psd.isHasDouble flags with 1. Seat index 1 is the
        // seat this class checks elsewhere to decide whether it is the local player's turn
        // (whoisOnTurn == 1). When that seat has already doubled, the buttons are hidden and the
        // clock is drawn.
        for (int i = 0; i < 4; ++i)
        {
            if (psd.isHasDouble[i] == 1)
            {
                multipleTip1[i].SetActive(true);
                if (i == 1)
                {
                    string str = "等待其他玩家加倍中....";
                    // The waiting text appears only while psd.multipleRespondTime is 3 or less. At
                    // 4 or more, MultipleProcess ends the phase with LibertyMultipleEnd after a
                    // successful reply.
                    if (psd.multipleRespondTime <= 3)
                    {
                        //删除动画
                        Transform trumpTip = transform.Find("Text_TrumpTip");
                        if (trumpTip != null)
                        {
                            RookieGuide rookieGuide = trumpTip.GetComponent<RookieGuide>();
                            if (rookieGuide != null)
                            {
                                rookieGuide.DestroyImmediately();
                            }
                            else
                            {
                                Destroy(trumpTip.gameObject);
                            }
                        }
                        multipleScreenTip.GetComponent<UILabel>().text = str;
                        multipleScreenTip.SetActive(true);
                    }
                    btnsMultiple.gameObject.SetActive(false);
                    DrawClock(true);
                }
            }
        }

        // Draws the countdown and schedules the close for the layouts that offer no choice, with 2
        // seconds for state 2 and 0 for the silent layout.
        if(!isMultiple)
        {
            Logger.Log("MainGameViewCard:MultipleShow:" + "isMultiple:" + "delayTime：" + delayTime);
            DrawClock(true);
            StartCoroutine(MultipleTip(delayTime));
        }
    }
    /// <summary>
    /// 加倍发送选择，倍数等于selectState
    /// </summary>
    /// <param name="selectState">Select state.</param>
	private void MultipleSelect(int selectState)
	{
        // Called with the chosen multiple. The panel switches to its waiting state at once, but
        // the choice reaches psd.GameExecuteMultiple only while psd.GameStatus is still GS_DOUBLE.
        // A click after the phase has moved on therefore only hides the buttons and redraws the
        // clock. As in MultipleShow, the waiting text shows only when multipleRespondTime is 3 or
        // less.
        string str = "等待其他玩家加倍中....";
        if (psd.multipleRespondTime <= 3)
        {
            //删除动画
            Transform trumpTip = transform.Find("Text_TrumpTip");
            if (trumpTip != null)
            {
                RookieGuide rookieGuide = trumpTip.GetComponent<RookieGuide>();
                if (rookieGuide != null)
                {
                    rookieGuide.DestroyImmediately();
                }
                else
                {
                    Destroy(trumpTip.gameObject);
                }
            }
            multipleScreenTip.GetComponent<UILabel>().text = str;
            multipleScreenTip.SetActive(true);
        }
        btnsMultiple.gameObject.SetActive(false);
        if (psd.GameStatus == GAME_STATUS.GS_DOUBLE)
        {
            psd.GameExecuteMultiple(selectState);
        }
        DrawClock(true);
	}
	/// <summary>
    /// 加倍处理，显示加倍结果。
	/// </summary>
	private void MultipleProcess()
	{
		// Shows the outcome of one doubling reply held in psd. A nonzero psd.multipleResult is an
		// error code that is turned into a screen message. Zero means success, and then
		// psd.MultipleSeatID and psd.PlayerMultipleState choose the seat's markers, their sprites
		// and the sound to play.
		string msg = string.Empty;
        
        if (psd.multipleResult != 0)
        {
            // Codes 1 to 4 have their own messages; any other nonzero code falls back to a generic
            // failure text.
            switch (psd.multipleResult)
            {
                case 1:
                    msg = "同桌玩家豆子不足,加倍失败";
                    break;
                case 2:
                    msg = "加倍数非法！！";
                    break;
                case 3:
                    msg = "您已经加倍过了";
                    break;
                case 4:
                    msg = "扣除超级加倍卡失败";
                    break;
                default:
                    msg = "加倍失败";
                    break;
            }
            Transform trumpTip = transform.Find("Text_TrumpTip");
            if (trumpTip != null)
            {
                RookieGuide rookieGuide = trumpTip.GetComponent<RookieGuide>();
                if (rookieGuide != null)
                {
                    rookieGuide.DestroyImmediately();
                }
                else
                {
                    Destroy(trumpTip.gameObject);
                }
            }
            multipleScreenTip.GetComponent<UILabel>().text = msg;
            multipleScreenTip.SetActive(true);
        }
        else
        {
            // MultipleSeatID indexes both marker arrays directly, so it must be a seat index from
            // 0 to 3.
            GameObject multipleTipChild1 = multipleTip1[psd.MultipleSeatID];
            GameObject multipleTipChild3 = playerMultipleState[psd.MultipleSeatID];
            multipleTipChild1.SetActive(true);
            multipleTipChild3.SetActive(true);
            Logger.Log("加倍：psd.playerMultipleState:" + psd.PlayerMultipleState);

            //受到倍数音效
            TSoundKindType genderType = GetFilePathByGender(psd.MultipleSeatID);
            // State 1 means no double, so only the first marker stays visible. State 2 is a double
            // and state 4 a super double. Any other state leaves both markers visible with
            // whatever sprites they already had.
            if (psd.PlayerMultipleState == 1)
            {
                multipleTipChild1.GetComponent<UISprite>().spriteName = "tip1_bujiabei";
                multipleTipChild3.SetActive(false);

                //音效
                GameTools.PlaySound(genderType, TSoundType.kGenderSound_NotMultiple);
            }
            else if (psd.PlayerMultipleState == 2)
            {
                //加倍
                multipleTipChild1.GetComponent<UISprite>().spriteName = "tip1_jiabei";
                multipleTipChild3.GetComponent<UISprite>().spriteName = "tip3_jiabei";

                DrawScoreBoard(true);

                //音效
                GameTools.PlaySound(genderType, TSoundType.kGenderSound_Multiple);
            }
            else if (psd.PlayerMultipleState == 4)
            {
                //音效
                GameTools.PlaySound(genderType, TSoundType.kGenderSound_SuperMultiple);

                //超级加倍
                multipleTipChild1.GetComponent<UISprite>().spriteName = "tip1_chaojijiabei";
                multipleTipChild3.GetComponent<UISprite>().spriteName = "tip3_chaojijiabei";

                // Only a super double from seat index 1 plays the effect, and its score board is
                // redrawn with false when the effect's tween finishes. Super doubles from other
                // seats redraw the score board with true at once.
                if (psd.MultipleSeatID == 1)
                {
                    //播放超级加倍动画
                    string prefabPath = "Prefabs/Prefabs_effects/MultipleEffect";
                    // The loaded prefab must carry a TweenPosition. Its onFinished callback is the
                    // only thing that destroys the effect instance and triggers the redraw.
                    Object prefab = GameManager.GetResManager().LoadResource<GameObject>(prefabPath);
                    GameObject items = NGUITools.AddChild(gameObject, prefab as GameObject);
                    items.transform.localPosition = new Vector3(0, 100);

                    //移动结束后，删除动画。
                    TweenPosition tp = items.GetComponent<TweenPosition>();
                    tp.onFinished.Add(new EventDelegate(() =>
                    {
                        Destroy(items);
                        items = null;

                        //刷新计分牌
                        DrawScoreBoard(false);
                    }));
                }
                else 
                {
                    DrawScoreBoard(true);
                }
            }
            // MakePixelPerfect resizes each marker to the native size of the sprite just assigned
            // to it.
            multipleTipChild1.GetComponent<UISprite>().MakePixelPerfect();//转换为自身尺寸
            multipleTipChild3.GetComponent<UISprite>().MakePixelPerfect();//转换为自身尺寸
            // Once the respond counter has reached 4 and the doubling has not timed out, a
            // successful reply also ends the doubling phase through LibertyMultipleEnd.
            if (psd.multipleRespondTime >= 4 && !psd.isMultipleTimeOut)
            {
                OnDataLayerMessage(DataLayerMessage.LibertyMultipleEnd);
            }
        }
	}
    /// <summary>
    /// 加倍延时
    /// </summary>
    /// <returns>The tip.</returns>
    /// <param name="time">Time.</param>
    private IEnumerator MultipleTip(float time = 0f)
    {
        // Acts only if libertyMultiple is active when the coroutine starts. It hides the buttons
        // at once, then after time seconds hides the screen tip, all four seat markers and the
        // panel itself.
        Logger.Log("MainGameViewCard:MultipleTip:" + "time:" + time);
        if (libertyMultiple.gameObject.activeSelf)
        {
            btnsMultiple.gameObject.SetActive(false);

            yield return new WaitForSeconds(time);
            multipleScreenTip.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                multipleTip1[i].SetActive(false);
            }
            libertyMultiple.gameObject.SetActive(false);
        }
        yield return 0;
    }

	/// <summary>
	/// 开始出牌.
	/// </summary>
	private void StartOutCard()
	{
		// Clears the widgets of the calling phase (the bubble, the call bar and the give-up
		// button) and reruns CheckSelectLogic for the hand.
		if(bubble_tip != null)
		{
			Destroy(bubble_tip);
		}

        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);
        CheckSelectLogic();
	}

	/// <summary>
	/// 是否显示拖拉机，已经显示标题了.
	/// </summary>
	/// <returns>The tuolaji.</returns>
	private IEnumerator IsTuolaji()
	{
        // Coroutine that locks the hand and finds runs of consecutive pairs in myCards. It frames
        // each run for two seconds, then unlocks the hand and opens play with StartOutCard. Pairs
        // are gathered in Duizi, the run being built lives in _oneTuolaji, and each finished run
        // is pushed onto totalTuolajiList.
        int connum = 0;
        List<UpCard> Duizi = new List<UpCard>();
        Duizi.Clear();
        int lengths = myCards.Length;
        // Selection is cleared and every card disabled so no card can be picked while runs are
        // shown. The same cards are re-enabled near the end.
        ClearSelectedCard();
        for (int i = 0; i < lengths; i++)
            myCards[i].Disabled = true;

        UpdateMyCardUI();
		
		bool isContinuous = false;
        totalTuolajiList.Clear();//存储所有拖拉机数据。
        
        List<UpCard> _oneTuolaji = new List<UpCard>();//存储一组拖拉机数据。
        _oneTuolaji.Clear();
        int count = 0;
        int n = 0;
        if (lengths != 0)
        {
            //——————————————————查找手牌中的对子——————————————————————————
            //因为之前排序的时候 牌都按照递增排序了，所以找对子只要和他前一个比较即可。
            for (int i = 0; i < lengths - 1; i ++)
            {
                // A pair is two adjacent cards with equal number and shape. count counts pairs,
                // and Duizi holds both cards of each pair in hand order, so pair p starts at
                // Duizi[2p]. Three equal adjacent cards yield two pairs that share the middle
                // card.
                if (myCards[i].m_Number == myCards[i+1].m_Number && myCards[i].m_Shape == myCards[i+1].m_Shape)
                {
                    count++;
                    Duizi.Add(myCards[i]);
                    Duizi.Add(myCards[i+1]);
                }
            }
    //       如果对子总数大于等于2 查找有无拖拉机
            
            if (count >= 2)
            {
                // Steps over pair starts two cards at a time and compares the pair at i with the
                // next pair at i + 2, which needs i + 3 inside Duizi. When the two pairs chain,
                // all four cards go into the current run and are marked bSelect. AddTuolajiList
                // skips cards already present, so each step adds only the new pair: three chained
                // pairs give a run of 6 cards.
                for (int i = 0; i+3 < Duizi.Count; i += 2)
                {
                    
                    // Ordinary pairs have number 13 or below and differ from the level number
                    // psd.bankerTrumpNumber. Every other pair, numbered above 13 or equal to the
                    // level, takes the branch further down.
                    if (Duizi[i].m_Number <= 13 && Duizi[i].m_Number != psd.bankerTrumpNumber)
                    {
                        // _num is the step to the next pair's number. It is −1 normally and 12 for
                        // an Ace (number 1), so an Ace pair chains to a 13 pair because 1 + 12 =
                        // 13.
                        int _num = -1;
                        if (Duizi[i].m_Number == 1) //这个pai是Ａ
                            _num = 12;

                        // Detects the pair just above the level number, which chains across the
                        // level to the number below it. With level 7, (7 + 1) / 1 = 8, so an 8
                        // pair chains to 8 − 1 − 1 = 6. With level 13, the divider 14 gives (13 +
                        // 1) / 14 = 1, so an Ace pair chains to 1 + 12 − 1 = 12.
                        int _divider = 1;
                        if (psd.bankerTrumpNumber == 13)
                            _divider = 14;
                        //如果是庄家级牌的上一张牌
                        if ((psd.bankerTrumpNumber + 1) / _divider == Duizi[i].m_Number)
                        {
                            // Besides the number step, both pairs must share a shape.
                            if (Duizi[i].m_Number + _num - 1 == Duizi[i + 2].m_Number && Duizi[i].m_Shape == Duizi[i+2].m_Shape)
                            {
                                isContinuous = true;
                                for (int j = 0; j < 4; j++)
                                {
                                    AddTuolajiList(_oneTuolaji, Duizi[i + j]);
                                    Duizi[i + j].bSelect = true;
                                }
                                // ******************拖拉机中含有对子级牌的特殊情况，这种情况下8 88 9 完成后 9也需要被添加到拖拉机数组，所以是{i+4 == Duizi.Count}
                                //只有一组拖拉机的情况下，只算其中的下标更大的一组。这种情况i + 4 == Duizi.Count} =false。
                                if (i + 4 == Duizi.Count)
                                {
                                    totalTuolajiList.Add(_oneTuolaji);
                                    break;
                                }

                            }
                            //当以前有序列，而当前没有了加到拖拉机组中，清零，
                            else
                            {
                                // A broken chain closes the current run: it is stored, and a new
                                // list is started. The new list is needed because totalTuolajiList
                                // keeps a reference to the stored one, and further adds would
                                // otherwise change it.
                                if (isContinuous)
                                {
                                    totalTuolajiList.Add(_oneTuolaji);
                                    _oneTuolaji = new List<UpCard>();
                                    isContinuous = false;
                                }
                            
                            }

                        }
                        //不是级牌则继续找拖拉机是否连续
                        else
                        {
                            // In the ordinary case the next pair must be numbered current + _num
                            // with the same shape. For example, a 9 pair followed by an 8 pair
                            // chains, and so does an Ace pair followed by a 13 pair.
                            if (Duizi[i].m_Number + _num == Duizi[i + 2].m_Number && Duizi[i].m_Shape == Duizi[i+2].m_Shape)
                            {
                                isContinuous = true;
                                for (int j = 0; j < 4; j++)
                                {
                                    AddTuolajiList(_oneTuolaji, Duizi[i + j]);
                                    Duizi[i + j].bSelect = true;
                                }
                                if (i + 4 == Duizi.Count)
                                {
                                    totalTuolajiList.Add(_oneTuolaji);
                                    break;
                                }

                            }
                            //当以前有序列，而当前没有了加到拖拉机组中，清零，
                            else
                            {
                                if (isContinuous)
                                {
                                    totalTuolajiList.Add(_oneTuolaji);
                                    _oneTuolaji = new List<UpCard>();
                                    isContinuous = false;
                                }
                            
                            }
                        }
                    }
                    //是两个王者对
                    else if (Duizi[i].m_Number > 13 || Duizi[i].m_Number == psd.bankerTrumpNumber)
                    {
                        int _number = 0;
                        int _numshape = 0;
                        // psd.m_OrderShape selects the rules for high pairs. When it is nonzero,
                        // only level pairs of that shape take part in chains from 14; when it is
                        // 0, a level pair of any shape does.
                        if (psd.m_OrderShape != 0)
                        {
                            //是大王
                            if (Duizi[i].m_Number == 15)
                            {
                                // A 15 pair chains only to a 14 pair that follows it; otherwise
                                // the run stays as it is.
                                if (Duizi[i].m_Number == 15 && Duizi[i + 2].m_Number == 14)
                                {
                                    isContinuous = true;
                                    for (int j = 0; j < 4; j++)
                                    {
                                        AddTuolajiList(_oneTuolaji, Duizi[i + j]);
                                        Duizi[i + j].bSelect = true;
                                    }
                                    if (i + 4 == Duizi.Count)
                                    {
                                        totalTuolajiList.Add(_oneTuolaji);
                                        break;
                                    }
                                }
                            }
                            else if (Duizi[i].m_Number == 14)
                            {
                                // _number is chosen so that 14 − _number equals the level number.
                                // With level 5, _number is 9, so a 14 pair chains to a level-5
                                // pair of shape m_OrderShape.
                                _number = 14 - psd.bankerTrumpNumber;
                                _numshape = psd.m_OrderShape;
                                if (Duizi[i].m_Number - _number == Duizi[i + 2].m_Number && Duizi[i + 2].m_Shape == _numshape)
                                {
                                    isContinuous = true;
                                    for (int j = 0; j < 4; j++)
                                    {
                                        AddTuolajiList(_oneTuolaji, Duizi[i + j]);
                                        Duizi[i + j].bSelect = true;
                                    }
                                    if (i + 4 == Duizi.Count)
                                    {
                                        totalTuolajiList.Add(_oneTuolaji);
                                        break;
                                    }

                                }
                                else
                                {
                                    if (isContinuous)
                                    {
                                        totalTuolajiList.Add(_oneTuolaji);
                                        _oneTuolaji = new List<UpCard>();
                                        isContinuous = false;
                                    }
                                
                                }
                            }
                            
                            else if (Duizi[i].m_Number == psd.bankerTrumpNumber && Duizi[i].m_Shape == psd.m_OrderShape)
                            {
                                //主级牌
                                if (Duizi[i].m_Number == Duizi[i + 2].m_Number)
                                {
                                    // A level pair in the m_OrderShape shape chains to the next
                                    // pair whenever that pair has the same number, whatever its
                                    // shape.
                                    isContinuous = true;
                                    for (int j = 0; j < 4; j++)
                                    {
                                        AddTuolajiList(_oneTuolaji, Duizi[i + j]);
                                        Duizi[i + j].bSelect = true;
                                    }
                                    if (i + 4 == Duizi.Count)
                                    {
                                        totalTuolajiList.Add(_oneTuolaji);
                                        break;
                                    }
                                }
                                else
                                {
                                    if (isContinuous)
                                    {
                                        totalTuolajiList.Add(_oneTuolaji);
                                        _oneTuolaji = new List<UpCard>();
                                        isContinuous = false;
                                    }
                                }
                            }
                            //非第一个王者牌的第二牌的花色，就无法连续。将oneTuolaji的内容添加到总的拖拉机里面，等有连续的时候isContinuous改为ture。
                            else if (isContinuous)
                            {
                                // Any other high pair closes an open run, storing it only when it
                                // holds cards.
                                if (_oneTuolaji.Count > 0)
                                {
                                    totalTuolajiList.Add(_oneTuolaji);
                                    
                                }
                                _oneTuolaji = new List<UpCard>();
                                isContinuous = false;
                            
                            }
                        }
                        else if (psd.m_OrderShape == 0)
                        {
                                // With m_OrderShape 0 the same 15-to-14 rule applies. A 14 pair
                                // then chains to a level pair of any shape, since only the number
                                // is checked.
                                if (Duizi[i].m_Number == 15)
                                {
                                    if (Duizi[i].m_Number == 15 && Duizi[i + 2].m_Number == 14)
                                    {
                                        isContinuous = true;
                                        for (int j = 0; j < 4; j++)
                                        {
                                            AddTuolajiList(_oneTuolaji, Duizi[i + j]);
                                            Duizi[i + j].bSelect = true;
                                        }
                                        if (i + 4 == Duizi.Count)
                                        {
                                            totalTuolajiList.Add(_oneTuolaji);
                                            break;
                                        }
                                    }
                                }
                                else if (Duizi[i].m_Number == 14)
                                {
                                    _number = 14 - psd.bankerTrumpNumber;
                                    if (Duizi[i].m_Number - _number == Duizi[i + 2].m_Number && Duizi[i + 2].m_Number == psd.bankerTrumpNumber)
                                    {
                                        isContinuous = true;
                                        for (int j = 0; j < 4; j++)
                                        {
                                            AddTuolajiList(_oneTuolaji, Duizi[i + j]);
                                            Duizi[i + j].bSelect = true;
                                        }
                                        if (i + 4 == Duizi.Count)
                                        {
                                            totalTuolajiList.Add(_oneTuolaji);
                                            break;
                                        }

                                    }
                                    else
                                    {
                                        // A 14 pair that fails to chain here closes the current
                                        // run even when isContinuous is false. An empty run is not
                                        // stored.
                                        if (_oneTuolaji.Count > 0)
                                        {
                                            totalTuolajiList.Add(_oneTuolaji);
                                        }
                                        _oneTuolaji = new List<UpCard>();
                                        isContinuous = false;
                                    }
                                }
                            
                            else if (isContinuous)
                            {
                                if (_oneTuolaji.Count > 0)
                                {
                                    totalTuolajiList.Add(_oneTuolaji);
                                }
                                _oneTuolaji = new List<UpCard>();
                                isContinuous = false;
                                
                            }
                        }


                    }
                    
                }
                 //如果一种拖拉者都找不到则跳过，
                Logger.Log("-------------------------1111111111111111111111111-------------------------totalTuolajiList.Count = " + totalTuolajiList.Count);
                // Drawing happens only when at least one run was found; with none, the code goes
                // straight to unlocking the hand.
                if (totalTuolajiList.Count > 0)
                {
                    int mcount = 0;
                    Logger.Log("tuolajiList----------  setp = {0}", mcount++);
                    int num = 1;
                    int nu = 1;
                    List<GameObject> activeTrue = new List<GameObject>();
                    // Active card objects under myCardObj are renamed in order starting at
                    // L_Card(Clone)001, and inactive ones starting at L_Card(Clone)02. activeTrue
                    // keeps the active objects in that order, so a card's index field can look up
                    // its on-screen object.
                    for (int i = 0; i < myCardObj.transform.childCount; i++)
                    {
                        if (myCardObj.transform.GetChild(i).gameObject.activeSelf)
                        {
                            myCardObj.transform.GetChild(i).name = string.Format("L_Card(Clone)0{0:00}", num);
                            num++;
                            activeTrue.Add(myCardObj.transform.GetChild(i).gameObject);
                        }
                        else
                        {
                            nu++;
                            myCardObj.transform.GetChild(i).name = string.Format("L_Card(Clone){0:00}", nu);
                            
                        }
                    }
                    UpdateMyCardUI();
                    // One TuolajiUI frame is created per stored run.
                    GameObject _tuolajiUIPrefab = GameManager.GetResManager().LoadResource("Prefabs/TuolajiUI") as GameObject;
                    GameObject[] tuolajiPre = new GameObject[totalTuolajiList.Count];
                    for (int i = 0; i < totalTuolajiList.Count; i++)
                    {
                        float dx = 0;
                        float dy = 0;
                        int longs = 0;
                        int _depth = 0;
						float dxAdd = 0;
                        // n and k are the index fields of the run's first and last cards. dxAdd
                        // uses integer math: a 4-card run gives (4 − 2) * 44 / 2 = 44, and a
                        // 6-card run gives 88.
                        n = totalTuolajiList[i][0].index;
                        longs = totalTuolajiList[i].Count;
                        int k = totalTuolajiList[i][longs - 1].index;
						dxAdd = (longs - 2) * (44) / 2;
                        Logger.Log("tuolajiList----------  setp = {0}", mcount++);
                        Logger.Log("tuolajiList----------  n = {0}", n);
                        // The body runs at most once because of the break. It reads the depth from
                        // activeTrue[k − 1] and the position from activeTrue[n], and does nothing
                        // when no card is active.
                        for (int j = 0; j < activeTrue.Count; j++)
                        {
                            _depth = activeTrue[k - 1].transform.GetComponent<UISprite>().depth;
                            dx = activeTrue[n].transform.localPosition.x + dxAdd;
                            dy = activeTrue[n].transform.localPosition.y;
                            break;
                        }
                        Logger.Log("tuolajiList----------  setp = {0}", mcount++);
                        int sizey = 0;
                        
                        // The frame grows by 44 per extra card: a 4-card run gives 3 * 44 + 124 =
                        // 256. Its depth is set 5 above the measured card so it draws over the
                        // hand.
                        sizey = (longs -1) * 44 + 124;
                        tuolajiPre[i] = NGUITools.AddChild(myCardObj.gameObject, _tuolajiUIPrefab);
                        tuolajiPre[i].name = string.Format("TuolajiUI+{0}", i);
                        GameObject _kaung = tuolajiPre[i].transform.Find("Kuang").gameObject;
                        _kaung.GetComponent<UISprite>().width = sizey;
                        _kaung.GetComponent<UISprite>().depth = _depth + 5;
                        tuolajiPre[i].transform.localPosition = new Vector3(dx, dy, 0);
                        Logger.Log("-------------------------1111111111111111111111111-------------------------tuolajiPre ={0} ", connum++);
                        Logger.Log("-----------------------------11111-----------------tuolajiPre[m].transform.localPosition={0}", tuolajiPre[i].transform.localPosition);
                    }
                    for (int i = 0; i < totalTuolajiList.Count; i++)
                    {
                        // Each frame is destroyed after 2 seconds, matching the 2-second wait that
                        // follows, so the frames disappear as the hand unlocks.
                        Destroy(tuolajiPre[i], 2);
                    }

                    yield return StartCoroutine(WaitTimeForShowTuolaj());
					Logger.Log("tuolajiList----------  setp = {0}", mcount++);
                }
            }
					// These steps run whenever the hand is not empty, whether or not a run was
					// found. With an empty hand the method skips them and only yields.
					ClearSelectedCard();
					for (int i = 0; i < lengths; i++)
						myCards[i].Disabled = false;
					UpdateMyCardUI();
			//显示终结出牌权限.
			StartOutCard();

			// The play button is then refreshed from the game state without a forced hide.
			ShowOutCardBar(false);
        }
        yield return null;
	}
    /// <summary>
    /// 等待时间，
    /// </summary>
    /// <returns>The time for show tuolaj.</returns>
    private IEnumerator WaitTimeForShowTuolaj()
    {
        // IsTuolaji yields on this wait so the run frames stay up before the hand is unlocked.
        yield return new WaitForSeconds(2f);
    }
	/// <summary>
	/// 添加拖拉机.
	/// </summary>
	/// <param name="listT">List t.</param>
	/// <param name="upCardT">Up card t.</param>
	private void AddTuolajiList(List<UpCard> listT,UpCard upCardT)
	{
		// Adds the card only if the list lacks it, which keeps the overlapping pair steps in
		// IsTuolaji from adding a card twice.
		if (!listT.Contains(upCardT))
        {
            listT.Add(upCardT);
        }
	}
	/// <summary>
    /// 更新真正的起手牌数据.起手牌刷新界面。
	/// </summary>
	private void UpdateFirstCardsData(bool isReconnect)
	{
		// Rebuilds realGiveCards, the leader's played cards converted from bytes and sorted by
		// psd.Get_LVL(). This happens only when the seat that just played is the leader
		// psd.whoIsFirst, or when isReconnect is true; otherwise realGiveCards keeps its previous
		// value. A whoIsFirst of 4 or more means no seat leads, and that clears realGiveCards, as
		// does a null or empty byte array for the leader.
		if (psd.WhoIsGiveThisCards == psd.whoIsFirst || isReconnect)//该玩家出牌
		{
            //            我起手
            if (psd.whoIsFirst >= 4)
			{
				realGiveCards = null;
				return;
			}
			int[] m_GetBigRealCards;
            m_GetBigRealCards = psd.m_GetBigRealCards[psd.whoIsFirst];
            if (m_GetBigRealCards != null && m_GetBigRealCards.Length > 0)
            {
				realGiveCards = new UpCard[m_GetBigRealCards.Length];
				for (int i = 0; i < m_GetBigRealCards.Length; i++)
					realGiveCards[i] = UpCardTools.ByteToCard((byte)m_GetBigRealCards[i]);
				
                realGiveCards = UpCardTools.SortCards(psd.Get_LVL(), realGiveCards);
            }
			else
			{
                realGiveCards = null;
            }
		}
	}
	/// <summary>
    /// 判读该谁起手玩家，以及起手牌并刷新UI界面。
	/// </summary>
	private void GiveCard(bool forceUpdate = false)
	{
        // Refreshes the table for a play update in a fixed order: the play button (hidden while
        // isShowLastCards is set), tips, lead cards, played cards unless last cards are shown, the
        // hand, then UpdateWhoIsBigger. forceUpdate is passed on as the reconnect flag, so a
        // forced call rebuilds the lead cards no matter who played.
        ShowOutCardBar(isShowLastCards);
        DestroyTips();
        UpdateFirstCardsData(forceUpdate);
        if (!isShowLastCards)
            UpdateOutCardUI(psd.GetCurrentOutCards());
        
        DealMyCardsData(forceUpdate);
        
		UpdateWhoIsBigger();

        //刷新桌牌的对子
        if (psd.whoIsFirst < psd.m_CurrentOutCards.Length && (!psd.IsFailShuaiPai || _messageType == DataLayerMessage.Reconnect))
        {
            // The leader's played cards get pair markings only when whoIsFirst is a valid index
            // into m_CurrentOutCards. In addition, either psd.IsFailShuaiPai must be false or the
            // update must come from a Reconnect message.
            int[] currentCards = psd.m_CurrentOutCards[psd.whoIsFirst];
            if (currentCards != null)
            {
                SetDuiziUI(currentCards, currentCards.Length, psd.whoIsFirst);
            }
        }
        if (psd.GameStatus == GAME_STATUS.GS_GIVE || psd.GameStatus == GAME_STATUS.GS_GIVE_CARD_SF)
        {
            // Tips are offered only in a giving status, when not on trust, with the round
            // unfinished and seat index 1 on turn. These are the same conditions that show the
            // play button.
            if (!psd.IsTrust() && !psd.IsFinishThisLound && psd.whoisOnTurn == 1)
                IsOutCardTips();
        }
		
		//提示计分旁路玩家
		ScoreTips();
		
		//检查选牌逻辑.
		CheckSelectLogic();

		DrawGiveCardAnimation();
	}
    /// <summary>
    /// 显示出牌区.
    /// </summary>
    private void ShowOutCardBar(bool forceHide = false)
	{
        // The button shows only when every condition holds: no forced hide, a giving status, no
        // trust, the round not finished, seat index 1 on turn, and IsMyLastAutoOutCard false.
        outCardBtn.gameObject.SetActive(!forceHide && 
                                        (psd.GameStatus == GAME_STATUS.GS_GIVE || psd.GameStatus == GAME_STATUS.GS_GIVE_CARD_SF) && 
                                        (!psd.IsTrust() && !psd.IsFinishThisLound && psd.whoisOnTurn == 1) && !IsMyLastAutoOutCard());
    }
    /// <summary>
    /// 出牌按钮是否激活
    /// </summary>
    /// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
	private void SetOutCardBtnEnable(bool isEnabled)
	{
		// Applies isEnabled and sets the label outline colour to match. In a find-friend room,
		// selecting more than one card forces the button off whatever isEnabled says, using the
		// same grey outline as the greyed double button.
		Logger.Log("SetOutCardBtnEnable() isEnabled=" + isEnabled);
        outCardBtn.isEnabled = isEnabled;
        if (outCardBtn.isEnabled)
        {
            outCardBtnLabel.GetComponent<UILabel>().effectColor = new Color(0.8f, 0.32156864f ,0, 1);
        }
        else
        {
            outCardBtnLabel.GetComponent<UILabel>().effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1f);
        }
        //找朋友时，如果选中多张保置按钮不可用
        if (psd.IsFindFriendRoom && UpCardTools.GetSelectNum(myCards) > 1)
        {
            outCardBtn.isEnabled = false;
            outCardBtnLabel.GetComponent<UILabel>().effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1f);
        }
	}

	/// <summary>
    /// 点击出牌
	/// </summary>
	private bool ClickOutCard()
	{
		// Returns false only when on trust or when the play button is not active in the hierarchy.
		// Otherwise it returns true, even when no card was selected and nothing was sent.
		if (psd.IsTrust() || !outCardBtn.gameObject.activeInHierarchy) return false;

		// Selected cards are sorted by level and converted to bytes before OnOutCardButtonClicked,
		// which also gets the current hand size. The button is hidden only when cards were
		// actually sent.
		UpCard[] upCards = UpCardTools.GetSelectingCard(myCards);
		if (upCards != null)
		{
			upCards = UpCardTools.SortCards(psd.Get_LVL(), upCards);
			int length = upCards.Length;
			int[] cards = new int[length];
			for (int i = 0; i < length; i++)
				cards[i] = UpCardTools.CardToByte(upCards[i]);
			OnOutCardButtonClicked(cards, myCards.Length);
			outCardBtn.gameObject.SetActive(false);
		}
        if (IsTips)
            DestroyTips();

        return true;
	}

    //更新出牌数据
    private bool[] UpdateOutCardData(int[][] getCurrentOutCards)
    {
        // Caches each seat's played cards, sorted by level, in currentOutCards and returns which
        // seats changed. Null seats are skipped, and the result array holds exactly 4 seats.
        bool[] hasBeenUpdatedSeats = new bool[4]{false, false, false, false};
        for (int seatID = 0; seatID < getCurrentOutCards.Length; seatID++)
        {
            if (getCurrentOutCards[seatID] == null)
                continue;
            int length = getCurrentOutCards[seatID].Length;
            UpCard[] realCards = new UpCard[length];
            for (int i = 0; i < length; i++)
                realCards[i] = UpCardTools.ByteToCard((byte)getCurrentOutCards[seatID][i]);
            realCards = UpCardTools.SortCards(psd.Get_LVL(), realCards);

            // A seat seen for the first time is added and flagged on its own. A seat whose cards
            // equal the cached ones stays unflagged.
            if (!currentOutCards.ContainsKey(seatID))
            {
                currentOutCards.Add(seatID, realCards);
                hasBeenUpdatedSeats[seatID] = true;
            }
            else if (!UpCardTools.CompareUpCard(realCards, currentOutCards[seatID]))
            {
                // When a cached seat's cards differ, the out-card pool is cleared, the new cards
                // are stored and every seat is flagged. The method then returns at once, so later
                // seats in the input are not examined in this call.
                sjPoolManager.ClearOutCardPool();

                currentOutCards[seatID] = realCards;
                for (int i = 0; i < hasBeenUpdatedSeats.Length; i++)
                {
                    hasBeenUpdatedSeats[i] = true;
                }
                return hasBeenUpdatedSeats;
            }
        }
        return hasBeenUpdatedSeats;
    }
}
