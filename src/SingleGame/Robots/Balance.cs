using UnityEngine;

namespace SingleGame.Robots
{
    /// <summary>
    /// Registered by Robot.Init; a robot has nothing to do at the end of a hand.
    /// </summary>
    class Balance : StateBase<Player>
    {
        public Balance()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            Robot rob = t as Robot;
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {

        }
    }
}
