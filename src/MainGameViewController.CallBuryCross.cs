/*
 * Deals and redraws the local hand and drives the card-game phases that follow it: calling a
 * trump, burying the bottom cards, the five-card cross exchange, and wiring the multiple-choice
 * buttons. The dealing coroutines rebuild the shared myCards array card by card and feed each byte
 * into psd's counters. SetCallTpyeUI reads those counters to decide which call buttons show.
 * CallOrder, DelayShowBeneathCard, ConfirmBeneath and the cross methods then react to psd's game
 * status and seat fields. The cross UI is created on demand by InitCrossUI, reused while it
 * exists, and destroyed by UpdateCrossUIAndCards once the status leaves GS_CROSS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ValviDor.MainGame;
using ValviDor.Model;
using UnityEngine;

public partial class MainGameViewController : MonoBehaviour
{
    /// <summary>
    /// Coroutine that rebuilds myCards from psd's first-dealt card list. Cards that fall before a
    /// time-based cutoff are added at once; the rest are added one at a time with a sound and a
    /// delayDealCardTime pause. This lets a late start skip the part of the deal already over. It
    /// ends by calling OnDrawCardFinished.
    /// </summary>
    IEnumerator InitMyCards(float _leftTime)
    {
        Prompt.ClearAll();
        // Marks every guide index as done, both in memory and in PlayerPrefs under
        // "GuideTimesBool" plus the index, stored as 1.
        for (int i = 0; i < IsGuideTimes.Length; i++)
        {
            IsGuideTimes[i] = true;
            PlayerPrefsHelper.SetInt("GuideTimesBool" + i, 1);
        }
        // Match rooms deal at a fixed 0.24 seconds per card; other rooms keep whatever
        // delayDealCardTime already holds.
        if (psd.isMatchRoom)
            delayDealCardTime = 0.24f;
        List<byte> listFirstSendCard = psd.GetListFirstSendCards();
        // Ten seconds come off the remaining time. What is left is the budget for animated
        // dealing; it can be zero or negative.
        float leftTime = _leftTime - 9 - 1;
        if (psd.isMatchRoom)
        {
            // Only the exact starting value (16 in match rooms, 20 otherwise) gets the 0.6 second
            // pause; any other value starts dealing after a zero-length wait.
            if (_leftTime == 16)
            {
                yield return new WaitForSeconds(0.6f); //发牌读此数据要根据数据重连时间调整
            }
            else
                yield return new WaitForSeconds(0f); //发牌读此数据要根据数据重连时间调整
        }
        else
        {
            if (_leftTime == 20)
            {
                yield return new WaitForSeconds(0.6f); //发牌读此数据要根据数据重连时间调整
            }
            else
                yield return new WaitForSeconds(0f); //发牌读此数据要根据数据重连时间调整
        }
        // The call bar is shown before any card arrives, so its buttons can update as each
        // animated card lands.
        callOrderBar.SetActive(true);
        // Index of the first card to animate. Example: leftTime 6 with a 0.24 delay gives
        // RoundToInt(25) = 25. A 25-card list then gets index 0, so every card animates. A
        // negative leftTime gives an index above Count, so no card animates and the whole hand
        // appears at once.
        int leftCardsIndex = listFirstSendCard.Count - Mathf.RoundToInt(leftTime / delayDealCardTime);
        // The hand and psd's counters are reset first, so a second run rebuilds the hand instead
        // of adding onto an earlier one.
        myCards = null;
        psd.ClearMasterNum();
        psd.ResetDeputyShapeNum();
        for (int i = 0; i < listFirstSendCard.Count; i++)
        {
            // Animated branch. Call buttons refresh after every card, so a call option appears as
            // soon as the card that allows it is dealt.
            if (i >= leftCardsIndex)
            {
                UpCard card = UpCardTools.ByteToCard(listFirstSendCard[i]);
                myCards = UpCardTools.AddNewInCards(card, myCards);

                psd.UpdateMasterNumAndJudgeCall(listFirstSendCard[i]);
                psd.UpdateDeputyShapeNum(listFirstSendCard[i]);
                UpdateMyCardUI();

                SetCallTpyeUI();

                GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_SendCard);

                // The timed wait is followed by an end-of-frame wait, so each card costs slightly
                // more than delayDealCardTime.
                yield return new WaitForSeconds(delayDealCardTime);
                yield return new WaitForEndOfFrame();
            }
            else
            {
                // Silent branch. It still feeds psd's counters, so the call options computed for
                // later cards include these earlier ones, but it plays no sound and does not
                // refresh the call buttons.
                UpCard card = UpCardTools.ByteToCard(listFirstSendCard[i]);
                myCards = UpCardTools.AddNewInCards(card, myCards);

                psd.UpdateMasterNumAndJudgeCall(listFirstSendCard[i]);
                psd.UpdateDeputyShapeNum(listFirstSendCard[i]);
                UpdateMyCardUI();
            }
        }
        // This final refresh covers the case where every card took the silent branch.
        SetCallTpyeUI();
        if (myCards != null)
        {
            Logger.Log(string.Format("sum:{0},finish give card", myCards.Length));
        }
        // This is reached only when the loop completes. If the coroutine is stopped mid-deal, it
        // never runs.
        OnDrawCardFinished();
    }
    /// <summary>
    /// Find-friend deal. Only one second is taken off the remaining time, and the 0.6 second pause
    /// is unconditional. No call bar, call buttons or guide flags are touched, and nothing runs
    /// after the loop. Cards before the cutoff are added silently, and the hand is redrawn only
    /// when an animated card lands.
    /// </summary>
    IEnumerator InitFindFriendCards(float _leftTime)
    {
        myCards = null;
        float leftTime = _leftTime - 1;
        List<byte> listFirstSendCard = psd.GetListFirstSendCards();
        yield return new WaitForSeconds(0.6f);
        // Example: leftTime 9 with a 0.24 delay gives RoundToInt(37.5) = 38 animated cards,
        // counted back from the end of the list.
        int leftCardsIndex = listFirstSendCard.Count - Mathf.RoundToInt(leftTime / delayDealCardTime);
        psd.ClearMasterNum();
        psd.ResetDeputyShapeNum();
        for (int i = 0; i < listFirstSendCard.Count; i++)
        {
            if (i >= leftCardsIndex)
            {
                UpCard card = UpCardTools.ByteToCard(listFirstSendCard[i]);
                myCards = UpCardTools.AddNewInCards(card, myCards);

                psd.UpdateMasterNumAndJudgeCall(listFirstSendCard[i]);
                psd.UpdateDeputyShapeNum(listFirstSendCard[i]);
                UpdateMyCardUI();

                GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_SendCard);

                yield return new WaitForSeconds(delayDealCardTime);
                yield return new WaitForEndOfFrame();
            }
            else
            {
                UpCard card = UpCardTools.ByteToCard(listFirstSendCard[i]);
                myCards = UpCardTools.AddNewInCards(card, myCards);

                psd.UpdateMasterNumAndJudgeCall(listFirstSendCard[i]);
                psd.UpdateDeputyShapeNum(listFirstSendCard[i]);
            }
        }
    }
    #region //叫牌相关

    /// <summary>
    /// Shows each of the five call buttons according to the matching flag from psd.GetCanCall(),
    /// which is re-read on every pass and needs at least five entries. It then switches between the
    /// liangZhu and chaoDi panels by game status. Any other status leaves both panels as they were.
    /// </summary>
    void SetCallTpyeUI()
    {
        for (int i = 0; i < 5; i++)
        {
            callOrderBtn[i].gameObject.SetActive(psd.GetCanCall()[i]);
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
    /// Both label rows get the same value, column 0 of deputyShapeNum, for each of the four shapes.
    /// The before and behind labels therefore never differ.
    /// </summary>
    void SetCallBarShapeNum()
    {
        for (int i = 0; i < 4; i++)
        {
            callOrderShapeNumBehind[i].text = psd.deputyShapeNum[i, 0].ToString();
            callOrderShapeNumBefore[i].text = psd.deputyShapeNum[i, 0].ToString();
        }
    }

    /// <summary>
    /// Reacts to a new call. It places an effect next to the caller, picks a sound and effect by
    /// the kind of call, then clears the pools, redraws the shown order card and the hand, and
    /// refreshes the call buttons.
    /// </summary>
    void CallOrder()
    {
        int whoIsOrderer = psd.whoIsOrderer;
        int m_OrderShape = psd.m_OrderShape;
        int m_LastOrderShape = psd.m_LastOrderShape;
        int m_LastOrderCardNum = psd.m_LastOrderCardNum;
        int whoIsLastOrderer = psd.whoIsLastOrderer;
        int orderPlayerX;
        int orderPlayerY;
        GameObject effect;
        TSoundKindType callGender;
        // The seat's centre is truncated to whole units. The adjustments below shift the effect
        // away from the seat by a seat-specific amount.
        orderPlayerX = (int)GetPlayerElementCenter(whoIsOrderer).x;
        orderPlayerY = (int)GetPlayerElementCenter(whoIsOrderer).y;
        effect = null;
        callGender = GetFilePathByGender(whoIsOrderer);
        // Seat 1 moves up 180. Seats 0 and 3 move left by 2.8 and 2 card widths, and seat 2 moves
        // right by 2.8. Example: with a cardWidth of 100, seat 0's effect sits 280 to the left of
        // its centre.
        if (whoIsOrderer == 1)
        {
            orderPlayerY += 180;
        }
        if (whoIsOrderer == 0)
        {
            orderPlayerX += (int)(-2.8f * OutCardGameObject.cardWidth);
        }
        if (whoIsOrderer == 2)
        {
            orderPlayerX += (int)(2.8f * OutCardGameObject.cardWidth);
        }
        if (whoIsOrderer == 3)
        {
            orderPlayerX += (int)(-2f * OutCardGameObject.cardWidth);
        }
        // Branches are tested in order. A prior count of 0 with a nonzero shape is a first call. A
        // count of 1 is split by whether the same seat called again. Shape 0 is the no-trump case.
        // A nonzero shape with any other prior count matches nothing, so no sound plays and effect
        // stays null.
        if (m_LastOrderCardNum == 0 && m_OrderShape != 0) //首次叫牌
        {
            GameTools.PlaySound(callGender, TSoundType.kGenderSound_CallOrder);
            GetAsset("Prefabs/Prefabs_effects/liangzhu", out effect);
        }
        else if (m_LastOrderCardNum == 1 && whoIsLastOrderer == whoIsOrderer && m_OrderShape != 0)  //双张自保
        {
            GameTools.PlaySound(callGender, TSoundType.kGenderSound_BaoOrder);
            GetAsset("Prefabs/Prefabs_effects/zibao", out effect);
        }
        else if (m_LastOrderCardNum == 1 && whoIsLastOrderer != whoIsOrderer && m_OrderShape != 0) //双张反主
        {
            GameTools.PlaySound(callGender, TSoundType.kGenderSound_ChangeOrder);
            GetAsset("Prefabs/Prefabs_effects/fanzhu", out effect);
        }
        else if (m_OrderShape == 0) //不叫（无主）
        {
            GameTools.PlaySound(callGender, TSoundType.kGenderSound_NoOrder);
            GetAsset("Prefabs/Prefabs_effects/wuzhu", out effect);
        }
        // In find-friend rooms the loaded effect is neither reparented nor moved here.
        if (effect != null && !psd.IsFindFriendRoom)
        {
            // Position and scale are set after reparenting, so they are interpreted in this
            // controller's local space.
            effect.transform.parent = transform;
            effect.transform.localPosition = new Vector3(orderPlayerX, orderPlayerY, 0);
            effect.transform.localScale = Vector3.one;
        }
        SetCallTpyeUI();
        // Both pools are emptied before ShowOrderCard and UpdateMyCardUI redraw the table.
        sjPoolManager.ClearOutCardPool();
        sjPoolManager.ClearSCardPool();
        ShowOrderCard();
        UpdateMyCardUI();
    }
    /// <summary>
    /// Thin wrapper that returns the prefab through an out parameter, so callers can leave effect
    /// null when no branch loads one.
    /// </summary>
    void GetAsset(string name, out GameObject prefabObj)
    {
        prefabObj = GameManager.GetResManager().LoadPrefab(name);
    }
    #endregion

    /// <summary>
    /// 显示底牌
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayShowBeneathCard(int delay = 0)
    {
        // Hides the call UI and shows the order card outside find-friend rooms, then waits delay
        // seconds. It then works out which seat takes the bottom cards. Only if that is seat 1
        // does it show the bury controls. Finally it marks the bottom cards in the hand.
        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);
        sjPoolManager.ClearSCardPool();
        if (!psd.IsFindFriendRoom)
            ShowOrderCard();
        yield return new WaitForSeconds(delay);
        // 4 is the default when the status matches neither branch. The Id == 1 check below then
        // fails and no bury controls appear.
        Id = 4;
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH ||
            psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SET_BENEATH)
        {
            Id = psd.whoIsBanker;
            // The dealing coroutine is stopped once the bottom is handed out, so no late deal step
            // keeps changing myCards.
            if (InitMyCardsCoroutine != null)
            {
                StopCoroutine(InitMyCardsCoroutine);
            }
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
        {
            Id = psd.whoIsOrderer;
        }
        // The button and counter positions depend on room type, and any earlier selection is
        // cleared so the player starts choosing from none.
        if (Id == 1)
        {
            RemoveAllPopups();
            kouDiBtn.gameObject.SetActive(true);
            kouDiSelectingNum.gameObject.SetActive(true);
            kouDiNum.text = psd.Beneath_BeneathCardsNum.ToString();
            if (psd.IsFindFriendRoom)
            {
                kouDiPrompt.SetActive(true);
                kouDiSelectingNum.gameObject.transform.localPosition = new Vector3(64, -50, 0);
                kouDiBtn.transform.localPosition = new Vector3(132, 30, 0);
            }
            else
            {
                kouDiPrompt.SetActive(false);
                kouDiSelectingNum.gameObject.transform.localPosition = new Vector3(-24, 150, 0);
                kouDiBtn.transform.localPosition = new Vector3(245, 143, 0);
            }
            ClearSelectedCard();
        }
        sjPoolManager.ClearOutCardPool();
        CheckSelectLogic();
        // Any exception from marking the bottom cards is logged by message and swallowed, so the
        // coroutine still ends normally.
        try
        {
            UpdateBeneathCards(psd.GetBeneathCards(), psd.GetBeneathCardsNum());
        }
        catch (Exception e)
        {
            Logger.Log("UpdateBeneathCards Exception:" + e.Message);
        }
    }
    /// <summary>
    /// 更新手牌
    /// </summary>
    /// <param name="beneathCards"></param>
    /// <param name="beneathCardsNum"></param>
    void UpdateBeneathCards(int[] beneathCards, int beneathCardsNum)
    {
        // Rebuilds myCards, then marks each bottom card as a back card raised by cardOffsetH. Each
        // bottom card matches the first hand card with the same number and shape that is not yet
        // marked. Two identical bottom cards therefore mark two different hand cards. A bottom
        // card with no match marks nothing, and only its own entry shows in the log.
        UpdateMyCardsData();
        UpCard upCard = null;
        StringBuilder beneathCardStr = new StringBuilder();
        for (int i = 0; i < beneathCardsNum; i++)
        {
            // Each entry is logged as "{beneathCards[i]=v" plus ",myCards[j]=b" when matched, then
            // "},". beneathCardsNum must not exceed the array length; the caller's try/catch logs
            // such an exception.
            beneathCardStr.Append("{" + string.Format("beneathCards[{0}]={1}", i, beneathCards[i]));
            upCard = UpCardTools.ByteToCard((byte)beneathCards[i]);
            for (int j = 0; j < myCards.Length; j++)
            {
                if (myCards[j].m_Number == upCard.m_Number && myCards[j].m_Shape == upCard.m_Shape && !myCards[j].isBackCard)
                {
                    beneathCardStr.Append("," + string.Format("myCards[{0}]={1}", j, UpCardTools.CardToByte(myCards[j])));
                    myCards[j].offsetV = UpCardGameObject.cardOffsetH;
                    myCards[j].isBackCard = true;
                    break;
                }
            }
            beneathCardStr.Append("},");
        }
        Logger.Log("beneathCardStr=" + beneathCardStr.ToString());
        // In find-friend rooms during SET_BENEATH, every card whose number is a multiple of 5, or
        // equals 13, is disabled. This is the same rule ClickKouDi enforces. For example 5, 10 and
        // 13 are disabled, and so is a number of 0.
        if (psd.IsFindFriendRoom && psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SET_BENEATH)
        {
            for (int i = 0; i < myCards.Length; i++)
            {
                if (myCards[i].m_Number % 5 == 0 || myCards[i].m_Number == 13)
                {
                    myCards[i].Disabled = true;
                }
            }
        }
        UpdateMyCardUI();
    }
    /// <summary>
    /// 扣底
    /// </summary>
    void ClickKouDi(bool timerOut = false)
    {
        // Sends the bury only when exactly Beneath_BeneathCardsNum cards are selected; any other
        // count returns silently. In find-friend rooms a manual click is refused with a message
        // box if any selected card breaks the multiple-of-5 or 13 rule. A timerOut call skips that
        // check, so an automatic pick can include such cards.
        UpCard[] selectedUCs = UpCardTools.GetSelectingCard(myCards);
        if (selectedUCs == null || selectedUCs.Length != psd.Beneath_BeneathCardsNum)
        {
            return;
        }
        int[] selectedCards = new int[selectedUCs.Length];
        for (byte i = 0; i < selectedUCs.Length; i++)
        {
            selectedCards[i] = UpCardTools.CardToByte(selectedUCs[i]);
            if (psd.IsFindFriendRoom && !timerOut)
            {
                // Element 1 of the returned pair is the number tested; it uses the same rule as
                // UpdateBeneathCards.
                byte[] _shapeAndNum = psd.GetShapeAndNumFromValue(selectedCards[i]);
                if (_shapeAndNum[1] % 5 == 0 || _shapeAndNum[1] == 13)
                {
                    // The dialog callback does nothing. The return after it ends ClickKouDi, so no
                    // card is sent and the controls stay visible.
                    UIManager.GetInstance().ShowMessageBox("扣底时不能选择分牌,请您重新选择！", delegate()
                    {
                        return;
                    }, false, false);
                    return;
                }
            }
        }
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_KoudiCard);
        kouDiSelectingNum.gameObject.SetActive(false);
        kouDiBtn.gameObject.SetActive(false);
        OnConfirmOpppnentCards(selectedCards);
    }
    /// <summary>
    /// 超时没选够数量的牌的情况下自动选牌
    /// </summary>
    /// <param name="cardNum"></param>
    /// <param name="callBack"></param>
    void TimerOutAutoKouPai(int cardNum, Action callBack)
    {
        // Forces the selection to exactly cardNum cards. If there are too many, each pass clears
        // the first selected card from the front. If there are too few, each pass selects the last
        // unselected card from the back. Example: cardNum 8 with 5 selected selects the three
        // rightmost unselected cards. Disabled flags are not consulted. A hand smaller than
        // cardNum simply ends with every card selected.
        if (myCards == null)
        {
            return;
        }
        UpCard[] selectedUCs = UpCardTools.GetSelectingCard(myCards);
        int selectCount = 0;
        if (selectedUCs != null)
        {
            selectCount = selectedUCs.Length;
        }
        if (selectCount > cardNum)
        {
            for (int i = 0; i < (selectCount - cardNum); i++)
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
        else if (selectCount < cardNum)
        {
            if (myCards != null)
            {
                for (int i = 0; i < (cardNum - selectCount); i++)
                {
                    for (int j = (myCards.Length - 1); j >= 0; j--)
                    {
                        if (!myCards[j].bSelect)
                        {
                            myCards[j].bSelect = true;
                            break;
                        }
                    }
                }
            }
        }
        selectedUCs = null;
        if (callBack != null)
        {
            callBack();
        }
    }
    /// <summary>
    /// 确定庄闲底牌
    /// </summary>
    void ConfirmBeneath()
    {
        // The bury controls are hidden only when seat 1 is the anti-beneath seat. The call bar is
        // reopened through QuiteAnti(false) when the local seat is 1. The hand is rebuilt in every
        // case.
        if (psd.whoIsAntiBeneath == 1)
        {
            ClearSelectedCard();
            kouDiSelectingNum.gameObject.SetActive(false);
            kouDiBtn.gameObject.SetActive(false);
        }
        if (ActiveLocalSeatId == 1)
            QuiteAnti(false);
        UpdateMyCardsData();
        UpdateMyCardUI();

    }

    /// <summary>
    /// Plays the "chaodi" animation at the chair psd reports as the current anti-beneath chair.
    /// </summary>
    void AntiBeneath()
    {
        PlayChaoDiAnimation(psd.CurrentAntichair, "chaodi");
    }

    /// <summary>
    /// The call bar reopens when isQuiteAnti is false. It also reopens when chair 2 gave up and
    /// chair 2 is not the seat after LastAntibeneath. Example: LastAntibeneath 3 gives (3+1)%4 = 0,
    /// so chair 2 reopens the bar. LastAntibeneath 1 gives 2, so it hides. The "buchaodi" animation
    /// plays only for a true argument.
    /// </summary>
    void QuiteAnti(bool isQuiteAnti)
    {
        if ((psd.QuiteAntiChair != ((psd.LastAntibeneath + 1) % 4) && psd.QuiteAntiChair == 2) || isQuiteAnti == false)
        {
            callOrderBar.SetActive(true);
            SetCallTpyeUI();
            giveUpObj.SetActive(true);
            PrepareFandiTip();
        }
        else
        {
            callOrderBar.SetActive(false);
            giveUpObj.SetActive(false);
        }
        if (isQuiteAnti)
            PlayChaoDiAnimation(psd.QuiteAntiChair, "buchaodi");
    }

    /// <summary>
    /// After hiding the bar and reporting the give-up, the guide bubble is dismissed if a
    /// "Bubble_GuideLine" child with a RookieGuide component exists.
    /// </summary>
    void ClickGiveUpChaoDi()
    {
        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);
        OnGiveUpChaoDiClick();

        Transform t = m_transform.Find("Bubble_GuideLine");
        if (null != t)
        {
            RookieGuide rg = t.gameObject.GetComponent<RookieGuide>();
            if (null != rg)
            {
                rg.DismissTip();
            }
        }
    }
    #region // 过河相关

    /// <summary>
    /// Builds the five-card cross UI once under the UI root and wires its buttons. Reelect cycles
    /// candidate groups, confirm and cross both send through ClickCross, and the no-cross button
    /// clears the selection and quits. While fiveCrossObj exists, further calls do nothing, so
    /// listeners are never added twice. Each masker slot is filled from a child named "masker" plus
    /// its index, so the array length must match the prefab.
    /// </summary>
    void InitCrossUI()
    {
        if (fiveCrossObj == null)
        {
            UIRoot uiRoot = UIManager.GetInstance().uiroot;
            fiveCrossObj = NGUITools.AddChild(uiRoot.gameObject, (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Game/FiveCross"));
            noCrossObj = fiveCrossObj.transform.Find("NoCross").gameObject;
            btnCross = noCrossObj.transform.Find("cross").GetComponent<UIButton>();
            reelectCrossObj = fiveCrossObj.transform.Find("reelect").gameObject;
            reelectCrossObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
            {
                ClickReelectCross();
            }));
            btnConfirmCross = reelectCrossObj.transform.Find("confirm").GetComponent<UIButton>();
            btnConfirmCross.onClick.Add(new EventDelegate(delegate
            {
                ClickCross();
            }));
            crossTips = fiveCrossObj.transform.Find("Label").GetComponent<UILabel>();
            crossGuideObj = fiveCrossObj.transform.Find("CrossGuide").gameObject;
            for (int i = 0; i < crossGuideMaskerObj.Length; i++)
            {
                crossGuideMaskerObj[i] = crossGuideObj.transform.Find("masker" + i).gameObject;
            }
            btnCross.onClick.Add(new EventDelegate(delegate
            {
                ClickCross();
            }));
            noCrossObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
            {
                NoSelectCards();
                psd.GameExecuteQuitCross();
            }));
            // The tip label is freed horizontally and pinned vertically between offsets 80 and 110
            // from the hand object. It is re-anchored every update so it follows the hand.
            crossTips.leftAnchor.target = null;
            crossTips.rightAnchor.target = null;
            crossTips.topAnchor.target = crossTips.bottomAnchor.target = myCardObj.transform;
            crossTips.bottomAnchor.absolute = 80;
            crossTips.topAnchor.absolute = 110;
            crossTips.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
            //调整过河界面
            callOrderBar.SetActive(false);
            // The call UI and any leftover bubble tip are removed only when the cross UI is first
            // created.
            giveUpObj.SetActive(false);
            if (null != bubble_tip)
                Destroy(bubble_tip);
        }
    }

    /// <summary>
    /// Each click selects the next candidate five-card group for the order shape and banker trump
    /// number. The existing selection is cleared first, and the index wraps. Example: with three
    /// groups the index goes 0, 1, 2, 0. An index beyond the current group count selects nothing
    /// for that click before wrapping.
    /// </summary>
    void ClickReelectCross()
    {
        UpCard[][] allFiveCross = Rules2.Adapter.FiveCrossReturn.UpCard(myCards, 5, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
        if (allFiveCross != null)
        {
            for (int i = 0; i < myCards.Length; i++)
            {
                if (myCards[i].bSelect)
                {
                    myCards[i].bSelect = false;
                }
            }
            if (ReelectCrossIndex < allFiveCross.Length)
            {
                for (int i = 0; i < allFiveCross[ReelectCrossIndex].Length; i++)
                {
                    allFiveCross[ReelectCrossIndex][i].bSelect = true;
                }
            }
            UpdateMyCardUI();
            CheckSelectLogic();
            ReelectCrossIndex = (ReelectCrossIndex + 1) % allFiveCross.Length;
        }
    }

    /// <summary>
    /// Sends a cross only when the cross UI exists and exactly five cards are selected. The
    /// no-cross button is hidden so the player cannot also quit.
    /// </summary>
    void ClickCross()
    {
        if (fiveCrossObj == null)
        {
            return;
        }
        UpCard[] selectedUCs = UpCardTools.GetSelectingCard(myCards);
        if (selectedUCs == null || selectedUCs.Length != 5)
        {
            return;
        }
        int[] selectedCards = new int[selectedUCs.Length];
        for (byte i = 0; i < selectedUCs.Length; i++)
        {
            selectedCards[i] = UpCardTools.CardToByte(selectedUCs[i]);
        }
        noCrossObj.SetActive(false);
        psd.GameExecuteSetCross(selectedCards);
    }

    /// <summary>
    /// Sets the cross UI from one seat's stage. Seat 1 handles giving, receiving, finishing and
    /// quitting. Seat 3's receive stage reopens card choice after its animation. Seats 0 and 2 only
    /// show maskers and animations. When the status is no longer GS_CROSS, pending animations are
    /// stopped, their masker results are applied at once, and the UI is destroyed.
    /// </summary>
    void UpdateCrossUIAndCards(int seatID, bool isReconnect = false)
    {
        // 过河环节
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_CROSS)
        {
            // Only the stage of the seat passed in is read. Each seat's change needs its own call.
            ZalnoMex.SJ_CROSS_STAGE ss = psd.CrossStage[seatID];
            switch (seatID)
            {
                case 1://自己
                    if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_GIVE_CARDS)
                    {
                        // On reconnect, a local player who already quit gets the finished layout
                        // with no selection. Otherwise the layout matches a fresh give stage.
                        if (isReconnect)
                        {
                            if (psd.SelfCrossStage == ZalnoMex.CROSS_PLAYER_STATUS.STATUS_QUITED)
                            {
                                noCrossObj.SetActive(false);
                                crossGuideObj.SetActive(true);
                                reelectCrossObj.SetActive(false);
                                crossTips.gameObject.SetActive(false);
                                NoSelectCards();
                            }
                            else
                            {
                                noCrossObj.SetActive(true);
                                crossGuideObj.SetActive(false);
                                reelectCrossObj.SetActive(false);
                                crossTips.gameObject.SetActive(true);
                                crossGuideMaskerObj[1].SetActive(false);
                                crossGuideMaskerObj[3].SetActive(false);
                                StartCoroutine(GiveCross());
                            }
                        }
                        else
                        {
                            noCrossObj.SetActive(true);
                            crossGuideObj.SetActive(false);
                            reelectCrossObj.SetActive(false);
                            crossTips.gameObject.SetActive(true);
                            crossGuideMaskerObj[1].SetActive(false);
                            crossGuideMaskerObj[3].SetActive(false);
                            StartCoroutine(GiveCross());
                        }

                    }
                    else if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_RECEIVE_CARDS)
                    {
                        noCrossObj.SetActive(false);
                        crossGuideObj.SetActive(true);
                        reelectCrossObj.SetActive(false);
                        crossTips.gameObject.SetActive(false);
                        NoSelectCards();
                        // The coroutine is kept in a field so leaving the cross status can stop it
                        // and apply its end state directly.
                        PartnerCrossAnimCoroutine = CreateCrossAnim(1, isReconnect);
                        StartCoroutine(PartnerCrossAnimCoroutine);
                        crossGuideMaskerObj[1].SetActive(true);
                    }
                    else if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_CROSS_FINISH)
                    {
                        noCrossObj.SetActive(false);
                        crossGuideObj.SetActive(true);
                        reelectCrossObj.SetActive(false);
                        crossTips.gameObject.SetActive(false);
                        NoSelectCards();
                        PartnerCrossAnimCoroutine = CreateCrossAnim(1, isReconnect, delegate
                       {
                           if (fiveCrossObj != null)
                           {
                               crossGuideMaskerObj[1].SetActive(true);
                               crossGuideMaskerObj[3].SetActive(true);
                           }
                       });
                        StartCoroutine(PartnerCrossAnimCoroutine);
                    }
                    else if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_CROSS_QUIT)
                    {
                        noCrossObj.SetActive(false);
                        crossGuideObj.SetActive(true);
                        reelectCrossObj.SetActive(false);
                        crossTips.gameObject.SetActive(false);
                    }
                    break;
                case 3://上家
                    // On seat 3's receive stage a clock runs during its animation. Selection and
                    // disabled flags are cleared now. After the animation the reelect controls
                    // appear and ReelectCrossIndex restarts at 0.
                    if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_RECEIVE_CARDS)
                    {
                        noCrossObj.SetActive(false);
                        DrawClock(true);//倒计时放在上家甩牌时倒计时
                        crossTips.gameObject.SetActive(false);
                        crossGuideObj.SetActive(true);
                        PartnerCrossAnimCoroutine = CreateCrossAnim(3, isReconnect, delegate
                          {
                              if (fiveCrossObj != null)
                              {
                                  crossGuideObj.SetActive(false);
                                  reelectCrossObj.SetActive(true);
                                  crossTips.gameObject.SetActive(true);
                                  DrawClock(false);
                                  ReelectCrossIndex = 0;
                                  NoSelectCards(true);
                              }
                          });
                        StartCoroutine(PartnerCrossAnimCoroutine);
                        crossGuideMaskerObj[3].SetActive(true);
                        for (int i = 0; i < myCards.Length; i++)
                        {
                            if (myCards[i].bSelect)
                            {
                                myCards[i].bSelect = false;
                            }
                        }
                        UpdateMyCardUI();
                        for (int i = 0; i < myCards.Length; i++)
                        {
                            if (myCards[i].Disabled)
                            {
                                myCards[i].Disabled = false;
                            }
                        }
                    }
                    else if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_CROSS_FINISH)
                    {
                        noCrossObj.SetActive(false);
                        crossGuideObj.SetActive(true);
                        reelectCrossObj.SetActive(false);
                        crossTips.gameObject.SetActive(false);
                        PartnerCrossAnimCoroutine = CreateCrossAnim(3, isReconnect, delegate
                         {
                             if (fiveCrossObj != null)
                             {
                                 crossGuideMaskerObj[1].SetActive(true);
                                 crossGuideMaskerObj[3].SetActive(true);
                                 NoSelectCards(true);
                             }
                         });
                        StartCoroutine(PartnerCrossAnimCoroutine);
                    }
                    break;
                case 0://左
                case 2://右
                    if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_RECEIVE_CARDS)
                    {
                        crossGuideMaskerObj[seatID].SetActive(true);
                        // Seats 0 and 2 share one field, so only the most recently started enemy
                        // animation can be stopped later.
                        EnemyCrossAnimCoroutine = CreateCrossAnim(seatID, isReconnect);
                        StartCoroutine(EnemyCrossAnimCoroutine);
                    }
                    else if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_CROSS_FINISH)
                    {
                        EnemyCrossAnimCoroutine = CreateCrossAnim(seatID, isReconnect, delegate
                        {
                            if (fiveCrossObj != null)
                            {
                                crossGuideMaskerObj[0].SetActive(true);
                                crossGuideMaskerObj[2].SetActive(true);
                            }
                        });
                        StartCoroutine(EnemyCrossAnimCoroutine);
                    }
                    break;
            }
            // On a quit stage, every player having quit clears the selection and shows the
            // all-quit tip. Otherwise only the local seat's own quit clears its selection.
            if (ss == ZalnoMex.SJ_CROSS_STAGE.STAGE_CROSS_QUIT)
            {
                if (psd.QuitPlayerNum >= psd.MatchPlayerNum)
                {
                    NoSelectCards();
                    ShowCrossTips(ZalnoMex.CROSS_SKIP_REASON.REASON_ALL_QUIT);
                }
                else
                {
                    if (seatID == 1)
                    {
                        NoSelectCards();
                    }
                }
            }
        }
        else
        {
            if (fiveCrossObj != null)
            {
                if (PartnerCrossAnimCoroutine != null)
                {
                    StopCoroutine(PartnerCrossAnimCoroutine);
                    crossGuideMaskerObj[1].SetActive(true);
                    crossGuideMaskerObj[3].SetActive(true);
                    NoSelectCards(true);
                }
                if (EnemyCrossAnimCoroutine != null)
                {
                    StopCoroutine(EnemyCrossAnimCoroutine);
                    crossGuideMaskerObj[0].SetActive(true);
                    crossGuideMaskerObj[2].SetActive(true);
                }
                NoSelectCards();
                // Unity makes a destroyed object compare equal to null once destruction completes.
                // That lets InitCrossUI rebuild the UI later and the animation callbacks skip
                // their work.
                Destroy(fiveCrossObj);
            }
        }
    }
    /// <summary>
    /// Refreshes the hand and waits one fixed-update step before judging eligibility. No order
    /// shape, or more than five cards of that shape, disables the cross button with a tip.
    /// Otherwise those cards are selected and topped up to five from the right end of the hand.
    /// They are marked Disabled after the redraw. Example: three such cards plus the two rightmost
    /// unselected cards.
    /// </summary>
    IEnumerator GiveCross()
    {
        UpdateMyCardsData();
        UpdateMyCardUI();
        yield return new WaitForFixedUpdate();
        if (fiveCrossObj != null)
        {
            if (psd.m_OrderShape == 0)
            {
                btnCross.isEnabled = false;
                crossTips.text = "您不满足过河条件";
            }
            else
            {
                UpCard[] ucs = Rules2.Adapter.GetCardsByShape.UpCard(myCards, 0, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
                if (ucs.Length > 5)
                {
                    btnCross.isEnabled = false;
                    crossTips.text = "您不满足过河条件";
                }
                else
                {
                    for (int i = 0; i < ucs.Length; i++)
                    {
                        ucs[i].bSelect = true;
                    }
                    TimerOutAutoKouPai(5, null);
                    UpdateMyCardUI();
                    for (int i = 0; i < ucs.Length; i++)
                    {
                        ucs[i].Disabled = true;
                    }
                    CheckSelectLogic();
                }
            }
        }
    }
    /// <summary>
    /// 没有选择牌（跳过五将过河）
    /// </summary>
    /// <param name="isShowBackCard"></param>
    void NoSelectCards(bool isShowBackCard = false)
    {
        // Rebuilds the hand. With isShowBackCard, each cross card then marks the first matching
        // hand card as a back card. index remembers only the previous card's match. Example: cross
        // cards [x, x] with x at hand positions 4 and 9: the first marks 4, and the second skips 4
        // and marks 9.
        UpdateMyCardsData();
        if (isShowBackCard)
        {
            int index = -1;
            for (int i = 0; i < psd.CrossSetCards.Length; i++)
            {
                UpCard up = UpCardTools.ByteToCard((byte)psd.CrossSetCards[i]);
                for (int j = 0; j < myCards.Length; j++)
                {
                    if (myCards[j].m_Number == up.m_Number && myCards[j].m_Shape == up.m_Shape)
                    {
                        if (index == j)
                        {
                            continue;
                        }
                        else
                            index = j;
                        myCards[j].isBackCard = true;
                        break;
                    }
                }
            }
        }
        UpdateMyCardUI();
        CheckSelectLogic();
    }
    /// <summary>
    /// 上下家过牌时的动画（因为都有椅子）
    /// </summary>
    /// <param name="localSeatId"></param>
    /// <returns></returns>
    IEnumerator CreateCrossAnim(int localSeatId, bool isReconnect, Action callBack = null)
    {
        // On reconnect the callback runs at once with no animation. Otherwise the seat's animation
        // prefab is added under the cross UI for two seconds, then the callback runs and the
        // animation is destroyed. If the coroutine is stopped during the wait, neither the
        // callback nor the Destroy runs.
        if (isReconnect)
        {
            if (callBack != null)
            {
                callBack();
            }
        }
        else
        {
            GameObject CrossCardAnimObj = NGUITools.AddChild(fiveCrossObj, (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Game/CrossCardAnim" + localSeatId));
            yield return new WaitForSeconds(2.0f);
            if (callBack != null)
            {
                callBack();
            }
            Destroy(CrossCardAnimObj);
        }
    }
    /// <summary>
    /// 跳过五将过河的提示
    /// </summary>
    /// <param name="csr"></param>
    void ShowCrossTips(ZalnoMex.CROSS_SKIP_REASON? csr = null)
    {
        // The reason comes from psd unless one is passed in. The nullable enum is cast to short
        // and compared with the enum's integer values. An unmatched reason passes an empty string
        // to GameStartTips, and SKIPPED and ALL_QUIT share the same text.
        short rw = psd.CrossSkipReason;
        if (csr != null)
        {
            rw = (short)csr;
        }
        string tips = string.Empty;
        switch (rw)
        {
            case (int)ZalnoMex.CROSS_SKIP_REASON.REASON_CHALLENGE:
                tips = "打无主，不能五主过河";
                break;
            case (int)ZalnoMex.CROSS_SKIP_REASON.REASON_SKIPPED:
                tips = "无人选择五主过河";
                break;
            case (int)ZalnoMex.CROSS_SKIP_REASON.REASON_ALL_QUIT:
                tips = "无人选择五主过河";
                break;
        }
        GameStartTips(tips);
    }
    #endregion

    #region //自由赢三门相关
    //自由赢三门相关
    void InitLibertyMultiple()
    {
        // GameObject.Find only returns an active object, so "LibertyMultiple" must be active in
        // the scene. Otherwise the transform access throws.
        libertyMultiple = GameObject.Find("LibertyMultiple").transform;
        btnsMultiple = libertyMultiple.Find("btns");
        tip1sMultiple = libertyMultiple.Find("tip1s");
        surperMultiple = btnsMultiple.Find("Btn_SuperMultiple").GetComponent<UIButton>();
        normalMultiple = btnsMultiple.Find("Btn_NormalMultiple").GetComponent<UIButton>();
        normalMultipleLabel = normalMultiple.transform.Find("Label").GetComponent<UILabel>();
        noMultiple = btnsMultiple.Find("Btn_NOMultiple").GetComponent<UIButton>();
        multipleCardNum = libertyMultiple.Find("btns/Btn_SuperMultiple/Lab_Num").GetComponent<UILabel>();
        numBg1 = multipleCardNum.transform.Find("BG").gameObject;
        numBg2 = multipleCardNum.transform.Find("BG2").gameObject;
        // Exactly four state tips are fetched and hidden, so multipleTip1 needs at least four
        // slots.
        for (int i = 0; i < 4; i++)
        {
            multipleTip1[i] = tip1sMultiple.Find("MultipleState" + i).gameObject;
            multipleTip1[i].SetActive(false);
        }
        multipleScreenTip = libertyMultiple.Find("ScreenTip").gameObject;
        // The three buttons pass 4, 2 and 1 to MultipleSelect. Each call of this method adds
        // another listener to every button, so it must run only once per scene.
        surperMultiple.onClick.Add(new EventDelegate(delegate
        {
            MultipleSelect(4);
        }));
        normalMultiple.onClick.Add(new EventDelegate(delegate
        {
            MultipleSelect(2);
        }));
        noMultiple.onClick.Add(new EventDelegate(delegate
        {
            MultipleSelect(1);
        }));
    }
    #endregion
}
