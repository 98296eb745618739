using System;

/// <summary>
/// The bean shop offered at the table when the player's beans run short in a continuous (lianda)
/// or match room: the shop window. The offer ends with DestroyMatchStore, which closes the shop and
/// runs the caller's quit action.
/// </summary>
public static class LianDaStore
{
    private static Action quit;

    public static void ShowLianDaStore(Action onQuit)
    {
        Show(onQuit);
    }

    public static void ShowMatchStoreWithMinBean(Action onQuit, int minBean)
    {
        Logger.Log("LianDaStore min bean " + minBean);
        Show(onQuit);
    }

    public static void ShowMatchStore(Action onEnd, Action onQuit, int seconds)
    {
        Logger.Log("LianDaStore seconds to buy " + seconds);
        Show(() =>
        {
            onQuit();
            onEnd();
        });
    }

    public static void DestroyMatchStore()
    {
        if (quit == null)
            return;
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop);
        Action action = quit;
        quit = null;
        action();
    }

    private static void Show(Action onQuit)
    {
        quit = onQuit;
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop);
    }
}
