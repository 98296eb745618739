/*
 * Destroys its own game object when CloseView is called.
 */
using UnityEngine;

public class NoShuffle_Guide : MonoBehaviour {

	public void CloseView()
	{
        Destroy(this.gameObject);
	}
}
