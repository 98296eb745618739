/*
 * A computer-controlled seat. The constructor sets name and seat before Init, which creates a
 * state machine owned by this robot and registers the Robots-namespace states under their
 * StateEnum keys.
 */
namespace SingleGame
{
    public class Robot : Player
    {
        public Robot(string name, int seatId) {
            Name = name;
            SeatId = seatId;
            Init();
        }
        public override void Init() {
            base.Init();
            _stateMachine = new StateMachine<Player>(this);
            _stateArray.Add(StateEnum.GameStart, new Robots.GameStart());
            _stateArray.Add(StateEnum.CallOrder, new Robots.CallOrder());
            _stateArray.Add(StateEnum.CKBottomConfirm, new Robots.CKBottomConfirm());
            _stateArray.Add(StateEnum.StartGiveCard, new Robots.StartGiveCard());
            _stateArray.Add(StateEnum.GiveCard, new Robots.GiveCard());
        }
    }
}
