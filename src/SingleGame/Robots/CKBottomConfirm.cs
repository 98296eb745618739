/*
 * Lets a robot that holds the order replace the bottom cards automatically. Three seconds after
 * entry it adds the bottom to its hand and picks BeneathCardsNum cards back out by shape analysis.
 * It writes them into GameData.BeneathCards, removes them from the hand and moves to
 * StartGiveCard. The pick runs up to three passes over the NewCards shape breakdown, rebuilding it
 * from the remaining cards before passes two and three.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValviDor.Model;
using ValviDor.Rules.Adapter.Input;
using ValviDor.Rules.Common;

namespace SingleGame.Robots
{
    class CKBottomConfirm : StateBase<Player>
    {
        private float _leftTime;
        public CKBottomConfirm()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            Robot rob = t as Robot;
            if (GameData.WhoIsOrder == rob.SeatId)
            {
                _leftTime = 3.0f;//3秒后机器人自动聊底牌
            }
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {
            if (_leftTime > 0)
            {
                _leftTime -= deltaTime;
                if (_leftTime <= 0)
                {
                    Robot rob = t as Robot;
                    NotifyBeneathData(rob);
                }
            }
        }

        private void NotifyBeneathData(Robot rob)
        {
            // Unlike the human flow, adding the bottom and choosing the new one happen in one step
            // here.
            CardDataLogic.Instance.Makelvl(GameData.BankerTrumpNumber, GameData.OrderShape, false);
            rob.MySelfCards = CardDataLogic.Instance.CDL_AddCardList(rob.MySelfCards, GameData.BeneathCards, GameData.BeneathCardsNum);
            rob.MySelfCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), rob.MySelfCards);
            rob.MySelfCards = RobCKBottomAndSort(rob.MySelfCards);
            rob.ChangeState(StateEnum.StartGiveCard, null);
        }

        /// <summary>
        /// 计算底牌后再进行整理
        /// </summary>
        private int[] RobCKBottomAndSort(int[] myCards)
        {
            // A null hand is returned as is, so GameData.BeneathCards keeps its earlier contents.
            if (null == myCards)
            {
                return myCards;
            }
            // Each int card value is narrowed to a byte and decoded. The UpCard objects are kept
            // so that chosen cards can later be mapped back to their byte form.
            UpCard[] upcards = new UpCard[myCards.Length];
            for (int i = 0; i < myCards.Length; i++)
            {
                UpCard card = UpCardTools.ByteToCard((byte)myCards[i]);
                upcards[i] = card;
            }
            List<NewCard> cardList = NewUpCard.CardList(upcards, (byte)GameData.OrderShape, (byte)GameData.BankerTrumpNumber);
            // Shape is indexed by AShape, and index 0 is handled apart from the rest in every
            // pass.
            NewShape[] shapeArray = new NewCards(cardList).Shape;


            //优先从非0类型牌型（无混沌牌的牌型）中拿取底牌
            List<NewCard> beneathCards = new List<NewCard>();
            int beneathCardNumber = 0;//目前底牌数量
            // Gets one shape index for each card taken in pass 1.
            List<AShape> outThreeArray = new List<AShape>();
            // Pass 1 uses a shape only if it has cards, at most five of them, and as many patterns
            // as cards; from such a shape it takes each card whose APoint is not 1. Example with
            // eight to fill: a qualifying shape of three cards gives three, one of four gives
            // seven, and the next qualifying shape supplies one before the count ends both loops.
            for (int i = 0; i < shapeArray.Length && beneathCardNumber < GameData.BeneathCardsNum; i++)
            {
                if (i == 0)
                {
                    //非混沌牌中的大王(裸大王)暂时不作为底牌出
                    continue;
                }
                if (shapeArray[i].Card.Count == 0 || ((shapeArray[i].Pattern.Count != shapeArray[i].Card.Count) ||
                                                      (shapeArray[i].Card.Count > 5)))
                {
                    continue;
                }
                for (int j = 0; j < shapeArray[i].Card.Count && beneathCardNumber < GameData.BeneathCardsNum; j++)
                {
                    if (shapeArray[i].Card[j].APoint != 1)
                    {
                        beneathCards.Add(shapeArray[i].Card[j]);
                        beneathCardNumber++;
                        cardList.Remove(shapeArray[i].Card[j]);
                        outThreeArray.Add((AShape)i);
                    }
                }
            }

            //其次，从类型为零（即混沌牌中）拿取底牌
            if (beneathCardNumber < GameData.BeneathCardsNum)
            {
                //重新分析剩余牌力，优先出单张的散牌,顺带剔除混沌牌中的王牌
                shapeArray = new NewCards(cardList).Shape;
                // Pass 1 never records index 0 in outThreeArray, so this pass visits index 0 as
                // well.
                for (int i = 0; i < shapeArray.Length && beneathCardNumber < GameData.BeneathCardsNum; i++)
                {
                    if (i == 0 && outThreeArray.Contains((AShape)i))
                    {
                        continue;
                    }
                    // Pass 2 walks patterns from the end and takes singles whose point is not a
                    // multiple of 5 (so not 5 or 10).
                    for (int j = shapeArray[i].Pattern.Count - 1; j >= 0 && beneathCardNumber < GameData.BeneathCardsNum; j--)
                    {
                        if ((shapeArray[i].Pattern[j].Card.Count == 1) && (shapeArray[i].Pattern[j].Card[0].APoint % 5 != 0))
                        {
                            beneathCards.Add(shapeArray[i].Pattern[j].Card[0]);
                            beneathCardNumber++;
                            cardList.Remove(shapeArray[i].Pattern[j].Card[0]);
                        }
                    }
                }
            }

            //最后，从牌型最大（即优先从带混搭牌型中）拿取底牌
            if (beneathCardNumber < GameData.BeneathCardsNum)
            {
                //重新分析剩余牌力，优先出单张的散牌,顺带剔除混沌牌中的王牌
                shapeArray = new NewCards(cardList).Shape;
                // Pass 3 goes from the last shape down to index 1, stopping before card 0 of each
                // shape.
                for (int i = shapeArray.Length - 1; i > 0 && beneathCardNumber < GameData.BeneathCardsNum; i--)
                {
                    // Card 0 of every shape is kept, so a one-card shape contributes nothing here
                    // and the pick can still end short.
                    for (int j = shapeArray[i].Card.Count - 1; j > 0 && beneathCardNumber < GameData.BeneathCardsNum; j--)
                    {
                        beneathCards.Add(shapeArray[i].Card[j]);
                        beneathCardNumber++;
                        cardList.Remove(shapeArray[i].Card[j]);
                    }
                }
            }
            
            //对底牌进行检查，是否有事先做好的假牌(除去出来的底牌)
            if (beneathCards.Count != GameData.BeneathCards.Length)
            {
                Logger.Log("[RobCKBottom]: Robot GetBeneathCards Error!");
                // The hand already holds the picked-up bottom: give it back, so the bottom stays.
                return CardDataLogic.Instance.CDL_DelCards(myCards, GameData.BeneathCards, GameData.BeneathCardsNum);
            }
            // Maps each chosen NewCard back to the byte of an original card with the same apparent
            // shape and point, taking the last match. Slot i of GameData.BeneathCards follows the
            // order in which the passes picked.
            for (int i = 0; i < beneathCards.Count; i++)
            {
                NewCard card = beneathCards[i];
                for (int j = 0; j < upcards.Length; j++)
                {
                    if ((card.ApperalShape == upcards[j].m_Shape) &&
                        (card.ApperalPoint == upcards[j].m_Number))
                    {
                        GameData.BeneathCards[i] = UpCardTools.CardToByte(upcards[j]);
                    }
                }
            }
            // Deletion uses the card values just written, which leaves the hand without the new
            // bottom.
            myCards = CardDataLogic.Instance.CDL_DelCards(myCards, GameData.BeneathCards, GameData.BeneathCardsNum);
            //重新整理剩余牌力，以方便出牌
            CardDataLogic.Instance.Makelvl(GameData.BankerTrumpNumber, GameData.OrderShape, false);
            // Makelvl is called again just before, so the sort reads levels built for the current
            // trump and called shape.
            myCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), myCards);
            return myCards;
        }
    }
}
