/*
 * Lays out the local player's hand and turns mouse input into card selection. Start hooks
 * InitAndGiveCard to the player's game-start event. Its coroutine deals the player's card bytes
 * one at a time into the myCards array and redraws after each card. UpdateMyCardUI sorts the hand,
 * renumbers each card's index to its array position, computes offsets for the game state and draws
 * pooled card objects under the MyCard node. The press, drag and release handlers rely on those
 * indices to hover, select or toggle a range, and a press can record a suit's run for
 * GetCardMargin to widen on the next redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ValviDor.MainGame;
using ValviDor.Rules.Facade;

namespace SingleGame
{
    /// <summary>
    /// 手中的牌
    /// </summary>
	public class CardPanel : MonoBehaviour
	{
        private SingleGameManager _GameManager;
        // my cards
        ValviDor.Model.UpCard[] myCards;
        /// <summary>
        /// Parent node for the drawn cards; its x is shifted on each redraw to centre the row.
        /// </summary>
        GameObject myCardObj;
        IEnumerator InitMyCardsCoroutine = null;//分配牌
        /// <summary>
        /// Resting local position of the card node, captured in Awake; only its x is rewritten
        /// later.
        /// </summary>
        Vector3 myCardPos;
		public SJPoolManager sjPoolManager;
        /// <summary>
        /// Number of cards in the suit last pressed, used by GetCardMargin to split the width.
        /// </summary>
        private int selectKindCount;
        /// <summary>
        /// 牌的边距
        /// </summary>
        float[] cardXArray = new float[25];
        /// <summary>
        /// Fixed at 25 entries: GetCardMargin fills all 25 whatever the hand size, and
        /// cardXArray[i] is the sum of the gaps before card i.
        /// </summary>
        float[] MarginArray = new float[25];

        /// <summary>
        /// Layout width is this minus 124, giving 1056, the same figure GetCardMargin uses as its
        /// span.
        /// </summary>
        int myCardScreenL = 1180;

        //用于判断点击牌
        private int index_touch_start;
        /// <summary>
        /// Both touch indices are -1 when no press is active; drag and release do nothing until a
        /// press on an enabled card sets them.
        /// </summary>
        private int index_touch_end;
        /// <summary>
        /// Stays -1 until a suit is pressed; once set, GetCardMargin uses the spread layout on
        /// every later redraw.
        /// </summary>
        private int selectKindStartIndex = -1;
        private int selectKindEndIndex = -1;
        /// <summary>
        /// Set for 0.1 s after a suit press; while true, drag handling and new suit presses are
        /// skipped.
        /// </summary>
        bool isExpandAnimation = false;
		GamePanel _GamePanel;
        UIRoot uiRoot;

		void Awake ()
		{
            _GameManager = SingleGameManager.Instance;
            uiRoot = UIManager.GetInstance().uiroot;
            
			// Game panel that receives call-order refreshes during dealing and the clock once
			// dealing ends.
			_GamePanel = GameObject.FindObjectOfType(typeof(GamePanel)) as GamePanel;
            myCardObj = transform.Find("Card/MyCard").gameObject;
            myCardPos = myCardObj.transform.localPosition;
		}

		void Start ()
		{
            // Dealing starts only when the player's OnGameStart event fires, not when this
            // component starts.
            _GameManager.GetPlayerManager().GetMySelf().OnGameStart += InitAndGiveCard;
		}
        /// <summary>
        /// 开始发牌
        /// </summary>
        public void InitAndGiveCard()
        {
            sjPoolManager = SJPoolManager.Instance;
            InitMyCardsCoroutine = InitMyCards();
            StartCoroutine(InitMyCardsCoroutine);
        }
        /// <summary>
        /// 分配牌
        /// </summary>
        /// <returns></returns>
        IEnumerator InitMyCards()
        {
            float delayDealCardTime = 0.24f;
            List<int> ListFirstSendCards = new List<int>(_GameManager.GetPlayerManager().GetMySelf().MySelfCards);
            // Spreads the whole deal over about 11 seconds, e.g. 25 cards give 0.44 s per card.
            // With no cards the loop never runs, so the delay is never used.
            delayDealCardTime = 11f / ListFirstSendCards.Count;
            // Call statistics are reset before dealing because each dealt card below is added to
            // them incrementally.
            GameDataFunc.ClearMasterNum();//清空主叫数统计	 
            GameDataFunc.ResetDeputyShapeNum();
            
            _GamePanel.ChangeCallOrderUI(true);
            for (int i = 0; i < ListFirstSendCards.Count; ++i)
            {
                ValviDor.Model.UpCard card = UpCardTools.ByteToCard((byte)ListFirstSendCards[i]);
                // Adds the decoded card to the hand. The panel is redrawn after each card so the
                // hand visibly grows.
                myCards = UpCardTools.AddNewInCards(card, myCards);
                GameDataFunc.UpdateMasterNumAndJudgeCall(ListFirstSendCards[i]);
                GameDataFunc.UpdateDeputyShapeNum(ListFirstSendCards[i]);
                UpdateMyCardUI();
                _GamePanel.RefreshCallOrderUI();
				GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_SendCard);
                yield return new WaitForSeconds(delayDealCardTime);
                yield return new WaitForEndOfFrame();
            }
            _GamePanel.DrawClock();
            Prompt.ClearAll();
        }
        /// <summary>
        /// 手牌（含选中状态）
        /// </summary>
        public ValviDor.Model.UpCard[] MyCards
        {
            get { return myCards; }
        }

        /// <summary>
        /// 按自己当前的手牌重画（拿底、扣底、出牌之后）
        /// </summary>
        public void RefreshMyCards()
        {
            // The pool is cleared before rebuilding so pooled card objects are requested afresh
            // for the rebuilt hand.
            sjPoolManager.ClearLCardPool();
            myCards = null;
            int[] cards = _GameManager.GetPlayerManager().GetMySelf().MySelfCards;
            // A null card array leaves myCards null, and UpdateMyCardUI then returns without
            // drawing.
            for (int i = 0; cards != null && i < cards.Length; i++)
            {
                myCards = UpCardTools.AddNewInCards(UpCardTools.ByteToCard((byte)cards[i]), myCards);
            }
            UpdateMyCardUI();
        }

        /// <summary>
        /// 刷新牌堆
        /// </summary>
		public  void UpdateMyCardUI ()
		{   
			int maxW = myCardScreenL - 124;

            if (myCards == null || myCards.Length == 0)
				return;
			int len = myCards.Length;

            // Sorting happens before indices are assigned, so index and id always match the array
            // position the input handlers use.
            myCards = UpCardTools.SortCards(GameDataFunc.Get_LVL(), myCards);

            if (SettingPanel.isCardMarginOpen)//如果有空格
            {
                GetCardMargin();
            }
            // Integer division, so the step is 1056 / 24 = 44 units, the spacing for 25 cards
            // across the width.
            float increaseX = maxW / 24;//截屏每张牌的平均边距
            int currentX = 0;//当前的坐标
            int currentY = 0;

			for (int i = 0; i < len; ++i) {
				myCards [i].index = i;
                myCards[i].id = i;
                if (GameData.GameStatus == StateEnum.CallOrder || GameData.GameStatus == StateEnum.GameStart)
                {
                    //不多于25张牌且叫牌阶段
                    if (len <= 25)
                    {
                        currentX = (int)(i * increaseX);
                    }
                }
                else if (GameData.GameStatus >= StateEnum.GiveCard) // 游戏开始状态
                {
                    //不是发牌阶段且大于25张牌
                    if (len > 25 && GameData.GameStatus != StateEnum.GiveCard)
                    {
                        increaseX = ValviDor.Model.UpCard.MAX_MARGIN_H;
                        currentX = (int)((i % 17) * increaseX);
                        currentY = i < 17 ? 170 : 0;
                    }
                    else//不多于25张牌
                    {
                        if (len > 1)
                            increaseX = maxW / (len - 1);
                        increaseX = Mathf.Min(increaseX, ValviDor.Model.UpCard.MAX_MARGIN_H_GAVE_CARD);
                        if (GameData.GameStatus == StateEnum.GiveCard && SettingPanel.isCardMarginOpen)
                        {
                            // With spacing on during GiveCard, positions come from the prefix sums
                            // built by GetCardMargin instead of an even step.
                            currentX = (int)cardXArray[i];
                        }
                        else
                            currentX = (int)(i * increaseX);
                    }
                }
				myCards [i].changeX = currentX;
				myCards [i].changeY = currentY;
                //只有不为0 才创建牌
				if (myCards [i].m_Number != 0) {
                    DrawLCard(myCards[i]);
				}
				
			}
			// Centres the row by moving the parent left by half of the last card's offset, e.g. 25
			// cards at a 44 step end at 1056, so x becomes -528.
			myCardPos.x = -currentX / 2;	
			myCardObj.transform.localPosition = myCardPos;
		}
        /// <summary>
        /// 如果改变小牌绘制
        /// </summary>
        /// <param name="card"></param>
        private void DrawLCard(ValviDor.Model.UpCard card)
        {
            // Fetches a card object from the pool and parents it under the hand node before
            // drawing the card's current state onto it.
            GameObject go = sjPoolManager.GetLCard(card);
            go.transform.parent = myCardObj.transform;
            ValviDor.MainGame.UpCardGameObject ugo = go.GetComponent<UpCardGameObject>();
            ugo.DrawCard(card);
            
        }
        /// <summary>
        /// Fills MarginArray with the gap after each card and cardXArray with the running x
        /// offsets. With a suit recorded, that suit's gaps widen and the other gaps shrink to fit
        /// 1056 units.
        /// </summary>
        private void GetCardMargin()
        {
            int deal_MaxX = 1056;
            int size = myCards.Length;

            int selectKindCount = this.selectKindCount;
            //求出未指定牌数
            int noSelectKindCount = size - selectKindCount;
            float selectKindMargin = 0;
            float outKindMargin = 0;
            float startX = 0;
            float defalutMargin = 0;
            if (size > 1)
            {
                // Integer division, e.g. 25 cards give 1056 / 24 = 44.
                defalutMargin = deal_MaxX / (size - 1);
            }
            
            //如果比最大间距还大,这样是为了防止所有牌均为一种类型时，也能用这个方法调整各牌的间距
            if (defalutMargin > ValviDor.Model.UpCard.MAX_MARGIN_H_GAVE_CARD)
            {
                for (int i = 0; i < MarginArray.Length; i++)
                {
                    MarginArray[i] = ValviDor.Model.UpCard.MAX_MARGIN_H_GAVE_CARD;
                }
            }
            else if (selectKindStartIndex >= 0)
            {
                // Non-selected cards get 85% of the even gap, but never less than MIN_MARGIN_H.
                // The selected suit shares what is left, e.g. 25 cards with 6 selected give 37.4
                // for each of 19 others and (1056 − 710.6) / 6 ≈ 57.6 for each selected card.
                outKindMargin = defalutMargin * 0.85f;
                if (outKindMargin < ValviDor.Model.UpCard.MIN_MARGIN_H)
                    outKindMargin = ValviDor.Model.UpCard.MIN_MARGIN_H;
                selectKindMargin = (deal_MaxX - outKindMargin * noSelectKindCount) / (selectKindCount);
                // If the selected gap passes the cap, it is capped, and the other cards share the
                // remaining width instead.
                if (selectKindMargin > ValviDor.Model.UpCard.MAX_MARGIN_H_GAVE_CARD)
                {
                    selectKindMargin = ValviDor.Model.UpCard.MAX_MARGIN_H_GAVE_CARD;
                    outKindMargin = (deal_MaxX - selectKindMargin * selectKindCount) / (noSelectKindCount);
                }
                for (int i = 0; i < MarginArray.Length; i++)
                {
                    MarginArray[i] = outKindMargin;
                }
                // The gaps from the run's first card through its last, including the gap after the
                // last card, take the wider selected spacing.
                for (int i = selectKindStartIndex; i < selectKindEndIndex + 1; i++)
                {
                    MarginArray[i] = selectKindMargin;
                }
            }
            else
            {
                for (int i = 0; i < MarginArray.Length; i++)
                {
                    MarginArray[i] = defalutMargin;
                }
            }
            // Prefix sum: each card starts where the previous gaps end, so card 0 is at 0.
            for (int i = 0; i < MarginArray.Length; i++)
            {
                cardXArray[i] = startX;
                startX += MarginArray[i];
            }
        }

		/// <summary>
        /// 鼠标按下卡牌前的处理
		/// </summary>
        private void onPressCard(GameObject go)
        {
            // Right or middle mouse buttons and an empty hand are ignored.
            if(Input.GetMouseButton(1) || Input.GetMouseButton(2) || myCards == null||myCards.Length == 0)
            {
                return ;
            }
			// Indices are reset first, so a press on a disabled card or before GiveCard leaves no
			// active range for drag or release.
			index_touch_start = -1;
			index_touch_end = -1;
			//交战阶段
            if (GameData.GameStatus >= StateEnum.GiveCard)
            {
                ValviDor.MainGame.UpCardGameObject cardgo = go.GetComponent<UpCardGameObject>();
				if(cardgo.Card.Disabled)
					return;
                cardgo.Card.bHover = true;
				// Card index equals the card's position in myCards because UpdateMyCardUI assigns
				// it after sorting.
				index_touch_start = cardgo.Card.index;
				index_touch_end = index_touch_start;
                // Spreading a suit is only triggered in GiveCard with spacing on, and only when
                // the pressed card is not yet selected.
                if (GameData.GameStatus == StateEnum.GiveCard && SettingPanel.isCardMarginOpen
                    && !cardgo.Card.bSelect)
                {
                    onTouchedDownCard(cardgo.Card.m_Kind);
                }
            }
           
        }
        /// <summary>
        /// //拖拽经过鼠标经过的卡牌
        /// </summary>
        /// <param name="go"></param>
        private void OnDragOverCard(GameObject go)
        {
            if (Input.GetMouseButton(1) || Input.GetMouseButton(2) || myCards == null
                    || myCards.Length == 0  || isExpandAnimation)
            {
                return;
            }
            //交战阶段
            if (GameData.GameStatus >= StateEnum.GiveCard)
            {
                ValviDor.MainGame.UpCardGameObject cardgo = go.GetComponent<UpCardGameObject>();
                index_touch_end = cardgo.Card.index;
                int len = myCards.Length;
                // Hover marks the whole range between the pressed card and the current card in
                // either direction, e.g. press 7 and drag to 3 to hover cards 3–7.
                if (index_touch_start >= 0 && len > 0
                        && index_touch_start < len && index_touch_end < len)
                {
                    int mixTouchIndex = Mathf.Min(index_touch_start, index_touch_end);
                    int maxTocuhIndex = Mathf.Max(index_touch_start, index_touch_end);
                    for (int i = 0; i < len; i++)
                    {
                        myCards[i].bHover = false;
                    }
                    for (int i = mixTouchIndex; i <= maxTocuhIndex; i++)
                    {
                        myCards[i].bHover = true;
                    }
                }
            }
        }

        /// <summary>
        /// 释放卡牌 改变选择状态
        /// </summary>
        private void OnReleaseCard(GameObject go)
        {
            //有鼠标右键或中键按下的话
            if (Input.GetMouseButton(1) || Input.GetMouseButton(2) || myCards == null || myCards.Length == 0)
            {
                return;
            }
            // 如果不是自己操作就松开
            if (!GameData.MyOnlyChoice)
            {
                for (int i = 0; i < myCards.Length; ++i)
                {
                    myCards[i].bHover = false;
                }
                return;
            }


            if (GameData.GameStatus >= StateEnum.GiveCard)
            {
                int len = myCards.Length;
                if (index_touch_start >= 0 && len > 0)
                {
                    for (int i = 0; i < myCards.Length; i++)
                    {
                        myCards[i].bHover = false;
                    }
                    int mixTouchIndex = Mathf.Min(index_touch_start, index_touch_end);
                    int maxTocuhIndex = Mathf.Max(index_touch_start, index_touch_end);
                    bool selected = true;

                    // 第一个亮的时候，变灰， 第一个不亮等时候变亮
                    bool bBeginGrayed = false;
                    try
                    {
                        // Treated as greyed-out when the comparison is negative or throws. In
                        // either case a single tap falls through to the plain toggle below.
                        bBeginGrayed = Dealer.CompareSequence(1, GameData.WhoIsOnTurn, GameData.WhoIsFirst) < 0;
                    }
                    catch (System.Exception )
                    {
                        bBeginGrayed = true;
                    }
                        // 点击了第一张牌并且是发牌阶段,并且第一个牌不是灰色
                    if (mixTouchIndex == maxTocuhIndex && GameData.GameStatus == StateEnum.GiveCard
                            && !bBeginGrayed)
                    {
                        // A single tap while giving cards also selects the matching pair or
                        // tractor, as on the table.
                        ValviDor.Rules.Tip.NewSelect.SingleEx(GameData.GetBigRealCards[GameData.WhoIsFirst], myCards, mixTouchIndex, (byte)GameData.OrderShape, (byte)GameData.BankerTrumpNumber);
                    }
                    else
                    {
                        // Toggle rule: if every enabled card in the range is already selected, all
                        // of them are deselected; otherwise all are selected. For example, a range
                        // of three with one unselected card ends with all three selected. Disabled
                        // cards are never changed.
                        for (int i = mixTouchIndex; i <= maxTocuhIndex; i++)
                        {
                            if (myCards[i].Disabled == false && myCards[i].bSelect == false)
                            {
                                selected = false;
                            }
                        }
                        for (int i = mixTouchIndex; i <= maxTocuhIndex; i++)
                        {
                            if (myCards[i].Disabled == false)
                            {
                                if (selected == true)
                                {
                                    myCards[i].bSelect = false;
                                }
                                else
                                {
                                    myCards[i].bSelect = true;
                                }
                            }
                        }
                    }
                    // Indices are cleared so the next release without a new press does nothing.
                    // Redrawing also applies any suit spread recorded on press.
                    index_touch_start = -1;
                    index_touch_end = -1;
                    UpdateMyCardUI();
					GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Dian);
                }
            }
        }
        private void onTouchedDownCard(byte selectKind)
        {
            // A press within 0.1 s of the previous spread does not record a new suit.
            if (!isExpandAnimation)
            {
                judgeSetCardAniType(selectKind);
            }
        }
        //判断牌执行哪一个动画
        private void judgeSetCardAniType(byte selectKind)
        {
            Logger.Log("selectKind=" + selectKind);
            int size = myCards == null ? 0 : myCards.Length;
            ValviDor.Model.UpCard tempCard = null;
            // Counts cards per suit value 0–4. Values outside that range are logged and left out
            // of the count.
            byte[] kindNumArray = new byte[5];
            for (int i = 0; i < size; i++)
            {
                tempCard = myCards[i];
                if (tempCard.m_Kind >= 0 && tempCard.m_Kind < kindNumArray.Length)
                    kindNumArray[tempCard.m_Kind]++;
                else
                {
                    Logger.Log("error card.m_Kind=" + tempCard.m_Kind);
                }
            }
            int selectKindCount = kindNumArray[selectKind];
            this.selectKindCount = kindNumArray[selectKind];

            // The recorded run takes effect on the next UpdateMyCardUI, when GetCardMargin reads
            // these indices.
            int[] kindStartEndIndex = GetSelectKindStartEndIndex(size, selectKind);
            if (kindStartEndIndex != null)
            {
                selectKindStartIndex = kindStartEndIndex[0];
                selectKindEndIndex = kindStartEndIndex[1];
            }
            isExpandAnimation = true;
            // Schedules a method by name 0.1 s later. Until isExpandAnimation is cleared, drags
            // and new suit presses are ignored.
            Invoke("delaySetisExpandAnimation", 0.1f);
        }
        /// <summary>
        /// 取得指定花色的牌最小和最大的下标范围
        /// </summary>
        /// <param name="size"></param>
        /// <param name="selectKind"></param>
        /// <returns></returns>
        int[] GetSelectKindStartEndIndex(int size, byte selectKind)
        {
            // Finds the first contiguous run of the suit in the sorted hand, e.g. suits
            // [0,0,1,1,1,2] with suit 1 give {2,4}. If the run reaches the last card, its end is
            // size − 1, and if the suit is absent the result is {0,0}.
            bool flag = false;
            int startIndex = 0;
            int endIndex = 0;
            ValviDor.Model.UpCard tempCard = null;
            for (int i = 0; i < size; i++)
            {
                tempCard = myCards[i];

                if (tempCard.m_Kind == selectKind)
                {
                    if (flag == false)
                    {
                        startIndex = i;
                        flag = true;
                    }
                }
                else
                {
                    if (flag == true)
                    {
                        flag = false;
                        endIndex = i - 1;
                        break;
                    }
                }
            }
            if (flag == true)
            {
                endIndex = size - 1;
            }
            return new int[] { startIndex, endIndex };
        }
	}
}
