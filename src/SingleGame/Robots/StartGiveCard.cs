/*
 * Robot counterpart of the human StartGiveCard. Entry makes the banker the current, first and
 * leading seat, raises OnStartGiveCard and switches at once to GiveCard, whose Enter checks
 * whether this robot is on turn.
 */
using UnityEngine;
using ValviDor.Model;

namespace SingleGame.Robots
{
    class StartGiveCard : StateBase<Player>
    {
        public StartGiveCard()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            Robot rob = t as Robot;
            NotifyStartGive();
            if (null != rob.OnStartGiveCard)
            {
                rob.OnStartGiveCard();
            }
            // This must follow NotifyStartGive, because GiveCard reads WhoIsOnTurn on entry.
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
