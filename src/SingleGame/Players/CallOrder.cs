/*
 * Runs the human player's nine-second calling window. When it runs out, the game status moves to
 * CKBottomConfirm, the order holder's hand receives the bottom cards, and OnCKBottomStart is
 * raised; this state does not switch states itself.
 */
using UnityEngine;
using ValviDor.Model;

namespace SingleGame.Players
{
    class CallOrder : StateBase<Player>
    {
        private float _leftTime;
        public CallOrder()
        {

        }

        public override void Enter(Player t, StateParam param)
        {
            // Example: at 0.02 s per Excute call, the window closes after about 450 updates.
            _leftTime = 9.0f;
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {
            // The guard makes expiry fire once: after the timer reaches zero or below, later
            // updates skip the whole block.
            if (_leftTime > 0)
            {
                _leftTime -= deltaTime;
                if (_leftTime <= 0)
                {
                    GameData.GameStatus = StateEnum.CKBottomConfirm;
                    
                    MySelf me = t as MySelf;
                    ShowBeneath(me);

                    if (null != me.OnCKBottomStart)
                    {
                        me.OnCKBottomStart();
                    }                    
                }
            }
        }

         /// <summary>
        /// 玩家检查底牌
        /// </summary>
        private void ShowBeneath(MySelf me)
        {
                // Only the order holder picks up the bottom; CKBottomConfirm later removes the
                // final bottom set from this same hand.
                if (GameData.WhoIsOrder == me.SeatId)
                {
                    CardDataLogic.Instance.Makelvl(GameData.BankerTrumpNumber, GameData.OrderShape, false);
                    me.MySelfCards = CardDataLogic.Instance.CDL_AddCardList(me.MySelfCards, GameData.BeneathCards, GameData.BeneathCardsNum);
                    me.MySelfCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), me.MySelfCards);
                }
        }
    }
}
