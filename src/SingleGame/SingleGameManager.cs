/*
 * Starts a single-player session on one GameObject. On Awake it attaches the timer, audio and
 * player manager components, stores them in a static string-keyed registry and exposes typed
 * getters for them. OnPanelToData is the entry point for a game phase change. It first updates the
 * shared GameData for the phases that need it (dealing on GameStart, the bottom-card confirm step
 * on CKBottomConfirm). It then passes the same state to every player through the PlayerManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SingleGame
{
    /// <summary>
    /// These constants are the registry keys. The Time key names the slot that holds the
    /// TimerTaskManager.
    /// </summary>
    public class ManagerNames
    {
        public const string Time = "InviteFriendManager";
        public const string Sound = "AudioController";
        public const string Player = "PlayerManager";
    }

    public class SingleGameManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so the entries outlive this component and are shared by every instance.
        /// </summary>
        private static readonly Dictionary<string, object> _managers = new Dictionary<string, object>();  

        private static SingleGameManager _instance;
        public static SingleGameManager Instance
        {
            // Returns the component that ran Awake; if none has run yet, one is built with new and
            // cached.
            get { return _instance ?? (_instance = new SingleGameManager()); }
        }  

        /// <summary>
        /// The registry is static, so a second instance reuses the first one's live entries and
        /// AddManager replaces the destroyed ones.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            // AddComponent attaches to this same GameObject. Unity runs the new component's Awake
            // at once, so PlayerManager sets up its players during this call.
            AddManager<TimerTaskManager>(ManagerNames.Time);
            AddManager<AudioController>(ManagerNames.Sound);
            AddManager<PlayerManager>(ManagerNames.Player);
            LocalStorage.IsSingleGame = true;
            Application.targetFrameRate = 40;

            // Binds CoroutineManager to this component. Timer callbacks are started through it,
            // and timers fire only from Update, which runs after Awake.
            Init();
        }



        private void Init()
        {
            CoroutineManager.Init(this);
        }

        private void AddManager(string typeName, object obj)
        {
            // The first registration for a key wins, and later objects are ignored.
            if (!_managers.ContainsKey(typeName))
            {
                _managers.Add(typeName, obj);
            }
        }


        private T AddManager<T>(string typeName) where T : Component
        {
            object obj = null;
            _managers.TryGetValue(typeName, out obj);
            // The cast to Component uses Unity's null check, so a destroyed component counts as
            // missing and is replaced below.
            if ((obj as Component) != null)
            {
                return (T) obj;
            }
            Component comp = gameObject.AddComponent<T>();
            _managers[typeName] = comp;
            // Returns null when it had to add the component. Only a component that was already
            // live is returned.
            return null;
        }

         
        private T GetManager<T>(string typeName) where T : class
        {
            // An unknown key gives null.
            if (!_managers.ContainsKey(typeName))
            {
                return null;
            }
            object obj = null;
            _managers.TryGetValue(typeName, out obj);
            return (T) obj;
        }

        /// <summary>
        /// 获取玩家Manager
        /// </summary>
        /// <returns></returns>
        public PlayerManager GetPlayerManager()
        {
            return GetManager<PlayerManager>(ManagerNames.Player);
        }

        /// <summary>
        /// 获取时间Manager
        /// </summary>
        /// <returns></returns>
        public TimerTaskManager GetTimerManager()
        {
            return GetManager<TimerTaskManager>(ManagerNames.Time);
        }

        public AudioController GetAudioManager()
        {
            return GetManager<AudioController>(ManagerNames.Sound);
        }

        /// <summary>
        /// 当游戏阶段改变时，更新数据（在Manager之前） 
        /// </summary>
        /// <param name="state">状态</param>
        /// <param name="param"></param>
        public void OnPanelToData(StateEnum state, StateParam param = null)
        {
            var playerMgr = GetManager<PlayerManager>(ManagerNames.Player);
            // Unity's bool conversion skips the whole update when the player manager is missing or
            // destroyed.
            if (playerMgr)
            {
                switch (state)
                {
                    case StateEnum.InitializeUI:
                        {
                        }break;
                    case StateEnum.GameStart:
                        {
                            // Deals fresh hands and the bottom cards into GameData before the
                            // players receive GameStart.
                            ShuffleCards.Shuffle(out GameData.PlayerCardsList,out GameData.BeneathCards);
                        } break;
                    case StateEnum.CallOrder:
                        {
                        }break;
                    case StateEnum.CKBottomConfirm:
                        {
                            GameDataFunc.OnCKBottomConfirm();
                        } break;
                    case StateEnum.StartGiveCard:
                        {

                        }break;
                    case StateEnum.GiveCard:
                        {
                        } break;
                    case StateEnum.Balance:
                        {
                        } break;
                }

                // Runs after the switch, so the players react to data that is already updated for
                // this state.
                playerMgr.SetPlayerState(state,param);
            }
        }
    }
}
