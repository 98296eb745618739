/*
 * Counts down from a start value, one step per interval, and runs a callback once the count
 * reaches zero. StartTimer stores the settings and schedules the first TimerCallBack after the
 * delay. Each tick lowers TimerNum and reschedules itself through ContinueNextTimer on the one
 * shared handle. The m_TimerStop flag and that handle let StopTimer or OnDestroy end the chain.
 * PlaySceneData.Instance.ClockActive mirrors whether a countdown is running.
 */
using UnityEngine;
using ValviDor.Model;


namespace ValviDor.Model
{
    /// <summary>
    /// 倒计时控制类
    /// </summary>
    public class CounterTimer : MonoBehaviour
    {
        public CounterTimer()
        {

        }
        static CounterTimer()
        {
        }

        /// <summary>
        /// Only the first instance to run Awake sets this, and OnDestroy clears it, so Instance is
        /// null before Awake and after destruction.
        /// </summary>
        static private CounterTimer instance;      //单例模式
        static public CounterTimer Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Every tick is scheduled on this one handle, so cancelling it drops whichever tick is
        /// pending.
        /// </summary>
        private vp_Timer.Handle TimerHandle = new vp_Timer.Handle();

        #region 数字计时控制
        private bool m_TimerStop;
        private float m_TimerDelay;
        private float m_TimerInterval;
        public vp_Timer.Callback CallBackFuntion;
        public float TimerNum { get; private set; }  //计时器当前的时间；
        public PlaySceneData.GamingTimerType TimerNumType { get; private set; } //计时类型：分钟，秒，无计时
        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }
        private void Start()
        {
            Logger.Log("++++++CounterTimer Start++++++");
        } 
        public void OnDestroy()
        {
            Logger.Log("++++++CounterTimer  Destory++++++");
            // The pending tick is not cancelled here; when it fires, it returns at the m_TimerStop
            // check.
            this.m_TimerStop = true;
            instance = null;
        }
        ~CounterTimer()
        {
        }

        /// <summary>
        /// 计时器回调函数，每个间隔调用一次，直到计时器的时间为0关闭，调用对应的函数执行对应的事件
        /// </summary>
        public void TimerCallBack()
        {
            if (m_TimerStop)
                return;

            // For example, timerNum 3 gives ticks of 3→2 and 2→1, which reschedule, then 1→0,
            // which runs the callback with no further tick. A start of 0 runs the callback on the
            // first tick, and a negative start does nothing.
            if (TimerNum >= 0)
            {
                if(TimerNum > 0)
                    TimerNum--;
                if (TimerNum <= 0)
                {
                    Logger.Log("CounterTimer:CallBackFuntion");
                    if (CallBackFuntion != null)
                    {
                        Logger.Log("CounterTimer:CallBackFuntion is not null!");
                        CallBackFuntion();
                    }
                }
                else
                {
                    ContinueNextTimer();
                }
            }
        }

        /// <summary>
        //计时器回调用，设置计时器
        /// </summary>
        private void ContinueNextTimer()
        {
            // Cancelling before scheduling keeps at most one tick pending on the handle.
            if (TimerHandle.Active)         //计时器不销毁
                TimerHandle.Cancel();  //销毁计时器
            if (m_TimerStop == false)
            {
                vp_Timer.In(m_TimerInterval, TimerCallBack, TimerHandle);   //启动计时器
            }
        }


        /// <summary>
        /// 外部启动计时器的唯一接口
        /// </summary>
        /// <param name="delay">倒计时开始延迟</param>
        /// <param name="interval">倒计时的时间间隔</param>
        /// <param name="timerNum">倒计时总数</param>
        /// <param name="callback">倒计时完毕回调函数</param>
        public void StartTimer(float delay, float interval, float timerNum, PlaySceneData.GamingTimerType timerType , vp_Timer.Callback callback)
        {
            // Clearing any running countdown first stops a restart from leaving two tick chains
            // alive.
            StopTimer();

            this.m_TimerDelay = delay;
            this.m_TimerInterval = interval;
            this.CallBackFuntion = callback;
            this.TimerNum = timerNum;
            this.TimerNumType = timerType;
            m_TimerStop = false;
            PlaySceneData.Instance.ClockActive = true;
            vp_Timer.In(m_TimerDelay, TimerCallBack, TimerHandle);   //启动计时器
        }
        /// <summary>
        /// 停止计时器
        /// </summary>
        public void StopTimer()
        {
            m_TimerStop = true;
            TimerNum = 0;
            if (TimerHandle.Active)
                TimerHandle.Cancel();
            PlaySceneData.Instance.ClockActive = false;
        }

        #endregion
    }
}
