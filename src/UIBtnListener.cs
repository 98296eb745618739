/*
 * Attaches one click callback with fixed arguments to a GameObject: Get finds or adds the
 * component, SetClickListener stores the callback and its arguments, and OnClick forwards both
 * when a click message arrives.
 */
using UnityEngine;
using LitJson;

public class UIBtnListener : MonoBehaviour
{
    public delegate void IntDelegate(GameObject go, params object[] value);

    private IntDelegate onClick;
    private object[] clickParam;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject, clickParam);
        }
    }

    public static UIBtnListener Get(GameObject go)
    {
        UIBtnListener listener = go.GetComponent<UIBtnListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIBtnListener>();
        }
        return listener;
    }

    /// <summary>
    /// Replaces any earlier callback and arguments; only one pair is kept.
    /// </summary>
    public void SetClickListener(IntDelegate method, params object[] param)
    {
        onClick = method;
        clickParam = param;
    }
}
