/*
 * Shows and removes one full-screen loading overlay under the NGUI UI root. Show reuses the
 * overlay if one already exists and instantiates the prefab otherwise. Kill finds the overlay by
 * the same component lookup and destroys it.
 */
using UnityEngine;

public class EnterRoomLoading : MonoBehaviour
{
    public static void Show(string promptText = null)
    {
        GameObject loadingObj;
        UIRoot uiroot = UIManager.GetInstance().uiroot;
        // The lookup finds an existing overlay only because the prefab carries this component,
        // which also keeps repeated Show calls from stacking copies.
        EnterRoomLoading loading = uiroot.gameObject.GetComponentInChildren<EnterRoomLoading>();
        if (!loading)
        {
            GameObject loadRes = GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/EnterRoomLoading") as GameObject;
            loadingObj = NGUITools.AddChild(uiroot.transform.gameObject, loadRes);
        }
        else
        {
            loadingObj = loading.gameObject;
        }
        
        UISprite mask = loadingObj.transform.Find("Mask").gameObject.GetComponent<UISprite>();
        // The mask is anchored to the root with 5 units of overhang on every side.
        mask.SetAnchor(uiroot.gameObject,-5,-5,5,5);
        // A null prompt keeps whatever text the overlay already shows.
        if (promptText != null)
        {
            UILabel label = loadingObj.transform.Find("Content/Text").gameObject.GetComponent<UILabel>();
            label.text = promptText;
        }
    }

    public static void Kill()
    {
        UIRoot uiroot = UIManager.GetInstance().uiroot;
        EnterRoomLoading loading = uiroot.gameObject.GetComponentInChildren<EnterRoomLoading>();
        if (loading)
        {
            Destroy(loading.gameObject);
        }
    }
}
