/*
 * Switches scenes and raises begin and finish events around the switch. A forced load switches at
 * once; otherwise a temporary persistent helper object runs the load as a coroutine. It then
 * records the current scene, passes the stored reason with the finish event, and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;

public class ToolScene : MonoBehaviour
{
    private static int _reason;
    public static void LoadSceneAnsy(SceneNames name, bool bForce = false,int reason=0)
    {
        // Nothing happens when the target scene is already loaded or any load is in progress.
        if (IsLevelBeLoaded(name))
        {
            return;
        }

        // The forced path never raises the finished event and ignores reason.
        if (bForce)
        {
            Logger.Log("---------[Force] Start Load Scene Name = : " + name.ToString());
            EventCenter.RaiseEvent(EventID.Event_LoadLevelBegin);
            Application.LoadLevel(name.ToString());
            return;
        }

        // Stored statically because the helper's coroutine reads it only after the scene has
        // loaded.
        _reason = reason;

        var go = new GameObject("LoadScene");
        // Lets the helper, and its coroutine, survive the scene switch it starts.
        DontDestroyOnLoad(go);
        var loadSceneTool = go.Get<ToolScene>(true);
        loadSceneTool.StartLoad(name);
    }

    public static SceneNames curSceneName;


    private static bool IsLevelBeLoaded(SceneNames name)
    {
        return Application.loadedLevelName == name.ToString() ||
            Application.isLoadingLevel;
    }

    private void StartLoad(SceneNames sceneName)
    {
        Logger.Log("---------[Coroutine] Start Load Scene Name = : " + sceneName.ToString());
        StartCoroutine(IeStartLoad(sceneName));
    }

    private IEnumerator IeStartLoad(SceneNames sceneName)
    {
        EventCenter.RaiseEvent(EventID.Event_LoadLevelBegin);
        AsyncOperation async = Application.LoadLevelAsync(sceneName.ToString());

        yield return async;
        
        // Updated only on the coroutine path, after loading completes.
        curSceneName = sceneName;
        EventCenter.RaiseEvent(EventID.Event_LoadLevelFinished,new object[] { _reason});

        DestroyImmediate(gameObject);

        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
