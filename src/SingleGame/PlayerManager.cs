/*
 * Holds the four seats of a single-player game, indexed by local seat id, with seat 1 as the human
 * player (MySelf) and the other three as Robot instances. Awake loads saved preferences and fills
 * the seats. After that, the manager passes each state change and each per-frame Update to every
 * seat in index order.
 */
using UnityEngine;

namespace SingleGame
{
    public class PlayerManager : MonoBehaviour
    {
        #region 字段
        /// <summary>
        /// 游戏最大人数 
        /// </summary>
        public const int MaxPlayerNum = 4;
        /// <summary>
        /// 自己的本地座位号 
        /// </summary>
        private const int MyLocalSeatId = 1;
        /// <summary>
        /// 玩家数组（格式：index=本地ID） 
        /// </summary>
        private readonly Player[] _players = new Player[4];
        #endregion

        #region 函数
        #region 继承函数
        private void Awake()
        {
            PlayerPrefsHelper.InItGamePlayerPrefsHelper();  
            // The seats are filled before any Update runs, so the loops below never meet an empty
            // slot.
            InitPlayer();
        }

        #endregion

        #region 公有函数
        /// <summary>
        /// 初始化玩家 
        /// </summary>
        public void InitPlayer()
        {
            // The order of these names must match the seat indices, because names[i] goes to seat
            // i.
            string[] names = { "下家", "自己", "上家","对家" };
            for (int i = 0; i < MaxPlayerNum; i++)
            {
                if (i == MyLocalSeatId)
                {
                    _players[i] = new MySelf(names[i],i);
                }
                else
                {
                    _players[i] = new Robot(names[i], i);
                }
                _players[i].SeatId = i;
            }
        }
        /// <summary>
        /// 获取玩家 
        /// </summary>
        /// <param name="seatId">本地座位ID</param>
        /// <returns></returns>
        public Player GetPlayer(int seatId)
        {
            // Out-of-range ids such as 4 or -1 give null rather than throwing.
            if ((seatId >= MaxPlayerNum) || (seatId < 0))
            {
                return null;
            }
            return _players[seatId];
        }
        /// <summary>
        /// 获取自己的玩家 
        /// </summary>
        /// <returns></returns>
        public MySelf GetMySelf()
        {
            // The as-cast gives null if seat 1 holds anything other than a MySelf.
            return _players[MyLocalSeatId] as MySelf;
        }
        #endregion

        #region 更新数据相关
        /// <summary>
        /// 当游戏阶段改变时，所有玩家状态也改变（用于init玩家） 
        /// </summary>
        /// <param name="state">状态</param>
        /// <param name="param"></param>
        public void SetPlayerState(StateEnum state, StateParam param = null)
        {
            for (int i = 0; i < MaxPlayerNum; i++)
            {
                _players[i].SetState(state);
            }
        }
        #endregion

        #region 帧函数
        private void Update()
        {
            for (int i = 0; i < MaxPlayerNum; i++)
            {
                // Each seat is updated in turn from 0 to 3 on every frame.
                _players[i].Update();
            }
        }
        #endregion
        #endregion
    }
}
