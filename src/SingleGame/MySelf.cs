namespace SingleGame
{
    /// <summary>
    /// 自己：注册玩家状态，键与机器人相同
    /// </summary>
    public class MySelf : Player
    {
        public MySelf(string name, int seatId)
        {
            Name = name;
            SeatId = seatId;
            Init();
        }
        public override void Init()
        {
            // base.Init runs first, so whatever it prepares is in place before the state machine
            // is created and the states are added.
            base.Init();
            _stateMachine = new StateMachine<Player>(this);
            _stateArray.Add(StateEnum.InitializeUI, new Players.InitializeUI());
            _stateArray.Add(StateEnum.GameStart, new Players.GameStart());
            _stateArray.Add(StateEnum.CallOrder, new Players.CallOrder());
            _stateArray.Add(StateEnum.CKBottomConfirm, new Players.CKBottomConfirm());
            _stateArray.Add(StateEnum.StartGiveCard, new Players.StartGiveCard());
            _stateArray.Add(StateEnum.GiveCard, new Players.GiveCard());
            _stateArray.Add(StateEnum.Balance, new Players.Balance());
        }
    }
}
