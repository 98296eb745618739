/*
 * Commits the bottom cards for the human seat that holds the order. The bottom has already been
 * added to the hand by CallOrder. Entering this state can overwrite GameData.BeneathCards with the
 * cards passed in, then removes them from the hand, re-sorts it and moves on to StartGiveCard.
 */
using UnityEngine;
using ValviDor.Model;

namespace SingleGame.Players
{
    class CKBottomConfirm : StateBase<Player>
    {
        public CKBottomConfirm()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            MySelf me = t as MySelf;
            ConfirmBeneathData(me, param);
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {

        }

        private void ConfirmBeneathData(MySelf me, StateParam param)
        {
            // Seats other than the order holder neither touch the hand nor change state here.
            if (GameData.WhoIsOrder == me.SeatId)
            {
                // param.param carries the chosen cards as boxed ints; without it, the existing
                // GameData.BeneathCards are the ones taken out of the hand.
                if ((null != param) && (null != param.param) && (param.param.Length > 0))
                {
                    int[] bottomCards = new int[GameData.BeneathCardsNum];
                    for (int i = 0; i < bottomCards.Length; i++)
                    {
                        bottomCards[i] = (int)param.param[i];
                    }
                    System.Array.Copy(bottomCards, GameData.BeneathCards, GameData.BeneathCardsNum);
                }

                // Makelvl is called with the trump number and called shape before Get_LVL is read
                // for the sort below.
                CardDataLogic.Instance.Makelvl(GameData.BankerTrumpNumber, GameData.OrderShape, false);
                me.MySelfCards = CardDataLogic.Instance.CDL_DelCards(me.MySelfCards, GameData.BeneathCards, GameData.BeneathCardsNum);
                me.MySelfCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), me.MySelfCards);
                me.ChangeState(StateEnum.StartGiveCard, null);
            }
        }
    }
}
