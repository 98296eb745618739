/*
 * Draws the table's short-lived card visuals and plays voice and effect sounds, all driven by the
 * shared game state in psd. ShowOrderCard and DrawCard place pooled card objects at seat positions
 * taken from GetPlayerElementCenter or the banker icons. DrawGiveCardAnimation is the entry point
 * for a played hand. It picks one outcome in order: a successful multi-card lead, a failed one,
 * the po effect, a kill effect, or a voice line chosen by PlayOutCardsSound, PlayPeopleSound and
 * GetSoundFileNameByCards. The find-friend members start with InitFindFriendUI, which must run
 * before ShowScoreTips, HideScoreTips, InitScoreUI and ScoreBtnClick because it fills the arrays
 * they index, and its buttons send requests through psd.gameMsgCenter.
 */
using System;
using ValviDor.MainGame;
using ValviDor.Model;
using UnityEngine;

public partial class MainGameViewController : MonoBehaviour
{
    /// <summary>
    /// Draws the order card for psd.whoIsOrderer. During GS_ORDER it draws big cards next to that
    /// seat's center. In the later statuses it draws small cards near the parent of a banker icon.
    /// In both cases it draws m_OrderCardNum copies built from m_OrderShape and m_OrderValue.
    /// </summary>
    private void ShowOrderCard()
    {
        ZalnoMex.GAME_STATUS gameStatus = psd.GameStatus;
        // The range check depends on the declared order of GAME_STATUS values, from GS_ORDER
        // through GS_GIVE. Any other status draws nothing.
        if ((gameStatus >= ZalnoMex.GAME_STATUS.GS_ORDER && gameStatus <= ZalnoMex.GAME_STATUS.GS_GIVE) || gameStatus == ZalnoMex.GAME_STATUS.GS_SET_BENEATH || gameStatus == ZalnoMex.GAME_STATUS.GS_CROSS || gameStatus == ZalnoMex.GAME_STATUS.GS_DOUBLE)
        {
            int whoIsOrderer = psd.whoIsOrderer;
            // Seat 4 is not a player seat. In the ordering phase nothing is drawn for it. Outside
            // that phase, the else branch below places the card by the banker instead.
            if (whoIsOrderer > 4 || (whoIsOrderer == 4 && gameStatus == ZalnoMex.GAME_STATUS.GS_ORDER))
            {
                return;
            }
            // All copies share one UpCard instance, and DrawCard rewrites its position before each
            // draw.
            int m_OrderCardNum = psd.m_OrderCardNum;
            UpCard upCard = new UpCard();
            upCard.m_Shape = (byte)psd.m_OrderShape;
            upCard.m_Number = (byte) psd.m_OrderValue;
            upCard.m_Kind = 1;
            int x = 0;
            int y = 0;
            bool bigCard = false;
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER)
            {
                {
                    // The base x and y come from the orderer's seat center. The per-seat cases
                    // below recompute x for each card.
                    Vector3 playerElementCenter = GetPlayerElementCenter(whoIsOrderer);
                    x = (int)playerElementCenter.x;
                }
                {
                    Vector3 playerElementCenter2 = GetPlayerElementCenter(whoIsOrderer);
                    y = (int)playerElementCenter2.y;
                }
                bigCard = true;
                switch (psd.whoIsOrderer)
                {
                    case 1:
                        {
                            // For seat 1 the row sits 100 units above the seat center.
                            y += 100;
                            for (int i = 0; i < m_OrderCardNum; i++)
                            {
                                // The row is centred on the seat. Note that cardMargin / -2 is
                                // integer division that truncates toward zero. For example, with
                                // cardMargin 30 and two cards, card 0 is at -15 and card 1 at +15,
                                // both relative to the center.
                                x = cardMargin / -2 * (m_OrderCardNum - 1) + cardMargin * i;
                                x += (int)GetPlayerElementCenter(whoIsOrderer).x;
                                DrawCard(bigCard, upCard, x, y);
                            }
                            return;
                        }
                    case 0:
                        {
                            for (int j = 0; j < m_OrderCardNum; j++)
                            {
                                // For seat 0 the cards extend leftward from one card width plus 40
                                // left of the center. For example, with cardWidth 100 and
                                // cardMargin 30, card 0 gets -100+30-40 = -110 and card 1 gets
                                // -140.
                                x = -OutCardGameObject.cardWidth - cardMargin * (j - 1) - 40;
                                x += (int)GetPlayerElementCenter(whoIsOrderer).x;
                                DrawCard(bigCard, upCard, x, y);
                            }
                            return;
                        }
                    case 2:
                        {
                            for (int k = 0; k < m_OrderCardNum; k++)
                            {
                                // This mirrors the seat 0 case to the right. With the same
                                // numbers, card 0 gets -30+100+40 = 110 and card 1 gets 140.
                                x = cardMargin * (k - 1) + OutCardGameObject.cardWidth + 40;
                                x += (int)GetPlayerElementCenter(whoIsOrderer).x;
                                DrawCard(bigCard, upCard, x, y);
                            }
                            return;
                        }
                    case 3:
                        {
                            for (int l = 0; l < m_OrderCardNum; l++)
                            {
                                // Seat 3 uses the same centred layout as seat 1 but without the
                                // 100-unit lift.
                                x = cardMargin / -2 * (m_OrderCardNum - 1) + cardMargin * l;
                                x += (int)GetPlayerElementCenter(whoIsOrderer).x;
                                DrawCard(bigCard, upCard, x, y);
                            }
                            return;
                        }
                    default:
                        {
                            return;
                        }
                }
            }
            else
            {
                bigCard = false;
                switch (whoIsOrderer)
                {
                    case 4:
                        {
                            int whoIsBanker = psd.whoIsBanker;
                            {
                                // For seat 4, the position comes from the current banker's icon
                                // parent rather than the orderer's. The banker 3 and banker 1
                                // cases then replace x and y with their own offsets.
                                Vector3 localPosition = bankerIconObjs[whoIsBanker].transform.parent.localPosition;
                                x = (int)localPosition.x;
                            }
                            if (whoIsBanker == 3)
                            {
                                Vector3 localPosition2 = bankerIconObjs[whoIsBanker].transform.parent.localPosition;
                                x = (int)localPosition2.x - 105;
                            }
                            {
                                Vector3 localPosition3 = bankerIconObjs[whoIsBanker].transform.parent.localPosition;
                                // The default y here works out to the parent's y minus 73.
                                y = (int)localPosition3.y - 83 + 10;
                            }
                            if (whoIsBanker == 1)
                            {
                                Vector3 localPosition4 = bankerIconObjs[whoIsBanker].transform.parent.localPosition;
                                y = (int)localPosition4.y - 57;
                            }
                            break;
                        }
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        {
                            {
                                // The default x is the icon parent's x plus 20. Seats 0, 2 and 3
                                // each replace it with their own offset from the same parent
                                // position.
                                Vector3 localPosition5 = bankerIconObjs[whoIsOrderer].transform.parent.localPosition;
                                x = (int)localPosition5.x + 20;
                            }
                            if (whoIsOrderer == 0)
                            {
                                Vector3 localPosition6 = bankerIconObjs[whoIsOrderer].transform.parent.localPosition;
                                x = (int)localPosition6.x - 73;
                            }
                            else if (whoIsOrderer == 2)
                            {
                                Vector3 localPosition7 = bankerIconObjs[whoIsOrderer].transform.parent.localPosition;
                                x = (int)localPosition7.x + 29;
                            }
                            if (whoIsOrderer == 3)
                            {
                                Vector3 localPosition8 = bankerIconObjs[whoIsOrderer].transform.parent.localPosition;
                                x = (int)localPosition8.x - 77;
                            }
                            {
                                Vector3 localPosition9 = bankerIconObjs[whoIsOrderer].transform.parent.localPosition;
                                // The default y is the parent's y minus 65. Seat 1 replaces it
                                // with minus 52.
                                y = (int)localPosition9.y - 65;
                            }
                            if (whoIsOrderer == 1)
                            {
                                {
                                    Vector3 localPosition10 = bankerIconObjs[whoIsOrderer].transform.parent.localPosition;
                                    y = (int)localPosition10.y - 52;
                                }
                            }
                            break;
                        }
                }
                // When there are two cards, the second overlaps the first and is shifted by half a
                // small card's width.
                int halfWidth = SmallCardGameObject.cardWidth / 2;
                if (m_OrderCardNum > 0)
                {
                    DrawCard(bigCard, upCard, x, y);
                }
                // For seat 4 at most one small card is drawn, even when m_OrderCardNum is 2.
                if (m_OrderCardNum == 2 && whoIsOrderer != 4)
                {
                    DrawCard(bigCard, upCard, x + halfWidth, y);
                }
            }
        }
    }

    /// <summary>
    /// Takes a large card from sjPoolManager for the given card and parents it under myCardObj,
    /// then has its UpCardGameObject draw it.
    /// </summary>
    private void DrawLCard(UpCard card)
    {
        GameObject lCard = sjPoolManager.GetLCard(card);
        lCard.transform.parent = myCardObj.transform;
        UpCardGameObject component = lCard.GetComponent<UpCardGameObject>();
        component.DrawCard(card);
    }

    /// <summary>
    /// Draws one card at (x, y) using a pooled object: a big out-card object when bigCard is true,
    /// otherwise a small one. The position travels on the UpCard itself as changeX and changeY, and
    /// both offsets are zeroed first so earlier values on the same instance are not kept.
    /// </summary>
    private void DrawCard(bool bigCard, UpCard card, int x, int y)
    {
        card.changeX = x;
        card.changeY = y;
        card.offsetV = 0;
        card.offsetX = 0;
        if (bigCard)
        {
            GameObject outCard = sjPoolManager.GetOutCard();
            OutCardGameObject component = outCard.GetComponent<OutCardGameObject>();
            component.Card = card;
            component.DrawCard(card);
        }
        else
        {
            GameObject smallCard = sjPoolManager.GetSmallCard();
            SmallCardGameObject component = smallCard.GetComponent<SmallCardGameObject>();
            component.Card = card;
            component.DrawCard(card);
        }
    }

    /// <summary>
    /// Shows the effect prefab named pf_name beside seat _antiChair and plays the matching voice,
    /// but only for the names "buchaodi" and "chaodi". The new object is kept in chaodilist so
    /// destroy_chaodiTip can remove it later.
    /// </summary>
    private void PlayChaoDiAnimation(int _antiChair, string pf_name)
    {
        TSoundKindType filePathByGender = GetFilePathByGender(_antiChair);
        if (pf_name == "buchaodi")
        {
            GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_BuChaodi);
        }
        if (pf_name == "chaodi")
        {
            GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_Chaodi);
        }
        int x;
        {
            Vector3 playerElementCenter = GetPlayerElementCenter(_antiChair);
            x = (int)playerElementCenter.x;
        }
        int y = (int)GetPlayerElementCenter(_antiChair).y;
        GameObject gameObject = null;
        UIRoot uiroot = UIManager.GetInstance().uiroot;
        // The horizontal offset depends on the effect. For example, with cardWidth 100 it is 50
        // for "buchaodi" and 100*1.4+15 = 155 otherwise. Seat 0 moves left by this amount and seat
        // 2 moves right.
        float offset = 0f;
        if (pf_name == "buchaodi")
        {
            offset = OutCardGameObject.cardWidth * 0.5f;
        }
        else
        {
            offset = OutCardGameObject.cardWidth * 1.4f + 15f;
        }
        if (_antiChair == 1)
        {
            // Seat 1 is not shifted sideways. Instead it is lowered by a third of the card height,
            // using integer division.
            y += OutCardGameObject.cardHeight / -3;
        }
        if (_antiChair == 0)
        {
            x += (int)(-offset);
        }
        if (_antiChair == 2)
        {
            x += (int)offset;
        }
        if (_antiChair == 3)
        {
            // Seat 3 uses its own shift. With cardWidth 100 that is 100*0.7-15 = 55 for "buchaodi"
            // and -35-15 = -50 otherwise.
            x += (int)((!(pf_name == "buchaodi")) ? (OutCardGameObject.cardWidth * -0.35f - 15f) : (OutCardGameObject.cardWidth * 0.7f - 15f));
        }
        gameObject = (GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/" + pf_name) as GameObject);
        // The effect is parented to the UI root rather than this controller, so its position is in
        // the root's local space.
        GameObject item = NGUITools.AddChild(uiroot.transform.gameObject, gameObject);
        item.transform.localPosition = new Vector3(x, y, 0f);
        chaodilist.Add(item);
        // This asks Unity to release assets that nothing references any more, after the prefab has
        // been instantiated.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Destroys every non-null effect recorded by PlayChaoDiAnimation. Entries stay in chaodilist
    /// after their objects are destroyed.
    /// </summary>
    private void destroy_chaodiTip()
    {
        for (int i = 0; i < chaodilist.Count; i++)
        {
            if (chaodilist[i] != null)
            {
                UnityEngine.Object.Destroy(chaodilist[i]);
            }
        }
    }

    /// <summary>
    /// Plays the po effect at 70 units above center. If the banker is on the local player's side,
    /// it plays the losing prefab and sound, otherwise the winning ones.
    /// </summary>
    private void DrawPoAnimation()
    {
        bool bankerOnOurSide = ValviDor.Model.LocalSeat.LocalSeatHelper.IsOurSide(psd.whoIsBanker);
        GameObject original = (!bankerOnOurSide) ? GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/po_win") : GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/po_lose");
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, (!bankerOnOurSide) ? TSoundType.kGameSound_PoWin : TSoundType.kGameSound_PoLose);
        GameObject item = NGUITools.AddChild(gameObject, original);
        item.transform.localPosition = new Vector3(0f, 70f, 0f);
    }

    /// <summary>
    /// Marks a kill by the player in psd.WhoIsGiveThisCards. When singleKill is true it uses the
    /// "bile" label and the Killed voice. Otherwise it uses "gaibi" and ReKilled. A "feibiao"
    /// effect is placed at seat lastBiggest.
    /// </summary>
    private void DrawKillAnimation(bool singleKill, int lastBiggest)
    {
        TSoundKindType filePathByGender = GetFilePathByGender(psd.WhoIsGiveThisCards);
        GameTools.PlaySound(filePathByGender, (!singleKill) ? TSoundType.kGenderSound_ReKilled : TSoundType.kGenderSound_Killed);
        GameObject original_com_Label = (!singleKill) ? GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/gaibi") : GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/bile");
        GameObject original_flsh = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/feibiao");
        GameObject gameObject = NGUITools.AddChild(base.gameObject, original_com_Label);
        GameObject gameObject2 = NGUITools.AddChild(base.gameObject, original_flsh);
        // The label sits at the giver's seat center plus that seat's entry in killOffsets, so the
        // giver must be a valid index into killOffsets.
        gameObject.transform.localPosition = GetPlayerElementCenter(psd.WhoIsGiveThisCards) + killOffsets[psd.WhoIsGiveThisCards];
        gameObject2.transform.localPosition = GetPlayerElementCenter(lastBiggest);
    }

    /// <summary>
    /// Shows the multi-card-lead effect at the leading seat, using that seat's entry in
    /// shuaiPaiOffsets, and slides it in horizontally from 100 units to the left.
    /// </summary>
    private void DrawShuaiPaiAnimation()
    {
        TSoundKindType filePathByGender = GetFilePathByGender(psd.whoIsFirst);
        GameObject original = GameManager.GetResManager().LoadResource<GameObject>("shuaipai/shuaipai");
        GameObject obj = NGUITools.AddChild(base.gameObject, original);
        // The object stays inactive while its tween endpoints are set from its final position, and
        // it is enabled only after the tween has been reset to the start.
        obj.SetActive(false);
        obj.transform.localPosition = GetPlayerElementCenter(psd.whoIsFirst) + shuaiPaiOffsets[psd.whoIsFirst];

        TweenPosition tweenPosition = obj.GetComponent<TweenPosition>();
        tweenPosition.from.x = obj.transform.localPosition.x - 100f;
        tweenPosition.to.x = obj.transform.localPosition.x;
        tweenPosition.from.y = obj.transform.localPosition.y;
        tweenPosition.to.y = obj.transform.localPosition.y;

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        obj.SetActive(true);
    }

    /// <summary>
    /// Decides whether the leader's current cards count as a successful multi-card lead. Either the
    /// leader must be the one who just played, or this must be handling a reconnect. The lead must
    /// not be marked failed, and both seats must be in 0–3.
    /// </summary>
    private bool GetIsShuaiPaiSuccess()
    {
        int[] array = psd.m_CurrentOutCards[psd.whoIsFirst];
        if (array != null && (psd.WhoIsGiveThisCards == psd.whoIsFirst || _messageType == DataLayerMessage.Reconnect))
        {
            if (psd.IsFailShuaiPai)
            {
                return false;
            }
            if (psd.whoIsFirst >= 0 && psd.whoIsFirst <= 3 && psd.WhoIsGiveThisCards >= 0 && psd.WhoIsGiveThisCards <= 3)
            {
                // The leader's cards are classified against the order shape and the banker's trump
                // number. The two matched types get their own handling, so they never count here.
                ValviDor.Rules.Analyze.DealType dealType = ValviDor.Rules.Facade.Deal.Type(array, (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
                if (dealType == ValviDor.Rules.Analyze.DealType.TUOLAJI || dealType == ValviDor.Rules.Analyze.DealType.TIANGOU)
                {
                    return false;
                }
                // Among the remaining types, a lead counts as successful only when it has at least
                // two cards.
                if (!psd.IsFailShuaiPai && array.Length >= 2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses the single feedback for the hand just played. The checks run in order: nothing on
    /// the last turn, then a successful multi-card lead, a failed lead, the po effect, a kill or
    /// re-kill, and otherwise an ordinary played-cards voice.
    /// </summary>
    private void DrawGiveCardAnimation()
    {
        if (psd.GetIsLastTurn())
        {
            return;
        }
        TSoundKindType filePathByGender = GetFilePathByGender(psd.WhoIsGiveThisCards);
        if (GetIsShuaiPaiSuccess())
        {
            DrawShuaiPaiAnimation();
            GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_ShuaiPai);
            return;
        }
        if (psd.IsFailShuaiPai)
        {
            // The failed-lead sounds play only once while playedThrowCardFailedAnimation stays
            // true.
            if (!playedThrowCardFailedAnimation)
            {
                GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_ShuaiPai);
                GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_ShuaiCardFail);
                playedThrowCardFailedAnimation = true;
            }
            return;
        }
        if (ShouldShowPoAnimation)
        {
            DrawPoAnimation();
            return;
        }
        try
        {
            // Analyses the table's played cards as a sequence of deals. An exception here is
            // logged and swallowed, so a failed analysis only skips the effect.
            ValviDor.Rules.Analyze.DealsInfo dealsInfo = ValviDor.Rules.Facade.Table.Deals(PackRealOutCard(), (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
            if (dealsInfo.Deal.Length <= 0)
            {
                return;
            }
            ValviDor.Rules.Analyze.DealInfo dealInfo = dealsInfo.Deal[dealsInfo.Deal.Length - 1];
            // Surpassing is converted to a seat with NextSeat, starting from the leader
            // whoIsFirst. That seat is where the kill effect's second object appears.
            int surpassing = ValviDor.Model.LocalSeat.LocalSeatHelper.NextSeat(psd.whoIsFirst, dealInfo.Surpassing);
            if (dealInfo.IsReKill)
            {
                DrawKillAnimation(false, surpassing);
            }
            else if (dealInfo.IsKill)
            {
                DrawKillAnimation(true, surpassing);
            }
            else
            {
                PlayOutCardsSound();
            }
        }
        catch (Exception ex)
        {
            Logger.Log("DrawGiveCardAnimation() Exception:" + ex.Message);
        }
    }

    /// <summary>
    /// Builds the giver's real played cards as UpCards, sorted using the level from Get_LVL, and
    /// tries a card-specific voice. If PlayPeopleSound plays nothing, it plays one of two generic
    /// follow lines.
    /// </summary>
    private void PlayOutCardsSound()
    {
        bool bFinishThisLound = psd.IsFinishThisLound;
        int whoIsGiveThisCards = psd.WhoIsGiveThisCards;
        UpCard[] array = new UpCard[psd.RealGiveCardsNum];
        for (int i = 0; i < psd.RealGiveCardsNum; i++)
        {
            array[i] = UpCardTools.ByteToCard((byte)psd.GetRealGiveCards()[i]);
        }
        array = UpCardTools.SortCards(psd.Get_LVL(), array);
        if (!PlayPeopleSound(array, whoIsGiveThisCards, bFinishThisLound))
        {
            TSoundKindType filePathByGender = GetFilePathByGender(whoIsGiveThisCards);
            // UnityEngine.Random.value lies in [0, 1], so each of the two lines is chosen about
            // half the time.
            if (UnityEngine.Random.value * 10f > 5f)
            {
                GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_Wogen);
            }
            else
            {
                GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_Genpai);
            }
        }
    }

    /// <summary>
    /// Returns true when it played something. A card-specific sound is played as is, except for one
    /// case. When the speaker is the leader, the first card's m_Kind is 0 and the sound is not
    /// Card2_More, the generic follow line plays instead unless the round has finished.
    /// </summary>
    private bool PlayPeopleSound(UpCard[] temp, int talkWho, bool bFinishThisLound)
    {
        int whoIsFirst = psd.whoIsFirst;
        TSoundKindType filePathByGender = GetFilePathByGender(talkWho);
        TSoundType soundFileNameByCards = GetSoundFileNameByCards(temp);
        Logger.Log("PlayPeopleSound   index = {0}", soundFileNameByCards);
        // GetSoundFileNameByCards signals "no specific sound" with values that fail this
        // comparison, such as kSound_Count for empty input or a BIG_JOKER deal.
        if (soundFileNameByCards < TSoundType.kGenderSound_Count)
        {
            if (whoIsFirst == talkWho && temp[0].m_Kind == 0 && soundFileNameByCards != TSoundType.kGenderSound_Card2_More)
            {
                GameTools.PlaySound(filePathByGender, (!bFinishThisLound) ? TSoundType.kGenderSound_Genpai : soundFileNameByCards);
            }
            else
            {
                GameTools.PlaySound(filePathByGender, soundFileNameByCards);
            }
            return true;
        }
        // If there is no card sound, a leader who has not finished the round hears the
        // multi-card-lead voice, but only outside find-friend rooms.
        if (talkWho == whoIsFirst && !psd.IsFindFriendRoom && !bFinishThisLound)
        {
            GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_ShuaiPai);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chooses the voice set from the genderbyte of playerDataMgr.M_PlayerData[talkWho]. A byte of
    /// 77 gives male, 70 gives female, and any other value falls back to male.
    /// </summary>
    public TSoundKindType GetFilePathByGender(int talkWho)
    {
        int serverSeatFrom = psd.GetServerSeatFrom(talkWho);
        if (serverSeatFrom < 0 || serverSeatFrom >= 4)
        {
            serverSeatFrom = 0;
        }
        TSoundKindType result = TSoundKindType.kSoundKind_Male;
        byte songByte = playerDataMgr.M_PlayerData[talkWho].genderbyte;
        if (songByte.Equals(77))
        {
            result = TSoundKindType.kSoundKind_Male;
        }
        else if (songByte.Equals(70))
        {
            result = TSoundKindType.kSoundKind_Female;
        }
        return result;
    }

    /// <summary>
    /// Maps played cards to a voice sound. For one card, number 14 and 15 have their own sounds and
    /// any other number n maps to index n-1. For example, number 3 gives index 2. A matching pair
    /// of n maps to n-1+15, so a pair of 3s gives 17.
    /// </summary>
    private TSoundType GetSoundFileNameByCards(UpCard[] temp)
    {
        int whoIsFirst2 = psd.whoIsFirst;
        int m_OrderShape = psd.m_OrderShape;
        int whoIsGiveThisCards = psd.WhoIsGiveThisCards;
        ValviDor.Rules.Analyze.DealType type = ValviDor.Rules.Analyze.DealType.EMPTY;
        try
        {
            // If analysis throws, including when Deal is empty, the exception is only logged and
            // type stays EMPTY.
            ValviDor.Rules.Analyze.DealsInfo dealsInfo = ValviDor.Rules.Facade.Table.Deals(PackRealOutCard(), (byte)psd.m_OrderShape, (byte)psd.bankerTrumpNumber);
            type = dealsInfo.Deal[dealsInfo.Deal.Length - 1].Type;
        }
        catch (Exception ex)
        {
            Logger.Log(ex.Message);
        }
        if (temp.Length == 0)
        {
            return TSoundType.kSound_Count;
        }
        if (type == ValviDor.Rules.Analyze.DealType.BIG_JOKER) return TSoundType.kSound_Count;

        // This default is returned for two non-matching cards, for odd counts of three or more,
        // and for even counts whose last deal is not TUOLAJI.
        TSoundType result = TSoundType.kGenderSound_CallOrder;
        int num = temp[0].m_Number;
        if (temp.Length == 1)
        {
            if (temp[0].m_Number == 14)
            {
                result = TSoundType.kGenderSound_Card_SJ;
            }
            else if (temp[0].m_Number == 15)
            {
                result = TSoundType.kGenderSound_Card_DJ;
            }
            else
            {
                result = (TSoundType)(num - 1);
            }
        }
        else if (temp.Length == 2)
        {
            if (temp[0].m_Number == 14 && temp[1].m_Number == 14)
            {
                result = TSoundType.kGenderSound_Card2_SJ;
            }
            else if (temp[0].m_Number == 15 && temp[1].m_Number == 15)
            {
                result = TSoundType.kGenderSound_Card2_DJ;
            }
            else if (temp[0].m_Number == temp[1].m_Number && temp[0].m_Shape == temp[1].m_Shape)
            {
                result = (TSoundType)(num - 1 + 15);
            }
        }
        else if (temp.Length % 2 == 0)
        {
            ValviDor.Rules.Analyze.DealType dealType = type;
            if (dealType == ValviDor.Rules.Analyze.DealType.TUOLAJI)
            {
                // For even-length plays whose last deal is TUOLAJI, the sound comes from
                // UIManager's PlayTuolaji.
                result = UIManager.GetInstance().PlayTuolaji();
            }
        }
        return result;
    }

    /// <summary>
    /// Looks up the find-friend UI by fixed child paths under m_transform and wires its buttons.
    /// Score button i passes i+1 to ScoreBtnClick, and trump button k passes k to OrderTrumpClick.
    /// Seat tips and panels start hidden, apart from the match box, which is visible only in
    /// find-friend rooms.
    /// </summary>
    private void InitFindFriendUI()
    {
        findFriendJiaoFenGroup = m_transform.Find("FindFriendJiaoFen/FindFriendJiaoFenGroup").gameObject;
        findFriendJiaoFenGroup.SetActive(false);
        scoreTextDisable = new UILabel[7];
        scoreTextEnable = new UILabel[7];
        scoreBtns = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            scoreTextDisable[i] = m_transform.Find("FindFriendJiaoFen/FindFriendJiaoFenGroup/content/baseBoardFen" + i).GetComponent<UILabel>();
            scoreTextEnable[i] = m_transform.Find("FindFriendJiaoFen/FindFriendJiaoFenGroup/jiaofenBtn" + i + "/jiaofenLb" + i).GetComponent<UILabel>();
            scoreBtns[i] = m_transform.Find("FindFriendJiaoFen/FindFriendJiaoFenGroup/jiaofenBtn" + i).gameObject;
            // The argument is offset by one, which ScoreBtnClick's index arithmetic relies on.
            UIBtnListener.Get(scoreBtns[i]).SetClickListener(new UIBtnListener.IntDelegate(ScoreBtnClick), i + 1);
        }
        scoreTips = new UILabel[4];
        bujiaoTips = new GameObject[4];
        for (int j = 0; j < 4; j++)
        {
            scoreTips[j] = m_transform.Find("FindFriendJiaoFen/tip1s/score" + j).GetComponent<UILabel>();
            scoreTips[j].gameObject.SetActive(false);
            bujiaoTips[j] = m_transform.Find("FindFriendJiaoFen/tip1s/bujiaofen" + j).gameObject;
            bujiaoTips[j].SetActive(false);
        }
        buJiaoBtn = m_transform.Find("FindFriendJiaoFen/FindFriendJiaoFenGroup/buJiaoBtn").gameObject;
        UIEventListener.Get(buJiaoBtn).onClick = delegate (GameObject a)
        {
            psd.gameMsgCenter.RequestQuitOrderScore();
        };
        findFriendDuiJuBox = m_transform.Find("FindFriendDuiJuBox").gameObject;
        findFriendDuiJuBox.SetActive(psd.IsFindFriendRoom);
        findFriendScoreValue = m_transform.Find("FindFriendDuiJuBox/Label_this_score").GetComponent<UILabel>();
        findFriendScoreValue.text = "0";
        orderShape = m_transform.Find("FindFriendDuiJuBox/Sprite_mainCard").gameObject;
        friendCard = m_transform.Find("FindFriendDuiJuBox/S_Card_Sf").gameObject;
        screenTipSf = m_transform.Find("FindFriendJiaoFen/ScreenTip").GetComponent<UILabel>();
        screenTipSf.gameObject.SetActive(false);
        findFriendDingZhuGroup = m_transform.Find("FindFriendDingZhuGroup").gameObject;
        // The group is switched on before GetComponentsInChildren, because that call skips
        // components on inactive objects by default. It is hidden again once the buttons are
        // collected.
        findFriendDingZhuGroup.SetActive(true);
        dingzhuBtns = findFriendDingZhuGroup.GetComponentsInChildren<UIButton>();
        for (int k = 0; k < dingzhuBtns.Length; k++)
        {
            UIBtnListener.Get(dingzhuBtns[k].gameObject).SetClickListener(new UIBtnListener.IntDelegate(OrderTrumpClick), k);
        }
        dingzhuShapeNumBehind = findFriendDingZhuGroup.transform.Find("shapeNum").GetComponentsInChildren<UILabel>();
        dingzhuShapeNumBefore = new UILabel[4];
        for (int l = 0; l < 4; l++)
        {
            // Only the first four trump buttons get a label here, which matches OrderTrumpClick
            // rejecting indexes of 4 or more.
            dingzhuShapeNumBefore[l] = dingzhuBtns[l].transform.Find("Label").GetComponent<UILabel>();
        }
        findFriendDingZhuGroup.SetActive(false);
        ClearDuiJuBoxSf();
    }

    /// <summary>
    /// Shows seat index's call in the score round, with its sound from the orderer's voice set. A
    /// positive score shows a label that scales in, and the two special values
    /// psd.m_nOrderScoreDouble and m_nOrderScoreQuad get their own text and sounds. A score of zero
    /// or less shows the "no call" tip instead.
    /// </summary>
    private void ShowScoreTips(int index, short score)
    {
        TSoundKindType filePathByGender = GetFilePathByGender(psd.whoIsOrderer);
        if (score > 0)
        {
            scoreTips[index].gameObject.SetActive(true);
            scoreTips[index].text = score + "分";
            if (score == psd.m_nOrderScoreDouble)
            {
                scoreTips[index].text = "100爆";
                GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_100bao);
            }
            else if (score == psd.m_nOrderScoreQuad)
            {
                scoreTips[index].text = "100钩";
                GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_100gou);
            }
            else
            {
                // Other scores play a sound named from the number. For example, 80 becomes
                // "80fen".
                GameTools.PlaySound(filePathByGender, string.Format("{0}fen", score));
            }
            TweenScale component = scoreTips[index].gameObject.GetComponent<TweenScale>();
            component.ResetToBeginning();
            component.PlayForward();
        }
        else
        {
            GameTools.PlaySound(filePathByGender, TSoundType.kGenderSound_QuitOrder);
            scoreTips[index].gameObject.SetActive(false);
            bujiaoTips[index].SetActive(true);
            TweenScale component2 = bujiaoTips[index].GetComponent<TweenScale>();
            component2.ResetToBeginning();
            component2.PlayForward();
        }
        if (psd.m_nNextSeatID != -1)
        {
            // The next seat's earlier tip is hidden, after converting the server seat to a local
            // one. A value of -1 means there is no next seat.
            scoreTips[psd.GetLocalSeatFrom(psd.m_nNextSeatID)].gameObject.SetActive(false);
        }
    }

    private void HideScoreTips()
    {
        for (int i = 0; i < 4; i++)
        {
            scoreTips[i].gameObject.SetActive(false);
            bujiaoTips[i].SetActive(false);
        }
    }

    private void InitScoreUI()
    {
        // Fills at most seven buttons from m_OrderScoreList in reverse order. For example, with
        // length 7, button 0 shows list entry 6. A button is shown only when its score is above
        // the current psd.m_nScore.
        for (int i = 0; i < psd.m_nOrderScoreLen && i < 7; i++)
        {
            int num = psd.m_nOrderScoreLen - i - 1;
            scoreBtns[i].gameObject.SetActive(psd.m_OrderScoreList[num] > psd.m_nScore);
            if (psd.m_OrderScoreList[num] == psd.m_nOrderScoreDouble)
            {
                scoreTextDisable[i].text = "100爆";
                scoreTextEnable[i].text = "100爆";
            }
            else if (psd.m_OrderScoreList[num] == psd.m_nOrderScoreQuad)
            {
                scoreTextDisable[i].text = "100钩";
                scoreTextEnable[i].text = "100钩";
            }
            else
            {
                scoreTextDisable[i].text = psd.m_OrderScoreList[num].ToString();
                scoreTextEnable[i].text = psd.m_OrderScoreList[num].ToString();
            }
        }
    }

    /// <summary>
    /// Sends the score for the clicked button. num is the button index plus one, so len - num is
    /// the same reversed index that InitScoreUI used. For example, with length 7, button 0 gives
    /// 7-1 = 6. Values above the length are rejected, which keeps the index at 0 or higher.
    /// </summary>
    private void ScoreBtnClick(GameObject go, params object[] objs)
    {
        int num = (int) objs[0];
        if (num > psd.m_nOrderScoreLen)
        {
            Logger.Log("ScoreBtnClick 超出数值的长度 param = {0}", num);
            return;
        }
        int num2 = psd.m_nOrderScoreLen - num;
        Logger.Log("+++++++++++++++++++++RequestOrderScore   Score = {0}", psd.m_OrderScoreList[num2]);
        psd.gameMsgCenter.RequestOrderScore(psd.m_OrderScoreList[num2]);
    }

    private void OrderTrumpClick(GameObject go, params object[] objs)
    {
        int num = (int) objs[0];
        Logger.Log("OrderTrumpClick   param = {0}", num);
        if (num >= 4)
        {
            return;
        }
        // Packs the request: (num + 1) << 4, OR-ed with bankerTrumpNumber in the low four bits.
        // For example, button 2 with trump number 5 gives 3<<4 | 5 = 53. Trump numbers of 16 or
        // more would spill into the shape bits.
        num = num + 1 << 4 | psd.bankerTrumpNumber;
        psd.gameMsgCenter.RequestOrderTrump((short) num);
    }

    /// <summary>
    /// Shows the friend icon only at the friend's local seat, and only once the friend has
    /// appeared, the player is on the table and the game is running. It hides the icon at every
    /// other seat.
    /// </summary>
    public void DrawFriendIcon()
    {
        for (int i = 0; i < 4; i++)
        {
            if (psd.m_bFriendAppear && psd.OnTable && i == psd.GetLocalSeatFrom(psd.m_nFriendSeatID) && psd.IsInGame())
            {
                friendIconObjs[i].SetActive(true);
                // When the friend is also the banker, the friend icon moves 20 units left and the
                // banker and score icons move 20 right, so the icons do not overlap.
                if (psd.GetLocalSeatFrom(psd.m_nFriendSeatID) == psd.whoIsBanker)
                {
                    friendIconObjs[i].transform.localPosition = sfBankerIconPos[i] + new Vector3(-20f, 0f, 0f);
                    bankerIconObjs[i].transform.localPosition = sfBankerIconPos[i] + new Vector3(20f, 0f, 0f);
                    scoreIconObjs[i].transform.localPosition = sfScoreIconPos[i] + new Vector3(20f, 0f, 0f);
                }
                else
                {
                    friendIconObjs[i].transform.localPosition = sfBankerIconPos[i];
                }
            }
            else
            {
                friendIconObjs[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Instantiates the friend-card effect under the UI root near the seat that just played. Seat 0
    /// is offset left by cardWidth - cardMargin + 40, and seat 2 mirrors this to the right. A seat
    /// outside 0–3 leaves the effect at the origin.
    /// </summary>
    public void DrawFriendCardEffect()
    {
        GameObject original = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/FriendPai");
        friendPaiObj = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, original);
        int whoIsGiveThisCards = psd.WhoIsGiveThisCards;
        Vector3 localPosition = default(Vector3);
        if (whoIsGiveThisCards == 0)
        {
            int num;
            {
                Vector3 playerElementCenter = GetPlayerElementCenter(whoIsGiveThisCards);
                num = (int)playerElementCenter.x;
            }
            num = -OutCardGameObject.cardWidth + cardMargin - 40;
            localPosition.x = num + (int)GetPlayerElementCenter(whoIsGiveThisCards).x;
            Vector3 playerElementCenter2 = GetPlayerElementCenter(whoIsGiveThisCards);
            localPosition.y = playerElementCenter2.y;
        }
        else if (whoIsGiveThisCards == 1)
        {
            int num2;
            {
                Vector3 playerElementCenter3 = GetPlayerElementCenter(whoIsGiveThisCards);
                num2 = (int)playerElementCenter3.x;
            }
            localPosition.x = num2 + (int)GetPlayerElementCenter(whoIsGiveThisCards).x;
            Vector3 playerElementCenter4 = GetPlayerElementCenter(whoIsGiveThisCards);
            localPosition.y = playerElementCenter4.y;
        }
        else if (whoIsGiveThisCards == 2)
        {
            int num3;
            {
                Vector3 playerElementCenter5 = GetPlayerElementCenter(whoIsGiveThisCards);
                num3 = (int)playerElementCenter5.x;
            }
            num3 = -cardMargin + OutCardGameObject.cardWidth + 40;
            localPosition.x = num3 + (int)GetPlayerElementCenter(whoIsGiveThisCards).x;
            Vector3 playerElementCenter6 = GetPlayerElementCenter(whoIsGiveThisCards);
            localPosition.y = playerElementCenter6.y;
        }
        else if (whoIsGiveThisCards == 3)
        {
            int num4;
            {
                Vector3 playerElementCenter7 = GetPlayerElementCenter(whoIsGiveThisCards);
                num4 = (int)playerElementCenter7.x;
            }
            localPosition.x = num4 + (int)GetPlayerElementCenter(whoIsGiveThisCards).x;
            localPosition.y = GetPlayerElementCenter(whoIsGiveThisCards).y;
        }
        friendPaiObj.transform.localPosition = localPosition;
    }

    /// <summary>
    /// Shows a floating label reading "+add" followed by the points unit. It starts at (0, 121) and
    /// tweens to target. When the tween finishes, it starts ChangeScoreOrMultiple with the total,
    /// prefixed when isShowDefen is true, and destroys the label. The score sound plays immediately
    /// rather than at the end.
    /// </summary>
    public void FriendScoreChange(Transform target, short add, short total, bool isShowDefen = false)
    {
        GameObject gameObject = NGUITools.AddChild(base.gameObject, GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/jiafen_Label"));
        gameObject.transform.localPosition = new Vector3(0f, 121f, 0f);
        gameObject.transform.localScale = Vector3.one;
        gameObject.GetComponent<TweenTransform>().to = target;
        gameObject.transform.Find("GameObject/jiafen_Label").GetComponent<UILabel>().text = "+" + add + "分";
        TweenTransform component = gameObject.GetComponent<TweenTransform>();
        EventDelegate.Set(component.onFinished, delegate
        {
            StartCoroutine(ChangeScoreOrMultiple(target, (!isShowDefen) ? total.ToString() : ("得分:" + total)));
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        });
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Score);
    }

    public void ShowSetFriendPanel()
    {
        // Creates the set-friend panel and adds one card item per candidate in
        // m_SetFriendCardList. RefreshItem runs only after every item has been added.
        GameObject original = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/SetFriendPanel");
        GameObject gameObject = NGUITools.AddChild(base.gameObject, original);
        setFriendUI = gameObject.GetComponent<SetFriendPanel>();
        setFriendUI.Init(psd);
        for (int i = 0; i < psd.m_nSetFriendCardLen; i++)
        {
            // GetShapeAndNumFromValue returns the shape at index 0 and the number at index 1.
            byte[] shapeAndNumFromValue = psd.GetShapeAndNumFromValue(psd.m_SetFriendCardList[i]);
            OutCardGameObject outCardGameObject = setFriendUI.AddItem(i);
            OutCardGameObject outCardGameObject2 = outCardGameObject;
            UpCard upCard = new UpCard();
            upCard.m_Number = shapeAndNumFromValue[1];
            upCard.m_Shape = shapeAndNumFromValue[0];
            outCardGameObject2.Card = upCard;
            outCardGameObject.DrawCard(outCardGameObject.Card);
        }
        setFriendUI.RefreshItem();
    }

    /// <summary>
    /// This is the find-friend version of the po effect. It runs only when psd.m_nBankLose is 1 and
    /// it has not been shown yet, then sets m_bPoAnimationIsShow so it plays once.
    /// </summary>
    private void DrawPoAnimationSf()
    {
        if (psd.m_bPoAnimationIsShow || psd.m_nBankLose != 1)
        {
            return;
        }
        // Here "our side" means the banker or the friend is at local seat 1. In that case the
        // losing prefab and sound are used.
        bool bankerOnOurSide = psd.whoIsBanker == 1 || 1 == psd.GetLocalSeatFrom(psd.m_nFriendSeatID);
        GameObject original = (!bankerOnOurSide) ? GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/po_win") : GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/po_lose");
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, (!bankerOnOurSide) ? TSoundType.kGameSound_PoWin : TSoundType.kGameSound_PoLose);
        GameObject item = NGUITools.AddChild(base.gameObject, original);
        item.transform.localPosition = new Vector3(0f, 70f, 0f);
        psd.m_bPoAnimationIsShow = true;
    }
}
