/*
 * Plays a robot's cards when entry finds it is this robot's turn. OutCardAi chooses the cards,
 * which are converted to byte values and boxed into a StateParam. They go to
 * GameDataFunc.DealGiveCardData, the same handler the human GiveCard uses, and then OnGiveCard is
 * raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValviDor.Model;
using ValviDor.Logic;

namespace SingleGame.Robots
{
    class GiveCard : StateBase<Player>
    {
        public GiveCard()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            Robot rob = t as Robot;
            NotifyGiveCard(rob);
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {

        }

        private void NotifyGiveCard(Robot rob)
        {
            GameData.GameStatus = StateEnum.GiveCard;
            //排序后再选择出哪些牌
            if (GameData.WhoIsOnTurn == rob.SeatId)
            {
                List<Card> outCards = rob.OutCardAi.SelectOutCard();

                //排序后把机器人确定要出的牌通知它自己
                int[] realOutCards = new int[outCards.Count];
                for (int i = 0; i < outCards.Count; i++)
                {
                    realOutCards[i] = outCards[i].CardToByte();
                }
                StateParam outParams = new StateParam();
                outParams.param = new object[outCards.Count];
                // Array.Copy from int[] into object[] boxes each value, matching the boxed-int
                // layout that StateParam.param carries for cards.
                Array.Copy(realOutCards, outParams.param, outCards.Count);
                GameDataFunc.DealGiveCardData(rob, outParams);
                if (null != rob.OnGiveCard)
                {
                    rob.OnGiveCard();
                }
            }
        }
    }
}
