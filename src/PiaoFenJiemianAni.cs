/*
 * Each time the object is enabled, a coroutine destroys it 2.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class PiaoFenJiemianAni : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(Animation_Receive_Destroy(gameObject));
    }

    public IEnumerator Animation_Receive_Destroy(GameObject go)
    {
        float seconds = 2.5f;
        yield return new WaitForSeconds(seconds);
        Destroy(go);
        go = null;
        // Frees assets left unreferenced once the object is gone.
        Resources.UnloadUnusedAssets();
    }
}
