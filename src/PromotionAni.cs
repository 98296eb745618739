/*
 * Lives on the spawned PromotionAni prefab. After 2.5 seconds the coroutine destroys the object,
 * unloads unused assets, and takes one queued RspMatchInfo; a round status of 0 starts a new
 * MakeAmatchManager with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromotionAni : MonoBehaviour
{
    void Awake()
    {
        StartCoroutine(Animation_Receive_Destroy(this.gameObject));
    }

    public IEnumerator Animation_Receive_Destroy(GameObject go)
    {
        float seconds = 2.5f;
        yield return new WaitForSeconds(seconds);
        Destroy(go);
        go = null;
        Resources.UnloadUnusedAssets();
        // Only the front entry is taken, and any other status is simply dropped;
        // MakeAmatchUI.MyUpdate drains the same queue.
        if (LocalStorage.matchInfoQueue.Count > 0)
        {
            RenviNor.RspMatchInfo matchInfo = LocalStorage.matchInfoQueue.Dequeue();
            if (matchInfo.iPlayerRoundStatus == 0)
            {
                ValviDor.MakeAmatch.MakeAmatchManager makeAwait = new ValviDor.MakeAmatch.MakeAmatchManager(matchInfo);
            }
        }
    }

}
