/*
 * On entry, passes the human player's chosen cards, carried in param, to
 * GameDataFunc.DealGiveCardData. The robot GiveCard passes its picks to the same handler as boxed
 * int card values.
 */
using UnityEngine;
using ValviDor.Model;

namespace SingleGame.Players
{
    class GiveCard : StateBase<Player>
    {
        public GiveCard()
        {

        }
        public override void Enter(Player t, StateParam param)
        {  
            MySelf me = t as MySelf;
            GameDataFunc.DealGiveCardData(me, param);
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {

        }
    }
}
