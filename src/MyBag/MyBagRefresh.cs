/*
 * Calls Data.Refresh immediately in Awake and then every 60 seconds for as long as the object
 * exists; destroying the object stops the loop along with any other coroutine on this component.
 */
using UnityEngine;
using System.Collections;

namespace MyBag
{
    public class MyBagRefresh : MonoBehaviour
    {
        private const int REFRESH_INTERVAL = 60;    //刷新间隔(秒)
        private IEnumerator refreshCoroutine;

        void Awake()
        {
            refreshCoroutine = OnIntervalRefresh();
            StartCoroutine(refreshCoroutine);
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// 定时刷新背包数据
        /// </summary>
        IEnumerator OnIntervalRefresh()
        {
            while (true)
            {
                Data.Refresh(null, null);
                yield return new WaitForSeconds(REFRESH_INTERVAL);
            }
        }
    }
}
