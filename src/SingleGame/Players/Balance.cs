namespace SingleGame.Players
{
    internal class Balance : StateBase<Player>
    {
        public Balance()
        {
        }

        public override void Enter(Player t, StateParam param)
        {
            // Runs once on entry; Excute and Exit add nothing afterwards.
            ChangeBankerTrumpNum();
            MySelf self = t as MySelf;
            if (null != self.OnBalance)
            {
                self.OnBalance();
            }
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {
        }

        private void ChangeBankerTrumpNum()
        {
            if (GameData.IsMySelfWin)
            {
                GameData.BankerTrumpNumber = GameData.OurLevel;
                // On our win the dealer goes to seat 1 unless it is already there, in which case
                // it goes to seat 3.
                GameData.WhoIsBanker = (GameData.WhoIsBanker != 1) ? 1 : 3;
            }
            else
            {
                GameData.BankerTrumpNumber = GameData.OtherLevel;
                // On a loss the dealer goes to the opponents: from our seat to the next one (1
                // becomes 0, 3 becomes 2), or to the partner when the opponents held it.
                GameData.WhoIsBanker = (GameData.WhoIsBanker == 1 || GameData.WhoIsBanker == 3) ? (GameData.WhoIsBanker + 3) % 4 : (GameData.WhoIsBanker + 2) % 4;
            }
            // Levels are recorded after the trump rank is taken from them.
            GameData.OurLastLevel = GameData.OurLevel;
            GameData.OtherLastLevel = GameData.OtherLevel;
        }
    }
}
