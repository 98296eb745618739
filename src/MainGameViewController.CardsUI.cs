/*
 * Turns the game state held in psd into card visuals on the main table: the out-card area of each
 * seat, the local hand with its selected and disabled flags, the pair/tractor label and the
 * big-card marker. For the hand, DealMyCardsData hides the only-choice panel and rebuilds myCards
 * from server bytes (UpdateMyCardsData) when this client is the giver or an update is forced. It
 * then runs the rules Facade hints when following, applies psd.UnableToChoose, and redraws through
 * UpdateMyCardUI. CheckSelectLogic runs after a selection change and enables the discard, play or
 * cross buttons for the current GAME_STATUS. Seats are indexed 0 self, 1 left, 2 right and 3 top.
 * The pair label and the big-card marker reuse the per-seat layout arithmetic of UpdateOutCardUI
 * to land next to the drawn cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValviDor.Model;
using ValviDor.Rules;
using Facade = ValviDor.Rules.Facade;
using ValviDor.Rules.Analyze;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Common;
using Rules2.Adapter;
using ValviDor.MainGame;

/// <summary>
/// 主界面的脚本，一些数据发生系统，和对主界面的控制，在godcontroller 中。
/// </summary>
public partial class MainGameViewController : MonoBehaviour
{
    #region 玩家手牌显示属性，操作相关
    /// <summary>
    /// 更新玩家出牌UI
    /// </summary>
    /// <param name="getCurrentOutCards">参数所有人出牌数据,返回数据为0表示改玩家没有出牌，2表示出牌属于大张，1表示出牌不属于大张</param>
    private void UpdateOutCardUI(int[][] getCurrentOutCards)
	{
        // UpdateOutCardData yields one flag per seat. A seat is redrawn only when its flag is true
        // and currentOutCards has an entry for it; seats without an entry are skipped.
        bool[] _UpdateOutCardData = UpdateOutCardData(getCurrentOutCards);
		for (int i = 0; i < _UpdateOutCardData.Length; i++) {
            if (!currentOutCards.ContainsKey(i))
                continue;
            if (_UpdateOutCardData[i]) {	//改玩家的出牌区域需要更新牌
				int cardLength = currentOutCards[i].Length;
                // Self seat: cards are read from the end of the array (cardLength - 1 - j), so the
                // last array element is drawn at the first position.
                if (i == 0) //自己
                {
                    int x_ = 0, j;
                    x_ = (int)(GetPlayerElementCenter(i).x);
                    var index = cardLength;
                    //添加牌的数值设定，主要是为了美观的考虑
                    if (cardLength > left_right_MaxCardNum - 5)  //玩家手中牌的数值大于 left_right_MaxCardNum - 5 的时候，需要多行显示牌
                    {
                        // The cards are split into two rows when there are more than
                        // left_right_MaxCardNum - 5 of them. The base row takes the rounded-up
                        // half, e.g. 9 cards gives index 5, so rows of 5 and 4. The remaining
                        // cards go on a second row shifted by cardHeight / 1.5.
                        index = cardLength % 2 != 0 ? cardLength / 2 + 1 : cardLength / 2;

                        for (j = index; j < cardLength; j++)
                        {
                            // Because j - index starts at 0, this row uses the same x sequence as
                            // the base row. The first card sits at -cardWidth + cardMargin - 40,
                            // and each later card moves one cardMargin left of the seat centre.
                            x_ = -ValviDor.MainGame.OutCardGameObject.cardWidth - cardMargin * (j - index - 1) - 40;
                            DrawCard(
                                true,
                                currentOutCards[i][cardLength - 1 - j],
                                x_ + (int)GetPlayerElementCenter(i).x,
                                (int)GetPlayerElementCenter(i).y + (int)(ValviDor.MainGame.OutCardGameObject.cardHeight / 1.5f)
                                );
                        }
                    }
                    // Base row: when there is no split, index equals cardLength and every card
                    // lands here at the seat centre's y.
                    for (j = 0; j < index; j++)
                    {
                        x_ = -ValviDor.MainGame.OutCardGameObject.cardWidth - cardMargin * (j - 1) - 40;
                        DrawCard(
                            true,
                            currentOutCards[i][cardLength - 1 - j],
                            x_ + (int)GetPlayerElementCenter(i).x,
                            (int)GetPlayerElementCenter(i).y
                            );
                    }
                }
                else if (i == 1)//玩家左首
                {
					int x_ = 0, y_ = 0,j;
                    x_ = (int)GetPlayerElementCenter(i).x;
                    y_ = (int)GetPlayerElementCenter(i).y;
                    for (j = 0; j < cardLength; j++)
                    {
                        // Left seat draws one row centred on the seat: x = cardMargin / -2 * (n -
                        // 1) + cardMargin * j. For example, cardMargin 30 and n = 3 give -30, 0
                        // and 30. The integer division truncates toward zero for odd margins.
                        x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * j;
                        DrawCard(
                            true,
                            currentOutCards[i][j],
                            x_ + (int)GetPlayerElementCenter(i).x,
                            y_ );
                    }
                }
                else if (i == 2)//玩家右首
                {
					int x_ = 0, j;
                    x_ = (int)(GetPlayerElementCenter(i).x);
                    var index = cardLength;
                    // Right seat uses the same split rule as the self seat, but it draws in array
                    // order and grows rightward from cardWidth + 40 - cardMargin.
                    if (cardLength > left_right_MaxCardNum - 5)
                    {
                        index = cardLength % 2 != 0 ? cardLength / 2 + 1 : cardLength / 2;

                        for (j = index; j < cardLength; j++)
                        {
                            // The second row starts at the same x as the base row because j -
                            // index restarts at 0.
                            x_ = cardMargin * (j - index - 1) + ValviDor.MainGame.OutCardGameObject.cardWidth + 40;
                            DrawCard(
                                true,
                                currentOutCards[i][j],
                                x_ + (int)GetPlayerElementCenter(i).x,
                                (int)GetPlayerElementCenter(i).y + (int)(ValviDor.MainGame.OutCardGameObject.cardHeight / 1.5f)
                                );
                        }
                    }
                    for (j = 0; j < index; j++)
                    {
                        x_ = cardMargin * (j - 1) + ValviDor.MainGame.OutCardGameObject.cardWidth + 40;
                        DrawCard(
                            true,
                            currentOutCards[i][j],
                            x_ + (int)GetPlayerElementCenter(i).x,
                            (int)GetPlayerElementCenter(i).y
                            );
                    }
				} 
                else if (i == 3 )//玩家上首
                {
					int x_ = 0,  j;
                    x_ = (int)GetPlayerElementCenter(i).x;
                    //排牌修饰，牌数小于top_maxCardnum，上方牌数不修饰
                    if (cardLength <= top_MaxCardNum)//上方牌数不修饰
                    {
                        for (j = 0; j < cardLength; j++)
                        {
                            x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * j;
                            DrawCard(
                                true,
                                currentOutCards[i][j],
                                x_ + (int)GetPlayerElementCenter(i).x,
                                (int)GetPlayerElementCenter(i).y
                                );
                        }
                    }
                    else//牌数大于top_MaxCardNum，上方牌数需要修饰
                    {
                        var max = cardLength;
                        // Above top_MaxCardNum the top seat still uses a single row until the
                        // count passes left_right_MaxCardNum. Past that it takes the rounded-up
                        // half as max for the first row.
                        if (cardLength > left_right_MaxCardNum)
                        {
                            max = cardLength % 2 != 0 ? cardLength / 2 + 1 : cardLength / 2;

                            for (j = max; j < cardLength; j++)
                            {
                                // Centred on max cards; when max exceeds 6 the whole row is pulled
                                // left by a further (max - top_MaxCardNum) half-margins. The
                                // second row restarts at j - max, so its cards align under the
                                // first row's.
                                x_ = cardMargin / -2 * (max - 1) + cardMargin * (j - max) + (max <= 6 ? 0 : (max - top_MaxCardNum) * cardMargin / -2);
                                DrawCard(
                                    true,
                                    currentOutCards[i][j],
                                    x_ + (int)GetPlayerElementCenter(i).x,
                                    (int)GetPlayerElementCenter(i).y + ValviDor.MainGame.OutCardGameObject.cardHeight / 3
                                    );
                            }
                        }

                        // The first max cards are drawn here. When the cards were split, this row
                        // is offset by -cardHeight / 3 and the remainder by +cardHeight / 3, so
                        // the two rows straddle the seat centre.
                        for (j = 0; j < max; j++)
                        {
                            x_ = cardMargin / -2 * (max - 1) + cardMargin * j + (max <= 6 ? 0 : (max - top_MaxCardNum) * cardMargin / -2);

                            DrawCard(
                                true,
                                currentOutCards[i][j],
                                x_ + (int)GetPlayerElementCenter(i).x,
                                (int)GetPlayerElementCenter(i).y - (cardLength <= left_right_MaxCardNum ? 0 : ValviDor.MainGame.OutCardGameObject.cardHeight / 3)
                                );
                        }
                    }
				} 
			}
		}
	}

    /// <summary>
    /// 清除窗口中出现过的牌
    /// </summary>
    private void ClearOutCards()
    {
        // Clears all four seat slots (keys 0 to 3).
        Logger.Log("ClearOutCards.");
        for (int i = 0; i < 4; i++)
        {
            if (currentOutCards.ContainsKey(i))//m_Number=0使卡牌消失
            {
                // The cards are zeroed while currentOutCards still references them; after Clear
                // they could no longer be reached through this dictionary.
                for (int j = 0; j < currentOutCards[i].Length; j++)
                {
                    currentOutCards[i][j].m_Number = 0;
                }
            }
        }
        currentOutCards.Clear();

        //找朋友房间的牌要一起消失

        if (psd.IsFindFriendRoom && friendPaiObj != null)
        {
            // The reference is nulled after destroying so that later calls skip this block.
            DestroyObject(friendPaiObj);
            friendPaiObj = null;
        }
    }
    #endregion

    #region 玩家操作功能
    /// <summary>
    /// 处理玩家牌的函数
    /// </summary>
    void DealMyCardsData(bool forceUpdate = false)
    {
        //必须隐藏主牌选择界面
        OnlyChoiceUI choiceUI = FindObjectOfType<OnlyChoiceUI>() as OnlyChoiceUI;
        if (choiceUI)
        {
            choiceUI.Hide();   
        }

        //当发牌的时候，自动选牌失效，原因：因为上一轮出牌中如有某种牌被选中的状态，那么在出牌失败之后
        //服务器会发来这个玩家新的牌，但是，自动选牌仍然生效，导致有一部分牌被呈现出被选中的状态。
        //So，发牌的时候，自动清除所有牌的状态。
        if (psd.WhoIsGiveThisCards == 1 || forceUpdate)
        {
            // Order matters: the selection is cleared first, so that the rebuilt myCards and the
            // redraw show no card from the previous failed play as raised.
            clearSelectCardIndex();
            UpdateMyCardsData();
            UpdateMyCardUI();
        }

        //处理不能选提示
        //过滤掉托管。
        if (!psd.IsTrust())
        {
            // Hints only apply while cards are being given, and only when this client is following
            // (not first), it is this client's turn, and the round is not finished.
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE_CARD_SF)
            {
                //上一个选定的牌可能不存在，不应做此提示
                if (psd.whoIsFirst != 1 && psd.whoisOnTurn == 1 && !psd.IsFinishThisLound)
                {
                    try
                    {
                        // realGiveCards, the cards led this round, are classified under the
                        // current order shape and trump number. If the hand holds that shape and
                        // the auto-select switch is on, cards of the led card's kind are selected
                        // through onTouchedDownCard.
                        AShape si = Facade.Info.Shape(realGiveCards, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
                        if (Facade.Info.Include(myCards, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber, si))
                        {
                            //自动选牌总开关设置为true
                            if (SettingPanel.isCardMarginOpen)
                            {
                                onTouchedDownCard(realGiveCards[0].m_Kind);//自动选牌
                            }
                        }

                        int tipLength;
                        // Both branches call Facade.Deal.Tip.Force with the same arguments. In the
                        // only-choice case every card is deselected first, so only what Force
                        // marks stays selected.
                        if (psd.MyOnlyChoice)
                        {
                            foreach (var card in myCards)
                            {
                                card.bSelect = false;
                            }

                            Facade.Deal.Tip.Force(realGiveCards, myCards, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber, out tipLength);
                        }
                        else
                        {
                            Facade.Deal.Tip.Force(realGiveCards, myCards, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber, out tipLength);
                        }
                        if (psd.MyOnlyChoice)
                        {
                            // This re-shows the only-choice panel that was hidden at the top of
                            // this method; it only happens on the only-choice path.
                            OnlyChoiceUI uiwithoutdisable = FindObjectOfType<OnlyChoiceUI>() as OnlyChoiceUI;
                            if (uiwithoutdisable)
                            {
                                uiwithoutdisable.Show();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex.Message);

                        //如果上一轮已经选出了一部分不能选的牌，并且我不出牌，直接等待服务器获取信息的时候，
                        //继续提示逻辑会崩，因为牌多于13张。
                        //因为我不出牌，不影响我的手牌选择，不需要弹出错误提示。
                    }
                }
            }
        }
        // After the hint step, the server's list of unplayable cards is applied and the hand is
        // redrawn. This redraw also runs in trust mode, where disabling is skipped.
        if (!psd.IsTrust())
        {
            ShowUnableToChoose();
        }
        UpdateMyCardUI();
    }

    /// <summary>
    /// In trust mode every card is enabled; otherwise the server list psd.UnableToChoose decides
    /// which cards are disabled.
    /// </summary>
    void ToggleUnableToChooseByTrustStatus()
    {
        if (psd.IsTrust())
        {
            HideUnableToChoose();
        }
        else
        {
            ShowUnableToChoose();
        }
    }

    void HideUnableToChoose()
    {
        //使所有牌可用
        ToggleCardsDisabled(false);
    }

    void ShowUnableToChoose()
    {
        if (myCards == null || myCards.Length == 0)
            return;

        int i = 0;

        // Every card is re-enabled first, so cards disabled by an earlier list do not stay
        // disabled.
        for (i = 0; i < myCards.Length; i++)
        {
            if (myCards[i] == null)
                continue;
            myCards[i].Disabled = false;
        }


        // used marks hand slots already matched, so each code in UnableToChoose disables exactly
        // one hand card. For example, a code listed once disables only the first of two identical
        // cards, and a code listed twice disables both.
        var used = new bool[myCards.Length];

        // Disabling is skipped only when it is this client's turn and psd.MyOnlyChoice is set.
        if (!psd.MyOnlyChoice
            || psd.whoisOnTurn != 1)
        {
            for (int j = 0; ((psd.UnableToChoose != null) && (j < psd.UnableToChoose.Length)); j++)
            {
                for (i = 0; i < myCards.Length; i++)
                {
                    if (myCards[i] == null)
                        continue;
                    // ToServerCardCode gives the same byte form the server sends, so cards are
                    // matched by code rather than by object.
                    if (!used[i] && myCards[i].ToServerCardCode() == psd.UnableToChoose[j])
                    {
                        //disable所有与收到的每张牌的值相同的可用牌. 
                        myCards[i].Disabled = true;
                        myCards[i].bSelect = false;
                        used[i] = true;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// should_disable is read by the same index as myCards, so it must be at least myCards.Length
    /// long. A disabled card is also deselected so that it cannot stay raised.
    /// </summary>
    void ToggleCardsDisabled(bool[] should_disable)
    {
        if (myCards == null || myCards.Length == 0)
            return;

        for (int i = 0; i < myCards.Length; i++)
        {
            if (myCards[i] == null)
                continue;
            if (should_disable[i])
            {
                myCards[i].Disabled = true;
                myCards[i].bSelect = false;
            }
            else
            {
                myCards[i].Disabled = false;
            }
        }

    }

    /// <summary>
    /// Applies one flag to every card: true disables and deselects all of them, and false enables
    /// all without touching the selection.
    /// </summary>
    void ToggleCardsDisabled(bool every_card_should_disable)
    {
        if (myCards == null || myCards.Length == 0)
            return;

        for (int i = 0; i < myCards.Length; i++)
        {
            if (myCards[i] == null)
                continue;
            if (every_card_should_disable)
            {
                myCards[i].Disabled = true;
                myCards[i].bSelect = false;
            }
            else
            {
                myCards[i].Disabled = false;
            }
        }
    }

    /// <summary>
    /// Builds myCards anew from psd.GetMySelfCards(). When that returns null, myCards becomes null,
    /// which the callers treat as an empty hand.
    /// </summary>
    private void UpdateMyCardsData()
    {
        UpCard[] cardmy = null;

        //每次发牌之前将之前的发牌业绩清除
        if (myCards != null && myCards.Length > 0)
        {
            // Zeroing m_Number on the outgoing cards makes the old card objects stop drawing
            // before the array reference is replaced.
            for (int i = 0; i < myCards.Length; i++)
            {
                //将之前穿过的牌全部消失
                myCards[i].m_Number = 0;
            }
        }

        if (psd.GetMySelfCards() != null)
        {
            var getmyselfcards = psd.GetMySelfCards();

            Logger.Log("getMySelfCards.Length =" + getmyselfcards.Length);
            cardmy = new UpCard[getmyselfcards.Length];
            //将服务器数据转化为在客户端可用的数据
            for (var i = 0; i < getmyselfcards.Length; i++)
            {
                // Each server byte is converted to an UpCard with ByteToCard; CardToByte in
                // CheckSelectLogic performs the reverse for sending selections.
                cardmy[i] = UpCardTools.ByteToCard((byte)getmyselfcards[i]);
            }
            if (getmyselfcards.Length > 0)
            {
                Logger.Log("cardmy.Length =" + cardmy.Length);
            }
        }
        myCards = cardmy;
    }

    /// <summary>
    /// 玩家的牌发生变化时候，调用更新玩家牌的UI。
    /// </summary>
    public void UpdateMyCardUI()
    {
        // The usable hand width is the screen width less 124. The default spacing is that width /
        // 24, or / 29 during the cross stage.
        var my_CardScreenL = myCardScreenL - 124;
        //如果玩家的牌没有的话则返回不做任何操作。
        if (myCards == null || myCards.Length == 0)
            return;

        var cardnum = myCards.Length;
         
        // Sorting happens before index and id are assigned, so both follow the displayed order.
        myCards = UpCardTools.SortCards(psd.Get_LVL(), myCards);

        // With the margin switch on during play, the x offsets come from cardXArray instead of
        // uniform spacing.
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && SettingPanel.isCardMarginOpen)
        {
            GetCardMargin();
        }

        float margin = my_CardScreenL / 24;
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_CROSS)
        {
            margin = my_CardScreenL / 29;
        }


        var change_X = 0;
        var change_Y = 0;
        for (var i = 0; i < cardnum; i++)
        {
            myCards[i].index = i;
            myCards[i].id = i;		//用于找牌对象

            // During the order stage cards are spaced evenly at the default margin, but only while
            // there are at most 25 of them.
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER)
            {
                if (cardnum <= 25)		//qiangzhuquandiao houqu
                {
                    change_X = (int)(i * margin);	//放牌时偏移
                }
            }
            else
            {
                // This comparison relies on the GAME_STATUS enum order: it covers
                // GS_ORDER_GETBENEATH and every status declared after it.
                if ((int)psd.GameStatus >= (int)ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)		//qiangzhhuquandiao zhihou quhto
                {
                    // More than 25 cards outside cross or give are laid out in rows of 17 at the
                    // fixed MAX_MARGIN_H. The first 17 cards get changeY 170 and the rest 0; for
                    // example, card 20 goes to column 3 of the lower row.
                    if (cardnum > 25 && psd.GameStatus != ZalnoMex.GAME_STATUS.GS_CROSS && psd.GameStatus != ZalnoMex.GAME_STATUS.GS_GIVE)
                    {
                        margin = UpCard.MAX_MARGIN_H;	//每张牌之间的偏移量
                        change_X = (int)((i % 17) * margin);
                        change_Y = i >= 17 ? 0 : 170;	//y轴方向偏移170
                    }
                    else
                    {
                        // Otherwise the width is shared out over the gaps, width / (n - 1), and
                        // capped at MAX_MARGIN_H_GAVE_CARD. With a single card, the default margin
                        // is kept, which also avoids dividing by zero.
                        if (cardnum > 1)			//计算出牌的方向--》margin  
                            margin = my_CardScreenL / (cardnum - 1);
                        margin = Mathf.Min(margin, UpCard.MAX_MARGIN_H_GAVE_CARD);
                        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && SettingPanel.isCardMarginOpen)
                        {
                            change_X = (int)cardXArray[i];
                        }
                        else
                            change_X = (int)(i * margin);
                    }
                }
            }
            //重新赋值
            myCards[i].changeX = change_X;
            myCards[i].changeY = change_Y;

            //如果服务器清除了，客户端还是尽量不进行清除，而是在动画展示一个打出来之后，自提删除，直接提前进行删除提牌明晰
            if (myCards[i].m_Number != 0)
            {
                // Cards whose m_Number is 0 were cleared and are not drawn, but they still keep
                // their slot in the layout.
                DrawLCard(myCards[i]);			//通过server解析出来的数字，发牌。
            }
             
        }
        // The last offset is the span of the row, so shifting the parent by half of it centres the
        // hand. For example, a last card at 600 moves the parent to -300.
        myCardPos.x = -change_X / 2;
        myCardObj.transform.localPosition = myCardPos;
    }

    /// <summary>
    /// 清除选中牌
    /// </summary>
    void ClearSelectedCard()
    {
        // Clears the raised state of every card; a null myCards leaves nothing to do.
        if (myCards != null)
        {
            for (int i = 0; i < myCards.Length; i++)
            {
                myCards[i].bSelect = false;
            }
        }
    }

    /// <summary>
    /// 过滤有关于手牌的逻辑，包括 扣底 发牌 甩牌 出牌 等 2016-11-01
    /// </summary>
    public void CheckSelectLogic()
    {
        //处理积分游戏，3轮牌以后的扣底牌逻辑

        if ((psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH && psd.whoIsBanker == 1) ||
            (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH && psd.whoIsOrderer == 1) //积分变成一方了）
            || (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SET_BENEATH && psd.whoIsBanker == 1))
        {
            // Discard phase for the player who must bury cards (the banker, or the orderer in the
            // anti-beneath stage). The button is enabled only when the selected count equals
            // Beneath_BeneathCardsNum exactly, and the outline colour turns from grey to orange at
            // the same point.
            int num = UpCardTools.GetSelectNum(myCards);

            kouDiSelectingNum.text = num.ToString();

            kouDiBtn.isEnabled = (num == psd.Beneath_BeneathCardsNum) ? true : false;
            if (num == psd.Beneath_BeneathCardsNum)
            {
                kouDiBtnLabel.GetComponent<UILabel>().effectColor = new Color(0.8f,0.32156864f,0f,1f);
            }
            else
            {
                kouDiBtnLabel.GetComponent<UILabel>().effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f,1f);
            }
        }
        //处理玩家选牌出牌逻辑，此时应该是服务器发送 StartPlayCard消息给玩家，判断玩家接下来要做什么操作。
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE_CARD_SF)
        {
            // The selected cards are stored in psd in server byte form; when GetSelectingCard
            // returns null, the stored selection is cleared.
            UpCard[] cardmy = UpCardTools.GetSelectingCard(myCards);


            if (cardmy != null)
            {
                int[] getCards = new int[cardmy.Length];
                for (int i = 0; i < cardmy.Length; i++)
                {
                    getCards[i] = UpCardTools.CardToByte(cardmy[i]);
                }

                psd.SetSelectedCards(getCards);
            }
            else
            {
                psd.SetSelectedCards(null);
            }

            if (psd.whoisOnTurn == 1)
            {
                try
                {
                    // When following, the selection is checked against the led cards. When
                    // leading, or once the round is finished, it is checked on its own. The result
                    // drives SetOutCardBtnEnable.
                    if (psd.whoIsFirst != 1 && !psd.IsFinishThisLound)
                    {
                        //跟牌时判断选中的牌是否可出
                        SetOutCardBtnEnable(Facade.Deal.Valid(realGiveCards, myCards, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber));
                    }
                    else
                    {
                        Logger.Log("CheckSelectLogic() psd.whoIsFirst=" + psd.whoIsFirst);
                        if (myCards != null && myCards.Length > 0)
                        {
                            SetOutCardBtnEnable(Facade.Deal.Valid(myCards, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber));	//设置按钮可不可按
                        }
                    }
                }
                catch (Exception e)
                {
                    // A rules exception only logs, leaving the play button as it was;
                    // CheckOutCardNumTip still runs afterwards.
                    Logger.Log(e.Message);
                }
                CheckOutCardNumTip();
            }
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_CROSS)
        {
            var num = UpCardTools.GetSelectNum(myCards);

            var crossStage = psd.CrossStage[1];

            if (crossStage == ZalnoMex.SJ_CROSS_STAGE.STAGE_GIVE_CARDS)
            {
                // When giving cards in the cross stage, crossing is allowed only if this call
                // returns at most 5 cards. The button then needs exactly 5 selected, and the tip
                // shows the count out of 5 using NGUI colour markup.
                var mainCards = GetCardsByShape.UpCard(myCards, 0, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
                bool canCross = mainCards.Length <= 5;
                btnCross.isEnabled = canCross ? (num == 5) : false;
                if (crossTips != null && !canCross)
                {
                    crossTips.text = "您不满足过河条件";
                }
                else if (crossTips != null)
                {
                    crossTips.text = string.Format("主牌必须过河，已选副牌可更换([c][FFEE5B]{0}[-][/c]/5)", num);
                }
            }
            else if (crossStage == ZalnoMex.SJ_CROSS_STAGE.STAGE_RECEIVE_CARDS)
            {
                // When receiving in the cross stage, the confirm button needs exactly 5 selected
                // cards.
                btnConfirmCross.isEnabled = num == 5;
                if (crossTips != null)
                {
                    crossTips.text = string.Format("您需要选任意5张牌给同伴([c][FFEE5B]{0}[-][/c]/5)", num);
                }
            }
            
        }
    }

    #endregion

    #region Duizi

    /// <summary>
    /// 设置对子UI是否
    /// </summary>
    /// <param name="isShow"></param>
    public void DuiziUIShow(bool isShow)
    {
        // Only the label object is toggled. Both references must already be set, so before
        // SetDuiziUI has looked them up this call does nothing.
        if (_duiziUI != null && _duiziLabel != null)
        {
            _duiziLabel.SetActive(isShow);//服务器确认出牌收到推送消息后再显示  方便
            Logger.Log("DuiziUIShow.setActive---------- ={0}", isShow);
        }
    }

    /// <summary>
    /// 通过服务器发来的信息设置对子UI
    /// </summary>
    /// <param name="playerCards">服务器发来的信息</param>
    /// <param name="lengths">信息整得长度</param>
    /// <param name="whoOut">玩家出牌信息</param>
    public void SetDuiziUI( int[] playerCards, int lengths, int whoOut)
    {
        //出甩牌时不显示对子字样，不然会有歧义，用户体验变差
        var deal_type = Facade.Deal.Type(psd.m_CurrentOutCards[psd.whoIsFirst], (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
        // The type is taken from the leader's out cards (psd.whoIsFirst), not from whoOut's. If
        // the leader played either bomb type, no label is shown at all.
        if (deal_type == DealType.ST_BOMB_1 || deal_type == DealType.ST_BOMB_MANY)
        {
            return;
        }

        int show = 0;
        try
        {
            UpCard[] _toDisplayCards = null;    //分析用的牌组
            List<UpCard> _DuiZiCards = new List<UpCard>();

            // The display array is built from the first lengths entries of playerCards. Pairs are
            // found by comparing neighbours, so only identical cards that sit next to each other
            // in this array are counted.
            for (int i = 0; i < lengths; i++)
            {
                _toDisplayCards = UpCardTools.AddNewInCards(
                    UpCardTools.ByteToCard((byte)playerCards[i]),
                    _toDisplayCards);
            }

            // whoOut of -1 hides the label; this is checked only after the array is built.
            if (whoOut == -1)
            {
                DuiziUIShow(false);
                return;
            }

            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE)
            {
                int pairCount = 0;
                //从第一张牌到倒数第二张牌，判断每张牌是否在（2，2）组成的对子
                for (int i = 0; i < (lengths - 1); i++)
                {
                    // Two neighbours with equal number and shape form a pair. For example, [3, 3,
                    // 4, 4] of one shape gives pairCount 2 and _DuiZiCards = [3, 3, 4, 4].
                    if (_toDisplayCards[i].m_Number == _toDisplayCards[i+1].m_Number && _toDisplayCards[i].m_Shape == _toDisplayCards[i+1].m_Shape)
                    {
                        //需要假设拖拉机是两个对子以上，考虑（2,2），（3,3）特例
                        pairCount = pairCount + 1;
                        _DuiZiCards.Add(_toDisplayCards[i]);
                        _DuiZiCards.Add(_toDisplayCards[i+1]);
                    }
                }

				//发来的牌中至少有两对则显示对子字样
				if ( pairCount >= 2 ) 
				{
					// The label objects are looked up once, the first time either path needs them.
					if( null == _duiziUI && _duiziLabel == null )
					{
						_duiziUI = m_transform.FindChild("DuiziLabel/DuiziUI").gameObject;
						_duiziLabel = m_transform.FindChild("DuiziLabel").gameObject;
					}
					//状态判断正确
					DuiziUIShow (true);
					// i and i + 2 are the first cards of two consecutive pairs; i + 3 < Count
					// keeps the second pair in range. The first rule that matches sets the tractor
					// text and stops the loop. Otherwise the text becomes num[pairCount - 2]
					// followed by 对, so two pairs use num[0].
					for ( int i = 0; i + 3 < _DuiZiCards.Count; i = i+2)
					{
						// Non-trump pairs are those with number at most 13 that differ from the
						// trump number.
						if( _DuiZiCards[i].m_Number <= 13 && _DuiZiCards[i].m_Number != psd.bankerTrumpNumber)//不是主花色
						{//判断(2,2)连对还是拖拉机
							// A pair of 1s followed by a pair of 2s is labelled by the pair count,
							// not as a tractor.
							if ( _DuiZiCards[i].m_Number == 1 && _DuiZiCards[i+2].m_Number == 2)
							{
								_duiziLabel.GetComponent<UILabel>().text = num[pairCount-2] + "对"; //"2对";//
								break;
							}else if( _DuiZiCards[i].m_Number+1 == _DuiZiCards[i+2].m_Number &&//(2,2）(3,3）
							         _DuiZiCards[i].m_Shape == _DuiZiCards[i+2].m_Shape){
								_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
								break;
							}
							else if( _DuiZiCards[i].m_Number-12 == _DuiZiCards[i+2].m_Number &&//(2,2）(3,3）
							        _DuiZiCards[i].m_Shape == _DuiZiCards[i+2].m_Shape){
								_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
								break;
							}
							//拖拉机
							else if( _DuiZiCards[i].m_Number+1 == psd.bankerTrumpNumber && _DuiZiCards[i+2].m_Number-1 == psd.bankerTrumpNumber)
							{
								_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
								break;
							}
							//拖拉机
							else if( _DuiZiCards[i].m_Number+1 == psd.bankerTrumpNumber && _DuiZiCards[i+2].m_Number +12== psd.bankerTrumpNumber)
							{
								_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
								break;
							}else
							{
								_duiziLabel.GetComponent<UILabel>().text = num[pairCount-2] + "对"; //"2对";
							}
						}//主花色
						else if( _DuiZiCards[i].m_Number > 13 || _DuiZiCards[i].m_Number == psd.bankerTrumpNumber)
						{
							if(psd.m_OrderShape != EShape.HB)//又主花色也副主花色的情况
							{
								// With an order shape, a tractor is one of the following: a 14
								// pair then a 15 pair; a trump-number pair then a trump-number
								// pair of the order shape; or an order-shape pair whose number
								// equals m_OrderValue, followed by a 14 pair.
								if (_DuiZiCards[i].m_Number == 14 && _DuiZiCards[i+2].m_Number == 15) //小王加大王
								{
									_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
									break;
								}//主花色的 (J J)2(2 2)
								else if( _DuiZiCards[i].m_Number == psd.bankerTrumpNumber && 	_DuiZiCards[i+2].m_Number == psd.bankerTrumpNumber &&
								        _DuiZiCards[i+2].m_Shape == psd.m_OrderShape  )
								{
									_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
									break;
								}//主花色的 2(2 2)(J J)
								else if( _DuiZiCards[i].m_Shape == psd.m_OrderShape && _DuiZiCards[i].m_Number == psd.m_OrderValue &&
							            _DuiZiCards[i+2].m_Number == 14 ) 
								{
									_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
									break;
								}else
								{
									_duiziLabel.GetComponent<UILabel>().text = num[pairCount-2] + "对"; //"2对";
								}
							}else if(psd.m_OrderShape == EShape.HB)//只有主花色的情况
							{
								// With HB as the order shape, a 14 pair then a 15 pair, or a
								// trump-number pair then a 14 pair, counts as a tractor.
								if (_DuiZiCards[i].m_Number == 14 && _DuiZiCards[i+2].m_Number == 15 ) //小王大王
								{
									_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
									break;
								}//J J 2 2  or J 2
								else if( _DuiZiCards[i].m_Number == psd.bankerTrumpNumber &&
								        _DuiZiCards[i+2].m_Number ==  14) 
								{
									_duiziLabel.GetComponent<UILabel>().text = "拖拉机";
									break;
								}else
								{
									_duiziLabel.GetComponent<UILabel>().text = num[pairCount-2] + "对"; //"2对";
								}
							}
						}
					}
					//判断完成，设置UI位置
					DuiZiUIPostion(whoOut);
                }
                else if (pairCount == 1)
                {
                    //只保留对子，牌型的判断交给server
                    if (null == _duiziUI && _duiziLabel == null)
                    {
                        _duiziUI = m_transform.FindChild("DuiziLabel/DuiziUI").gameObject;
                        _duiziLabel = m_transform.FindChild("DuiziLabel").gameObject;
                    }
                    // A single pair always reads 对子 and no tractor check is made.
                    DuiziUIShow(true);
                    _duiziLabel.GetComponent<UILabel>().text = "对子";
                    //判断完成，设置UI位置
                    DuiZiUIPostion(whoOut);
                    Logger.Log("-----------------SetDuiziUI = {0}", show++);
                }
			}
        }
        catch (Exception e)
        {
            // Any exception is only logged; the label keeps whatever text and visibility it had
            // reached.
            Logger.Log("SetDuiziUI Exception:{0}",e.Message);
        }
    }


    /// <summary>
    /// 设置对子的位置
    /// </summary>
    /// <param name="whoOut">玩家出牌数据</param>
    private void DuiZiUIPostion(int whoOut)
    {
        // The label is placed next to the cards drawn by UpdateOutCardUI. For most seats it takes
        // the x of the last drawn card and adds (-cardMargin * (n - 1) - cardWidth + 60). Card
        // count n is always the leader's out-card count.
        int x_ = 0; int y_ = 0;
        int cardLength = 0;
        Vector3 DuiZiPosition;
        Vector3 DuiZiPositionLianDui;
        x_ = (int)GetPlayerElementCenter(whoOut).x;
        y_ = (int)GetPlayerElementCenter(whoOut).y;
        //玩家出牌数据的长度
        cardLength = psd.m_CurrentOutCards[psd.whoIsFirst].Length;
        Logger.Log("------------- psd.m_CurrentOutCards[psd.whoIsFirst].Length-----" + cardLength);
        // Left seat: the first two terms give the last card's x. For example, cardMargin 30 and n
        // = 3 give 30, and the correction term then brings the label to 30 - cardWidth from the
        // centre.
        if (whoOut == 1)//玩家左首
            x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * (cardLength - 1)
            + (int)GetPlayerElementCenter(whoOut).x + (-cardMargin * (cardLength - 1) - ValviDor.MainGame.OutCardGameObject.cardWidth + 60);

        y_ = (int)GetPlayerElementCenter(whoOut).y;
        
        if (whoOut == 0)//自己
        {
            // Self seat with 8 or more cards: the label is aligned with half the count. An odd
            // count moves it one extra cardMargin left.
            if (cardLength >= 8 && cardLength % 2 == 0)
            {
                x_ = -ValviDor.MainGame.OutCardGameObject.cardWidth - cardMargin * -1 - 40
                     + (int)GetPlayerElementCenter(whoOut).x
                     + (-cardMargin * ((cardLength / 2) - 1) - ValviDor.MainGame.OutCardGameObject.cardWidth + 60);
            }
            else if (cardLength >= 8 && cardLength % 2 != 0)
            {
                x_ = -ValviDor.MainGame.OutCardGameObject.cardWidth - cardMargin * -1 - 40
                     + (int)GetPlayerElementCenter(whoOut).x
                     + (-cardMargin * ((cardLength / 2) - 1) - ValviDor.MainGame.OutCardGameObject.cardWidth + 60 - cardMargin);
            }
            else
            {
                x_ = -ValviDor.MainGame.OutCardGameObject.cardWidth - cardMargin * -1 - 40
                    + (int)GetPlayerElementCenter(whoOut).x
                    + (-cardMargin * (cardLength - 1) - ValviDor.MainGame.OutCardGameObject.cardWidth + 60);
            }
        }
        if (whoOut == 2)//玩家右首
        {
            if (cardLength > left_right_MaxCardNum - 5)
            {
                // Right seat: when UpdateOutCardUI split the cards into two rows, n becomes the
                // base-row count, e.g. 9 becomes 5.
                cardLength = cardLength % 2 != 0 ? cardLength / 2 + 1 : cardLength / 2;
            }
			x_ = cardMargin * (cardLength - 2) + ValviDor.MainGame.OutCardGameObject.cardWidth + 40
                + (int)GetPlayerElementCenter(whoOut).x +(-cardMargin * (cardLength - 1) - ValviDor.MainGame.OutCardGameObject.cardWidth + 60);
		}
       
		if (whoOut == 3)//玩家上首
		{
            //排牌修饰，牌数小于top_maxCardnum，上方牌数不修饰
            if (cardLength <= top_MaxCardNum)//上方牌数不修饰
            {
                x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * (cardLength - 1)
                     + (int)GetPlayerElementCenter(whoOut).x 
                     + (-cardMargin * (cardLength - 1) - ValviDor.MainGame.OutCardGameObject.cardWidth + 60);
            }
            else
            {
                //前后排
                if (cardLength > left_right_MaxCardNum)
                {
                    // Top seat split rows: the count becomes the first-row count and y moves to
                    // that row's -cardHeight / 3 offset, matching UpdateOutCardUI.
                    cardLength = cardLength % 2 != 0 ? cardLength / 2 + 1 : cardLength / 2;
                    y_ -= ValviDor.MainGame.OutCardGameObject.cardHeight / 3;
                }
                x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * (cardLength - 1) + (cardLength <= 6 ? 0 : (cardLength - top_MaxCardNum) * cardMargin / -2)
					 + (int)GetPlayerElementCenter(whoOut).x
                     + (-cardMargin * (cardLength - 1) - ValviDor.MainGame.OutCardGameObject.cardWidth + 60);
            }
        }


        //对子标签坐标
        DuiZiPosition = new Vector3((float)x_ + 7, (float)y_ - 34, 0f);
        // The tractor text is wider, so that label is placed 12 units further right than the
        // others (19 vs 7); both sit 34 below the computed point.
        DuiZiPositionLianDui = new Vector3((float)x_ + 19, (float)y_ - 34, 0f);

        if (_duiziUI != null && _duiziLabel != null)
        {
            var duiziText = _duiziLabel.GetComponent<UILabel>().text;
            if (duiziText != null && duiziText == "拖拉机")
            {
                _duiziLabel.transform.localPosition = DuiZiPositionLianDui;
            }
            else
            {
                _duiziLabel.transform.localPosition = DuiZiPosition;
            }
            this.DuiziUIShow(true);
        }
    }
    #endregion

    #region 大牌表示

    /// <summary>
    /// 设置大牌显示
    /// </summary>
    /// <param name="isVisible"></param>
    private void SetBigSpriteVisible(bool isVisible)
    {
        // A null bigShowSprite makes this a no-op until UpdateWhoIsBigger looks it up.
        if (bigShowSprite != null)
        {
            bigShowSprite.SetActive(isVisible);
        } 
    }

    /// <summary>
    /// 更新谁目前出牌最大
    /// </summary>
    private void UpdateWhoIsBigger()
    {
        try
        {
            int first = psd.whoIsFirst;//发起者
            int whogive = psd.WhoIsGiveThisCards;//出牌者
            // BigLocalSeatID is read only for the log; whoBig is recomputed from the rules just
            // below.
            int whoBig = psd.BigLocalSeatID;//大牌者
            Logger.Log("[UpdateWhoIsBigger] psd.BigLocalSeatID= " + psd.BigLocalSeatID + ", whoBig=" + whoBig);

			//再次确定一下，哪个玩家是大牌方
			var dealsInfo = Facade.Table.Deals( PackRealOutCard(), (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
			// Facade.Table.Deals ranks the packed out cards of this round under the current order
			// shape and trump number. With fewer than two deals there is nothing to compare, and
			// whoBig stays -1. Otherwise HighestIndex is mapped to a local seat starting from the
			// leader's seat via LocalSeatHelper.NextSeat.
			whoBig = dealsInfo.Deal.Length > 1 
							? ValviDor.Model.LocalSeat.LocalSeatHelper.NextSeat(first, dealsInfo.HighestIndex) 
							: -1;
			
            Logger.Log("[UpdateWhoIsBigger] whoBig= " + whoBig); 
            if (whoBig == -1)
            {//没有的话，隐藏
                Logger.Log("yin chang da pai biao shi" ); 
                SetBigSpriteVisible(false);
                return;
            }
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE_CARD_SF)
            {
                // When the current giver is the leader, the method returns without moving or
                // hiding the marker.
                if (whogive == first)
                    return;
                // The marker object is looked up once and then kept in bigShowSprite.
                if (null == bigShowSprite)
                {
                    bigShowSprite = m_transform.FindChild("bigShowSprite").gameObject;
                }
                Logger.Log("dapai biaoshi UpdateWhoIsBigger ==== " + whoBig);

                var x_ = 0;
                var y_ = 0;
                //玩家出牌数据的长度 
                var cardLength = psd.GetCurrentOutCards()[whoBig].Length;

                x_ = (int)GetPlayerElementCenter(whoBig).x;
                y_ = (int)GetPlayerElementCenter(whoBig).y;
                //玩家左首
                if (whoBig == 1) x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * (cardLength - 1)
                                                + (int)GetPlayerElementCenter(whoBig).x;
                //自己
                if (whoBig == 0) x_ = -ValviDor.MainGame.OutCardGameObject.cardWidth - cardMargin * -1 - 40
                                                        + (int)GetPlayerElementCenter(whoBig).x;
                //玩家右首
                if (whoBig == 2)
                {
                    if (cardLength > left_right_MaxCardNum - 5)
                        cardLength = cardLength % 2 != 0 ? cardLength / 2 + 1 : cardLength / 2;

                    x_ = cardMargin * (cardLength - 2) + ValviDor.MainGame.OutCardGameObject.cardWidth + 40
                         + (int)GetPlayerElementCenter(whoBig).x;
                }
                //玩家上首
                if (whoBig == 3)
                {
                    if (cardLength <= top_MaxCardNum)
                    {
                        x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * (cardLength - 1)
                             + (int)GetPlayerElementCenter(whoBig).x;
                    }
                    else
                    {
                        //前后排
                        if (cardLength > left_right_MaxCardNum)
                        {
                            cardLength = cardLength % 2 != 0 ? cardLength / 2 + 1 : cardLength / 2;
                            y_ -= ValviDor.MainGame.OutCardGameObject.cardHeight / 3;
                        }
                        x_ = cardMargin / -2 * (cardLength - 1) + cardMargin * (cardLength - 1) +
                             (cardLength <= 6 ? 0 : (cardLength - top_MaxCardNum) * cardMargin / -2) +
                             (int)GetPlayerElementCenter(whoBig).x;
                    }
                }

                //大牌坐标
                Vector3 getPosition = new Vector3((float)x_ + 7, (float)y_ - 19, 0f);
                if (bigShowSprite != null)
                {
                    bigShowSprite.transform.localPosition = getPosition;
                    SetBigSpriteVisible(true);
                }
            }
        }
        catch (Exception e)
        {
            // Any failure, e.g. from the rules call or a seat with no out cards, is only logged,
            // and the marker keeps its previous state.
            Logger.Log("UpdateWhoIsBigger Exception:{0}", e.Message);
        }
    }
	#endregion
	}
