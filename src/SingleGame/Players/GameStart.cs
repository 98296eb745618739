/*
 * Starts a round for the human seat. Enter resets the shared GameData round fields, refreshes
 * levels, takes this seat's dealt hand and raises OnGameStart. Excute then counts down an
 * eleven-second dealing period before switching to CallOrder and raising OnCallCountdown.
 */
using UnityEngine;
using ValviDor.Model;

namespace SingleGame.Players
{
    public class GameStart : StateBase<Player>
    {
        private float _dealCardsTime;
        public GameStart()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            MySelf me = t as MySelf;
            InitData();
            GameDataFunc.UpdateOurOtherLevel();
            if (null != GameData.PlayerCardsList)
            {
                // If no deal list exists, the hand keeps its previous value.
                me.MySelfCards = GameData.PlayerCardsList[me.SeatId];
            }
            // Seconds of dealing time; CallOrder is entered only after Excute has counted this
            // past zero.
            _dealCardsTime = 11.0f;
            if (null != me.OnGameStart)
            {
                me.OnGameStart();
            }
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {
            if (_dealCardsTime > 0)
            {
                _dealCardsTime -= deltaTime;
                if (_dealCardsTime <= 0)
                {
                    MySelf me = t as MySelf;
                    me.ChangeState(StateEnum.CallOrder, null);
                    if (null != t.OnCallCountdown)
                    {
                        t.OnCallCountdown();
                    }
                }
            }
        }

        private void InitData()
        {
            //游戏开始重置部分数据
            GameData.GameStatus = StateEnum.GameStart;

            GameData.GameStatus = StateEnum.CallOrder;
            // Four seats: each per-seat array below is sized by this count, and seat ids index
            // into them.
            int playerNum = 4;
            // A shape and value of -1 with zero order cards mean nothing has been called yet. In
            // that case the robots' RobotJudgeCall allows any shape in which they hold a
            // trump-number card.
            GameData.OrderShape = -1;
            GameData.OrderValue = -1;
            GameData.OrderCardNum = 0;
            GameData.CurrentOutCards = new int[playerNum][];
            GameData.LastOutCards = new int[playerNum][];
            GameData.GetBigRealCards = new int[playerNum][];
            GameData.RemainShapeNumber = new int[5][];
            for (int i = 0; i < playerNum; i++)
            {
                GameData.CurrentOutCards[i] = null;
                GameData.LastOutCards[i] = null;
                GameData.GetBigRealCards[i] = null;
            }
            GameData.BigLocalSeatID = -1;
            GameData.LastBigLocalSeatID = -1;

            GameData.TotalScore = 0;
            // -1 means no seat holds the order yet; the calling and bottom states compare seat ids
            // against this.
            GameData.WhoIsOrder = -1;

            GameData.ScoreEveryRound = new int[playerNum];
            GameData.MultipleNum = 1.0f;
            GameData.LastMultipleNum = 1.0f;
            // Eight bottom cards; the bottom handling in both the player and robot CKBottomConfirm
            // uses this count.
            GameData.BeneathCardsNum = 8;
            GameData.BeKilledNum = 0;
            GameData.HasPastOneTurn = false;
            GameDataFunc.ClearMasterNum();
            GameDataFunc.ClearCanCall();
            GameDataFunc.ResetDeputyShapeNum();
        }

    }
}
