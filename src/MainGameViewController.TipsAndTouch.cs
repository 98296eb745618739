/*
 * Draws the bottom cards, swaps the played-card area between the last and current tricks, shows
 * guide and kill tips, and turns presses and drags on the hand into card selection. Guide tips
 * show only in guide scenes and are counted per slot in GuideTimes and IsGuideTimes, which are
 * stored through PlayerPrefsHelper. A press sets index_touch_start, a drag moves index_touch_end,
 * and a release hovers, selects or clears that range and then runs CheckSelectLogic,
 * IsKillCardTips and UpdateMyCardUI in that order. judgeSetCardAniType fills selectKindCount and
 * the selected-kind range, which GetCardMargin reads to space the hand. isExpandAnimation blocks
 * drags and new expansions for 0.1 seconds after each expansion.
 */
using ValviDor;
using ValviDor.MainGame;
using ValviDor.Model;
using ValviDor.Rules;
using ValviDor.Rules.Analyze;
using ValviDor.Rules.Common;
using MiniJSON;
using System;
using UnityEngine;

public partial class MainGameViewController : MonoBehaviour
{
    /// <summary>
    /// Decodes the bottom-card bytes into sfBeneathCards when IsFindFriendRoom is set and into
    /// beneathCards otherwise, sorts them by the current level, and draws them face up in one row.
    /// The target array must already hold at least GetBeneathCardsNum entries, or the decode loop
    /// throws IndexOutOfRangeException.
    /// </summary>
    private void ShowBeneathCards()
    {
        this.isShowBeneathCards = true;
        int[] beneathCards = this.psd.GetBeneathCards();
        int beneathCardsNum = this.psd.GetBeneathCardsNum();
        int centerX = 0;
        int centerY = 0;
        int i = 0;
        int j = 0;
        int k = 0;
        int wenben = 0;
        // The row's y comes from player element 0. Each card's x is worked out again inside the
        // draw loop from player element 1, so the value stored here is replaced.
        Vector3 localPosition = this.GetPlayerElementCenter(1);
        centerX = (int)localPosition.x;
        localPosition = this.GetPlayerElementCenter(0);
        centerY = (int)localPosition.y;
        if (this.psd.IsFindFriendRoom)
        {
            for (i = 0; i < beneathCardsNum; i++)
            {
                this.sfBeneathCards[i] = UpCardTools.ByteToCard((byte)beneathCards[i]);
            }
            // SortCards returns the array that is drawn, so cards are drawn in sorted order and
            // not in the order of the decoded bytes.
            this.sfBeneathCards = UpCardTools.SortCards(this.psd.Get_LVL(), this.sfBeneathCards);
            for (j = 0; j < beneathCardsNum; j++)
            {
                // Centres the row on zero. For example, with cardMargin 40 and 4 cards the first
                // term is (40 / -2) * 3 = -60, so the offsets are -60, -20, 20 and 60. Integer
                // division truncates, so with cardMargin 41 the step is -20 and not -20.5.
                centerX = (this.cardMargin / -2) * (beneathCardsNum - 1) + (this.cardMargin * j);
                // 0x16 is 22. Every card gets the same shift to the right of element 1's x.
                this.DrawCard(true, this.sfBeneathCards[j], centerX + ((int)this.GetPlayerElementCenter(1).x) + 0x16, centerY);
            }
        }
        else
        {
            for (k = 0; k < beneathCardsNum; k++)
            {
                this.beneathCards[k] = UpCardTools.ByteToCard((byte)beneathCards[k]);
            }
            this.beneathCards = UpCardTools.SortCards(this.psd.Get_LVL(), this.beneathCards);
            for (wenben = 0; wenben < beneathCardsNum; wenben++)
            {
                centerX = (this.cardMargin / -2) * (beneathCardsNum - 1) + (this.cardMargin * wenben);
                this.DrawCard(true, this.beneathCards[wenben], centerX + ((int)this.GetPlayerElementCenter(1).x) + 0x16, centerY);
            }
        }
    }

    /// <summary>
    /// Sets m_Number to 0 on each bottom card instead of dropping the array, so the array stays
    /// allocated for the next ShowBeneathCards. Only the array for the current room mode is
    /// cleared.
    /// </summary>
    private void ClearShowBeneathCards()
    {
        this.isShowBeneathCards = false;
        if (this.psd.IsFindFriendRoom)
        {
            if ((this.sfBeneathCards != null) && (this.sfBeneathCards.Length > 0))
            {
                int index = 0;
                while (index < this.sfBeneathCards.Length)
                {
                    this.sfBeneathCards[index].m_Number = 0;
                    index++;
                }
            }
        }
        else if ((this.beneathCards != null) && (this.beneathCards.Length > 0))
        {
            int index = 0;
            while (index < this.beneathCards.Length)
            {
                this.beneathCards[index].m_Number = 0;
                index++;
            }
        }
    }

    /// <summary>
    /// Replaces the played-card area with the previous trick. It hides the big-show sprite and the
    /// pair label and sprite, and destroys the TuolajiUI children under myCardObj.
    /// ClearShowLastCards restores this view.
    /// </summary>
    private void ShowLastCards()
    {
        this.ClearOutCards();
        this.UpdateOutCardUI(this.psd.GetLastOutCards());
        this.bigShowSprite.GetComponent<UISprite>().enabled = false;
        this._duiziLabel.GetComponent<UILabel>().enabled = false;
        this._duiziUI.GetComponent<UISprite>().enabled = false;
        if (this.totalTuolajiList.Count != 0)
        {
            int index = 0;
            while (index < this.totalTuolajiList.Count)
            {
                // Children are found by the name "TuolajiUI+" followed by the list index. An index
                // with no matching child returns null and is skipped.
                Transform tuolaji = this.myCardObj.transform.FindChild(string.Format("TuolajiUI+{0}", index));
                if (tuolaji != null)
                {
                    Destroy(tuolaji.gameObject);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Goes back to the current trick after ShowLastCards. The big-show sprite stays hidden in
    /// GS_SETTLE and GS_SETTLE_SF. The pair label, the pair sprite and the TuolajiUI cleanup depend
    /// only on GS_SETTLE.
    /// </summary>
    private void ClearShowLastCards()
    {
        this.ClearOutCards();
        this.UpdateOutCardUI(this.psd.GetCurrentOutCards());
        this.bigShowSprite.GetComponent<UISprite>().enabled = (this.psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE) && (this.psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE_SF);
        this._duiziLabel.GetComponent<UILabel>().enabled = this.psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE;
        this._duiziUI.GetComponent<UISprite>().enabled = this.psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE;
        if ((this.totalTuolajiList.Count != 0) && (this.psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE))
        {
            int index = 0;
            while (index < this.totalTuolajiList.Count)
            {
                Transform tuolaji = this.myCardObj.transform.FindChild(string.Format("TuolajiUI+{0}", index));
                if (tuolaji != null)
                {
                    Destroy(tuolaji.gameObject);
                }
                index++;
            }
        }
        // Runs after UpdateOutCardUI and after the big-show sprite may have been turned back on.
        // An empty current trick therefore ends with the sprite hidden, while a null
        // currentOutCards leaves it as it was set above.
        if ((this.currentOutCards != null) && (this.currentOutCards.Count == 0))
        {
            this.SetBigSpriteVisible(false);
        }
    }

    /// <summary>
    /// True only when isGuide is set and the scene id is one of four fixed values. Scene 14243 is
    /// also one of the ids that IsClassicRoom checks.
    /// </summary>
    private bool SceneIsTip()
    {
        if ((((LocalStorage.SceneId == 5243) || (LocalStorage.SceneId == 1243)) || (LocalStorage.SceneId == 10243)) || (LocalStorage.SceneId == 14243))
        {
            return this.isGuide;
        }
        return false;
    }

    private bool IsClassicRoom()
    {
        return ((((LocalStorage.SceneId == 14243) || (LocalStorage.SceneId == 15243)) || (LocalStorage.SceneId == 16243)) || (LocalStorage.SceneId == 17243));
    }

    /// <summary>
    /// Adds one to guide slot i and clears its flag, and stores both under keys built from the slot
    /// number. Callers check GuideTimes[i] &lt;= 3 again after calling this. A counter starting at
    /// 0 therefore shows its tip while the new count is 1 to 3, which is at most three times; at 3
    /// it steps to 4 and nothing is shown.
    /// </summary>
    private void SetGuideTimes(int i)
    {
        this.GuideTimes[i]++;
        PlayerPrefsHelper.SetInt("GuideTimes" + i, this.GuideTimes[i]);
        this.IsGuideTimes[i] = false;
        PlayerPrefsHelper.SetInt("GuideTimesBool" + i, 0);
    }

    /// <summary>
    /// Chooses which guide tip to show for the current trick and, when more than four cards were
    /// given, shows a card-count tip that CheckOutCardNumTip keeps up to date.
    /// </summary>
    private void IsOutCardTips()
    {
        int whoIsFirst = this.psd.whoIsFirst;
        int whoIsBanker = this.psd.whoIsBanker;
        int bigLocalSeatID = this.psd.BigLocalSeatID;
        // Slot 0 differs from the others: when its flag is false the counter is not advanced, but
        // the tip still shows while the count is 3 or less.
        if ((((whoIsFirst == 0) && (bigLocalSeatID == 3)) && this.SceneIsTip()) && (this.GuideTimes[0] <= 3))
        {
            if (this.IsGuideTimes[0])
            {
                this.SetGuideTimes(0);
            }
            if (this.GuideTimes[0] <= 3)
            {
                Vector3 localPosition = this.GetPlayerElementCenter(3);
                this.ShowGamingTips(-1, new Vector3((int)localPosition.x, (int)localPosition.y - 110, 0f), "arrowUpCenterTipLabel", "对家大，可以出分牌");
            }
        }
        // Runs only while TotalScore is under 40 and the hand has fewer than 10 cards. A banker in
        // seat 1 or 3 uses slot 5 and a banker in seat 0 or 2 uses slot 6. Both tips sit at (584,
        // 222) from the grandparent of scoreSection.
        if ((this.psd.TotalScore < 40) && (this.psd.GetMySelfCards().Length < 10))
        {
            if (((whoIsBanker == 1) || (whoIsBanker == 3)) && (this.SceneIsTip() && ((this.GuideTimes[5] <= 3) && this.IsGuideTimes[5])))
            {
                this.SetGuideTimes(5);
                if (this.GuideTimes[5] <= 3)
                {
                    this.ShowGamingTips(-1, this.scoreSection.parent.parent.localPosition + new Vector3(584f, 222f, 0f), "arrowUpRightTipLabel", "加油，争取让闲家光头！");
                }
            }
            else if (((whoIsBanker == 0) || (whoIsBanker == 2)) && (this.SceneIsTip() && ((this.GuideTimes[6] <= 3) && this.IsGuideTimes[6])))
            {
                this.SetGuideTimes(6);
                if (this.GuideTimes[6] <= 3)
                {
                    this.ShowGamingTips(-1, this.scoreSection.parent.parent.localPosition + new Vector3(584f, 222f, 0f), "arrowUpRightTipLabel", "努力得分，不要光头！");
                }
            }
        }
        // Seat 1 is excluded here, and IsKillCardTips excludes seat 1 as leader in the same way.
        if (whoIsFirst != 1)
        {
            try
            {
                // This and the shape-based branches below read realGiveCards and myCards. Any
                // exception from them is caught at the end of the method and only its message is
                // logged, so no tip appears.
                AShape shape = ValviDor.Rules.Facade.Info.Shape(this.realGiveCards, (byte)this.psd.m_OrderShape, (byte)this.psd.bankerTrumpNumber);
                if ((this.realGiveCards != null) && (this.realGiveCards.Length >= 5))
                {
                    Vector3 localPosition;
                    // BackgroundW is read only in this branch. The Include branches reuse whatever
                    // value it last held.
                    this.BackgroundW = this.m_transform.FindChild("Background").GetComponent<UITexture>().width;
                    localPosition = this.outCardBtn.transform.localPosition;
                    // Places the tip from the out-card button. For example, button x 200 and
                    // BackgroundW 1280 give 100 + 320 + 45 = 465. The branches with no matching
                    // cards use +55 instead of +45.
                    localPosition.x = (localPosition.x * 0.5f) + (this.BackgroundW * 0.25f) + 45f;
                    this.ShowGamingTips(-1, localPosition, "chupaiNumTipLabel", this.realGiveCards.Length.ToString());
                    // Clears the fade's finish callback on the number tip. IsTips then lets
                    // CheckOutCardNumTip write the selected count into it until DestroyTips resets
                    // the flag.
                    this.o_gamingTips.transform.FindChild("GameObject").GetComponent<TweenAlpha>().onFinished = null;
                    this.IsTips = true;
                }
                else if (ValviDor.Rules.Facade.Info.Include(this.myCards, (byte)this.psd.m_OrderShape, (byte)this.psd.bankerTrumpNumber, shape))
                {
                    Vector3 localPosition;
                    // A trump lead uses guide slot 1 and any other shape uses slot 2. When the
                    // hand has none of the lead shape, the else branch uses slots 3 and 4.
                    int guideKey = (shape == AShape.Trump) ? 1 : 2;
                    if ((this.SceneIsTip() && (this.GuideTimes[guideKey] <= 3)))
                    {
                        if (this.IsGuideTimes[guideKey])
                        {
                            this.SetGuideTimes(guideKey);
                        }
                        if (this.GuideTimes[guideKey] <= 3)
                        {
                            localPosition = this.outCardBtn.transform.localPosition;
                            localPosition.x = (localPosition.x * 0.5f) + (this.BackgroundW * 0.25f) + 45f;
                            if (shape == AShape.Trump)
                            {
                                this.ShowGamingTips(-1, localPosition, "chupaiTipLabel", "本轮出主牌");
                            }
                            else
                            {
                                // Passes the leader's first card's m_Shape as the suit-sprite
                                // index, which ShowGamingTips looks up in a six-entry table.
                                this.ShowGamingTips(currentOutCards[whoIsFirst][0].m_Shape, localPosition, "chupaiTipHuaLabel", null);
                            }
                        }
                    }
                }
                else
                {
                    Vector3 localPosition;
                    int missingGuideKey = (shape == AShape.Trump) ? 3 : 4;
                    if ((this.SceneIsTip() && ((this.GuideTimes[missingGuideKey] <= 3))))
                    {
                        if (this.IsGuideTimes[missingGuideKey])
                        {
                            this.SetGuideTimes(missingGuideKey);
                        }
                        if (this.GuideTimes[missingGuideKey] <= 3)
                        {
                            localPosition = this.outCardBtn.transform.localPosition;
                            localPosition.x = (localPosition.x * 0.5f) + (this.BackgroundW * 0.25f) + 55f;
                            if (shape == AShape.Trump)
                            {
                                this.ShowGamingTips(-1, localPosition, "chupaiTipLabel", "没有主牌，可出其他花色牌");
                            }
                            else
                            {
                                this.ShowGamingTips(currentOutCards[whoIsFirst][0].m_Shape, localPosition, "chupaiTipNoHuaLabel", null);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Log(exception.Message);
            }
        }
    }

    /// <summary>
    /// Shows or hides the kill tip after the hand selection changes. Every failed check hides
    /// o_killTips and returns. All exceptions are caught and only their message is logged.
    /// </summary>
    private void IsKillCardTips()
    {
        try
        {
            int whoIsFirst = this.psd.whoIsFirst;
            int realGiveCardsNum = this.psd.RealGiveCardsNum;
            bool isNeedKill = false;
            bool isAllTrump = true;
            bool hasNoShapeCard = true;
            // Goes on only when seat 1 is on turn but did not lead, the game is in GS_GIVE, and
            // Settings.IsTuoguanWithoutAssist is false.
            if ((((whoIsFirst == 1) || (this.psd.whoisOnTurn != 1)) || (this.psd.GameStatus != ZalnoMex.GAME_STATUS.GS_GIVE)) || Settings.IsTuoguanWithoutAssist())
            {
                if (this.o_killTips != null)
                {
                    this.o_killTips.SetActive(false);
                }
                return;
            }
            // A trump lead ends the check, so the kill tip is only considered against a non-trump
            // lead.
            AShape shape = ValviDor.Rules.Facade.Info.Shape(this.psd.m_GetBigRealCards[whoIsFirst], (byte)this.psd.m_OrderShape, (byte)this.psd.bankerTrumpNumber);
            Logger.Log("beyond shape is：" + shape);
            if (shape == AShape.Trump)
            {
                Logger.Log("beyond shape is TRUMP");
                if (this.o_killTips != null)
                {
                    this.o_killTips.SetActive(false);
                }
                return;
            }
            UpCard[] selectingCard = UpCardTools.GetSelectingCard(this.myCards);
            if (selectingCard == null)
            {
                if (this.o_killTips != null)
                {
                    this.o_killTips.SetActive(false);
                }
                return;
            }
            // isAllTrump stays true only if every selected card has m_Kind 0.
            int length = selectingCard.Length;
            int index = 0;
            while (index < length)
            {
                if (selectingCard[index].m_Kind != 0)
                {
                    isAllTrump = false;
                }
                index++;
            }
            // hasNoShapeCard stays true only if no card in the hand has m_Kind equal to the lead
            // shape cast to a byte. Null entries are skipped.
            int cardIndex = 0;
            while (cardIndex < this.myCards.Length)
            {
                if ((this.myCards[cardIndex] != null) && (this.myCards[cardIndex].m_Kind == (byte)shape))
                {
                    hasNoShapeCard = false;
                }
                cardIndex++;
            }
            // The tip is considered only when more than one card was led, the selection has
            // exactly that many cards, all of them are kind 0, and the hand lacks the lead shape.
            if ((((whoIsFirst == 1) || (realGiveCardsNum <= 1)) || ((length != realGiveCardsNum) || !isAllTrump)) || (!hasNoShapeCard))
            {
                if (this.o_killTips != null)
                {
                    this.o_killTips.SetActive(false);
                }
                Logger.Log("beyond return whoIsFirst:" + whoIsFirst + " giveCardsNum:" + realGiveCardsNum + " selectCardNum:" + length + " isAllTrump:" + isAllTrump);
            }
            else
            {
                if (realGiveCardsNum == 2)
                {
                    // Two equal values in a two-card lead return early. This leaves o_killTips in
                    // whatever state an earlier call left it.
                    if (this.psd.m_GetBigRealCards[whoIsFirst][0] == this.psd.m_GetBigRealCards[whoIsFirst][1])
                    {
                        Logger.Log("beyond is pair");
                        return;
                    }
                    Logger.Log("beyond is not pair");
                }
                Logger.Log("beyond ----------------------------------------------------------");
                // Builds the lead plus the plays that follow it: a seat 0 lead adds seats 3 and 2,
                // a seat 3 lead adds seat 2, and a seat 2 lead adds nothing.
                int[][] withCards = new int[][] { this.psd.m_GetBigRealCards[whoIsFirst], null, null };
                if (whoIsFirst == 0)
                {
                    withCards[1] = this.psd.m_GetBigRealCards[3];
                    withCards[2] = this.psd.m_GetBigRealCards[2];
                }
                else if (whoIsFirst == 3)
                {
                    withCards[1] = this.psd.m_GetBigRealCards[2];
                    withCards[2] = null;
                }
                else if (whoIsFirst == 2)
                {
                    withCards[1] = null;
                    withCards[2] = null;
                }
                // Keeps the button's z but fixes x at 0 and y at 75.
                Vector3 localPosition = this.outCardBtn.transform.localPosition;
                localPosition.x = 0f;
                localPosition.y = 75f;
                isNeedKill = ValviDor.Rules.Facade.Deal.IsKill(withCards, this.myCards, (byte)this.psd.m_OrderShape, (byte)this.psd.bankerTrumpNumber);
                if (isNeedKill)
                {
                    Logger.Log("beyond isNeedKill == true");
                    this.ShowKillTips(localPosition, "您选择的牌大过其他玩家");
                }
                else
                {
                    Logger.Log("beyond isNeedKill != true");
                    DealType type = ValviDor.Rules.Facade.Deal.Type(this.psd.m_GetBigRealCards[whoIsFirst], (byte)this.psd.m_OrderShape, (byte)this.psd.bankerTrumpNumber);
                    bool isSelectedAllFuzhu = ValviDor.Rules.Facade.Deal.IsSelectedAllFuzhu(this.myCards, (byte)this.psd.m_OrderShape, (byte)this.psd.bankerTrumpNumber);
                    Logger.Log("beyond type：" + type + " isSelectedAllFuzhu:" + isSelectedAllFuzhu);
                    // The two-pair message is built only when the lead type is ShuangDui, the
                    // whole selection is side cards, and both the number text and the suit text
                    // exist. If either is null, no new tip is built.
                    if ((type == DealType.ShuangDui) && (isSelectedAllFuzhu != false))
                    {
                        string paiNumText = this.GetPaiNumText(this.psd.bTrumpNumber);
                        string paiShapeText = this.GetPaiShapeText(this.psd.m_OrderShape);
                        Logger.Log("beyond paiNum：" + paiNumText + " paiShape:" + paiShapeText);
                        if ((paiNumText != null) && (paiShapeText != null))
                        {
                            this.ShowKillTips(localPosition, "两对副" + paiNumText + "不是拖拉机," + paiShapeText + "对" + paiNumText + "和其他花色对" + paiNumText + "是拖拉机");
                        }
                    }
                    else
                    {
                        this.ShowKillTips(localPosition, "您选择的牌没有大过其他玩家");
                    }
                }
                // Turns on whatever o_killTips holds. When no new tip was built on this pass, that
                // may be one from an earlier call.
                if (this.o_killTips != null)
                {
                    this.o_killTips.transform.FindChild("KillTipLabel/GameObject").GetComponent<TweenAlpha>().onFinished = null;
                    this.o_killTips.SetActive(true);
                }
            }
        }
        catch (System.Exception exception)
        {
            Logger.Log(exception.Message.ToString());
        }
    }

    /// <summary>
    /// Maps a card value to a label: 2 to 10 become their digits, 11 to 13 become J, Q and K, and 1
    /// becomes A. Any other value, such as 0 or 14, returns null.
    /// </summary>
    private string GetPaiNumText(int num)
    {
        string str = null;
        if ((num > 1) && (num <= 10))
        {
            return (num + string.Empty);
        }
        if (num == 11)
        {
            str = "J";
        }
        else if (num == 12)
        {
            str = "Q";
        }
        else if (num == 13)
        {
            str = "K";
        }
        else if (num == 1)
        {
            str = "A";
        }
        return str;
    }

    /// <summary>
    /// Maps shape 1 to 4 to a fixed suit name and returns null for every other value, including 0.
    /// </summary>
    private string GetPaiShapeText(int shape)
    {
        string str = null;
        int shapeValue = shape;
        switch (shapeValue)
        {
            case 1:
                return "黑桃";

            case 2:
                return "红桃";

            case 3:
                return "梅花";

            case 4:
                return "方块";
        }
        return str;
    }

    /// <summary>
    /// Loads the named prefab from Prefabs/Prefabs_effects as a child of this object and keeps it
    /// in o_gamingTips. An earlier tip held there is replaced without being destroyed.
    /// </summary>
    private void ShowGamingTips(int _huase, Vector3 _pos, string pf_name, string _text = null)
    {
        this.o_gamingTips = NGUITools.AddChild(base.gameObject, GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/" + pf_name) as GameObject);
        this.o_gamingTips.transform.localPosition = _pos;
        this.o_gamingTips.transform.localScale = Vector3.one;
        Transform transform = this.o_gamingTips.transform.FindChild("GameObject");
        if (_text != null)
        {
            // The count-tip prefab takes its text on the child toLabel. Every other prefab takes
            // it on the label of the GameObject child.
            if (pf_name == "chupaiNumTipLabel")
            {
                transform.FindChild("toLabel").GetComponent<UILabel>().text = _text;
            }
            else
            {
                transform.GetComponent<UILabel>().text = _text;
            }
        }
        // -1 means no suit icon. Any other value indexes the six sprite names, so only 0 to 5 are
        // valid.
        if (_huase != -1)
        {
            string[] strArray = new string[] { "NT_right", "heitao_right", "hongtao_right", "meihua_right", "fangkuai_right", "NT_rights" };
            transform.FindChild("huase").GetComponent<UISprite>().spriteName = strArray[_huase];
        }
    }

    /// <summary>
    /// Destroys any earlier kill tip before loading a new one, so at most one kill tip exists. A
    /// null _text leaves the label as the prefab set it.
    /// </summary>
    private void ShowKillTips(Vector3 _pos, string _text)
    {
        if (this.o_killTips != null)
        {
            Destroy(this.o_killTips);
        }
        this.o_killTips = NGUITools.AddChild(base.gameObject, GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/KillTipPanel") as GameObject);
        if (this.o_killTips != null)
        {
            this.o_killTips.transform.localPosition = _pos;
            this.o_killTips.transform.localScale = Vector3.one;
            Transform transform = this.o_killTips.transform.FindChild("KillTipLabel/GameObject");
            if ((transform != null) && (_text != null))
            {
                transform.GetComponent<UILabel>().text = _text;
            }
        }
    }

    /// <summary>
    /// Writes the current selected count into the nowLabel of the count tip. It relies on
    /// o_gamingTips still being the chupaiNumTipLabel instance that IsOutCardTips created while
    /// IsTips was set.
    /// </summary>
    private void CheckOutCardNumTip()
    {
        if (this.IsTips && (this.psd.whoisOnTurn == 1))
        {
            this.o_gamingTips.transform.FindChild("GameObject/nowLabel").GetComponent<UILabel>().text = UpCardTools.GetSelectNum(this.myCards).ToString();
        }
    }

    /// <summary>
    /// Starts the fade-out from the beginning with no delay, but only on a tip whose alpha is
    /// exactly 1. A tip that is already fading is not restarted. IsTips is cleared in every case.
    /// </summary>
    private void DestroyTips()
    {
        if (this.o_gamingTips && (this.o_gamingTips.GetComponent<UILabel>().alpha == 1f))
        {
            TweenAlpha component = this.o_gamingTips.GetComponent<TweenAlpha>();
            component.ResetToBeginning();
            component.delay = 0f;
            component.PlayForward();
        }
        if (this.o_killTips && (this.o_killTips.transform.FindChild("KillTipLabel").GetComponent<UILabel>().alpha == 1f))
        {
            TweenAlpha alpha2 = this.o_killTips.transform.FindChild("KillTipLabel").GetComponent<TweenAlpha>();
            if (alpha2 != null)
            {
                alpha2.ResetToBeginning();
                alpha2.delay = 0f;
                alpha2.PlayForward();
            }
        }
        this.IsTips = false;
    }

    /// <summary>
    /// Runs after a finished round that still needs score added, with TotalScore strictly between
    /// 60 and 80 and a non-empty hand. Guide slot 7 is used when the banker is in seat 1 or 3, and
    /// slot 8 when the banker is in seat 0 or 2.
    /// </summary>
    private void ScoreTips()
    {
        int whoIsBanker = this.psd.whoIsBanker;
        if (((this.psd.IsFinishThisLound && this.psd.IsNeedAddScore) && (this.psd.TotalScore > 60 && this.psd.TotalScore < 80)) && ((this.myCards != null) && (this.myCards.Length != 0)))
        {
            if (((whoIsBanker == 1) || (whoIsBanker == 3)) && (this.SceneIsTip() && ((this.GuideTimes[7] <= 3) && this.IsGuideTimes[7])))
            {
                this.SetGuideTimes(7);
                if (this.GuideTimes[7] <= 3)
                {
                    Vector3 localPosition = this.scoreSection.parent.parent.localPosition;
                    this.ShowGamingTips(-1, localPosition + new Vector3(584f, 222f, 0f), "arrowUpRightTipLabel", "闲家快80分了，谨慎出分牌！");
                }
            }
            else if (((whoIsBanker == 0) || (whoIsBanker == 2)) && (this.SceneIsTip() && ((this.GuideTimes[8] <= 3) && this.IsGuideTimes[8])))
            {
                this.SetGuideTimes(8);
                if (this.GuideTimes[8] <= 3)
                {
                    Vector3 localPosition = this.scoreSection.parent.parent.localPosition;
                    this.ShowGamingTips(-1, localPosition + new Vector3(584f, 222f, 0f), "arrowUpRightTipLabel", "马上快80分了，抓紧得分！");
                }
            }
        }
    }

    /// <summary>
    /// Outside GS_GIVE, builds a bubble tip about calling the bottom. Each branch replaces
    /// bubble_tip without destroying the previous one.
    /// </summary>
    private void PrepareFandiTip()
    {
        if (this.psd.GameStatus != ZalnoMex.GAME_STATUS.GS_GIVE)
        {
            bool canCall = false;
            int index = 0;
            // canCall is true if any of the first five GetCanCall entries is true. GetCanCall is
            // called again on each pass of the loop.
            while (index < 5)
            {
                if (this.psd.GetCanCall()[index])
                {
                    canCall = true;
                }
                index++;
            }
            // The constant no-call bubble shows only when nothing can be called, the scene is not
            // one of the IsClassicRoom ids, and m_OrderValue is not 15.
            if ((!canCall && !this.IsClassicRoom()) && (this.psd.m_OrderValue != 15))
            {
                this.bubble_tip = RookieGuide.Instantiate("Prefabs/Game/Bubble_GuideLine");
                if (this.bubble_tip != null)
                {
                    // The bubble stays inactive while its text and position are set, and is shown
                    // once setup is complete.
                    this.bubble_tip.SetActive(false);
                    RookieGuide component = this.bubble_tip.GetComponent<RookieGuide>();
                    if (component != null)
                    {
                        component.ShowConstantTipAllTimes("很可惜，本轮没有牌可以炒地皮");
                        this.bubble_tip.transform.localPosition = new Vector3(this.giveUpObj.transform.localPosition.x - 85f, this.giveUpObj.transform.localPosition.y + 100f);
                        this.bubble_tip.transform.Find("Guideline_Frame/Arrow").localPosition = new Vector3(85f, -32f);
                        this.bubble_tip.SetActive(true);
                    }
                }
            }
            if (canCall && ((this.SceneIsTip() && (this.GuideTimes[10] <= 3)) && this.IsGuideTimes[10]))
            {
                this.SetGuideTimes(10);
                if (this.GuideTimes[10] <= 3)
                {
                    this.bubble_tip = RookieGuide.Instantiate("Prefabs/Game/Bubble_GuideLine");
                    if (this.bubble_tip != null)
                    {
                        this.bubble_tip.SetActive(false);
                        RookieGuide component = this.bubble_tip.GetComponent<RookieGuide>();
                        if (component != null)
                        {
                            component.ShowConstantTip("炒底翻倍，拿底牌换一手好牌");
                            this.bubble_tip.transform.localPosition = new Vector3(this.callOrderBar.transform.localPosition.x + 53f, this.callOrderBar.transform.localPosition.y + 100f);
                            this.bubble_tip.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Computes the horizontal spacing of the hand into MarginArray and the running x of each card
    /// into cardXArray. cardXArray must be at least as long as MarginArray.
    /// </summary>
    private void GetCardMargin()
    {
        // 0x420 is 1056.
        int totalWidth = 0x420;
        int myCardsNum = this.myCards.Length;
        int selectCount = this.selectKindCount;
        int otherCount = myCardsNum - selectCount;
        float selectMargin = 0f;
        float otherMargin = 0f;
        float cardX = 0f;
        float averageMargin = 0f;
        if (myCardsNum > 1)
        {
            // Integer division. For example, 25 cards give 1056 / 24 = 44. With one card or none,
            // averageMargin stays 0.
            averageMargin = totalWidth / (myCardsNum - 1);
        }
        if (averageMargin > UpCard.MAX_MARGIN_H_GAVE_CARD)
        {
            for (int i = 0; i < this.MarginArray.Length; i++)
            {
                this.MarginArray[i] = UpCard.MAX_MARGIN_H_GAVE_CARD;
            }
        }
        else if (this.selectKindStartIndex >= 0)
        {
            // For example, with 25 cards and 6 of the chosen kind: the others get 44 * 0.85 = 37.4
            // each, and the chosen cards get (1056 - 37.4 * 19) / 6 ≈ 57.6 each.
            otherMargin = averageMargin * 0.85f;
            if (otherMargin < UpCard.MIN_MARGIN_H)
            {
                otherMargin = UpCard.MIN_MARGIN_H;
            }
            selectMargin = (totalWidth - (otherMargin * otherCount)) / selectCount;
            if (selectMargin > UpCard.MAX_MARGIN_H_GAVE_CARD)
            {
                selectMargin = UpCard.MAX_MARGIN_H_GAVE_CARD;
                // When the chosen cards hit the maximum, the width they leave unused is split
                // evenly among the other cards.
                otherMargin = (totalWidth - (selectMargin * selectCount)) / otherCount;
            }
            for (int i = 0; i < this.MarginArray.Length; i++)
            {
                this.MarginArray[i] = otherMargin;
            }
            for (int j = this.selectKindStartIndex; j < (this.selectKindEndIndex + 1); j++)
            {
                this.MarginArray[j] = selectMargin;
            }
        }
        else
        {
            for (int i = 0; i < this.MarginArray.Length; i++)
            {
                this.MarginArray[i] = averageMargin;
            }
        }
        // Prefix sum of the margins: spacing of 44 places cards at 0, 44, 88 and so on.
        for (int k = 0; k < this.MarginArray.Length; k++)
        {
            this.cardXArray[k] = cardX;
            cardX += this.MarginArray[k];
        }
    }

    /// <summary>
    /// Ignores right and middle buttons. Only after the ordering phase, a press on an enabled card
    /// hovers it and makes it the start and end of the touch range. A disabled card leaves both
    /// indices at -1, so the drag and the release do nothing.
    /// </summary>
    private void onPressCard(GameObject go)
    {
        if (!Input.GetMouseButton(1) && !Input.GetMouseButton(2))
        {
            if ((this.myCards == null) || (this.myCards.Length == 0))
            {
                return;
            }
            this.index_touch_start = -1;
            this.index_touch_end = -1;
            if (this.psd.GameStatus > ZalnoMex.GAME_STATUS.GS_ORDER)
            {
                UpCardGameObject component = go.GetComponent<UpCardGameObject>();
                if (!component.Card.Disabled)
                {
                    component.Card.bHover = true;
                    this.index_touch_start = component.Card.index;
                    this.index_touch_end = this.index_touch_start;
                    // Only during GS_GIVE with the margin setting on, pressing an unselected card
                    // widens the spacing of its kind.
                    if (((this.psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE) && SettingPanel.isCardMarginOpen) && !component.Card.bSelect)
                    {
                        this.onTouchedDownCard(component.Card.m_Kind);
                    }
                }
            }
        }
    }

    private void OnDragOverCard(GameObject go)
    {
        if (!Input.GetMouseButton(1) && !Input.GetMouseButton(2))
        {
            if ((this.myCards == null) || (this.myCards.Length == 0))
            {
                return;
            }
            // Drags are ignored during the 0.1 second expansion lock.
            if (!this.isExpandAnimation)
            {
                if (this.psd.GameStatus > ZalnoMex.GAME_STATUS.GS_ORDER)
                {
                    UpCardGameObject component = go.GetComponent<UpCardGameObject>();
                    this.index_touch_end = component.Card.index;
                    int length = this.myCards.Length;
                    if (((this.index_touch_start >= 0) && (length > 0)) && ((this.index_touch_start < length) && (this.index_touch_end < length)))
                    {
                        // Hovers every card between the pressed card and the current one. For
                        // example, pressing card 7 and dragging to card 3 hovers cards 3 to 7 and
                        // clears all the others.
                        int startIndex = System.Math.Min(this.index_touch_start, this.index_touch_end);
                        int endIndex = Mathf.Max(this.index_touch_start, this.index_touch_end);
                        for (int i = 0; i < length; i++)
                        {
                            this.myCards[i].bHover = false;
                        }
                        for (int j = startIndex; j <= endIndex; j++)
                        {
                            this.myCards[j].bHover = true;
                        }
                    }
                }
            }
        }
    }

    private void OnReleaseCard(GameObject go)
    {
        if (!Input.GetMouseButton(1) && !Input.GetMouseButton(2))
        {
            if ((this.myCards == null) || (this.myCards.Length == 0))
            {
                return;
            }
            // When MyOnlyChoice is set, only the hovers are cleared. The touch indices are not
            // reset here.
            if (this.psd.MyOnlyChoice)
            {
                for (int j = 0; j < this.myCards.Length; j++)
                {
                    this.myCards[j].bHover = false;
                }
            }
            else
            {
                if (this.psd.GameStatus > ZalnoMex.GAME_STATUS.GS_ORDER)
                {
                    int length = this.myCards.Length;
                    if ((this.index_touch_start >= 0) && (length > 0))
                    {
                        int i = 0;
                        while (i < this.myCards.Length)
                        {
                            this.myCards[i].bHover = false;
                            i++;
                        }
                        int startIndex = Mathf.Min(this.index_touch_start, this.index_touch_end);
                        int endIndex = Mathf.Max(this.index_touch_start, this.index_touch_end);
                        bool isBeforeFirst = false;
                        try
                        {
                            // isBeforeFirst compares seat 1 against the seat on turn and the
                            // leader. If CompareSequence throws, it is taken as true, which forces
                            // the range toggle below.
                            isBeforeFirst = ValviDor.Rules.Facade.Dealer.CompareSequence(1, this.psd.whoisOnTurn, this.psd.whoIsFirst) < 0;
                        }
                        catch (Exception)
                        {
                            isBeforeFirst = true;
                        }
                        if (((startIndex == endIndex) && (this.psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE)) && !isBeforeFirst)
                        {
                            // A single tap during play, once a lead exists, hands the choice to
                            // NewSelect.SingleEx together with the leader's cards, instead of
                            // toggling the card directly.
                            ValviDor.Rules.Tip.NewSelect.SingleEx(this.psd.m_GetBigRealCards[this.psd.whoIsFirst], this.myCards, startIndex, (byte)this.psd.m_OrderShape, (byte)this.psd.bankerTrumpNumber);
                        }
                        else
                        {
                            // Toggles the range as a whole. If every enabled card in it is already
                            // selected, all of them are deselected; otherwise all of them are
                            // selected. For example, 3 selected and 1 unselected become 4
                            // selected, and a second drag over the same range clears them.
                            bool allSelected = true;
                            for (i = startIndex; i <= endIndex; i++)
                            {
                                if (!this.myCards[i].Disabled && !this.myCards[i].bSelect)
                                {
                                    allSelected = false;
                                }
                            }
                            for (i = startIndex; i <= endIndex; i++)
                            {
                                if (!this.myCards[i].Disabled)
                                {
                                    if (allSelected)
                                    {
                                        this.myCards[i].bSelect = false;
                                    }
                                    else
                                    {
                                        this.myCards[i].bSelect = true;
                                    }
                                }
                            }
                        }
                        // Resets the indices before the follow-up calls. The kill-tip check runs
                        // after CheckSelectLogic and before the hand is redrawn.
                        this.index_touch_start = -1;
                        this.index_touch_end = -1;
                        this.CheckSelectLogic();
                        this.IsKillCardTips();
                        this.UpdateMyCardUI();
                        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Dian);
                    }
                }
            }
        }
    }

    private void onTouchedDownCard(byte selectKind)
    {
        if (!this.isExpandAnimation)
        {
            this.judgeSetCardAniType(selectKind);
        }
    }

    private void clearSelectCardIndex()
    {
        this.selectKindStartIndex = this.selectKindEndIndex = -1;
    }

    /// <summary>
    /// Counts cards by m_Kind into five buckets and logs any kind of 5 or more. It records how many
    /// cards have selectKind and where they sit in the hand, then starts the 0.1 second lock.
    /// selectKind must be below 5, or the bucket lookup throws.
    /// </summary>
    private void judgeSetCardAniType(byte selectKind)
    {
        Logger.Log("selectKind=" + selectKind);
        int cardCount = (this.myCards == null) ? 0 : this.myCards.Length;
        UpCard card = null;
        byte[] kindCounts = new byte[5];
        for (int i = 0; i < cardCount; i++)
        {
            card = this.myCards[i];
            if ((card.m_Kind >= 0) && (card.m_Kind < kindCounts.Length))
            {
                kindCounts[card.m_Kind]++;
                continue;
            }
            Logger.Log("error card.m_Kind=" + card.m_Kind);
        }
        this.selectKindCount = kindCounts[selectKind];
        int[] selectKindStartEndIndex = this.GetSelectKindStartEndIndex(cardCount, selectKind);
        this.selectKindStartIndex = selectKindStartEndIndex[0];
        this.selectKindEndIndex = selectKindStartEndIndex[1];
        this.isExpandAnimation = true;
        // Invoke finds the method by its name string, so renaming delaySetisExpandAnimation
        // without updating this string leaves the lock on.
        base.Invoke("delaySetisExpandAnimation", 0.1f);
    }

    private void delaySetisExpandAnimation()
    {
        this.isExpandAnimation = false;
    }

    /// <summary>
    /// Returns the start and end of the first unbroken run of selectKind. For example, kinds
    /// [0,0,2,2,2,3] with kind 2 give [2,4]. Cards of that kind after a gap are left out. When the
    /// kind is absent the result is [0,0], the same as a one-card run at index 0.
    /// </summary>
    private int[] GetSelectKindStartEndIndex(int size, byte selectKind)
    {
        bool found = false;
        int startIndex = 0;
        int endIndex = 0;
        UpCard card = null;
        for (int i = 0; i < size; i++)
        {
            card = this.myCards[i];
            if (card.m_Kind == selectKind)
            {
                if (found)
                {
                    continue;
                }
                startIndex = i;
                found = true;
                continue;
            }
            if (found)
            {
                found = false;
                endIndex = i - 1;
                break;
            }
        }
        // A run that reaches the last card never meets a different kind, so its end is set to size
        // - 1 here.
        if (found)
        {
            endIndex = size - 1;
        }
        return new int[] { startIndex, endIndex };
    }
}
