/*
 * Drives the screen of a scripted tutorial card game. It reads all game state from the
 * TutorialPlaySceneData component (psd) and draws the hand, the played cards, the call bar, the
 * score board and the clock. The player's choices go back through psd.GameExecute* and
 * psd.Continue. psd raises DataLayerMessage events, and OnMessage routes them to handlers such as
 * OnGameStart, CallOrder, GiveCard and ShowTips. Those handlers open tip panels whose click
 * handlers move the script on. Seat 1 is the local player; the layout code places seats 0, 2 and 3
 * left, right and top. Awake caches psd and the child objects before OnEnable subscribes
 * OnMessage.
 */
using ValviDor.Model;
using ValviDor.Model.LocalSeat;
using ValviDor.MainGame;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialViewController : MonoBehaviour
{
    /// <summary>
    /// The local player's hand. UpdateMyCardUI re-sorts it on every redraw and stores each card's
    /// position in index and id. Every index into it (tutorialOutCards, forceKouDiIndex, the touch
    /// indices) therefore refers to the sorted order.
    /// </summary>
    public UpCard[] myCards;
    Transform m_transform;

    /// <summary>
    /// Scripted plays per round: entry n lists the sorted-hand positions the player must play when
    /// psd.Round is n. Entry 0 is null, so wherever this is read the round must be 1 to 6.
    /// ClickOutCard rejects a selection whose size differs from the entry's length; round 3, for
    /// example, needs exactly 2 cards.
    /// </summary>
    int[][] tutorialOutCards = new int[][] { null, new int[] { 13, 14, 15, 16 }, new int[] { 7, 8, 9, 10, 11, 12 }, new int[] { 11, 12 }, new int[] { 5, 6, 7, 8, 9, 10, 11, 12 }, new int[] { 4 }, new int[] { 0, 1, 2, 3 } };
    /// <summary>
    /// Holds the bottom cards that ShowBeneathCards shows at settlement; its 8 slots bound how many
    /// cards that method can store.
    /// </summary>
    UpCard[] beneathCards = new UpCard[8];
    GameObject myCardObj, callOrderBar, giveUpObj, liangZhuObj, chaoDiObj;
    UIButton outCardBtn, kouDiBtn;
    UIButton[] callOrderBtn;
    UILabel kouDiSelectingNum, kouDiNum;
    UILabel[] callOrderShapeNumBehind;
    UILabel[] callOrderShapeNumBefore;
    int cardMargin = 33;
    /// <summary>
    /// Offsets indexed by local seat, added to that seat's centre to place the kill effect in
    /// DrawKillAnimation.
    /// </summary>
    readonly Vector3[] killOffsets = new Vector3[] { new Vector3(0, -20, 0), new Vector3(OutCardGameObject.cardWidth + 22, -20, 0), new Vector3(0, -20, 0), new Vector3(-OutCardGameObject.cardWidth - 11, -20, 0) };
    /// <summary>
    /// Sorted-hand positions the tutorial forces the player to bury in tips 70 and 80. There are
    /// exactly 8, the count ClickKouDi requires. The highest is 32, so the hand must hold at least
    /// 33 cards at that step.
    /// </summary>
    int[] forceKouDiIndex = new int[] { 17, 18, 19, 24, 25, 30, 31, 32 };
    /// <summary>
    /// Pause between dealt cards in InitMyCards; the 15-card second batch takes at least 6 seconds.
    /// </summary>
    float delayDealCardTime = 0.4f;
    /// <summary>
    /// Filled by UpdateFirstCardsData and passed to the rules facade as the lead in
    /// GetSoundFileNameByCards; null when the first player has no recorded cards.
    /// </summary>
    UpCard[] realGiveCards;  // 本小局出的第一墩牌,叫牌阶段不再更新
    /// <summary>
    /// Keyed by local seat 0 to 3. UpdateOutCardData sorts and compares the entries to decide which
    /// seats to redraw, and ClearOutCards empties it.
    /// </summary>
    Dictionary<int, UpCard[]> currentOutCards = new Dictionary<int, UpCard[]>(); // 保存当前各家出牌花色
    PlayerDataMgr playerDataMgr;
    /// <summary>
    /// Layout thresholds for UpdateOutCardUI and UpdateWhoIsBigger: left and right seats split into
    /// two rows above 12 - 5 = 7 cards. The top seat keeps one centred row up to 6 cards and splits
    /// into two rows only above 12.
    /// </summary>
    int left_right_MaxCardNum = 12;
    int top_MaxCardNum = 6;
    Vector3 myCardPos;
    SJPoolManager sjPoolManager;
    float[] cardXArray = new float[25];//保存发牌间距数组
    float[] MarginArray = new float[25];//保存发牌间距数组
    /// <summary>
    /// UpdateMyCardUI subtracts 124 from this, giving 1056, the width the hand is spread across.
    /// </summary>
    int myCardScreenL = 1180;
    GameObject bigShowSprite; //当前大牌标识

    #region 相关变量

    /// <summary>
    /// Inclusive hand range of the card kind the player pressed during play; -1 in both means no
    /// kind is spread. judgeSetCardAniType sets it and GetCardMargin reads it.
    /// </summary>
    int selectKindStartIndex = -1;
    int selectKindEndIndex = -1;
    int selectKindCount;
    /// <summary>
    /// Start and latest card index of the current press-and-drag gesture. -1 means no gesture is in
    /// progress, which OnReleaseCard checks before toggling any selection.
    /// </summary>
    int index_touch_start = -1;
    int index_touch_end = -1;
    /// <summary>
    /// True for 0.1 s after a kind is spread; while it is set, drag updates and new spreads are
    /// ignored. delaySetisExpandAnimation clears it.
    /// </summary>
    bool isExpandAnimation;

    #endregion

    #region 引导相关
    TutorialPlaySceneData psd;

    /// <summary>
    /// Hand-pointer positions indexed by psd.Round. Vector3.zero makes SetHandGuideSprite leave the
    /// pointer alone, as in rounds 0 and 5.
    /// </summary>
    readonly Vector3[] HandGuideSpritePos = new Vector3[] { Vector3.zero, new Vector3(180f, -238, 0), new Vector3(33, -238, 0), new Vector3(322, -238, 0), new Vector3(250, -238, 0), Vector3.zero, new Vector3(-290f, -238f, 0f) };
    GameObject maskObj, tipBox0, tipBox20, tipBox50, tipBox60, click5, click30, click90, guideSprite70, tipWireframe40;

    #endregion

    /// <summary>
    /// Caches every child this view touches. InitCardEvent then wires the play and give-up buttons,
    /// and InitCardData hides all action UI.
    /// </summary>
    void InitCardObject()
    {
        m_transform = this.transform;
        myCardObj = m_transform.FindChild("MainGameController/MyCard").gameObject;
        myCardPos = myCardObj.transform.localPosition;
        sjPoolManager = SJPoolManager.Instance;
        playerDataMgr = PlayerDataMgr.Instance;
        kouDiSelectingNum = m_transform.FindChild("Label(KOUDIPAITEXT)").GetComponent<UILabel>();
        outCardBtn = m_transform.FindChild("PlayCardBtn").GetComponent<UIButton>();
        kouDiBtn = m_transform.FindChild("KoudiBtn").GetComponent<UIButton>();
        callOrderBar = m_transform.FindChild("QiangZhuGroup").gameObject;
        // GetComponentsInChildren without includeInactive skips inactive objects, so the bar is
        // activated before its buttons are collected; InitCardData hides it again.
        callOrderBar.SetActive(true);
        callOrderBtn = callOrderBar.GetComponentsInChildren<UIButton>();
        callOrderShapeNumBehind = callOrderBar.transform.Find("shapeNum").GetComponentsInChildren<UILabel>();
        // Only the first four call buttons carry a shape label. SetCallTpyeUI toggles five
        // buttons, so the bar must hold at least five.
        callOrderShapeNumBefore = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            callOrderShapeNumBefore[i] = callOrderBtn[i].transform.Find("Label").GetComponent<UILabel>();
        }
        liangZhuObj = m_transform.FindChild("QiangZhuGroup/liangzhu").gameObject;
        chaoDiObj = m_transform.FindChild("QiangZhuGroup/chaodi").gameObject;
        giveUpObj = m_transform.FindChild("chaodi/btnGiveUp").gameObject;

        bigShowSprite = m_transform.FindChild("bigShowSprite").gameObject;

        maskObj = m_transform.FindChild("zany/mask").gameObject;
        tipBox0 = m_transform.FindChild("zany/tipBox0").gameObject;
        tipBox20 = m_transform.FindChild("zany/tipBox20").gameObject;
        tipBox50 = m_transform.FindChild("zany/tipBox50").gameObject;
        tipBox60 = m_transform.FindChild("zany/tipBox60").gameObject;
        click5 = m_transform.FindChild("zany/click5").gameObject;
        click30 = m_transform.FindChild("zany/click30").gameObject;
        click90 = m_transform.FindChild("zany/click90").gameObject;
        guideSprite70 = m_transform.FindChild("zany/guideSprite70").gameObject;
        tipWireframe40 = m_transform.FindChild("zany/tipWireframe40").gameObject;


        float screenRadio = Screen.width / (float)Screen.height;
        InitCardEvent();
    }

    /// <summary>
    /// Writes column 0 of psd.deputyShapeNum for each of the four suits into both the shapeNum
    /// labels and the labels on the first four call buttons. The count therefore shows whether or
    /// not a button is visible.
    /// </summary>
    void SetCallBarShapeNum()
    {
        for (int i = 0; i < 4; i++)
        {
            callOrderShapeNumBehind[i].text = psd.deputyShapeNum[i, 0] + "";
            callOrderShapeNumBefore[i].text = psd.deputyShapeNum[i, 0] + "";
        }
    }

    void InitCardEvent()
    {
        outCardBtn.onClick.Add(new EventDelegate(() => ClickOutCard()));
        giveUpObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => ClickGiveUpChaoDi()));
        InitCardData();
    }

    /// <summary>
    /// Starting state: every action button is hidden, and each later phase shows only what it
    /// needs.
    /// </summary>
    void InitCardData()
    {
        outCardBtn.gameObject.SetActive(false);
        kouDiBtn.gameObject.SetActive(false);
        kouDiSelectingNum.gameObject.SetActive(false);
        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);
        for (int i = 0; i < callOrderBtn.Length; i++)
        {
            callOrderBtn[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Steps of the scripted tutorial, chosen by psd.TipIndex through the TutorialShowTip message.
    /// Most cases show a mask or tip box and register a click handler with NGUI's
    /// EventDelegate.Set, which replaces the earlier list, so reusing maskObj across steps does not
    /// stack callbacks. Each handler hides its tip and moves the script on through psd.Continue or
    /// a GameExecute call. Case 80 chains straight into 90, and case 51's click chains into 70.
    /// </summary>
    void ShowTips(int tipIndex)
    {
        Debug.Log("TipIndex=" + tipIndex);
        switch (tipIndex)
        {
            // Resets the call display: hides the bar and give-up button, empties both card pools
            // and redraws the current call from psd.
            case -10:
                callOrderBar.SetActive(false);
                giveUpObj.SetActive(false);
                sjPoolManager.ClearSCardPool();
                sjPoolManager.ClearOutCardPool();
                ShowOrderCard();
                break;

            case 0:
                maskObj.SetActive(true);
                tipBox0.SetActive(true);
                EventDelegate.Set(maskObj.GetComponent<UIButton>().onClick,
                     new EventDelegate.Callback(() => { maskObj.SetActive(false); tipBox0.SetActive(false); psd.Continue(); }));
                break;
            // InitMyCards shows this tip after dealing the first 10 cards. The click sends
            // psd.GameExecuteOrder(3, 1) and deals hand cards 10 to 24 in a second run, which
            // reports the deal as finished instead of returning here.
            case 5:
                click5.SetActive(true);
                EventDelegate.Set(click5.GetComponent<UIButton>().onClick,
                     new EventDelegate.Callback(() =>
                     {
                         click5.SetActive(false);
                         psd.GameExecuteOrder(3, 1);
                         StartCoroutine(InitMyCards(20f, 10, 25));
                     }));
                break;
            case 20:
                maskObj.SetActive(true);
                tipBox20.SetActive(true);
                EventDelegate.Set(tipBox20.transform.FindChild("tipBox20/button").GetComponent<UIButton>().onClick,
                    new EventDelegate.Callback(() => { maskObj.SetActive(false); tipBox20.SetActive(false); psd.Continue(); }));
                break;
            case 30:
                click30.SetActive(true);
                EventDelegate.Set(click30.GetComponent<UIButton>().onClick,
                    new EventDelegate.Callback(() => { click30.SetActive(false); psd.GameExecuteOrder(4, 1); }));
                break;
            // Locks the whole hand (hovered, disabled, unselected) while the wireframe, banker
            // icon and score board are shown; the mask click continues the script.
            case 40:
                for (int i = 0; i < myCards.Length; i++)
                {
                    myCards[i].bHover = true;
                    myCards[i].Disabled = true;
                    myCards[i].bSelect = false;
                }
                UpdateMyCardUI();
                tipWireframe40.SetActive(true);
                DrawBankerIcon();
                DrawScoreBoard();
                maskObj.SetActive(true);
                EventDelegate.Set(maskObj.GetComponent<UIButton>().onClick,
                    new EventDelegate.Callback(() => { maskObj.SetActive(false); tipWireframe40.SetActive(false); psd.Continue(); }));
                break;
            // Reached from UpdateBeneathCards after the bottom is merged into the hand. The hand
            // stays locked, and the mask's colours are set to 0.4 alpha so the cards show through
            // it. The click goes straight to tip 70 and then continues the script.
            case 51:
                for (int i = 0; i < myCards.Length; i++)
                {
                    myCards[i].bHover = false;
                    myCards[i].Disabled = true;
                    myCards[i].bSelect = false;
                }
                tipWireframe40.SetActive(false);
                tipBox50.SetActive(true);
                maskObj.SetActive(true);
                var btn = maskObj.GetComponent<UIButton>();
                btn.hover.a = btn.pressed.a = btn.disabledColor.a = 0.4f;
                btn.defaultColor = new Color(1, 1, 1, 0.4f);
                EventDelegate.Set(maskObj.GetComponent<UIButton>().onClick,
                    new EventDelegate.Callback(() => { tipBox50.SetActive(false); maskObj.SetActive(false); ShowTips(70); psd.Continue(); }));
                break;
            case 60:
                tipBox50.SetActive(false);
                tipBox60.SetActive(true);
                EventDelegate.Set(tipBox60.transform.FindChild("button").GetComponent<UIButton>().onClick,
                     new EventDelegate.Callback(() =>
                     {
                         tipBox60.SetActive(false);
                         maskObj.SetActive(false);
                         psd.Continue();
                     }));
                break;
            // Unlocks only the forced burial cards: every card is disabled and hovered first, then
            // the eight forceKouDiIndex positions are re-enabled, so OnReleaseCard can select only
            // those.
            case 70:
                guideSprite70.SetActive(true);
                for (int i = 0; i < myCards.Length; i++)
                {
                    myCards[i].bHover = true;
                    myCards[i].Disabled = true;
                    myCards[i].bSelect = false;
                }
                for (int i = 0; i < forceKouDiIndex.Length; i++)
                {
                    myCards[forceKouDiIndex[i]].bHover = false;
                    myCards[forceKouDiIndex[i]].Disabled = false;
                }
                UpdateMyCardUI();
                break;
            // OnTutorialSelectedOneCard raises this step the first time the player selects a card
            // while picking the bottom. If the local seat is the picker, all eight forced cards
            // are selected and locked at once, so ClickKouDi later finds exactly eight.
            case 80:
                guideSprite70.SetActive(false);
                if (ActiveLocalSeatId == 1)
                {
                    for (int i = 0; i < forceKouDiIndex.Length; i++)
                    {
                        myCards[forceKouDiIndex[i]].bSelect = true;
                        myCards[forceKouDiIndex[i]].Disabled = true;
                    }
                }
                ShowTips(90);
                break;
            // The click buries the selection through ClickKouDi and hides the full-screen mask
            // that DrawFullScreenMask had shown.
            case 90:
                click90.SetActive(true);
                EventDelegate.Set(click90.GetComponent<UIButton>().onClick,
                     new EventDelegate.Callback(() => { click90.SetActive(false); ClickKouDi(); fullScreenMask.SetActive(false); }));
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Deals hand cards startIndex to endIndex - 1 from psd's deal list, one card per step. Each
    /// card is inserted into myCards and the hand is redrawn. psd then updates its trump and suit
    /// counts from the card, and the call bar is refreshed, so call buttons appear as soon as a
    /// call becomes possible. A batch starting at 0 ends by showing tip 5; any other batch reports
    /// the deal as finished.
    /// </summary>
    IEnumerator InitMyCards(float _leftTime, int startIndex, int endIndex)
    {
        List<byte> ListFirstSendCards = psd.GetListFirstSendCards();
        callOrderBar.SetActive(true);
        for (int i = startIndex; i < endIndex; i++)
        {
            UpCard newCard = UpCardTools.ByteToCard(ListFirstSendCards[i]);
            myCards = UpCardTools.AddNewInCards(newCard, myCards);
            UpdateMyCardUI();
            psd.UpdateMasterNumAndJudgeCall(ListFirstSendCards[i]);
            psd.UpdateDeputyShapeNum(ListFirstSendCards[i]);

            SetCallTpyeUI();//刷新UI显示
            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_SendCard);
            yield return new WaitForSeconds(delayDealCardTime);
            yield return new WaitForEndOfFrame();
        }
        SetCallTpyeUI();//刷新UI显示
        if (startIndex == 0)
            ShowTips(5);
        else
            psd.GameExecuteDealFinish();
    }

    /// <summary>
    /// Shows call button i for i = 0 to 4 only while psd.GetCanCall()[i] is true. The bar shows
    /// liangZhuObj in GS_ORDER and chaoDiObj in GS_ANTIBENEATH; other statuses leave both as they
    /// were.
    /// </summary>
    void SetCallTpyeUI()
    {
        for (int i = 0; i < 5; i++)
        {
            if (psd.GetCanCall()[i])
                callOrderBtn[i].gameObject.SetActive(true);
            else
                callOrderBtn[i].gameObject.SetActive(false);
        }

        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER)
        {
            liangZhuObj.SetActive(true);
            chaoDiObj.SetActive(false);
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH)
        {
            liangZhuObj.SetActive(false);
            chaoDiObj.SetActive(true);
        }
        SetCallBarShapeNum();
    }

    /// <summary>
    /// Reacts to a new call: places an effect beside the caller and chooses the voice line and
    /// effect from the previous call count and caller. It then redraws the call bar, the call cards
    /// and the hand.
    /// </summary>
    void CallOrder()//显示叫牌信息
    {
        int orderer = psd.whoIsOrderer;
        int nowShape = psd.m_OrderShape;
        int lastShape = psd.m_LastOrderShape;
        int lastNum = psd.m_LastOrderCardNum;
        int lastOrderSeat = psd.whoIsLastOrderer;

        // The effect is moved from the seat centre by a multiple of the big card width: left for
        // seats 0 and 3, right for seat 2. For the local seat it is raised 180 instead.
        float xx = GetPlayerElementCenter(orderer).x;
        float yy = GetPlayerElementCenter(orderer).y;

        GameObject prefabObj = null;//否则如果增加到timer里数量多到100多时，gc会刷新几帧才能刷新不一样

        if (orderer == 1)
            yy += 180;

        if (orderer == 0)
            xx += (int)(-2.8f * OutCardGameObject.cardWidth);
        if (orderer == 2)
            xx += (int)(2.8f * OutCardGameObject.cardWidth);
        if (orderer == 3)
            xx += (int)(-2f * OutCardGameObject.cardWidth);

        TSoundKindType _kind = GetFilePathByGender(orderer);

        // No earlier call (lastNum 0) with a suit gives the liangzhu effect. One earlier card by
        // the same seat gives zibao, and by another seat fanzhu. Shape 0 gives wuzhu. With lastNum
        // above 1 and a non-zero shape no case matches, so neither a sound nor an effect is
        // produced.
        if (lastNum == 0 && nowShape != 0)
        {
            GameTools.PlaySound(_kind, TSoundType.kGenderSound_CallOrder);
            GetAsset("Prefabs/Prefabs_effects/liangzhu", ref prefabObj);
        }
        else if (lastNum == 1 && lastOrderSeat == orderer && nowShape != 0)
        {
            GameTools.PlaySound(_kind, TSoundType.kGenderSound_BaoOrder);
            GetAsset("Prefabs/Prefabs_effects/zibao", ref prefabObj);
        }
        else if (lastNum == 1 && lastOrderSeat != orderer && nowShape != 0)
        {
            GameTools.PlaySound(_kind, TSoundType.kGenderSound_ChangeOrder);
            GetAsset("Prefabs/Prefabs_effects/fanzhu", ref prefabObj);
        }
        else if (nowShape == 0)
        {
            GameTools.PlaySound(_kind, TSoundType.kGenderSound_NoOrder);
            GetAsset("Prefabs/Prefabs_effects/wuzhu", ref prefabObj);
        }

        if (prefabObj != null)
        {
            prefabObj.transform.parent = transform;
            prefabObj.transform.localPosition = new Vector3(xx, yy, 0);
            prefabObj.transform.localScale = Vector3.one;
        }
        SetCallTpyeUI();
        sjPoolManager.ClearOutCardPool();
        sjPoolManager.ClearSCardPool();
        ShowOrderCard();
        UpdateMyCardUI();
    }

    void GetAsset(string name, ref GameObject prefabObj)
    {
        prefabObj = GameManager.GetResManager().LoadPrefab(name);
    }

    /// <summary>
    /// Runs when the bottom cards are handed over. The picker is the banker in GS_ORDER_GETBENEATH
    /// and the caller in GS_ANTIBENEATH_GETBENEATH, and 4 (nobody) otherwise. Only the local seat
    /// gets the burial button and counter, with its earlier selection cleared. An exception while
    /// marking the bottom cards is logged and does not stop the handler.
    /// </summary>
    void DelayShowBeneathCard()
    {
        int showPlayer = 4;
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)
            showPlayer = psd.whoIsBanker;
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
            showPlayer = psd.whoIsOrderer;

        if (showPlayer == 1)
        {
            kouDiBtn.gameObject.SetActive(true);
            kouDiSelectingNum.gameObject.SetActive(true);
            ClearSelectedCard();
        }
        CheckSelectLogic();
        try
        {
            UpdateBeneathCards(psd.GetBeneathCards(), psd.GetBeneathCardsNum());
        }
        catch (Exception _exp)
        {
            Logger.Log("UpdateBeneathCards Exception:" + _exp.Message);
        }
    }

    /// <summary>
    /// Rebuilds the hand from psd, then marks each bottom card in it. For each bottom card, the
    /// first hand card with the same number and shape that is not yet marked is raised by
    /// cardOffsetH and flagged isBackCard. Two identical bottom cards therefore mark two different
    /// hand cards. The method ends by moving the tutorial to tip 51 and redrawing.
    /// </summary>
    void UpdateBeneathCards(int[] beneathCards, int beneathCardsNum)
    {
        UpdateMyCardsData();
        UpCard card = null;
        int i = 0;//显示底牌
        for (int putCardIdx = i; putCardIdx < beneathCardsNum; putCardIdx++)
        {
            Logger.Log("UpdateMyCardsDataInShowBeneath beneathCards =" + beneathCards[putCardIdx]);
            card = UpCardTools.ByteToCard((byte)beneathCards[putCardIdx]);
            for (int j = 0; j < myCards.Length; j++)
            {
                if (myCards[j].m_Number == card.m_Number && myCards[j].m_Shape == card.m_Shape && !myCards[j].isBackCard)
                {
                    Logger.Log("UpdateMyCardsDataInShowBeneath myCard[i] =" + UpCardTools.CardToByte(myCards[j]));
                    myCards[j].offsetV = UpCardGameObject.cardOffsetH;
                    myCards[j].isBackCard = true;
                    break;
                }
            }
        }
        ShowTips(51);
        UpdateMyCardUI();
    }

    /// <summary>
    /// Needs exactly eight selected cards; any other count returns without effect. The cards are
    /// converted to bytes and passed to psd.GameExecuteSetBeneath through OnConfirmOpppnentCards.
    /// </summary>
    void ClickKouDi()//确定扣底牌数量
    {
        UpCard[] selectingCard = UpCardTools.GetSelectingCard(myCards);
        if (selectingCard == null || selectingCard.Length != 8)
            return;
        int[] selectingCards = new int[selectingCard.Length];
        for (byte i = 0; i < selectingCard.Length; i++)
        {
            selectingCards[i] = UpCardTools.CardToByte(selectingCard[i]);
        }

        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_KoudiCard);
        kouDiSelectingNum.gameObject.SetActive(false);
        kouDiBtn.gameObject.SetActive(false);

        OnConfirmOpppnentCards(selectingCards);
    }

    /// <summary>
    /// Forces the selection to eight cards, then buries it. Surplus selections are cleared from the
    /// front: with 10 selected, the first two selected cards are deselected. Missing ones are
    /// filled from the back: with 5 selected, the last three unselected cards are selected. Each
    /// pass rescans from its own end and changes one card.
    /// </summary>
    void TimerOutAutoKouDi()//时间到了自动选择底牌
    {
        if (myCards == null)
            return;
        UpCard[] selectingCard = UpCardTools.GetSelectingCard(myCards);
        int selectingCount = 0;
        if (selectingCard != null)
            selectingCount = selectingCard.Length;
        if (selectingCount > 8)  //超8张，则把前面的点选去除，强制扣8张，由于选牌不会超已有牌
        {
            for (int i = 0; i < selectingCount - 8; i++)
            {
                for (int j = 0; j < myCards.Length; j++)
                {
                    if (myCards[j].bSelect)
                    {
                        myCards[j].bSelect = false;
                        break;
                    }
                }
            }
        }
        else if (selectingCount < 8 && myCards != null) //不足8张，系统从最后的牌开始往前选上，强制扣8张
        {
            for (int i = 0; i < 8 - selectingCount; i++)
            {
                for (int j = myCards.Length - 1; j >= 0; j--)
                {
                    if (!myCards[j].bSelect)
                    {
                        myCards[j].bSelect = true;
                        break;
                    }
                }
            }
        }
        selectingCard = null;
        ClickKouDi();
    }

    /// <summary>
    /// After a burial is confirmed, clears the selection and hides the burial controls if the local
    /// seat is recorded as the counter-bottom player. It reopens the call bar when the local seat
    /// acts next, then rebuilds and redraws the hand from psd.
    /// </summary>
    void ConfirmBeneath()//扣底牌结果反馈
    {
        if (psd.whoIsAntiBeneath == 1)
        {
            ClearSelectedCard();
            kouDiSelectingNum.gameObject.SetActive(false);
            kouDiBtn.gameObject.SetActive(false);
        }
        if (ActiveLocalSeatId == 1)
            QuiteAnti();

        UpdateMyCardsData();
        UpdateMyCardUI();
    }

    void AntiBeneath()//超底显示
    {
        PlayChaoDiAnimation(psd.CurrentAntichair, "chaodi");
    }

    /// <summary>
    /// With isJudge false, the bar and the give-up button are always shown. With isJudge true, they
    /// are shown only when psd.QuiteAntiChair is 2 and hidden otherwise, and the buchaodi animation
    /// plays for that seat.
    /// </summary>
    void QuiteAnti(bool isJudge = false)//不超底按钮显示
    {
        if (psd.QuiteAntiChair == 2 || !isJudge)
        {
            callOrderBar.SetActive(true);
            SetCallTpyeUI();
            giveUpObj.SetActive(true);
        }
        else
        {
            callOrderBar.SetActive(false);
            giveUpObj.SetActive(false);
        }


        if (isJudge) PlayChaoDiAnimation(psd.QuiteAntiChair, "buchaodi");
    }

    /// <summary>
    /// Hides the bar and button before telling psd. It then dismisses the RookieGuide tip on
    /// Bubble_GuideLine if that child and component exist.
    /// </summary>
    void ClickGiveUpChaoDi()//主动要求不超底
    {
        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);

        OnGiveUpChaoDiClick();

        var tipObj = m_transform.FindChild("Bubble_GuideLine");
        if (tipObj != null)
        {
            var guide = tipObj.gameObject.GetComponent<RookieGuide>();
            if (guide != null)
                guide.DismissTip();
        }
    }

    /// <summary>
    /// Start of play: reloads the hand from psd and opens Tip Box 01. Its click
    /// (OnTutorialTipBoxClicked0) begins round 1, which the NewGiveRound handler does not begin.
    /// </summary>
    void StartOutCard()//出牌阶段
    {//关闭叫牌界面
        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);

        UpdateMyCardsData();
        UpdateMyCardUI();
        CheckSelectLogic();

        transform.Find("Tip Box 01").gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes realGiveCards only when the current giver is the trick's first player or
    /// isReconnect is set, so later plays in the trick keep the same lead. The lead comes from
    /// psd.m_GetBigRealCards for the first player and is sorted by level; a null or empty entry
    /// clears it.
    /// </summary>
    void UpdateFirstCardsData(bool isReconnect)
    {
        if (psd.WhoIsGiveThisCards == psd.whoIsFirst || isReconnect)
        {
            int[] gotCards = psd.m_GetBigRealCards[psd.whoIsFirst];

            if (gotCards != null && gotCards.Length > 0)
            {
                realGiveCards = new UpCard[gotCards.Length];
                for (int i = 0; i < gotCards.Length; i++)
                {
                    realGiveCards[i] = UpCardTools.ByteToCard((byte)gotCards[i]);
                }
                realGiveCards = UpCardTools.SortCards(psd.Get_LVL(), realGiveCards);
            }
            else
                realGiveCards = null;
        }
    }

    /// <summary>
    /// Order matters here. The lead must be stored before DrawGiveCardAnimation asks the rules for
    /// a sound, and the played cards and hand are redrawn before the biggest-card marker is placed.
    /// forceUpdate refreshes both lead and hand whoever played.
    /// </summary>
    void GiveCard(bool forceUpdate = false)
    {
        ShowOutCardBar();

        UpdateFirstCardsData(forceUpdate);
        //显示出牌
        UpdateOutCardUI(psd.GetCurrentOutCards());
        //自己牌出掉
        DealMyCardsData(forceUpdate);
        UpdateWhoIsBigger();
        CheckSelectLogic();
        //出牌声音
        DrawGiveCardAnimation();
    }

    /// <summary>
    /// The play button shows only in GS_GIVE, on the local seat's turn, while the trick is open and
    /// the play is not automatic; forceHide overrides all of these.
    /// </summary>
    void ShowOutCardBar(bool forceHide = false)
    {
        outCardBtn.gameObject.SetActive(!forceHide && psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && !psd.IsFinishThisLound && psd.whoisOnTurn == 1 && !IsMyLastAutoOutCard());
    }

    /// <summary>
    /// The selection must contain exactly as many cards as tutorialOutCards lists for psd.Round;
    /// otherwise the method returns false and sends nothing. The cards are sorted by level and sent
    /// as bytes together with the current hand size. With nothing selected it returns true without
    /// sending.
    /// </summary>
    bool ClickOutCard()//出牌按钮
    {
        UpCard[] selectingCard = UpCardTools.GetSelectingCard(myCards);
        if (selectingCard != null)
        {
            if (selectingCard.Length != tutorialOutCards[psd.Round].Length)
                return false;
            selectingCard = UpCardTools.SortCards(psd.Get_LVL(), selectingCard);
            int selectingCardsNum = selectingCard.Length;
            int[] selectingCards = new int[selectingCardsNum];
            for (int i = 0; i < selectingCardsNum; i++)
            {
                selectingCards[i] = UpCardTools.CardToByte(selectingCard[i]);
            }
            OnOutCardButtonClicked(selectingCards, myCards.Length);

            outCardBtn.gameObject.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Converts psd's per-seat byte arrays into sorted cards and reports which seats to redraw. A
    /// seat seen for the first time is stored and flagged on its own. If a stored seat's cards
    /// differ, the out-card pool is emptied, that seat is replaced, all four flags are set and the
    /// method returns at once, so later seats are not compared in this call. Null seats are
    /// skipped.
    /// </summary>
    bool[] UpdateOutCardData(int[][] GetCurrentOutCards)//更新出牌数据结构
    {
        bool[] changed = new bool[4];
        for (int i = 0; i < GetCurrentOutCards.Length; i++)
        {
            if (GetCurrentOutCards[i] == null)
                continue;
            int arrayLength = GetCurrentOutCards[i].Length;
            UpCard[] up = new UpCard[arrayLength];
            for (int j = 0; j < arrayLength; j++)
            {
                up[j] = UpCardTools.ByteToCard((byte)GetCurrentOutCards[i][j]);
            }
            up = UpCardTools.SortCards(psd.Get_LVL(), up);
            if (!currentOutCards.ContainsKey(i))
            {
                currentOutCards.Add(i, up);
                changed[i] = true;
            }
            else
            {
                if (!UpCardTools.CompareUpCard(up, currentOutCards[i]))
                {
                    sjPoolManager.ClearOutCardPool();
                    currentOutCards[i] = up;
                    for (int j = 0; j < changed.Length; j++)
                    {
                        changed[j] = true;
                    }
                    return changed;
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Draws the played cards of each flagged seat around GetPlayerElementCenter. The left seat's
    /// row runs leftwards and reads its array from the end, the right seat's runs rightwards, and
    /// the bottom seat's is centred. Left and right split into two rows above 7 cards, with
    /// ceil(n/2) in the first: 9 cards give 5 then 4, and the second row is placed two thirds of a
    /// card height higher.
    /// </summary>
    void UpdateOutCardUI(int[][] GetCurrentOutCards)//更新出牌界面
    {
        bool[] changed = UpdateOutCardData(GetCurrentOutCards);
        for (int i = 0; i < changed.Length; i++)
        {
            if (currentOutCards.ContainsKey(i))
            {
                if (changed[i])//点出的牌
                {
                    int outCardNum = currentOutCards[i].Length;
                    // y坐标
                    if (i == 0)// 左边玩家
                    {
                        int topNum = outCardNum;
                        if (outCardNum > left_right_MaxCardNum - 5)//牌太多要竖起来
                        {
                            topNum = outCardNum % 2 == 0 ? outCardNum / 2 : outCardNum / 2 + 1;
                            for (int j = topNum; j < outCardNum; j++)
                            {
                                int x_next = -OutCardGameObject.cardWidth - cardMargin * (j - topNum - 1) - 40;
                                DrawCard(true, currentOutCards[i][outCardNum - 1 - j], x_next + (int)GetPlayerElementCenter(i).x, (int)(GetPlayerElementCenter(i).y + OutCardGameObject.cardHeight / 1.5f));
                            }
                        }
                        for (int j = 0; j < topNum; j++)
                        {
                            //设置x坐标 左对齐
                            int x = -OutCardGameObject.cardWidth - cardMargin * (j - 1) - 40;
                            DrawCard(true, currentOutCards[i][outCardNum - 1 - j], x + (int)GetPlayerElementCenter(i).x, (int)GetPlayerElementCenter(i).y);
                        }
                    }
                    else if (i == 1)// 下边玩家
                    {
                        for (int j = 0; j < outCardNum; j++)
                        {
                            // cardMargin / -2 is integer division, so 33 gives -16. With 4 cards x
                            // is -48, -15, 18 and 51, centred to within a pixel.
                            int x = cardMargin / -2 * (outCardNum - 1) + cardMargin * j;
                            DrawCard(true, currentOutCards[i][j], x + (int)GetPlayerElementCenter(i).x, (int)GetPlayerElementCenter(i).y);
                        }
                    }
                    else if (i == 2)//右边玩家
                    {
                        int topNum = outCardNum;
                        if (outCardNum > left_right_MaxCardNum - 5)
                        {
                            topNum = outCardNum % 2 == 0 ? outCardNum / 2 : outCardNum / 2 + 1;
                            for (int j = topNum; j < outCardNum; j++)
                            {
                                int x_next = cardMargin * (j - topNum - 1) + OutCardGameObject.cardWidth + 40;
                                DrawCard(true, currentOutCards[i][j], x_next + (int)GetPlayerElementCenter(i).x, (int)GetPlayerElementCenter(i).y + (int)(OutCardGameObject.cardHeight / 1.5f));
                            }
                        }
                        for (int j = 0; j < topNum; j++)
                        {//设置x坐标 右对齐
                            int x = cardMargin * (j - 1) + OutCardGameObject.cardWidth + 40;
                            DrawCard(true, currentOutCards[i][j], x + (int)GetPlayerElementCenter(i).x, (int)GetPlayerElementCenter(i).y);
                        }
                    }
                    else if (i == 3)//上方玩家
                    {
                        // Top seat: up to 6 cards form one centred row. From 7 to 12 cards the
                        // single row is shifted further left by (n - 6) * 33 / -2, which is -33
                        // for 8 cards. Above 12 cards, two rows of ceil(n/2) are drawn, the first
                        // a third of a card height below the centre and the second the same
                        // distance above.
                        if (outCardNum <= top_MaxCardNum)
                        {
                            for (int j = 0; j < outCardNum; j++)
                            {
                                int x = cardMargin / -2 * (outCardNum - 1) + cardMargin * j;
                                // 居中对齐
                                DrawCard(true, currentOutCards[i][j], x + (int)GetPlayerElementCenter(i).x, (int)GetPlayerElementCenter(i).y);
                            }
                        }
                        else
                        {
                            int topNum = outCardNum;
                            if (outCardNum > left_right_MaxCardNum)
                            {
                                topNum = outCardNum % 2 == 0 ? outCardNum / 2 : outCardNum / 2 + 1;
                                for (int j = topNum; j < outCardNum; j++)
                                {
                                    int x_next = cardMargin / -2 * (topNum - 1) + cardMargin * (j - topNum) + (topNum <= 6 ? 0 : (topNum - top_MaxCardNum) * cardMargin / -2);
                                    DrawCard(true, currentOutCards[i][j], x_next + (int)GetPlayerElementCenter(i).x, (int)GetPlayerElementCenter(i).y + OutCardGameObject.cardHeight / 3);
                                }
                            }
                            for (int j = 0; j < topNum; j++)
                            {
                                int x = cardMargin / -2 * (topNum - 1) + cardMargin * j + (topNum <= 6 ? 0 : (topNum - top_MaxCardNum) * cardMargin / -2);
                                DrawCard(true, currentOutCards[i][j], x + (int)GetPlayerElementCenter(i).x, (int)GetPlayerElementCenter(i).y - (outCardNum <= left_right_MaxCardNum ? 0 : OutCardGameObject.cardHeight / 3));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets m_Number to 0 on every stored played card, then empties the dictionary, so the next
    /// UpdateOutCardData treats every seat as new.
    /// </summary>
    void ClearOutCards()
    {
        for (int i = 0; i < 4; i++)
        {
            if (currentOutCards.ContainsKey(i))
            {
                for (int j = 0; j < currentOutCards[i].Length; j++)
                {
                    currentOutCards[i][j].m_Number = 0;
                }
            }
        }
        currentOutCards.Clear();
    }

    /// <summary>
    /// Rebuilds the hand only when the local seat made the play, or when forceUpdate is set. It
    /// clears any spread kind so the smaller hand lays out evenly.
    /// </summary>
    void DealMyCardsData(bool forceUpdate = false)//更新自己牌数据
    {
        if (psd.WhoIsGiveThisCards == 1 || forceUpdate)
        {
            clearSelectCardIndex();
            UpdateMyCardsData();
            UpdateMyCardUI();// 出牌移牌
        }
    }

    /// <summary>
    /// Replaces myCards with a new array built from psd.GetMySelfCards through AddNewInCards, after
    /// setting m_Number to 0 on the old cards. If psd has no cards, myCards becomes null, which
    /// UpdateMyCardUI and the touch handlers treat as an empty hand.
    /// </summary>
    void UpdateMyCardsData()
    {
        UpCard[] newCards = null;
        if (myCards != null && myCards.Length > 0)
        {
            for (int i = 0; i < myCards.Length; i++)
            {
                myCards[i].m_Number = 0;
            }
        }
        if (psd.GetMySelfCards() != null)
        {
            int[] getMySelfCards = psd.GetMySelfCards();
            Logger.Log("getMySelfCards.Length =" + getMySelfCards.Length);
            for (int i = 0; i < getMySelfCards.Length; i++)
            {
                byte byteCard = (byte)getMySelfCards[i];
                UpCard newCard = UpCardTools.ByteToCard(byteCard);
                newCards = UpCardTools.AddNewInCards(newCard, newCards);
            }
        }
        myCards = newCards;
    }

    /// <summary>
    /// Sorts the hand, stores each card's position as its index and id, computes its x and y inside
    /// myCardObj and draws it from the pool. screenL is 1056, so the default step is 1056 / 24 =
    /// 44. During calling the hand grows at 44 per card. After the bottom is taken, a hand over 25
    /// cards uses two rows of 17. A smaller hand is stretched across 1056, e.g. 20 cards at 1056 /
    /// 19 = 55, capped at MAX_MARGIN_H_GAVE_CARD.
    /// </summary>
    public void UpdateMyCardUI()//更新打出牌后的UI显示
    {
        int screenL = myCardScreenL - 124;
        if (myCards == null || myCards.Length == 0)
            return;
        int _ownerCardsNum = myCards.Length;
        myCards = UpCardTools.SortCards(psd.Get_LVL(), myCards);
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && SettingPanel.isCardMarginOpen)
        {
            GetCardMargin();
        }
        float barMargin = screenL / 24;
        int x = 0, y = 0;
        for (int i = 0; i < _ownerCardsNum; i++)
        {
            myCards[i].index = i;
            myCards[i].id = i;
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER)
            {
                if (_ownerCardsNum <= 25)
                    x = (int)(i * barMargin);
            }
            else if (psd.GameStatus >= ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)
            {
                if (_ownerCardsNum > 25)
                {
                    barMargin = UpCard.MAX_MARGIN_H;
                    x = (int)((i % 17) * barMargin);
                    // Cards 0 to 16 form the row at y 170, and the rest the row at 0.
                    y = (i >= 17 ? 0 : 170);
                }
                else
                {
                    if (_ownerCardsNum > 1)
                        barMargin = screenL / (_ownerCardsNum - 1);
                    barMargin = Mathf.Min(barMargin, UpCard.MAX_MARGIN_H_GAVE_CARD);
                    // In play, with the card-margin setting on, positions come from
                    // GetCardMargin's cumulative array so that the pressed kind is spread out.
                    if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && SettingPanel.isCardMarginOpen)
                        x = (int)cardXArray[i];
                    else
                        x = (int)(i * barMargin);
                }
            }
            //设置我的牌间距                    
            myCards[i].changeX = x;
            myCards[i].changeY = y;
            if (myCards[i].m_Number != 0)
                DrawLCard(myCards[i]);
        }
        // Shifts the container left by half the last card's x to centre the hand; 20 uncapped
        // cards end at x 1045, which puts the container at -522.
        myCardPos.x = -x / 2;
        myCardObj.transform.localPosition = myCardPos;
    }

    void ClearSelectedCard()
    {
        if (myCards != null)
        {
            for (int i = 0; i < myCards.Length; i++)
            {
                myCards[i].bSelect = false;
            }
        }
    }

    /// <summary>
    /// Applies only while the local seat is picking the bottom: the counter shows how many cards
    /// are selected, and the burial button is enabled at exactly eight.
    /// </summary>
    public void CheckSelectLogic()
    {
        if ((psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH && psd.whoIsBanker == 1) ||
         (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH && psd.whoIsOrderer == 1))
        {
            kouDiSelectingNum.text = UpCardTools.GetSelectNum(myCards).ToString();
            if (UpCardTools.GetSelectNum(myCards) == 8)
                kouDiBtn.isEnabled = true;
            else
                kouDiBtn.isEnabled = false;
        }
    }

    void SetBigSpriteVisible(bool isVisible)
    {
        if (bigShowSprite != null)
        {
            bigShowSprite.SetActive(isVisible);
        }
    }

    /// <summary>
    /// Places the biggest-card marker on the last-drawn card of the biggest seat's row, using
    /// UpdateOutCardUI's layout formulas. Nothing moves when the first player is the one who just
    /// played, and a BigLocalSeatID of -1 hides the marker. For the bottom seat with 4 cards, x is
    /// -48 + 99 = 51, the x of its last card.
    /// </summary>
    void UpdateWhoIsBigger()//更新出牌时谁最大
    {
        int whoIsFirst = psd.whoIsFirst;
        int whoIsGiveThisCards = psd.WhoIsGiveThisCards;
        int whoIsBiggest = psd.BigLocalSeatID;
        if (whoIsBiggest == -1)//当连续牌局时，先为null ，需要过滤
        {
            Logger.Log("yin chang da pai biao shi");
            SetBigSpriteVisible(false);
            return;
        }
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE)
        {
            if (whoIsGiveThisCards != whoIsFirst)//当前区域大牌标识
            {
                if ((null == bigShowSprite))
                {
                    bigShowSprite = m_transform.FindChild("bigShowSprite").gameObject;
                }
                Logger.Log("dapai biaoshi UpdateWhoIsBigger ==== " + whoIsBiggest);
                int x = (int)GetPlayerElementCenter(whoIsBiggest).x;
                int y = (int)GetPlayerElementCenter(whoIsBiggest).y;
                // psd.GetCurrentOutCards must hold an array for whoIsBiggest at this point.
                int outCardNum = psd.GetCurrentOutCards()[whoIsBiggest].Length;

                if (whoIsBiggest == 1)
                    x += cardMargin / -2 * (outCardNum - 1) + cardMargin * (outCardNum - 1);
                // The left row draws the array's last card at position j = 0, so the marker uses
                // that position.
                if (whoIsBiggest == 0)
                    x += -OutCardGameObject.cardWidth - cardMargin * -1 - 40;
                if (whoIsBiggest == 2)
                {
                    if (outCardNum > left_right_MaxCardNum - 5)
                        outCardNum = outCardNum % 2 == 0 ? outCardNum / 2 : outCardNum / 2 + 1;
                    x += cardMargin * (outCardNum - 2) + OutCardGameObject.cardWidth + 40;
                }
                if (whoIsBiggest == 3)
                {
                    if (outCardNum <= top_MaxCardNum)
                    {
                        x += cardMargin / -2 * (outCardNum - 1) + cardMargin * (outCardNum - 1);
                    }
                    else
                    {
                        if (outCardNum > left_right_MaxCardNum)
                        {
                            outCardNum = outCardNum % 2 == 0 ? outCardNum / 2 : outCardNum / 2 + 1;
                            y -= OutCardGameObject.cardHeight / 3;
                        }
                        x += cardMargin / -2 * (outCardNum - 1) + cardMargin * (outCardNum - 1) + (outCardNum <= 6 ? 0 : (outCardNum - top_MaxCardNum) * cardMargin / -2);
                    }
                }
                Vector3 tempPos = new Vector3(x + 7, y - 19, 0);
                if (bigShowSprite != null)
                {
                    bigShowSprite.transform.localPosition = tempPos;
                    SetBigSpriteVisible(true);
                }
            }
        }
    }
    /// <summary>
    /// Sorts the bottom cards and draws them as one centred big-card row, 22 to the right of the
    /// bottom seat's centre at the left seat's height. length must not exceed the 8 slots of
    /// beneathCards.
    /// </summary>
    void ShowBeneathCards()//显示超底后底牌
    {
        int[] cards = psd.GetBeneathCards();
        int length = psd.GetBeneathCardsNum();
        for (int count = 0; count < length; count++)
        {
            beneathCards[count] = UpCardTools.ByteToCard((byte)cards[count]);
        }
        beneathCards = UpCardTools.SortCards(psd.Get_LVL(), beneathCards);
        for (int i = 0; i < length; i++)
        {
            int x = cardMargin / -2 * (length - 1) + cardMargin * i;
            DrawCard(true, beneathCards[i], x + (int)GetPlayerElementCenter(1).x + 22, (int)GetPlayerElementCenter(0).y);
        }
    }

    void ClearShowBeneathCards()
    {
        if (beneathCards != null && beneathCards.Length > 0)
        {
            for (int i = 0; i < beneathCards.Length; i++)
            {
                beneathCards[i].m_Number = 0;
            }
        }
    }

    /// <summary>
    /// Swaps the table to the previous trick and hides the marker; ClearShowLastCards restores the
    /// current trick and shows the marker again outside settlement.
    /// </summary>
    void ShowLastCards()//本局最后一手出牌
    {
        ClearOutCards();
        UpdateOutCardUI(psd.GetLastOutCards());
        bigShowSprite.GetComponent<UISprite>().enabled = false;

    }

    void ClearShowLastCards()
    {
        ClearOutCards();
        UpdateOutCardUI(psd.GetCurrentOutCards());
        bigShowSprite.GetComponent<UISprite>().enabled = psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE && psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE_SF;
    }

    #region 选牌间距

    /// <summary>
    /// Builds cardXArray, the x of each hand slot, from the gap widths in MarginArray. If even gaps
    /// over totalLength would exceed the maximum, every gap is the maximum. If a kind is spread,
    /// the other gaps shrink to 85% of the even width, not below MIN_MARGIN_H, and the spread kind
    /// shares what is left. For 25 cards: even 44, others 37.4, and 5 selected cards get (1056 -
    /// 37.4 * 20) / 5 = 61.6 each. If that exceeds the maximum, it is capped and the other gaps are
    /// recomputed. Otherwise all gaps are even.
    /// </summary>
    void GetCardMargin()//设置选中卡牌间距
    {
        int totalLength = 1056;// 110 * 8 / 0.8333333
        int _count = myCards.Length;//总牌数量
        int _selectCount = selectKindCount;
        int _selectSpaceCount = _count - _selectCount;//非选中部分牌的间隔数量
        float spaceSize = 0;
        float nomalSpaceSize = 0;
        float _tempSpace = 0;
        float _barMargin = 0;
        if (_count > 1)
            _barMargin = totalLength / (_count - 1);
        if (_barMargin > UpCard.MAX_MARGIN_H_GAVE_CARD)
        {
            for (int i = 0; i < MarginArray.Length; i++)
            {
                MarginArray[i] = UpCard.MAX_MARGIN_H_GAVE_CARD;
            }
        }
        else if (selectKindStartIndex >= 0)
        {
            nomalSpaceSize = _barMargin * 0.85f;
            if (nomalSpaceSize < UpCard.MIN_MARGIN_H)//最小间距
                nomalSpaceSize = UpCard.MIN_MARGIN_H;
            spaceSize = (totalLength - nomalSpaceSize * _selectSpaceCount) / _selectCount;
            if (spaceSize > UpCard.MAX_MARGIN_H_GAVE_CARD)//最大间距
            {
                spaceSize = UpCard.MAX_MARGIN_H_GAVE_CARD;
                nomalSpaceSize = (totalLength - spaceSize * _selectCount) / _selectSpaceCount;
            }

            for (int i = 0; i < MarginArray.Length; i++)
            {
                MarginArray[i] = nomalSpaceSize;
            }
            for (int i = selectKindStartIndex; i < selectKindEndIndex + 1; i++)
            {
                MarginArray[i] = spaceSize;
            }
        }
        else
        {
            for (int i = 0; i < MarginArray.Length; i++)
            {
                MarginArray[i] = _barMargin;
            }
        }
        // Each slot's x is the sum of the gaps before it, so cardXArray[0] is always 0.
        for (int i = 0; i < MarginArray.Length; i++)
        {
            cardXArray[i] = _tempSpace;
            _tempSpace += MarginArray[i];
        }
    }

    /// <summary>
    /// Starts a gesture on a hand card once the bottom phase has begun. Right and middle buttons
    /// and disabled cards are ignored. The pressed card is hovered and becomes both ends of the
    /// range. In play, with the margin setting on, pressing an unselected card spreads its kind.
    /// </summary>
    void onPressCard(GameObject go)
    {
        if (Input.GetMouseButton(1))
            return;

        if (Input.GetMouseButton(2))
            return;

        if (myCards == null || myCards.Length == 0)
            return;

        index_touch_start = -1;
        index_touch_end = -1;
        if (psd.GameStatus >= ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)
        {
            UpCardGameObject script = go.GetComponent<UpCardGameObject>();
            if (script.Card.Disabled)
                return;
            script.Card.bHover = true;
            index_touch_start = script.Card.index;
            index_touch_end = index_touch_start;
            //如果是出牌状态，则点击卡片就选择花色，并且显示间隔效果
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && SettingPanel.isCardMarginOpen && !script.Card.bSelect)
            {
                onTouchedDownCard(script.Card.m_Kind);
            }
        }
    }

    /// <summary>
    /// Extends the gesture to the card under the pointer: hover is reset to each card's Disabled
    /// flag, then every card between start and end is hovered. Ignored while a kind is being
    /// spread.
    /// </summary>
    void OnDragOverCard(GameObject go)
    {
        if (Input.GetMouseButton(1))
            return;
        if (Input.GetMouseButton(2))
            return;

        if (myCards == null || myCards.Length == 0)
            return;

        if (isExpandAnimation)
            return;
		
		if (psd.GameStatus >= ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)
        {
            UpCardGameObject script = go.GetComponent<UpCardGameObject>();
            index_touch_end = script.Card.index;
            int _cardNum = myCards.Length;
            if (index_touch_start >= 0 && _cardNum > 0 && index_touch_start < _cardNum && index_touch_end < _cardNum)
            {
                int lower = Mathf.Min(index_touch_start, index_touch_end);
                int higher = Mathf.Max(index_touch_start, index_touch_end);
                for (int i = 0; i < _cardNum; i++)
                {
                    myCards[i].bHover = myCards[i].Disabled;
                }
                for (int i = lower; i <= higher; i++)
                {
                    myCards[i].bHover = true;
                }
            }
        }
    }

    /// <summary>
    /// Toggles the whole dragged range. If every card in it is already selected, all are
    /// deselected; otherwise every enabled card in it is selected. Dragging over three cards with
    /// one already selected selects all three, and disabled cards end unselected. Any new selection
    /// notifies the tutorial; then the gesture is reset, the counter updated and the hand redrawn.
    /// </summary>
    void OnReleaseCard(GameObject go)
    {
        if (Input.GetMouseButton(1))
            return;

        if (Input.GetMouseButton(2))
            return;

        if (myCards == null || myCards.Length == 0)
            return;

        if (psd.GameStatus >= ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)
        {
            int _cardNum = myCards.Length;
            if (index_touch_start >= 0 && _cardNum > 0)
            {
                int lower = Mathf.Min(index_touch_start, index_touch_end);
                int higher = Mathf.Max(index_touch_start, index_touch_end);


                bool _select = true;
                for (int i = lower; i <= higher; i++)
                {
                    if (!myCards[i].bSelect)
                        _select = false;
                }
				bool setSelect = false;
                for (int i = lower; i <= higher; i++)
                {
                    myCards[i].bHover = myCards[i].Disabled;
                    myCards[i].bSelect = !_select && !myCards[i].Disabled;
					if (myCards[i].bSelect)
					{
						setSelect = true;
					}
                }
				
				if (setSelect)
				{
					// Runs after the range is updated, so the tutorial can replace the selection
					// before UpdateMyCardUI below draws it.
					OnTutorialSelectedOneCard();
				}

                index_touch_start = -1;
                index_touch_end = -1;
                CheckSelectLogic();
                UpdateMyCardUI();
                GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Dian);
            }
        }
    }

    void onTouchedDownCard(byte selectKind)
    {
        if (!isExpandAnimation)
            judgeSetCardAniType(selectKind);
    }

    void clearSelectCardIndex()
    {
        selectKindStartIndex = selectKindEndIndex = -1;
    }

    /// <summary>
    /// Counts hand cards per kind into five buckets; kinds outside 0 to 4 are logged and not
    /// counted. It records the pressed kind's count and its first run of positions, then blocks
    /// drags and new spreads for 0.1 s.
    /// </summary>
    void judgeSetCardAniType(byte selectKind)
    {
        Logger.Log("selectKind=" + selectKind);
        // 检测selectKind 存在与 myCards中
        int size = myCards == null ? 0 : myCards.Length;
        UpCard card = null;
        byte[] kindArray = new byte[5] { 0, 0, 0, 0, 0 };
        for (int i = 0; i < size; i++)
        {
            card = myCards[i];
            if ((card.m_Kind >= 0) && (card.m_Kind < kindArray.Length))
            {
                kindArray[card.m_Kind]++;
            }
            else
            {
                Logger.Log("error card.m_Kind=" + card.m_Kind);
            }
        }

        int num = kindArray[selectKind];
        selectKindCount = kindArray[selectKind];
        int[] startEndIndex = GetSelectKindStartEndIndex(size, selectKind);
        selectKindStartIndex = startEndIndex[0];
        selectKindEndIndex = startEndIndex[1];


        isExpandAnimation = true;
        Invoke("delaySetisExpandAnimation", 0.1f);
    }

    void delaySetisExpandAnimation()
    {
        isExpandAnimation = false;
    }

    /// <summary>
    /// Returns the first contiguous run of selectKind in myCards as inclusive start and end. For
    /// kinds 0,0,2,2,2,3 and kind 2 it returns {2, 4}. A run that reaches the end stops at size -
    /// 1, and a kind that is absent gives {0, 0}.
    /// </summary>
    int[] GetSelectKindStartEndIndex(int size, byte selectKind)
    {
        bool isLock = false;
        int startIndex = 0, endIndex = 0;
        UpCard card = null;
        for (int i = 0; i < size; i++)
        {
            card = myCards[i];
            if (card.m_Kind == selectKind)
            {
                if (!isLock)
                {
                    startIndex = i;
                    isLock = true;
                }
            }
            else
            {
                if (isLock)
                {
                    isLock = false;
                    endIndex = i - 1;
                    break;
                }
            }
        }
        if (isLock)
        {
            endIndex = size - 1;
        }
        return new int[] { startIndex, endIndex };
    }

    #endregion
    /// <summary>
    /// Draws the current call from psd in the statuses from GS_ORDER to GS_ANTIBENEATH_GETBENEATH,
    /// using one card built from m_OrderShape and m_OrderValue. In GS_ORDER, m_OrderCardNum big
    /// copies sit at the caller's seat in the played-card row layouts; the local seat's row is
    /// raised by 100. In later statuses a small copy sits beside the caller's banker icon, plus a
    /// second copy half a small card to the right when two were called.
    /// </summary>
    void ShowOrderCard()//显示叫牌牌面
    {
        if (psd.GameStatus >= ZalnoMex.GAME_STATUS.GS_ORDER && psd.GameStatus <= ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
        {
            int Orderer = psd.whoIsOrderer;//Master表示主升玩家本地座位号
            // Callers numbered 4 or more draw nothing.
            if (Orderer >= 4)
                return;
            int total = psd.m_OrderCardNum;//总个数
            UpCard tempCard = new UpCard();
            tempCard.m_Shape = (byte)psd.m_OrderShape;
            tempCard.m_Number = (byte)psd.m_OrderValue;
            tempCard.m_Kind = 1;
            int xx = 0;
            int yy = 0;
            bool isBigger = false;
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER)// 扣牌阶段显示牌面
            {
                Vector3 postion;
                postion = GetPlayerElementCenter(Orderer);
                yy = (int)postion.y;
                isBigger = true;
                if (psd.whoIsOrderer == 1)
                {
                    yy += 100;
                    for (int i = 0; i < total; i++)
                    {
                        xx = cardMargin / -2 * (total - 1) + cardMargin * i;
                        xx += (int)GetPlayerElementCenter(Orderer).x;
                        DrawCard(isBigger, tempCard, xx, yy);
                    }
                }
                else if (Orderer == 0)
                {
                    for (int i = 0; i < total; i++)
                    {
                        xx = -OutCardGameObject.cardWidth - cardMargin * (i - 1) - 40;
                        xx += (int)GetPlayerElementCenter(Orderer).x;
                        DrawCard(isBigger, tempCard, xx, yy);
                    }
                }
                else if (Orderer == 2)
                {
                    for (int i = 0; i < total; i++)
                    {
                        xx = cardMargin * (i - 1) + OutCardGameObject.cardWidth + 40;
                        xx += (int)GetPlayerElementCenter(Orderer).x;
                        DrawCard(isBigger, tempCard, xx, yy);
                    }
                }
                else if (Orderer == 3)
                {
                    for (int i = 0; i < total; i++)
                    {
                        xx = cardMargin / -2 * (total - 1) + cardMargin * i;
                        xx += (int)GetPlayerElementCenter(Orderer).x;
                        DrawCard(isBigger, tempCard, xx, yy);
                    }
                }
            }
            else// 覆底后扣牌阶段显示花色
            {
                isBigger = false;
                if (Orderer == 4)
                {
                    int _banker2Client = psd.whoIsBanker;
                    xx = (int)bankerIconObjs[_banker2Client].transform.localPosition.x;
                    if (_banker2Client == 3)
                    {
                        xx = (int)bankerIconObjs[_banker2Client].transform.localPosition.x - 105;
                    }
                    yy = (int)bankerIconObjs[_banker2Client].transform.localPosition.y - 83;
                    if (_banker2Client == 1)
                    {
                        yy = (int)bankerIconObjs[_banker2Client].transform.localPosition.y - 57;
                    }
                }
                else if (Orderer >= 0 && Orderer <= 3)
                {
                    xx = (int)bankerIconObjs[Orderer].transform.localPosition.x + 15;
                    if (Orderer == 3)
                        xx = (int)bankerIconObjs[Orderer].transform.localPosition.x - 105;
                    yy = (int)bankerIconObjs[Orderer].transform.localPosition.y - 83;
                    if (Orderer == 1)
                        yy = (int)bankerIconObjs[Orderer].transform.localPosition.y - 71;
                }
                int oneMargin = SmallCardGameObject.cardWidth / 2;
                if (total > 0)
                    DrawCard(isBigger, tempCard, xx, yy);
                if (total == 2 && Orderer != 4)//主家是选手
                    DrawCard(isBigger, tempCard, xx + oneMargin, yy);
            }
        }
    }

    /// <summary>
    /// Takes a pooled hand-card object and parents it under myCardObj, whose position
    /// UpdateMyCardUI shifts to centre the hand.
    /// </summary>
    void DrawLCard(UpCard card) //更新显示玩家自己手上牌显示，必须在设置card属性后调用
    {
        GameObject cardObj = sjPoolManager.GetLCard(card);
        cardObj.transform.parent = myCardObj.transform;

        UpCardGameObject _cardScript = cardObj.GetComponent<UpCardGameObject>();
        _cardScript.DrawCard(card);
    }

    /// <summary>
    /// Stores the target position in the card and zeroes its offsets before drawing, so a raised
    /// hand card is drawn flat. Big cards come from the out-card pool and small ones from the
    /// small-card pool; the clears of those pools decide when they disappear.
    /// </summary>
    void DrawCard(bool bigCard, UpCard card, int x, int y)//出牌 
    {
        card.changeX = x;
        card.changeY = y;
        card.offsetV = 0;
        card.offsetX = 0;

        if (bigCard)
        {
            GameObject cardObj = sjPoolManager.GetOutCard();
            OutCardGameObject _cardScript = cardObj.GetComponent<OutCardGameObject>();
            _cardScript.Card = card;
            _cardScript.DrawCard(card);
        }
        else
        {
            GameObject cardObj = sjPoolManager.GetSmallCard();
            SmallCardGameObject _cardScript = cardObj.GetComponent<SmallCardGameObject>();
            _cardScript.Card = card;
            _cardScript.DrawCard(card);
        }
    }

    /// <summary>
    /// Plays the voice line and adds the prefab named pf_name under the UI root beside the seat.
    /// The horizontal shift is half a card for buchaodi and 1.4 cards plus 15 otherwise, with
    /// separate values for seat 3. The local seat's effect is moved down by a third of a card
    /// height.
    /// </summary>
    void PlayChaoDiAnimation(int _antiChair, string pf_name)//播放超底、不超底动画
    {
        TSoundKindType tKind = GetFilePathByGender(_antiChair);
        if (pf_name == "buchaodi")
            GameTools.PlaySound(tKind, TSoundType.kGenderSound_BuChaodi);
        if (pf_name == "chaodi")
            GameTools.PlaySound(tKind, TSoundType.kGenderSound_Chaodi);

        int xx = (int)GetPlayerElementCenter(_antiChair).x;
        int yy = (int)GetPlayerElementCenter(_antiChair).y;
        GameObject prefabObj = null;
        UIRoot uiroot = UIManager.GetInstance().uiroot;

        float xxChange = 0f;//3个位置移动不一样
        if (pf_name == "buchaodi")
            xxChange = OutCardGameObject.cardWidth * 0.5f;
        else
            xxChange = OutCardGameObject.cardWidth * 1.4f + 15f;

        if (_antiChair == 1)
            yy += OutCardGameObject.cardHeight / -3;
        if (_antiChair == 0)
            xx += (int)(-xxChange);
        if (_antiChair == 2)
            xx += (int)(xxChange);
        if (_antiChair == 3)
            xx += (int)(pf_name == "buchaodi" ? OutCardGameObject.cardWidth * 0.7f - 15f : OutCardGameObject.cardWidth * -0.35f - 15f);

        prefabObj = GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/" + pf_name) as GameObject;
        GameObject effect = NGUITools.AddChild(uiroot.transform.gameObject, prefabObj);
        effect.transform.localPosition = new Vector3(xx, yy, 0);
        // Unity's UnloadUnusedAssets frees assets that are no longer referenced; it runs after
        // each effect is added.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Uses po_lose and its sound when the banker is on the local player's side, and po_win
    /// otherwise, at a fixed spot above the centre.
    /// </summary>
    void DrawPoAnimation()//播放打错牌动画
    {
        bool winGame = LocalSeatHelper.IsOurSide(psd.whoIsBanker);
        var prefab = winGame ?
                    GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/po_lose") :
                    GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/po_win");
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, winGame ? TSoundType.kGameSound_PoLose : TSoundType.kGameSound_PoWin);
        GameObject effect = NGUITools.AddChild(gameObject, prefab);
        effect.transform.localPosition = new Vector3(0, 70, 0);
    }

    /// <summary>
    /// singleKill selects the bile effect and BiLe voice; otherwise gaibi and GaiBi are used. The
    /// giver's effect sits at its centre plus killOffsets, and feibiao at the seat that was biggest
    /// before.
    /// </summary>
    void DrawKillAnimation(bool singleKill, int lastBiggest)//播放给比动画
    {
        var tskind = GetFilePathByGender(psd.WhoIsGiveThisCards);
        GameTools.PlaySound(tskind, singleKill ? TSoundType.kSoundOfCard_BiLe : TSoundType.kSoundOfCard_GaiBi);


        var prefab = singleKill ?
                    GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/bile") :
                    GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/gaibi");
        var prefab2 = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/feibiao");
        var gobj = NGUITools.AddChild(gameObject, prefab);
        var gobj2 = NGUITools.AddChild(gameObject, prefab2);
        gobj.transform.localPosition = GetPlayerElementCenter(psd.WhoIsGiveThisCards) + killOffsets[psd.WhoIsGiveThisCards];
        gobj2.transform.localPosition = GetPlayerElementCenter(lastBiggest);
    }

    /// <summary>
    /// Chooses the feedback for a play. Nothing happens on the last turn. The po effect plays when
    /// the score just crossed 80. A kill effect plays when the rules mark the latest deal as a kill
    /// or re-kill, and a voice line plays otherwise. The rules facade receives all four seats'
    /// cards, ordered by PackRealOutCard, plus the trump shape and number.
    /// </summary>
    void DrawGiveCardAnimation()//根据服务器数据。画出当前出牌的数据
    {
        if (this.psd.GetIsLastTurn())
            return;
        TSoundKindType _kind = GetFilePathByGender(psd.WhoIsGiveThisCards);
        if (ShouldShowPoAnimation)//order for longer time
        {
            DrawPoAnimation();
            return;
        }
        var deals = ValviDor.Rules.Facade.Table.Deals(PackRealOutCard(), (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
        var deal = deals.Deal[deals.Deal.Length - 1];
        // LocalSeatHelper.NextSeat turns deal.Surpassing into a local seat, counted from the first
        // player.
        int lastOutPlayer = LocalSeatHelper.NextSeat(psd.whoIsFirst, deal.Surpassing);
        if (deal.IsReKill)
        {
            DrawKillAnimation(false, lastOutPlayer);
        }
        else if (deal.IsKill)
        {
            DrawKillAnimation(true, lastOutPlayer);
        }
        else
        {
            PlayOutCardsSound();
        }
    }

    /// <summary>
    /// Sorts the latest play and lets PlayPeopleSound choose a specific line. If it declines, one
    /// of two follow lines is picked with Random.value * 10 &gt; 5, roughly half the time each.
    /// </summary>
    void PlayOutCardsSound()
    {
        bool bFinishThisLound = psd.IsFinishThisLound;
        int talkWho = psd.WhoIsGiveThisCards;
        UpCard[] temp = new UpCard[psd.RealGiveCardsNum];
        for (int i = 0; i < psd.RealGiveCardsNum; i++)
        {
            temp[i] = UpCardTools.ByteToCard((byte)psd.GetRealGiveCards()[i]);
        }
        temp = UpCardTools.SortCards(psd.Get_LVL(), temp);
        if (!PlayPeopleSound(temp, talkWho, bFinishThisLound))
        {
            TSoundKindType _kind = GetFilePathByGender(talkWho);
            if (UnityEngine.Random.value * 10 > 5)
                GameTools.PlaySound(_kind, TSoundType.kGenderSound_Wogen);
            else
                GameTools.PlaySound(_kind, TSoundType.kGenderSound_Genpai);
        }
    }

    /// <summary>
    /// Sound types below kGenderSound_Card1 in the enum are specific card lines. A first player
    /// leading kind-0 cards that are not Card2_More gets DiaoOrder while the trick is open;
    /// otherwise the specific line plays. Other types give ShuaiPai, but only for the first player
    /// while the trick is open; every remaining case returns false.
    /// </summary>
    bool PlayPeopleSound(UpCard[] temp, int talkWho, bool bFinishThisLound)//游戏中的正常声音更新播放
    {
        int WhoThrowFirst = psd.whoIsFirst;
        TSoundKindType _kind = GetFilePathByGender(talkWho);
        TSoundType _soundType = GetSoundFileNameByCards(temp);
        if (_soundType < TSoundType.kGenderSound_Card1)
        {
            if (WhoThrowFirst == talkWho && temp[0].m_Kind == 0 && _soundType != TSoundType.kGenderSound_Card2_More)
            {
                if (!bFinishThisLound)
                    GameTools.PlaySound(_kind, TSoundType.kGenderSound_DiaoOrder);
                else
                    GameTools.PlaySound(_kind, _soundType);
            }
            else
            {
                GameTools.PlaySound(_kind, _soundType);
            }
            return true;
        }
        else if (talkWho == WhoThrowFirst && !bFinishThisLound)
        {
            GameTools.PlaySound(_kind, TSoundType.kGenderSound_ShuaiPai);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the female voice set when the seat's gender byte is 'F', and the male set for 'M' or
    /// any other byte. The local seat number indexes M_PlayerData directly.
    /// </summary>
    public TSoundKindType GetFilePathByGender(int talkWho)
    {
        int serverSeat = psd.GetServerSeatFrom(talkWho);
        if (serverSeat < 0 || serverSeat >= 4)
            serverSeat = 0;
        TSoundKindType tType = TSoundKindType.kSoundKind_Male;
        byte whoGender = playerDataMgr.M_PlayerData[talkWho].genderbyte;   //获得本人性别
        if (whoGender.Equals((byte)'M'))
            tType = TSoundKindType.kSoundKind_Male;
        else if (whoGender.Equals((byte)'F'))
            tType = TSoundKindType.kSoundKind_Female;
        return tType;
    }

    /// <summary>
    /// Maps a sorted play to a voice line. The rules facade classifies the lead alone for the first
    /// player, and the play against the lead for everyone else. An empty play or a phz_false result
    /// gives kSound_Count. A single 14 or 15 has its own line, and any other number n maps to enum
    /// value n - 1, so a 5 gives 4. Pairs of equal number and shape map from kGenderSound_Card2_1
    /// the same way. Even plays classed as tractor use UIManager's tractor line, and anything else
    /// keeps kGenderSound_CallOrder.
    /// </summary>
    TSoundType GetSoundFileNameByCards(UpCard[] temp)
    {
        int WhoThrowFirst = psd.whoIsFirst;
        int nowShape = psd.m_OrderShape;
        int whoIsGiveThisCards = psd.WhoIsGiveThisCards;
        ValviDor.Rules.Analyze.DealType type;
        if (whoIsGiveThisCards == WhoThrowFirst)
        {
            type = ValviDor.Rules.Facade.Deal.Type(realGiveCards, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
        }
        else
        {
            type = ValviDor.Rules.Facade.Deal.Type(realGiveCards, temp, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
        }

        if (temp.Length == 0)
            return TSoundType.kSound_Count;
        if (type == ValviDor.Rules.Analyze.DealType.phz_false)
            return TSoundType.kSound_Count;

        TSoundType type2 = TSoundType.kGenderSound_CallOrder;
        int num1 = temp[0].m_Number;

        if (temp.Length == 1) // 单牌 
        {
            if (temp[0].m_Number == 14)
            {
                type2 = TSoundType.kGenderSound_Card_SJ;
            }
            else if (temp[0].m_Number == 15)
            {
                type2 = TSoundType.kGenderSound_Card_DJ;
            }
            else
                type2 = (TSoundType)(num1 - 1);
        }
        else if (temp.Length == 2)//对子
        {
            if (temp[0].m_Number == 14 && temp[1].m_Number == 14)
            {
                type2 = TSoundType.kGenderSound_Card2_SJ;

            }
            else if (temp[0].m_Number == 15 && temp[1].m_Number == 15)
            {
                type2 = TSoundType.kGenderSound_Card2_DJ;
            }
            else if (temp[0].m_Number == temp[1].m_Number && temp[0].m_Shape == temp[1].m_Shape)
            {
                type2 = (TSoundType)(num1 - 1 + (int)(TSoundType.kGenderSound_Card2_1));
            }

        }
        else if (temp.Length % 2 == 0)//拖拉机
        {
            switch (type)
            {

                case ValviDor.Rules.Analyze.DealType.tractor:
                    {
                        type2 = UIManager.GetInstance().PlayTuolaji();
                        break;
                    }
            }

        }

        return type2;
    }

    ~TutorialViewController()
    {
        Debug.Log("TutorialViewController Actually Destroied");
    }

    /// <summary>
    /// psd is fetched before the Init calls so that every handler they wire can reach it.
    /// InitPersonalInfoDisplay fills personalInfoRoots, which GetPlayerElementCenter needs, and
    /// InitCardObject ends by hiding all action UI.
    /// </summary>
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        psd = GetComponent<TutorialPlaySceneData> ();
        InitExitButton();
        InitScoreBoard();
        InitNetworkStateDisplay();
        InitPersonalInfoDisplay();
        InitClock();
        InitCardObject();
        InitOtherElements();

		LocalStorage.SceneId = (uint)SceneID.SceneIdTutorial;
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a disabled view gets no psd messages,
    /// and the handler is never added twice across enable cycles.
    /// </summary>
    void OnEnable()
    {
        psd.OnDataLayerMessage += OnMessage;
    }

    void OnDisable()
    {
        psd.OnDataLayerMessage -= OnMessage;
    }

    void Start()
    {
        GameTools.PlaySound(TSoundKindType.kSoundKind_Background, TSoundType.kGameSound_GameBG);

        if (LocalStorage.IsQuickGame && LocalStorage.CanShowQuickStatrtButton)
            LocalStorage.IsQuickGame = false;

        DrawScoreBoard();
        int[] arr = new int[1] { 81 };
        GameManager.GetTsdkManager().QueryTutorialMissionStatus(1, arr);
    }

    void Update()
    {
        UpdateNetworkState();
        SetClockNumber();
        if (Input.GetKeyDown(KeyCode.Escape) ||
            Input.GetKeyDown(KeyCode.Home))
        {
            Alert.ShowExitAlert();
        }
    }

    void OnDestroy()
    {
        if (sjPoolManager != null)
            sjPoolManager.Destory();
    }

    #region ===========messages========

    // Game state machine
    public void OnGameStart()
    {
        // Deals the first 10 cards, after which InitMyCards shows tip 5, and shows the trump hint.
        // A trump number of 14 is shown as 1, which NumberToCard turns into "A".
        StartCoroutine(InitMyCards(20f, 0, 10));
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Start);
        DrawScoreBoard();
        int trumpNumber = psd.bankerTrumpNumber == 14 ? 1 : psd.bankerTrumpNumber;
        string cardNumber = NumberToCard(trumpNumber);
        string tipContent = string.Format("本局打{0}", cardNumber);
        // The hint is shown only if it carries a RookieGuide; otherwise it stays inactive.
        GameObject trumpTip = RookieGuide.Instantiate("Prefabs/Game/Text_TrumpTip");
		if (trumpTip != null) {
			trumpTip.SetActive (false);
			RookieGuide guide = trumpTip.GetComponent<RookieGuide> ();
			if (guide != null) {
				trumpTip.transform.localPosition = new Vector3 (0, 85f);
				trumpTip.SetActive (true);
				guide.ShowConstantTip (tipContent);
			}
		}
    }

    #region 引导相关

    /// <summary>
    /// Moves the pointer sprite to this round's position; rounds whose position is Vector3.zero
    /// leave it untouched.
    /// </summary>
    void SetHandGuideSprite()
    {
        if (HandGuideSpritePos[psd.Round] == Vector3.zero)
        {
            return;
        }
        Transform transHandGuide = transform.FindChild("handGuide/guideSprite");
        transHandGuide.gameObject.SetActive(true);
        transHandGuide.localPosition = HandGuideSpritePos[psd.Round];
    }

    /// <summary>
    /// Locks the whole hand, then unlocks only the positions tutorialOutCards lists for this round,
    /// so only the scripted play can be selected.
    /// </summary>
    void SetHandCardEnabled()
    {
        SetHandGuideSprite();
        for (int i = 0; i < myCards.Length; i++)
        {
            myCards[i].bHover = true;
            myCards[i].Disabled = true;
            myCards[i].bSelect = false;
        }
        for (int i = 0; i < tutorialOutCards[psd.Round].Length; i++)
        {
            myCards[tutorialOutCards[psd.Round][i]].bHover = false;
            myCards[tutorialOutCards[psd.Round][i]].Disabled = false;
        }
        UpdateMyCardUI();
    }

    /// <summary>
    /// Label names follow the round, e.g. round 3 gives "Tip Label 31"; rounds outside 1 to 6 are
    /// ignored.
    /// </summary>
    void SetTutorialTipLabelEnabled(bool enabled)
    {
        if (psd.Round > 0 && psd.Round <= 6)
        {
            string tipLabelName = string.Format("Tip Label {0}1", psd.Round);
            transform.Find(tipLabelName).gameObject.SetActive(enabled);
        }
    }

    /// <summary>
    /// Prepares the hand and label only when the local seat is the one to act.
    /// </summary>
    void OnTutorialRoundBegin()
    {
        if (ActiveLocalSeatId == 1)
        {
            SetHandCardEnabled();
            SetTutorialTipLabelEnabled(true);
        }
        
    }

    /// <summary>
    /// Opens the round's closing box, e.g. "Tip Box 31" for round 3; OnTutorialTipBoxClicked hides
    /// it and continues the script.
    /// </summary>
    void OnTutorialRoundEnd()
    {
        string tipBoxName = string.Format("Tip Box {0}1", psd.Round);
        transform.Find(tipBoxName).gameObject.SetActive(true);
    }

    public void OnTutorialTipBoxClicked0()
    {
        transform.Find("Tip Box 01").gameObject.SetActive(false);
        OnTutorialRoundBegin(); 
    }

    public void OnTutorialTipBoxClicked(GameObject obj)
    {
        obj.SetActive(false);
        psd.Continue();
    }

    /// <summary>
    /// Runs when a drag selects at least one card. In play, it replaces the player's choice with
    /// the round's whole scripted set, locks it and points at the play button. While the banker
    /// picks the bottom, it jumps to tip 80. The hand pointer is hidden in every case.
    /// </summary>
    void OnTutorialSelectedOneCard()
    {
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE)
        {
            SetTutorialTipLabelEnabled(false);
            if (ActiveLocalSeatId == 1)
            {
                for (int i = 0; i < tutorialOutCards[psd.Round].Length; i++)
                {
                    myCards[tutorialOutCards[psd.Round][i]].bSelect = true;
                    myCards[tutorialOutCards[psd.Round][i]].Disabled = true;
                }

                transform.Find("PlayCardBtn/Finger").gameObject.SetActive(true);
            }
            
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)
        {
            ShowTips(80);
        }

        UpdateMyCardUI();
        transform.FindChild("handGuide/guideSprite").gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs after each play: the round's cards are unlocked again, and the tip label is shown only
    /// when the local seat acts next. When the trick ends in round 1, 3 or 6, the round's closing
    /// box opens after 1.5 s.
    /// </summary>
    void OnTutorialGiveCard()
    {
        if (ActiveLocalSeatId == 1)
        {
            SetHandCardEnabled();
        }
        SetTutorialTipLabelEnabled(false);
        if (ActiveLocalSeatId == 1)
        {
            SetTutorialTipLabelEnabled(true);
        }

        if (psd.IsFinishThisLound)
        {
            if (psd.Round == 1 || psd.Round == 3 || psd.Round == 6)
            {
                Invoke("OnTutorialRoundEnd", 1.5f);
            }
        }
    }

    void OnConfirmOpppnentCards(int[] cards)
    {
        psd.GameExecuteSetBeneath(cards, 1);
    }

    void OnGiveUpChaoDiClick()
    {
        psd.GameExecuteGiveUpBeneath();
    }

    /// <summary>
    /// Sends the play to psd and hides the finger that OnTutorialSelectedOneCard showed.
    /// </summary>
    void OnOutCardButtonClicked(int[] cardsByte, int remainCardNum)
    {
        psd.GameExecuteGiveCard(cardsByte, remainCardNum);
        transform.Find("PlayCardBtn/Finger").gameObject.SetActive(false);
    }

    void ExitGame()
    {
        psd.ExitGame();
        ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
    }

    #endregion

    /// <summary>
    /// Settlement: shows the banker icon, clock, final score change and bottom cards. The per-seat
    /// score animation follows after 3 s and the result panel after 6 s, while the hand and
    /// small-card pools are emptied at once.
    /// </summary>
    void OnBalance()
    {
        displayingBalance = true;
        DrawBankerIcon();
        DrawClock();
        RemoveAllPopups();
        ShowScoreChange(true, psd.TotalScore, ResultTotal);
        ShowBeneathCards();
        PlayChaoDiSound();
        if (psd.ResultMultyOfBeneathScore > 0 && psd.BeneathScore > 0)
        {
            balanceMultipleSection.gameObject.SetActive(true);
            balanceMultipleLabel.text = psd.ResultMultyOfBeneathScore + "倍";
        }
        Invoke("ShowScoreAnimation", 3f);
        Invoke("ShowGameResult", 6f);
        sjPoolManager.ClearSCardPool();
        sjPoolManager.ClearLCardPool();
    }

    void ShowBeneathUI()
    {
        DrawClock();
        DrawFullScreenMask();
    }

    /// <summary>
    /// 1, 11, 12 and 13 become A, J, Q and K; every other number is shown as digits.
    /// </summary>
    string NumberToCard(int number)
    {
        switch (number)
        {
            case 1: return "A";
            case 11: return "J";
            case 12: return "Q";
            case 13: return "K";
        }
        return number.ToString();
    }

    void RemoveAllPopups()
    {
        var personalInfoScript = UnityEngine.Object.FindObjectOfType<PersonalInfo>();
        if (personalInfoScript != null)
            UIManager.GetInstance().HideWindow(WindowID.WindowID_PersonalInfo);
    }

    #endregion

    #region CORE DATA

    /// <summary>
    /// Anchor for everything drawn per seat. The local seat uses a fixed point just below the
    /// centre, and the other seats an offset from their info panel; any other value gives the
    /// origin. InitPersonalInfoDisplay must have set personalInfoRoots first.
    /// </summary>
    Vector3 GetPlayerElementCenter(int localSeatId)
    {
        switch (localSeatId)
        {
            case 0:
                return personalInfoRoots[0].localPosition + new Vector3(-121, -90, 0);
            case 1:
                return new Vector3(0, -22, 0);
            case 2:
                return personalInfoRoots[2].localPosition + new Vector3(121, -90, 0);
            case 3:
                return personalInfoRoots[3].localPosition + new Vector3(-168, -90, 0);
            default:
                return new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Final score: table points plus the bottom's points times its multiplier, e.g. 60 + 2 * 10 =
    /// 80.
    /// </summary>
    int ResultTotal
    {
        get { return psd.TotalScore + psd.ResultMultyOfBeneathScore * psd.BeneathScore; }
    }

    /// <summary>
    /// True only for the play that takes the score from below 80 to 80 or more, e.g. lastScore 75
    /// and TotalScore 85. The GiveCard message therefore runs GiveCard before DrawScoreBoard raises
    /// lastScore to the new total.
    /// </summary>
    bool ShouldShowPoAnimation
    {
        get { return lastScore < 80 && psd.TotalScore >= 80; }
    }

    /// <summary>
    /// True when the local seat acts and its play is automatic: either the last turn or a single
    /// card left.
    /// </summary>
    bool IsMyLastAutoOutCard()
    {
        return ActiveLocalSeatId == 1 &&
            (psd.GetIsLastTurn() || psd.GetMySelfCards() != null && psd.GetMySelfCards().Length == 1);
    }

    /// <summary>
    /// Seat whose action is awaited in the current status, with seat 1 as the local player. Calling
    /// always counts as the local seat's turn, and statuses without a single actor give 4.
    /// </summary>
    int ActiveLocalSeatId
    {
        get
        {
            switch (psd.GameStatus)
            {
                case ZalnoMex.GAME_STATUS.GS_ANTIBENEATH:
                    return LocalSeatHelper.NextSeat(psd.whoIsAntiBeneath);
                case ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH:
                    return psd.whoIsBanker;
                case ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH:
                    return psd.whoIsOrderer;
                case ZalnoMex.GAME_STATUS.GS_GIVE:
                    return psd.whoisOnTurn;
                case ZalnoMex.GAME_STATUS.GS_ORDER:
                    return 1;
                default:
                    return 4;
            }
        }
    }

    /// <summary>
    /// Reorders the real played cards so that slot i holds the seat NextSeat gives i steps from the
    /// first player, the order the rules facade reads.
    /// </summary>
    int[][] PackRealOutCard()
    {
        int[][] arr = new int[4][];
        for (int i = 0; i < 4; i++)
        {
            arr[i] = psd.m_GetBigRealCards[LocalSeatHelper.NextSeat(psd.whoIsFirst, i)];
        }
        return arr;
    }

    /// <summary>
    /// Entry point for psd's data-layer messages; each case redraws only what its message changes,
    /// and unknown messages are logged.
    /// </summary>
    public void OnMessage(DataLayerMessage type)
    {
        switch (type)
        {
            case DataLayerMessage.Initialize:
                DrawScoreBoard();
                break;

            case DataLayerMessage.GameStart:
                OnGameStart();
                break;

            case DataLayerMessage.Balance:
                OnBalance();
                break;

            case DataLayerMessage.CallOrder:
                DrawScoreBoard(true);
                CallOrder();
                break;

            case DataLayerMessage.SelectOpponentCard:
                // During counter-bottom pick-up the clock is hidden and the bottom UI appears 2 s
                // later; otherwise the UI is shown at once. The cards are handled immediately in
                // both cases.
                if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
                {
                    DrawClock(true);
                    Invoke("ShowBeneathUI", 2f);
                }
                else
                    ShowBeneathUI();
                DelayShowBeneathCard();
                break;

            case DataLayerMessage.ConfirmBeneath:
                DrawClock();
                DrawFullScreenMask();
                ConfirmBeneath();
                break;

            case DataLayerMessage.StartOutCard:
                lastScore = psd.TotalScore;
                StartOutCard();
                break;

            case DataLayerMessage.GiveCard:
                GiveCard();
                DrawClock();
                DrawScoreBoard(true);
                OnTutorialGiveCard();
                break;

            case DataLayerMessage.NewGiveRound:
                // Round 1 begins from the Tip Box 01 click instead.
                if (psd.Round != 1)
                {
                    OnTutorialRoundBegin();
                }
                DrawClock();
                ShowOutCardBar();
                // On the last turn the previous trick and the marker stay on screen.
                if (!psd.GetIsLastTurn())
                {
                    SetBigSpriteVisible(false);
                    ClearOutCards();
                }
                break;

            case DataLayerMessage.TutorialShowTip:
                ShowTips(psd.TipIndex);
                break;

            default:
                Logger.Log("unhandled message " + type);
                break;
        }
    }

    #endregion
	
    #region TOP BAR

    Transform scoreBoard;
    UILabel[] sidesLabel;
    UILabel[] sidesLevelLabel;
    UISprite[] sidesMainSuitPattern;
    Transform scoreSection;
    Transform multipleSection;
    /// <summary>
    /// Last multiple and score shown. DrawScoreBoard uses them to decide whether to animate a
    /// change, and ShouldShowPoAnimation to detect the crossing of 80.
    /// </summary>
    int lastMultiple;
    int lastScore;

    /// <summary>
    /// The exit button reports the tutorial as abandoned and loads the XuanChang scene.
    /// </summary>
    void InitExitButton()
    {
        UIButton _exitBtn = this.transform.Find("XiaLaButton").GetComponent<UIButton>();
        _exitBtn.onClick.Add(new EventDelegate(() =>
        {
            GameManager.GetTsdkManager().ReportRookieGiveUp();
            ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
        }));
    }

    void InitScoreBoard()
    {
        multipleSection = this.transform.Find("chaodi/beishu/Label");
        scoreBoard = this.transform.Find("DuiJuBox");
        sidesLabel = new UILabel[] { scoreBoard.Find("Label_w").GetComponent<UILabel>(), scoreBoard.Find("Label_d").GetComponent<UILabel>() };
        sidesLevelLabel = new UILabel[] { scoreBoard.Find("Label_wofang").GetComponent<UILabel>(), scoreBoard.Find("Label_duifang").GetComponent<UILabel>() };
        sidesMainSuitPattern = new UISprite[] { scoreBoard.Find("Sprite_wofang").GetComponent<UISprite>(), scoreBoard.Find("Sprite_duifang").GetComponent<UISprite>() };
        scoreSection = scoreBoard.Find("Label_this_score");
    }

    void ResetScoreBoard()
    {
        scoreBoard.gameObject.SetActive(false);
        multipleSection.GetComponent<UILabel>().text = psd.MultipleNow.ToString();
        lastScore = psd.TotalScore;
        lastMultiple = psd.MultipleNow;
    }

    /// <summary>
    /// Off the table, the board is hidden and the last values are reset. Otherwise each side's
    /// labels get a gradient when that side holds the bank (neither while whoIsBanker is 4), and
    /// changes animate only when requested. A multiple going from 2 to 4 floats "×2". The suit
    /// sprite is drawn on the banker's side when m_OrderValue is set and whoIsBanker is 1 to 3.
    /// </summary>
    void DrawScoreBoard(bool shouldPlayScoreAndMultipleAnimation = false)
    {
        if (!psd.OnTable)
        {
            ResetScoreBoard();
            return;
        }
        scoreBoard.gameObject.SetActive(true);
        bool isOurSide = LocalSeatHelper.IsOurSide(psd.whoIsBanker);
        bool[] sideArray = new bool[] { psd.whoIsBanker == 4 ? false : isOurSide, psd.whoIsBanker == 4 ? false : !isOurSide };
        for (int i = 0; i < 2; i++)
        {
            sidesLabel[i].applyGradient = sideArray[i];
            sidesLevelLabel[i].applyGradient = sideArray[i];
        }
        if (shouldPlayScoreAndMultipleAnimation)
        {
            if (lastScore != psd.TotalScore)
                ShowScoreChange(false, lastScore, psd.TotalScore);
            if (lastMultiple != 0 && lastMultiple != psd.MultipleNow)
                ShowScoreOrMultipleChange(multipleSection, "×" + psd.MultipleNow / lastMultiple, psd.MultipleNow, new Vector3(0, 121, 0));
        }
        else
        {
            scoreSection.GetComponent<UILabel>().text = psd.TotalScore.ToString();
            multipleSection.GetComponent<UILabel>().text = psd.MultipleNow.ToString();
        }
        lastScore = psd.TotalScore;
        lastMultiple = psd.MultipleNow;

        sidesLevelLabel[0].text = NumberToCard(psd.OurLevel);
        sidesLevelLabel[1].text = NumberToCard(psd.OtherLevel);
        sidesMainSuitPattern[0].gameObject.SetActive(false);
        sidesMainSuitPattern[1].gameObject.SetActive(false);
        if (psd.m_OrderValue != -1 && 0 < psd.whoIsBanker && psd.whoIsBanker < 4)
        {
            var names = new string[] { "NT_right", "heitao_right", "hongtao_right", "meihua_right", "fangkuai_right" };
            // names is indexed by m_OrderShape 0 to 4; an order value of 14 uses a separate sprite
            // whatever the shape.
            string file = psd.m_OrderValue != 14 ? names[psd.m_OrderShape] : "NT_rights";
            int index = isOurSide ? 0 : 1;
            sidesMainSuitPattern[index].gameObject.SetActive(true);
            sidesMainSuitPattern[index].spriteName = file;
        }
    }

    /// <summary>
    /// Floats "+N分" toward the score label, e.g. 30 to 45 gives "+15分"; an unchanged score shows
    /// nothing. The score sound is skipped for the result, on the last turn and when the po effect
    /// plays.
    /// </summary>
    void ShowScoreChange(bool isResultScore, int from, int to)
    {
        int scoreChange = to - from;
        // show total score
        Vector3 localPos = isResultScore ? new Vector3(0, 163, 0) : new Vector3(0, 121, 0);
        if (scoreChange != 0)
        {
            ShowScoreOrMultipleChange(scoreSection, "+" + scoreChange + "分", to, localPos);
            if (!isResultScore && !psd.GetIsLastTurn() && !ShouldShowPoAnimation)
            {
                GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Score);
            }
        }
    }

    /// <summary>
    /// Adds the floating label and tweens it to label. When the tween ends, it shows label's
    /// douzi_jia child, writes number into label after 0.5 s and destroys the floating object.
    /// </summary>
    void ShowScoreOrMultipleChange(Transform label, string str, int number, Vector3 pos)
    {
        GameObject obj = NGUITools.AddChild(this.gameObject, GameManager.GetResManager ().LoadResource<GameObject> ("Prefabs/Prefabs_effects/jiafen_Label"));
        obj.transform.localPosition = pos;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<TweenTransform>().to = label;
        obj.transform.FindChild("GameObject/jiafen_Label").GetComponent<UILabel>().text = str;
        var tween = obj.GetComponent<TweenTransform>();
        EventDelegate.Set(tween.onFinished, () =>
        {
            label.Find("douzi_jia").gameObject.SetActive(true);
            StartCoroutine(ChangeScoreOrMultiple(label, number));
            Destroy(obj);
            obj = null;
        });
    }

    IEnumerator ChangeScoreOrMultiple(Transform label, int number)
    {
        yield return new WaitForSeconds(.5f);
        label.GetComponent<UILabel>().text = number.ToString();
    }

    #endregion

    #region OTHER

    GameObject[] bankerIconObjs;
    GameObject fullScreenMask;
    UILabel timeLabel;
    Transform balanceMultipleSection;
    UILabel balanceMultipleLabel;
    int lastApnState;
    UISprite networkSign;
    public Texture2D guestTexture;
    Transform[] personalInfoRoots;
    UILabel[] nickNames = new UILabel[4];
    UILabel[] beans = new UILabel[4];
    UIButton[] avatarButtons = new UIButton[4];
    UITexture[] avatars = new UITexture[4];
    Transform clockSection;
    Transform clock;
    UILabel clockNumberLabel;
    float lastClockNumber;
    /// <summary>
    /// Clock offsets from each seat's centre, indexed by local seat.
    /// </summary>
    readonly Vector3[] clockOnDeskOffset = new Vector3[] {
        new Vector3(-25f, -60f, 0), new Vector3(0, -60f, 0),
        new Vector3(25f, -60f, 0), new Vector3(65f, -60f, 0)
    };
    bool displayingBalance;
    bool hasShowShareOnce;
    GameObject gameBalancePanel;

    /// <summary>
    /// Caches the banker icons Zhuang0 to Zhuang3 by local seat and starts a once-per-second
    /// refresh of the time label.
    /// </summary>
    void InitOtherElements()
    {
        bankerIconObjs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bankerIconObjs[i] = transform.Find("Zhuang" + i).gameObject;
        }

        fullScreenMask = transform.Find("FullScreenMasker").gameObject;
        timeLabel = transform.Find("Time/TimeLabel").GetComponent<UILabel>();
        InvokeRepeating("UpdateTimeDisplay", 0f, 1f);
        balanceMultipleSection = this.transform.Find("BeishuSprite");
        balanceMultipleLabel = balanceMultipleSection.Find("BeishuLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// The mask covers the screen only while the local seat is picking up the bottom.
    /// </summary>
    void DrawFullScreenMask()//屏幕遮罩层
    {
        fullScreenMask.gameObject.SetActive((psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH ||
            psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH) && ActiveLocalSeatId == 1);
    }

    void DrawBankerIcon()//庄家图标显示
    {
        for (int i = 0; i < 4; i++)
        {
            bankerIconObjs[i].gameObject.SetActive(psd.OnTable && i == psd.whoIsBanker);
            bankerIconObjs[i].gameObject.transform.Find("zhuangjia").gameObject.SetActive(psd.OnTable && i == psd.whoIsBanker);
        }
    }

    void UpdateTimeDisplay()
    {
        timeLabel.text = System.DateTime.Now.ToString("HH:mm");
    }

    void InitNetworkStateDisplay()
    {
        networkSign = transform.Find("Time/NetworkChange").GetComponent<UISprite>();
        NetworkChangeNotify();
    }

    void UpdateNetworkState()
    {
        if (lastApnState != LocalStorage.CurrentApn)
            NetworkChangeNotify();
    }

    /// <summary>
    /// Picks the sprite from the APN value: below 3 the value is appended, so 1 gives
    /// "NetworkChange1", and 3 or above uses "NetworkChange2". lastApnState lets UpdateNetworkState
    /// call this only when the value changes.
    /// </summary>
    void NetworkChangeNotify()
    {
        Logger.Log("NetworkChangeNotify:" + LocalStorage.CurrentApn);
        var sb = new System.Text.StringBuilder();
        sb.Append("NetworkChange");
        sb.Append(LocalStorage.CurrentApn);
        networkSign.spriteName = LocalStorage.CurrentApn < 3 ? sb.ToString() : "NetworkChange2";
        lastApnState = LocalStorage.CurrentApn;
    }

    /// <summary>
    /// personalInfoRoots is in local seat order, as used by GetPlayerElementCenter. Only seat 1 is
    /// filled here, with the local user's name, coins and avatar; clicking that avatar opens the
    /// user's own info window.
    /// </summary>
    void InitPersonalInfoDisplay()
    {
        personalInfoRoots = new Transform[] {
            transform.Find("youbian"), transform.Find("xiabian"),
            transform.Find("zuobian"), transform.Find("shangbian")
        };

        for (int i = 0; i != personalInfoRoots.Length; ++i)
        {
            nickNames[i] = personalInfoRoots[i].Find("Label(name)").GetComponent<UILabel>();
            beans[i] = personalInfoRoots[i].Find("Label(dou)").GetComponent<UILabel>();
            avatarButtons[i] = personalInfoRoots[i].Find("Sprite").GetComponent<UIButton>();
            avatars[i] = personalInfoRoots[i].Find("Sprite/Sprite(face)/Texture").GetComponent<UITexture>();
        }
        beans[1].text = GetBeanString(LocalStorage.Coin);
        avatarButtons[1].onClick.Add(new EventDelegate(() =>
        {
            RankingPersonalInfoWrapper.Instantiate(LocalStorage.Uin, LocalStorage.NickString, LocalStorage.AvatarUrl, LocalStorage.VipStatus.Value.isQQVip, LocalStorage.VipStatus.Value.isSuperVip, false, PlayerType.Myself, TSDKPlatform.NotSpecified);
        }));
        nickNames[1].text = LocalStorage.NickString;
        if (LoginManager.IsGuest)
            avatars[1].mainTexture = guestTexture;
        else
            ImageProvider.Instance.SetRemoteImage(avatars[1], LocalStorage.AvatarUrl, false);
    }

    /// <summary>
    /// Large amounts are shortened to two truncated decimals: 123456789 becomes 1.23亿 and 12345
    /// becomes 1.23万. Null shows "-".
    /// </summary>
    string GetBeanString(long? bean)
    {
        if (bean == null)
            return "-";
        if (bean >= 100000000L)
        {
            double tmp = bean.Value / 1000000L / (double)100;
            return tmp + "亿";
        }
        if (bean >= 10000L)
        {
            double tmp = bean.Value / 100L / (double)100;
            return tmp + "万";
        }
        return bean.Value + "";
    }

    void InitClock()
    {
        clockSection = transform.Find("Timer");
        clock = clockSection.Find("Timer");
        clockNumberLabel = clock.Find("Timer(Label)").GetComponent<UILabel>();
        ResetClock();
    }

    /// <summary>
    /// Leaves the clock hidden, its tween rewound and stopped, and the time-over state off.
    /// </summary>
    void ResetClock()
    {
        clockSection.gameObject.SetActive(false);
        clock.GetComponent<TweenRotation>().ResetToBeginning();
        clock.GetComponent<TweenRotation>().enabled = false;
        clock.GetComponent<Animator>().SetBool("isTimeOver", false);
    }

    /// <summary>
    /// Runs every frame while the clock is visible. The clock shakes at 5 or below, and the
    /// animator flags time over from 1 to 5. On each new value during the local player's turn in
    /// GS_GIVE, 5 plays the clock sound and 4 to 1 the reminder. lastClockNumber makes each sound
    /// play once per value.
    /// </summary>
    void SetClockNumber()
    {
        if (clockSection.gameObject.activeSelf)
        {
            TweenRotation rotation = clock.GetComponent<TweenRotation>();
            if (psd.TimerNum <= 5)
            {
                rotation.enabled = true;
            }
            else
            {
                rotation.enabled = false;
                rotation.ResetToBeginning();
            }
            clock.GetComponent<Animator>().SetBool("isTimeOver", psd.TimerNum <= 5 && psd.TimerNum > 0);
            clockNumberLabel.text = psd.TimerNum.ToString("00");
            if (lastClockNumber != psd.TimerNum)
            {
                lastClockNumber = psd.TimerNum;
                if (psd.TimerNum == 5)
                {
                    if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE &&
                        psd.whoisOnTurn == 1)
                    {
                        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Clock);
                    }
                }
                else if (psd.TimerNum > 0 && psd.TimerNum < 5)
                {
                    if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE &&
                        psd.whoisOnTurn == 1)
                    {
                        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Remind);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hidden when forced, inactive, uninitialised or settling, while the local seat is trusted in
    /// play, and on automatic or last turns. Calling and the local counter-bottom turn put it in
    /// the top bar. Picking the bottom puts it in the top bar for the local seat and beside the
    /// picker's seat otherwise; every other case puts it beside the acting seat.
    /// </summary>
    void DrawClock(bool forceHide = false)
    {
        if (forceHide || (!psd.ClockActive) || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_UNINITIALIZED || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE)
        {
            clockSection.gameObject.SetActive(false);
            return;
        }
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && psd.IsTrust() && ActiveLocalSeatId == 1)
        {
            clockSection.gameObject.SetActive(false);
            return;
        }
        if (IsMyLastAutoOutCard() || psd.GetIsLastTurn())
        {
            clockSection.gameObject.SetActive(false);
            return;
        }
        clockSection.gameObject.SetActive(true);
        // 顶栏处叫牌计时器定位
        if ((psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER) || ((psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH) && ActiveLocalSeatId == 1))
        {
            clockSection.localPosition = new Vector3(-337, -72, 0);
        }
        // 顶栏处底牌计时器定位
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
        {
            if (ActiveLocalSeatId == 1)
            {
                clockSection.localPosition = new Vector3(94, 98, 0);
            }
            else
            {
                // ActiveLocalSeatId must be 0 to 3 here, the range of clockOnDeskOffset.
                clockSection.localPosition = GetPlayerElementCenter(ActiveLocalSeatId) + clockOnDeskOffset[ActiveLocalSeatId];
            }
        }
        // 其他摆放在出牌阶段计时器
        else
        {
            clockSection.localPosition = GetPlayerElementCenter(ActiveLocalSeatId) + clockOnDeskOffset[ActiveLocalSeatId];
        }
    }

    /// <summary>
    /// Plays only when the bottom carried a multiplier. The failed-counter line plays if the bottom
    /// scored and the failed-decline line if not, each in one of two variants chosen by whether the
    /// previous banker was on the local side.
    /// </summary>
    void PlayChaoDiSound()
    {
        TSoundKindType _kindFilePath = GetFilePathByGender(1);
        bool previousIsDefender = psd.ResultMultyOfBeneathScore > 0;
        if (previousIsDefender)
        {
            bool win = LocalSeatHelper.IsOurSide(psd.whoPreviousBanker);
            if (!win)
                GameTools.PlaySound(_kindFilePath, psd.BeneathScore > 0 ? TSoundType.kGenderSound_Chaodi_Failed : TSoundType.kGenderSound_BuChaodi_Failed);
            else
                GameTools.PlaySound(_kindFilePath, psd.BeneathScore > 0 ? TSoundType.kGenderSound_Chaodi_Failed2 : TSoundType.kGenderSound_BuChaodi_Failed2);
        }
    }
    /// <summary>
    /// For each seat, a score of 0 or less uses DeleteMoney with the plain number, and a positive
    /// one uses AddMoney with a plus sign, so 30 becomes "+30". Each label sits at the seat's
    /// centre plus balanceScoreAnimationOffset.
    /// </summary>
    void ShowScoreAnimation()
    {
        GameObject AddMoney_prefab = GameManager.GetResManager ().LoadResource<GameObject> ("Prefabs/Prefabs_effects/AddMoney");
        GameObject DeleteMoney_prefab = GameManager.GetResManager ().LoadResource<GameObject> ("Prefabs/Prefabs_effects/DeleteMoney");
        SetBigSpriteVisible(false);
        ClearOutCards();
        for (int i = 0; i < 4; ++i)
        {
            int score = psd.GetResultScoreOrMoneyByLocalSeatID(i);
            GameObject obj = NGUITools.AddChild(this.gameObject, (score <= 0) ? DeleteMoney_prefab : AddMoney_prefab);
            obj.GetComponentInChildren<UISprite>().enabled = true;
            obj.GetComponentInChildren<UILabel>().text = (score <= 0) ? score.ToString() : "+" + score;
            obj.transform.localPosition = GetPlayerElementCenter(i) + balanceScoreAnimationOffset[i];
        }
    }

    public void ShowGameResult()
    {
        balanceMultipleSection.gameObject.SetActive(false);
        RemoveAllPopups();
        DisplayBigBalance();
    }

    /// <summary>
    /// Banker icon positions on the result panel, indexed by local seat.
    /// </summary>
    readonly Vector3[] balanceBankerIconPosition = new Vector3[] {
        new  Vector3(432, -33, 0), new  Vector3(-4, -33, 0),
        new  Vector3(432, -74, 0), new Vector3(-4, -74, 0)
    };

    readonly Vector3[] balanceScoreAnimationOffset = new Vector3[] {
        new Vector3(-160f, 0, 0), new Vector3(-54f, -180f, 0),
        new Vector3(54f, 0, 0), new Vector3(-54f, 0, 0)
    };

    /// <summary>
    /// Builds the result panel: level gain, score, coin change, names, and the previous banker's
    /// icon and levels. BalanceAnimation then tweens the levels to their new values after 2 s.
    /// </summary>
    void DisplayBigBalance()
    {
        Logger.Log("gamebalance begin");
        bool isWin = true;
        GameObject effect = null;
		if (isWin) {
			effect = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/TutorialGameWin");
		} else {
			effect = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/GameLose");
		}
		if ((bool)effect) {
			gameBalancePanel = NGUITools.AddChild (this.gameObject, effect);
			if ((bool)gameBalancePanel) {
				gameBalancePanel.transform.FindChild ("tuichuButton").gameObject.SetActive (false);
			}
		}

        TSoundType fileType = isWin ? TSoundType.kGameSound_GameWin : TSoundType.kGameSound_GameLose;
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, fileType);
        if (null == gameBalancePanel)//游戏结束结算界面
            return;

        if (isWin)
        {
            var sjLabel = gameBalancePanel.transform.Find("shengji/shengjiLabel").GetComponent<UILabel>();
            sjLabel.gameObject.transform.parent.gameObject.SetActive(false);
            var sjsprite = gameBalancePanel.transform.Find("tiaofuSprite/xiaoGuang").GetComponent<UISprite>();//小光
            // When the previous banker was on the local side and ResultTotal is below 40, the
            // sprite becomes daguang at 0 and xiaoguang otherwise.
            if (LocalSeatHelper.IsOurSide(psd.whoPreviousBanker) && ResultTotal < 40)
            {
                sjsprite.spriteName = ResultTotal == 0 ? "daguang" : "xiaoguang";//小光
            }
            else
            {
                sjsprite.gameObject.SetActive(false);
            }
            // Levels wrap at 13: going from 12 to 2 gives (2 - 12 + 13) % 13 = 3, shown as 升3级; a
            // gain of 0 hides the label.
            var upLevelNum = (psd.OurLevel - psd.OurLastLevel + 13) % 13;
            sjLabel.transform.parent.gameObject.SetActive(upLevelNum != 0);
            sjLabel.text = "升" + upLevelNum + "级";
            // 显示分享相关按钮
            ShowShareElements();
        }
        var scoreLabel = gameBalancePanel.transform.Find("tiaofuSprite/ScoreLabel").GetComponent<UILabel>();
        scoreLabel.text = ResultTotal.ToString();
        Logger.Log("结算：倍数" + psd.ResultMultyOfBeneathScore + " 底分" + psd.BeneathScore + " 当前" + psd.TotalScore);

        var _isMatch = false;
        gameBalancePanel.transform.Find("tiaofuSprite/piaofen").GetComponent<UISprite>().enabled = !_isMatch;
        var moneyLabel = gameBalancePanel.transform.Find("tiaofuSprite/money_scoreLabel").GetComponent<UILabel>();
        var getScore = psd.GetResultScoreOrMoneyByLocalSeatID(1);
        // Negative amounts show "- " with the absolute value; all others show "+ ".
        var text = getScore < 0 ? "- " + System.Math.Abs(getScore) : "+ " + getScore;
        if (_isMatch)
            text += "积分";
        moneyLabel.text = text;

        var temp = PlayerDataMgr.Instance.M_PlayerData;
        var nameLabels = new UILabel[] {
            gameBalancePanel.transform.Find("wenzi0_2/LabelName0").GetComponent<UILabel>(),
            gameBalancePanel.transform.Find("wenzi1_3/LabelName1").GetComponent<UILabel>(),
            gameBalancePanel.transform.Find("wenzi0_2/LabelName2").GetComponent<UILabel>(),
            gameBalancePanel.transform.Find("wenzi1_3/LabelName3").GetComponent<UILabel>()
        };

        // Only seat 1 shows the local user's nickname; the other three labels get fixed text.
        nameLabels[1].text = LocalStorage.NickString;
        nameLabels[3].text = "张三丰";
        nameLabels[0].text = "刘明远";
        nameLabels[2].text = "陈思齐";

        bool ourSidePreviousBanker = LocalSeatHelper.IsOurSide(psd.whoPreviousBanker);
        nameLabels[1].applyGradient = nameLabels[3].applyGradient = ourSidePreviousBanker;
        nameLabels[0].applyGradient = nameLabels[2].applyGradient = !ourSidePreviousBanker;
        var banker = gameBalancePanel.transform.Find("Zhuang");
        // If the previous banker is out of range, the error is logged and the icon stays where it
        // was.
        try
        {
            banker.localPosition = balanceBankerIconPosition[psd.whoPreviousBanker];
        }
        catch(Exception exp)
        {
            Logger.Log("DisplayBigBalance Exception:" + exp.Message);
        }
        banker.gameObject.SetActive(true);
        var playingLevel = gameBalancePanel.transform.Find("wenzi1_3/Level").GetComponent<UILabel>();
        var otherLevel = gameBalancePanel.transform.Find("wenzi0_2/Level").GetComponent<UILabel>();
        playingLevel.text = NumberToCard(psd.OurLastLevel);
        playingLevel.applyGradient = ourSidePreviousBanker;
        otherLevel.text = NumberToCard(psd.OtherLastLevel);
        otherLevel.applyGradient = !ourSidePreviousBanker;

        Invoke("BalanceAnimation", 2.0f);
        SetBalanceContinueButtonEvent();
    }

    /// <summary>
    /// Tweens both level labels from the last value to the current one over one second, and moves
    /// the banker icon to the new banker when whoIsBanker is below 4.
    /// </summary>
    void BalanceAnimation()
    {
        bool ourSide = true;
        if (null == gameBalancePanel || null == psd)
            return;
        var playingLevel = gameBalancePanel.transform.Find("wenzi1_3/Level");
        var otherLevel = gameBalancePanel.transform.Find("wenzi0_2/Level");
        playingLevel.GetComponent<TweenNumber>().fromToValue(psd.OurLastLevel, psd.OurLevel, 1.0f);

        otherLevel.GetComponent<TweenNumber>().fromToValue(psd.OtherLastLevel, psd.OtherLevel, 1.0f);
        playingLevel.GetComponent<UILabel>().applyGradient = ourSide;

        otherLevel.GetComponent<UILabel>().applyGradient = !ourSide;
        if (psd.whoIsBanker < 4)
        {
            try
            {
                gameBalancePanel.transform.Find("Zhuang").localPosition = balanceBankerIconPosition[psd.whoIsBanker];
            }
            catch(Exception exp)
            {
                Logger.Log("BalanceAnimation Exception:" + exp.Message);
            }
        }

        var nameLabels = new UILabel[] {
            gameBalancePanel.transform.Find("wenzi0_2/LabelName0").GetComponent<UILabel>(),
            gameBalancePanel.transform.Find("wenzi1_3/LabelName1").GetComponent<UILabel>(),
            gameBalancePanel.transform.Find("wenzi0_2/LabelName2").GetComponent<UILabel>(),
            gameBalancePanel.transform.Find("wenzi1_3/LabelName3").GetComponent<UILabel>()
        };

        nameLabels[1].applyGradient = nameLabels[3].applyGradient = ourSide;
        nameLabels[0].applyGradient = nameLabels[2].applyGradient = !ourSide;
    }

    /// <summary>
    /// The continue button reports and shows the award layer only when the server has set both
    /// flags, GameAmount is 0 and M81Stat is 2. In every other case it marks the tutorial as ended
    /// and loads XuanChang.
    /// </summary>
    void SetBalanceContinueButtonEvent()
    {
        gameBalancePanel.transform.Find("jixuBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            if (LocalStorage.IsStatSetBySvr && LocalStorage.IsAmountSetBySvr)
            {
                if (LocalStorage.GameAmount == 0 && LocalStorage.M81Stat == 2)
                {
                    GameManager.GetTsdkManager().ReportRookieGiveUp();
                    ShowTutorialAcceptAward();
                }
                else
                {
                    LocalStorage.IsShowTutorialEnd = true;
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                }
            }
            else
            {
                LocalStorage.IsShowTutorialEnd = true;
                ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
            }
        }));
    }

    void ShowTutorialAcceptAward()
    {
        Destroy(gameBalancePanel);
        TutorialAcceptAward.ShowAcceptLayer();
    }

    void SetBalanceBackButtonEvent()
    {
        gameBalancePanel.transform.Find("tuichuButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
        }));
    }

    /// <summary>
    /// A seat wins when its result score or money is above 0.
    /// </summary>
    bool IsWinner(int localSeatId)
    {
        return psd.GetResultScoreOrMoneyByLocalSeatID(localSeatId) > 0;
    }

    /// <summary>
    /// Hides the share button and moves the continue button to a fixed position.
    /// </summary>
    void ShowShareElements()
    {
        UIButton shareButton = gameBalancePanel.transform.Find("xuanyaoBtn").GetComponent<UIButton>();
        Transform continueButton = gameBalancePanel.transform.Find("jixuBtn");
        NGUITools.SetActive(shareButton.gameObject, false);
        continueButton.localPosition = new Vector3(209, -201, 0f);
    }

    #endregion
}
