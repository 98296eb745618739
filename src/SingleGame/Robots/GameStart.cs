/*
 * Starts a round for a robot: on entry it copies this seat's dealt hand from
 * GameData.PlayerCardsList, when present, and goes straight to CallOrder. Unlike the human
 * GameStart, it resets no shared round data and has no dealing delay.
 */
using UnityEngine;
using SingleGame;
using ValviDor.Model;
using ValviDor.Logic;

namespace SingleGame.Robots
{
    public class GameStart : StateBase<Player>
    {
        public GameStart()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            Robot rob = t as Robot;
            if (null != GameData.PlayerCardsList)
            {
                rob.MySelfCards = GameData.PlayerCardsList[rob.SeatId];
            }
            
            rob.ChangeState(StateEnum.CallOrder, null);
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {
        }

      
    }
}
