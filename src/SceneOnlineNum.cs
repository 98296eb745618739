using System;
using System.Collections.Generic;

/// <summary>
/// Players online per scene, as the server last pushed them. Every push is announced through
/// OnOnlineNumberUpdate; a scene not pushed yet counts 0.
/// </summary>
public static class SceneOnlineNum
{
    private static readonly Dictionary<uint, int> onlineNumbers = new Dictionary<uint, int>();

    public static event Action<uint, int> OnOnlineNumberUpdate = (id, num) => { };

    public static void SetOnlineNumber(uint sceneId, int onlineNum)
    {
        onlineNumbers[sceneId] = onlineNum;
        OnOnlineNumberUpdate(sceneId, onlineNum);
    }

    public static int GetOnlineNumber(uint sceneId)
    {
        int onlineNum;
        onlineNumbers.TryGetValue(sceneId, out onlineNum);
        return onlineNum;
    }
}
