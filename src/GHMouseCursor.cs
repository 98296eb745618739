/*
 * Persistent singleton that switches the mouse pointer between the custom texture T2d and the
 * system default cursor, using a hotspot 10 by 4 pixels from the top-left. Instance is assigned in
 * Start, so it is still null during other objects' Awake.
 */
using UnityEngine;
using ValviDor;

public class GHMouseCursor : MonoBehaviour
{
    public static GHMouseCursor Instance;
    public Texture2D T2d;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        DontDestroyOnLoad(this);

    }

    /// <summary>
    /// 设置鼠标显示
    /// </summary>
    /// <param name="flag"></param>
    public void SetMouseStyle(bool flag)
    {
        if (flag)
        {
            SetToNewSystemStyle();
        }
        else
        {
            SetToSystemStyle();
        }
    }

    void SetToNewSystemStyle()
    {
        Cursor.SetCursor(T2d, new Vector2(10f, 4f), CursorMode.Auto);
    }

    void SetToSystemStyle()
    {
        Cursor.SetCursor(null, new Vector2(10f, 4f), CursorMode.Auto);
    }
}
