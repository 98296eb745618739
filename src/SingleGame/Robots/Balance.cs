/*
 * A robot state where Enter only casts the owner to Robot; no other work runs on entry, update or
 * exit.
 */
using UnityEngine;

namespace SingleGame.Robots
{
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
