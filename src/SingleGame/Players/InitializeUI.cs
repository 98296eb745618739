/*
 * A state whose only work is to raise the human player's OnInitlizeUI callback on entry. Nothing
 * runs per update or on exit, and Robot registers no such state.
 */
using UnityEngine;

namespace SingleGame.Players
{
    class InitializeUI:StateBase<Player>
    {
        public InitializeUI()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            MySelf me = t as MySelf;
            if (null != me.OnInitlizeUI)
            {
                me.OnInitlizeUI();
            }
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {
        }
    }
}
