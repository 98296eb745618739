/*
 * Ends an animated object once its animation finishes: it returns the object to the pool under its
 * stored name, destroys it or an ancestor, or deactivates it.
 */
using UnityEngine;

public class AnimationDestory : MonoBehaviour
{
    string _aniName;
    public void SetName(string name) { _aniName = name;}

	public void OnCompleted()
	{
        // Without a name from SetName there is no pool key, so the object is destroyed instead.
        if (string.IsNullOrEmpty(_aniName))
        {
            Destroy(gameObject);
            Resources.UnloadUnusedAssets();
        }
        else
        {
            GameManager.GetObjPoolManager().Release(_aniName, gameObject);
        }
   	}

    public void DestroyParent()
    {
        Destroy(transform.parent.gameObject);
        Resources.UnloadUnusedAssets();
    }

    public void OnCompleted_DailyMission()
    {
        // Removes the great-grandparent, so this object must sit at least three levels deep.
        Destroy(gameObject.transform.parent.parent.parent.gameObject);
        Resources.UnloadUnusedAssets();
    }

	public void OnCompleted_InActive()
	{
        gameObject.SetActive(false);
    }
}
