/*
 * Adds a get-or-add component helper for GameObjects. It also sets the component's enabled flag,
 * which defaults to true.
 */
using UnityEngine;

public static class ToolExtensionMethod
{
    public static T Get<T>(this UnityEngine.GameObject obj, bool isEnable = true) where T : MonoBehaviour
    {
        T component = obj.GetComponent<T>();
        if (component == null)
        {
            component = obj.AddComponent<T>();
        }

        T result = component;
        result.enabled = isEnable;
        return result;
    }
}
