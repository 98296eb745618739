/*
 * Counts down a tutorial clock in steps using vp_Timer. StartTimer cancels any running count,
 * stores the interval and count, marks the sibling TutorialPlaySceneData clock active, and
 * schedules the first tick after the delay unless noTick is set. Each TimerCallBack decrements
 * TimerNum and reschedules itself after the interval, and calls the callback once the count
 * reaches zero. StopTimer and OnDestroy halt ticking through m_TimerStop.
 */
using UnityEngine;

namespace  ValviDor.Model 
{
	public class TutorialCounterTimer :MonoBehaviour{
		/// <summary>
		/// Holds the first instance to awake; later ones do not replace it, and it is cleared on
		/// destroy.
		/// </summary>
		private static TutorialCounterTimer instance = null;
		
		private  float m_TimerDelay = 0;
		private float m_TimerInterval = 0;
		
		private  bool m_TimerStop = false;
		
		public vp_Timer.Callback CallBackFuntion;
			
		vp_Timer.Handle TimerHandle = new vp_Timer.Handle();
		
		public float TimerNum{get;private set;}
		public GamingTimerType TimerNumType{get;private set;}
		
		static TutorialCounterTimer()
		{
		}

		public static TutorialCounterTimer Instance
		{
			get
			{
				return instance;
			}
		}
		
		void Awake()
		{
			if (instance == null)
				instance = this;
		}
		
		void Start()
		{
			Logger.Log("++++++TutorialCounterTimer Start++++++");
		}

		public void OnDestroy()
		{
			Logger.Log("++++++TutorialCounterTimer  Destory++++++");
			m_TimerStop = true;
			instance = null;
			
			// Cancels every vp_Timer timer, not only this object's handle.
			vp_Timer.CancelAll();
			vp_Timer.DestroyAll();
			
		}

		~TutorialCounterTimer(){}
		
		public void TimerCallBack()
		{
			if(m_TimerStop == true)
				return;
			
			// For timerNum 3, the ticks go 3 to 2 and 2 to 1, each rescheduling, then 1 to 0 fires
			// the callback without rescheduling. A value of 2.5 fires on the third tick at -0.5.
			if(TimerNum > 0)
			{
				TimerNum--;
				if(TimerNum <= 0)
				{
					if(CallBackFuntion != null)
					{
						CallBackFuntion();
					}
					return;
				}
				
				ContinueNextTimer();
			}
		}
		
		private void ContinueNextTimer()
		{
			// Cancelling first keeps at most one pending tick on the shared handle.
			if(TimerHandle.Active == true)
			{
				TimerHandle.Cancel();
			}
			
			if(m_TimerStop == false)
				vp_Timer.In(m_TimerInterval,TimerCallBack,TimerHandle);
		}
		
		/// <summary>
		/// Starts the timer.
		/// </summary>
		/// <param name="delay">Delay before the first tick.</param>
		/// <param name="interval">Interval between later ticks.</param>
		/// <param name="timerNum">Timer count.</param>
		/// <param name="timerType">Timer type.</param>
		/// <param name="callback">Called when the count reaches 0.</param>
		/// <param name="noTick">If set to <c>true</c> no tick.</param>
		public void StartTimer(float delay,float interval,float timerNum,GamingTimerType timerType,vp_Timer.Callback callback,bool noTick = false){
			// Stopping first cancels any pending tick and resets the count before the new values
			// are stored.
			StopTimer ();
			m_TimerDelay = delay;
			m_TimerInterval = interval;
			CallBackFuntion = callback;
			
			TimerNum = timerNum;
			TimerNumType = timerType;
			
			m_TimerStop = false;
			
			// Requires TutorialPlaySceneData on the same GameObject.
			TutorialPlaySceneData psd= GetComponent<TutorialPlaySceneData>();
			psd.ClockActive = true;

			if (noTick == false){
				vp_Timer.In(m_TimerDelay,TimerCallBack,TimerHandle);
				}

		}

		public void StopTimer()
		{
			m_TimerStop = true;
			// Zeroing the count together with the stop flag makes a stray late tick do nothing.
			TimerNum = 0;
			
			if(TimerHandle.Active == true)
			{
				TimerHandle.Cancel();
			}

			TutorialPlaySceneData psd= GetComponent<TutorialPlaySceneData>();
			psd.ClockActive  = false;
		}

		
		
	}
}
