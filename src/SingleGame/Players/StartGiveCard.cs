/*
 * Opens the playing phase for the human seat. Entry makes the banker the current, first and
 * leading seat, raises OnStartGiveCard, then switches straight to GiveCard with no parameters.
 */
using UnityEngine;
using ValviDor.Model;

namespace SingleGame.Players
{
    class StartGiveCard : StateBase<Player>
    {
        public StartGiveCard()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            MySelf me = t as MySelf;
            NotifyStartGive();
            if (null != me.OnStartGiveCard)
            {
                me.OnStartGiveCard();
            }
            // This comes after NotifyStartGive so that GiveCard finds the banker already on turn.
            t.ChangeState(StateEnum.GiveCard, null);
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {

        }

        private void NotifyStartGive()
        { 
            GameData.WhoIsOnTurn = GameData.WhoIsBanker;//当前出牌人ID
            GameData.WhoIsFirst = GameData.WhoIsBanker;//首家ID
            GameData.WhoIsGiveThisCard = GameData.WhoIsBanker;//当前回合本家ID
            GameData.GameStatus = StateEnum.StartGiveCard;
        }

    }
}
