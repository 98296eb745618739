/*
 * Destroys its own GameObject one second after each enable, then asks Unity to unload unused
 * assets.
 */
using UnityEngine;
using System.Collections;

public class SuaipaiAni : MonoBehaviour
{
	private void OnEnable()
	{
		StartCoroutine(Animation_Receive_Destroy(gameObject));
	}
	
	public IEnumerator Animation_Receive_Destroy(GameObject go) 
	{
		float seconds = 1.0f;
		
		yield return new WaitForSeconds(seconds);
		Destroy(go);
		go = null;
		Resources.UnloadUnusedAssets();
	}
}
