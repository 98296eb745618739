/*
 * Decides whether, and what, a robot calls during the calling window. Enter resets the per-robot
 * counters, tallies the hand and arms a random 3 to 8 second timer. When the timer expires,
 * RobotJudgeCall marks which calls the current order in GameData allows. Excute then makes the
 * first allowed call in index order through RobotOrder, which passes it to
 * GameDataFunc.RequestOrder. A robot calls at most once per entry, because the timer is not
 * re-armed after expiry.
 */
using System;
using UnityEngine;
using ValviDor.Model;

namespace SingleGame.Robots
{
    class CallOrder : StateBase<Player>
    {
        private float _leftTime;
        /// <summary>
        /// Indexes 0 to 3 stand for shapes 1 to 4; index 4 stands for a shape-0 call made with two
        /// cards.
        /// </summary>
        private bool[] _canCall = new bool[5];//判断机器人是否有能力报某个具体花色或无主
        /// <summary>
        /// Indexes 0 to 3 count trump-number cards of shapes 1 to 4; index 4 counts point-14 cards
        /// and index 5 point-15 cards, whatever their shape.
        /// </summary>
        private int[] _masterNumAll = new int[6];//每个机器人执行的方法不同，因此无需对master和deputy等进行设置
        /// <summary>
        /// Row s-1 counts cards of shape s whose number is not the trump number; Excute needs at
        /// least five of them before it calls shape s.
        /// </summary>
        private int[,] _deputyShapeNum = new int[4, 1];

        public CallOrder()
        {

        }
        public override void Enter(Player t, StateParam param)
        {
            Robot robot = t as Robot;
            InitData();
            CalculateMDNum(robot.MySelfCards);
            RandomCallOrderTime();
        }

        public override void Exit(Player t)
        {
        }

        public override void Excute(Player t, float deltaTime)
        {
            //计算某个机器人在某个合理的时间里面自动抢庄
            if (_leftTime > 0)
            {
                _leftTime -= deltaTime;
                if (_leftTime <= 0)
                {
                    Robot robot = t as Robot;
                    RobotJudgeCall(robot); //判断机器人是否有能力抢庄
                    for (int i = 0; i < _canCall.Length; i++)//决定那一张牌为主
                    {
                        // A shape call also needs five or more other cards of that shape, while
                        // the shape-0 call at index 4 needs none. Example: _canCall {false, true,
                        // true, false, true} with row counts 3 and 6 for indexes 1 and 2 skips
                        // index 1, calls shape 3 and stops.
                        if (i < _canCall.Length - 1)
                        {
                            if (_canCall[i] && (_deputyShapeNum[i, 0] >= 5))
                            {
                                RobotOrder(i, robot.SeatId);
                                _leftTime = 0;
                                if (null != robot.OnCallOrder)
                                {
                                    robot.OnCallOrder();
                                }
                                break;
                            }
                        }
                        else
                        {
                            if (_canCall[i])
                            {
                                RobotOrder(i, robot.SeatId);
                                _leftTime = 0;
                                if (null != robot.OnCallOrder)
                                {
                                    robot.OnCallOrder();
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重置机器人需要的数据
        /// </summary>
        private void InitData()
        {
            ResetCanCall();//初始化机器人是否可以抢庄都为false
            ResetMasterNum();//初始化机器人手上每个花色包括无主有几张牌
            ResetDeputyShapeNum();//初始化副主只要有张同花色都加1 
        }

        /// <summary>
        /// 在3-8S的时间里面有一个机器人决定抢庄
        /// </summary>
        private void RandomCallOrderTime()
        {
            System.Random ran = new System.Random(System.Guid.NewGuid().GetHashCode());
            // Next excludes its upper bound, so the delay is a whole number of seconds from 3 to
            // 8. Each call seeds from a fresh Guid hash rather than the clock.
            _leftTime = ran.Next(3, 9);
        }

        /// <summary>
        /// 重置机器人是否可以抢庄
        /// </summary>
        private void ResetCanCall()
        {
            for (int i = 0; i < _canCall.Length; i++)
            {
                _canCall[i] = false;
            }
        }

        /// <summary>
        /// 判断机器人可以报哪些花色或无主
        /// </summary>
        private void RobotJudgeCall(Player p)
        {
            ResetCanCall(); //让抢庄设置为false（只会获得设置1,2,3,0）
            int whoIsOrder = -1;
            whoIsOrder = GameData.WhoIsOrder;
            /****** 前提：主导牌一般都大于4，且大小王权威最高 **********/
            if (GameData.OrderCardNum == 2)
            {
                if (GameData.OrderValue == 15) //如果当前最大花色是大王 直接返回
                {
                    return;
                }
                if (GameData.OrderValue == 14)
                {
                    if ((_masterNumAll[5] == 2) && (whoIsOrder != p.SeatId))
                    {
                        _canCall[4] = true;
                        return;
                    }
                }
            }
            else if (GameData.OrderCardNum == 1)
            {
                // With one order card down, a pair of trump-number cards in a shape allows that
                // shape, and the current holder may only repeat its own shape. Example: another
                // seat holds the order and _masterNumAll starts {0, 2, 1, 0}, so only _canCall[1]
                // becomes true.
                for (int i = 0; i < 4; i++)
                {
                    if (_masterNumAll[i] == 2)
                    {
                        if (whoIsOrder == p.SeatId)
                        {
                            if (i + 1 == GameData.OrderShape)
                            {
                                _canCall[i] = true;
                            }
                        }
                        else
                        {
                            _canCall[i] = true;
                        }
                    }
                }
            }
            else if (GameData.OrderCardNum == 0)
            {
                // With nothing called yet, a single trump-number card of a shape is enough.
                for (int i = 0; i < 4; i++)
                {
                    if (_masterNumAll[i] >= 1)
                    {
                        _canCall[i] = true;
                    }
                }
            }
            // These shape-0 checks run after the branches above for every OrderCardNum, and never
            // for the holder. Two point-15 cards qualify unless OrderValue is 15; two point-14
            // cards qualify unless OrderValue is 15 or 14.
            if ((_masterNumAll[5] == 2) && (GameData.OrderValue != 15) && (whoIsOrder != p.SeatId))
            {
                _canCall[4] = true;
            }
            if ((_masterNumAll[4] == 2) && (GameData.OrderValue != 15) && (GameData.OrderValue != 14) && (whoIsOrder != p.SeatId))
            {
                _canCall[4] = true;
            }
        }
        private void ResetMasterNum()//重置牌力数组
        {
            for (int i = 0; i < _masterNumAll.Length; i++) //重置主牌和副主牌数组
            {
                _masterNumAll[i] = 0;
            }
        }
        private void ResetDeputyShapeNum()
        {
            for (int i = 0; i < _deputyShapeNum.Length; i++)
            {
                _deputyShapeNum[i, 0] = 0;
            }
        }

        private void CalculateMDNum(int[] myCards)
        {
            for (int i = 0; i < myCards.Length; i++)
            {
                UpdateRobMasterNum(myCards[i]);
                UpdateRobDeputyShapeNum(myCards[i]);
            }
        }

        private void UpdateRobMasterNum(int cardValue)
        {
            byte[] shapeAndNum = GameDataFunc.GetShapeAndNumFromValue(cardValue);
            int bankerTrumpNumber = GameData.BankerTrumpNumber;
            // A trump number of 14 is compared as 1. Points 14 and 15 are checked first, so those
            // cards are never counted as trump-number cards. Example: with trump 14, a card of
            // shape 2 and number 1 adds to _masterNumAll[1].
            if (bankerTrumpNumber == 14)
            {
                bankerTrumpNumber = 1;
            }
            if (shapeAndNum[1] == 14)
            {
                _masterNumAll[4] += 1;
            }
            else if (shapeAndNum[1] == 15)
            {
                _masterNumAll[5] += 1;
            }
            else if (shapeAndNum[1] == bankerTrumpNumber)
            {
                if (shapeAndNum[0] - 1 >= 0 && shapeAndNum[0] - 1 < 4)
                {
                    _masterNumAll[shapeAndNum[0] - 1] += 1;
                }
            }
        }

        private void UpdateRobDeputyShapeNum(int cardValue)
        {
            byte[] shapeAndNum = GameDataFunc.GetShapeAndNumFromValue(cardValue);
            // Unlike UpdateRobMasterNum, this compares against the raw trump number, and it skips
            // cards of shape 0.
            if (shapeAndNum[0] != 0 && shapeAndNum[1] != GameData.BankerTrumpNumber)
            {
                _deputyShapeNum[shapeAndNum[0] - 1, 0] += 1;
            }
        }

        /// <summary>
        /// 机器人叫庄
        /// </summary>
        private void RobotOrder(int indexCanCall, int chair)
        {
            Logger.Log("PlaySceneData.cs GameExecuteOrder indexCanCall=" + indexCanCall + " chair=" + chair);
            if (_canCall[indexCanCall])
            {
                byte orderShape = 0;
                byte orderValue = 0;
                byte orderCardNum = 0;
                // Example: index 2 with two trump-number cards and trump 9 requests shape 3, value
                // 9, count 2. Index 4 requests shape 0 with value 15 when the robot holds two
                // point-15 cards, and 14 otherwise.
                if (indexCanCall < 4)
                {
                    orderShape = (byte)(indexCanCall + 1);
                    orderCardNum = (byte)(_masterNumAll[indexCanCall]);
                    orderValue = (byte)(GameData.BankerTrumpNumber == 14 ? 1 : GameData.BankerTrumpNumber);
                }
                else
                {
                    orderShape = 0;
                    orderCardNum = 2;
                    orderValue = (byte)(_masterNumAll[5] == 2 ? 15 : 14);
                }
                GameDataFunc.RequestOrder(GameDataFunc.GetCardValueFromShapeAndNum(orderShape, orderValue), orderCardNum, chair);
            }
        }
    }
}
