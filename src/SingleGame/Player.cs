/*
 * Each seat's player in the single-player game, holding a state machine with states keyed by
 * StateEnum, a card-play AI, its hand of cards and a score saved through PlayerPrefsHelper. Init
 * must run before any state lookup because it creates the state dictionary. SetState and
 * ChangeState look up a state and pass it to the machine, and only log when it is missing. Update
 * drives the current state once per call, and the public delegates let UI panels hook game events.
 */
namespace SingleGame
{
    using SingleGame.Players;
    using System.Collections.Generic;

    public class Player
    {
        protected StateMachine<Player> _stateMachine;
        protected Dictionary<StateEnum, StateBase<Player>> _stateArray;
        public OnDataToPanel OnInitlizeUI;
        public OnDataToPanel OnGameStart;
        public OnDataToPanel OnCallCountdown;
        public OnDataToPanel OnCallOrder;
        public OnDataToPanel OnCKBottomStart;
        public OnDataToPanel OnStartGiveCard;
        public OnDataToPanel OnGiveCard;
        public OnDataToPanel OnNewGiveRound;
        public OnDataToPanel OnBalance;
        private float _realTime;
        private int _score;
        private OutCardAI _OutCardAi;
        protected int[] _MySelfCards;

        public Player()
        {
        }

        public virtual void Init()
        {
            // The dictionary starts empty, so GetState logs and returns null for every state until
            // entries are added.
            this._stateArray = new Dictionary<StateEnum, StateBase<Player>>();
            this._OutCardAi = new OutCardAI(this);
        }

        private StateBase<Player> GetState(StateEnum state)
        {
            if (this._stateArray.ContainsKey(state))
            {
                return this._stateArray[state];
            }
            Logger.Log("Player.GetState  not find state = {0}", state.ToString());
            return null;
        }

        public void SetState(StateEnum state, StateParam param = null)
        {
            // A missing state leaves the machine untouched rather than throwing.
            StateBase<Player> base2 = this.GetState(state);
            if (base2 != null)
            {
                this._stateMachine.SetCurrentState(base2, param);
            }
        }

        public void ChangeState(StateEnum state, StateParam param = null)
        {
            StateBase<Player> base2 = this.GetState(state);
            if (base2 != null)
            {
                this._stateMachine.ChangeState(base2, param);
            }
        }

        public void Update()
        {
            float deltaTime = UnityEngine.Time.deltaTime;
            float realtimeSinceStartup = UnityEngine.Time.realtimeSinceStartup;
            // Real elapsed time since the previous Update. On the first call _realTime is still 0,
            // so at 12.5 s after startup it yields 12.5.
            float curDeltaTime = realtimeSinceStartup - this._realTime;
            this._realTime = realtimeSinceStartup;
            // Update does nothing while no state machine is assigned.
            if (this._stateMachine != null)
            {
                this._stateMachine.UpdateState(deltaTime, curDeltaTime);
            }
        }

        public string Name { get; set; }

        public int SeatId { get; set; }

        public int Score
        {
            get
            {
                // Each read reloads the saved value under Name plus "_SingleScore" and uses the
                // cached field as the fallback; renaming the player switches to a different key.
                this._score = PlayerPrefsHelper.GetIntNoUserInfo(this.Name + "_SingleScore", this._score);
                return this._score;
            }
            set
            {
                this._score = value;
                // The setter saves at once, so the score persists without a separate save step.
                PlayerPrefsHelper.SetIntNoUserInfo(this.Name + "_SingleScore", this._score);
            }
        }

        public OutCardAI OutCardAi
        {
            get
            {
                return this._OutCardAi;
            }
            set
            {
                this._OutCardAi = value;
            }
        }

        public int[] MySelfCards
        {
            get
            {
                return this._MySelfCards;
            }
            set
            {
                this._MySelfCards = value;
            }
        }

        public delegate void OnDataToPanel();
    }
}
