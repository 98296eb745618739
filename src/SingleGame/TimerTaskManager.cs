/*
 * Runs delayed, repeating and counted callbacks on Unity's frame loop. Each Add method takes a key
 * from a reuse pool or a counter, wraps the callback in a TimeCallBack and queues it. The next
 * update first moves queued timers into the live dictionary, then applies queued removals and
 * returns their keys to the pool, then ticks every live timer. A timer whose deadline has passed
 * starts its callback as a coroutine, then either rearms or asks to be removed, and that removal
 * is itself queued for the next pass. The key is the only handle a caller holds for cancelling a
 * timer.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

/// <summary>
/// Picks the clock a timer reads. As coded, GAME reads Time.realtimeSinceStartup and any other
/// value reads Time.time; every Add method here passes REAL.
/// </summary>
public enum TIME_TYPE
{
    GAME,   //游戏内时间
    REAL,    //实时时间
}

/// <summary>
/// Decides what happens after a timer fires: DESTORY removes it, ALWAY rearms it indefinitely, and
/// COUNT rearms it until it has fired (int)args[0] times.
/// </summary>
public enum TIME_DESTORY
{
    DESTORY,      //只执行一次，然后删除
    ALWAY,        //永久执行
    COUNT,         //执行第一个参数指定的次数
}

namespace SingleGame
{
    public class TimerTaskManager : MonoBehaviour
    {
        /// <summary>
        /// Count is 1 on the first firing and rises by one each time after that; args are the
        /// objects given to the Add method.
        /// </summary>
        public delegate IEnumerator OnTimeCallBack(int count,object[] args);
        //回调事件

        /// <summary>
        /// Time执行的回调事件
        /// </summary>
        public class TimeCallBack
        {
            /// <summary>
            /// 计时器类型
            /// </summary>
            public TIME_DESTORY Type;
            /// <summary>
            /// 计时器依赖的时间
            /// </summary>
            public TIME_TYPE TimeType;
            /// <summary>
            /// 计时器的key，一个计时器一个key，最好不要用负数
            /// </summary>
            public int Key;
            /// <summary>
            /// 执行到时间该执行的方法
            /// </summary>
            private OnTimeCallBack _callBack;
            /// <summary>
            /// 方法的参数
            /// </summary>
            private object[] _args;
            /// <summary>
            /// 计时器执行的总长度
            /// </summary>
            private float _length;
            /// <summary>
            /// 计时器结束的时间
            /// </summary>
            private float _endTime;
            /// <summary>
            /// 计时器开始的时间
            /// </summary>
            private float _beginTime;
            /// <summary>
            /// 计时器的运行速度
            /// </summary>
            private float _speed;
            /// <summary>
            /// 计时器方法执行的次数
            /// </summary>
            private int _count;

            public TimeCallBack()
            {
            }

            /// <summary>
            /// 构建一个计时器
            /// </summary>
            /// <param name="l">计时器长度</param>
            /// <param name="c">计时器结束执行的方法</param>
            /// <param name="a">构建参数</param>
            /// <param name="tt">依赖的时间类型</param>
            /// <param name="t">计时器类型</param>
            public TimeCallBack(int k,float l, float s, OnTimeCallBack c, object[] a,TIME_TYPE tt, TIME_DESTORY t)
            {
                Type = t;
                TimeType = tt;
                Key = k;
                _callBack = c;
                _args = a;
                _speed = s;
                // A zero or negative speed becomes 1, so the division below always has a positive
                // divisor.
                if (_speed <= 0)
                {
                    _speed = 1;
                }

                // _length is both the rearm period and the base for the percentages: 6 s at speed
                // 2 gives 3 s. The first deadline below adds the raw l, so speed affects only
                // later periods.
                _length = (l/_speed);
                _beginTime = TimeType != TIME_TYPE.GAME ? Time.time : Time.realtimeSinceStartup;
                _endTime = _beginTime + l;
                _count = 0;
            }
               
            /// <summary>
            /// 计时器的运行速度
            /// </summary>
            public float Speed {
				get{return _speed;}
				set
				{
					// Scales the time left by the ratio of old to new speed and shifts the
					// deadline by the difference. For example, with 4 s left, going from speed 1
					// to speed 2 gives a ratio of 2 and 2 s left, so _endTime moves back 2 s.
					// _length and _beginTime stay as they were.
					float last = _speed;
					_speed = value;
					float speed = _speed / last;
					float lastTime = SurplusTime;
					float surplusTime = lastTime/speed;
					_endTime += surplusTime-lastTime;
				}
                
            }

            /// <summary>
            /// 计时器已经运行的时间
            /// </summary>
            public float LastTime
            {
                // _beginTime is reset at each rearm, so this counts from the latest firing, not
                // from creation.
                get { return (TimeType != TIME_TYPE.GAME ? Time.time : Time.realtimeSinceStartup) - _beginTime; }
            }

            /// <summary>
            /// 计时器剩余的总长度
            /// </summary>
            public float SurplusTime
            {
                get { return _endTime - (TimeType != TIME_TYPE.GAME ? Time.time : Time.realtimeSinceStartup); }
            }

            /// <summary>
            /// 计时器已经运行的长度
            /// </summary>
            public float LastPercent
            {
                // For example, a 5 s timer at speed 1 reads 0.4 after 2 s. The value can pass 1
                // while the timer is overdue, before update rearms or removes it.
                get { return LastTime/_length; }
            }

            /// <summary>
            /// 计时器剩余的时间长度百分比
            /// </summary>
            public float SurplusPercent
            {
                // Goes negative once the deadline has passed.
                get { return SurplusTime / _length; }
            }

            /// <summary>
            /// 计时器信息的更新
            /// </summary>
            /// <returns></returns>
            public bool update()
            {
                // Fires at most once per call even if several periods have gone by, because
                // rearming starts from now rather than from the old deadline.
                if (SurplusTime <= 0)
                {
                    try
                    {
                        if (_callBack != null)
                        {
                            _count++;
                            CoroutineManager.StartCoroutine(_callBack(_count, _args));
                        }
                    }
                    catch (Exception e)
                    {
                        // A throw while creating or starting the coroutine is logged, and the
                        // timer still goes on to its rearm or removal step.
                        Debug.LogError(string.Format("TimeCallBack : {0} \r\n{1}", e.StackTrace, e.Message));
                    }
                    //如果是计时器永久执行，从新开始设置参数
                    if (Type == TIME_DESTORY.ALWAY)
                    {
                        _beginTime = TimeType != TIME_TYPE.GAME ? Time.time : Time.realtimeSinceStartup;
                        _endTime = _beginTime + _length;
                        return false;
                    }

                    if (Type == TIME_DESTORY.COUNT)
                    {
                        // args[0] must be a boxed int. For example, 3 rearms after the first and
                        // second firings and returns true after the third.
                        if (_count < (int)_args[0])
                        {
                            _beginTime = TimeType != TIME_TYPE.GAME ? Time.time : Time.realtimeSinceStartup;
                            _endTime = _beginTime + _length;
                            return false;
                        }
                    }

                    //只执行一次就删除
                    return true;
                }
                // Not yet due; the timer stays as it is.
                return false;
            }
        }

        /// <summary>
        /// 所有事件回调
        /// </summary>
        private readonly Dictionary<int, TimeCallBack> _timeCallBack = new Dictionary<int, TimeCallBack>();
        //key的池
        private readonly List<int> _freeTimeKey = new List<int>();
        //存储需要添加的事件
        private readonly List<TimeCallBack> _addCallBack = new List<TimeCallBack>();
        //存储需要删除的事件
        private readonly List<int> _delCallBack = new List<int>();
        //存储
        private int _validKey;

        public void update(float deltaTime, float fixedDeltaTime, float realDeltaTime)
        {
            int i = 0;
            //动态添加计时器
            for (i = 0; i < _addCallBack.Count; i++)
            {
                // Queued timers join the live set first. Dictionary.Add throws if the key is
                // already live.
                _timeCallBack.Add(_addCallBack[i].Key, _addCallBack[i]);
            }

            //动态移除计时器
            for (i = 0; i < _delCallBack.Count; i++)
            {
                if (_timeCallBack.ContainsKey(_delCallBack[i]))
                {
                    _timeCallBack.Remove(_delCallBack[i]);

                    // A key returns to the pool only when this removal actually found it.
                    _freeTimeKey.Add(_delCallBack[i]);
                }
            }

            // Both queues are emptied before the tick, so adds and removals made during the tick
            // wait for the next frame.
            _addCallBack.Clear();
            _delCallBack.Clear();

            // ToList finishes the whole pass before any removal is queued. Expired keys are then
            // removed at the start of the next update, before that timer could be ticked again.
            var needRemove = _timeCallBack.Select(pair => new {pair, pair.Key}).Select(a => new {a, Value = a.pair.Value}).Where(a => a.Value.update()).Select(a => a.a.Key).ToList();
            foreach (var t in needRemove)
            {
                RemoveTimeCallBack(t);
            }
        }

        private int GetFreeKey()
        {
            int key = -1;
            if (_freeTimeKey.Count > 0)
            {
                // Freed keys are reused oldest first. For example, after keys 0, 1 and 2 are
                // issued and 1 is removed, the next timers get 1 and then 3.
                key = _freeTimeKey[0];
                _freeTimeKey.RemoveAt(0);
            }

            if (key == -1)
            {
                // The counter only grows and supplies keys that have never been used.
                key = _validKey++;
            }

            return key;
        }

        /// <summary>
        /// 添加一个延时调用计时器
        /// </summary>
        /// <param name="length">时间，游戏内运行的时间长度</param>
        /// <param name="callBack">回调方法</param>
        /// <param name="args">参数</param>
        public int AddTimeCallBack(float length, OnTimeCallBack callBack, params object[] args)
        {        
            int key = GetFreeKey();
            // The timer is only queued and becomes live on the next update, but its key can
            // already be passed to RemoveTimeCallBack.
            _addCallBack.Add(new TimeCallBack(key, length, 1, callBack, args, TIME_TYPE.REAL, TIME_DESTORY.DESTORY));
            return key;
        }

        /// <summary>
        /// 永久调用的计时器
        /// </summary>
        /// <param name="length">时间，游戏内运行的时间长度</param>
        /// <param name="callBack">回调方法</param>
        /// <param name="args">参数</param>
        public int AddAlwayTimeCallBack(float length, OnTimeCallBack callBack, params object[] args)
        {
            int key = GetFreeKey();

            _addCallBack.Add(new TimeCallBack(key, length, 1, callBack, args, TIME_TYPE.REAL, TIME_DESTORY.ALWAY));

            return key;
        }

        /// <summary>
        /// 调用计时器第一个参数指定的次数
        /// </summary>
        /// <param name="length">时间，游戏内运行的时间长度</param>
        /// <param name="callBack">回调方法</param>
        /// <param name="args">参数</param>
        public int AddCountTimeCallBack(float length, OnTimeCallBack callBack, params object[] args)
        {
            int key = GetFreeKey();

            // args[0] sets the firing count, and the whole args array, that count included, is
            // passed to each callback.
            _addCallBack.Add(new TimeCallBack(key, length, 1, callBack, args, TIME_TYPE.REAL, TIME_DESTORY.COUNT));

            return key;
        }

        /// <summary>
        /// 移除一个延时调用计时器
        /// </summary>
        /// <param name="key"></param>
        public void RemoveTimeCallBack(int key)
        {
            // A timer added this frame is not in the dictionary yet, so it is dropped from the
            // pending add list instead.
            int pending = _addCallBack.FindIndex(cb => cb.Key == key);
            if (pending >= 0)
            {
                _addCallBack.RemoveAt(pending);
                // The key goes straight back to the pool because it never reached the dictionary.
                _freeTimeKey.Add(key);
                return;
            }
            if (_timeCallBack.ContainsKey(key))
            {
                // A key that is neither pending nor live is ignored.
                _delCallBack.Add(key);
            }
				
        }

        /// <summary>
        /// 移除所有计時器
        /// </summary>
        public void ClearAllTimer()
        {
            foreach (var pair in _timeCallBack)
            {
                // Timers that repeat indefinitely are kept, and timers still in the add queue are
                // not touched.
                if (pair.Value.Type == TIME_DESTORY.ALWAY)
                {
                    continue;
                }

                // This only queues the key, so the dictionary does not change while it is being
                // enumerated.
                RemoveTimeCallBack(pair.Key);
            }
        }


        private float _realTime;

        void Update()
        {

            var deltaTime = Time.deltaTime;
            var fixedTime = Time.fixedDeltaTime;
            var curRealTime = Time.realtimeSinceStartup;

            // On the first frame _realTime is still 0, so this delta is the whole time since
            // startup.
            var realDeltaTime = curRealTime - _realTime;

            _realTime = curRealTime;

            // Unity calls Update once per frame, and that call drives the whole queue-and-tick
            // pass.
            update(deltaTime, fixedTime, realDeltaTime);
            
        }
    }
}
