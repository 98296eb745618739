/*
 * Wraps Unity asset loading for the game. Resources assets load synchronously, through a coroutine
 * that fills a CoroutineParam, or asynchronously with a progress callback. Files under streaming
 * assets are fetched with WWW under a tick-based timeout, and asset bundles are read from
 * DataPath. Coroutines are started through CoroutineManager, so they need its initialisation
 * first.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class ResourceManager
{
    /// <summary>
    /// Compared against DateTime ticks of 100 ns, so 300,000,000 ticks is 30 seconds.
    /// </summary>
    private const float TimeOutWait = 300000000f;

    public Coroutine LoadResource(string sourceName, CoroutineParam param)
    {
        // The loaded asset is delivered in param.param. Callers read it after yielding on the
        // returned Coroutine.
        return CoroutineManager.StartCoroutine(LoadResource_Impl(sourceName,param));
    }

    public GameObject LoadPrefab(string sourceName)
    {
        GameObject obj= LoadResource<GameObject>(sourceName);
        // A missing prefab leaves obj null, and Instantiate then fails instead of returning null.
        return GameObject.Instantiate(obj) as GameObject;
    }

    public object LoadResource(string sourceName)
    {
        var param = new CoroutineParam();
        param.param = Resources.Load(sourceName);
        return param.param;
    }

    public T LoadResource<T>(string sourceName)
    {
        var param = new CoroutineParam();
        param.param = Resources.Load(sourceName, typeof(T));
       // Returns null when no asset of type T is at that path.
       return (T)param.param;
    }


    private IEnumerator LoadResource_Impl(string sourceName, CoroutineParam param)
    {
        param.param = Resources.Load(sourceName);
        yield break;
    }

    /// <summary>
    /// LoadObjectAsync calls back once, after the request is done. In practice the callback gets
    /// isDone true and the loaded prefab asset, not an instance.
    /// </summary>
    public void LoadPrefabAsync(string fileName, System.Action<float, bool, GameObject> onProcess)
    {
        CoroutineManager.StartCoroutine(LoadObjectAsync<GameObject>(fileName, (t, isDone, orgObj) =>
        {
            if (isDone)
            {
                if (onProcess != null)
                {
                    onProcess(t, isDone, orgObj);
                }
            }
            else
            {
                if (onProcess != null)
                {
                    onProcess(t, isDone, null);
                }
            }
        }));
    }
    private IEnumerator LoadObjectAsync<T>(string fileName, System.Action<float, bool, T> onProcess) where T : UnityEngine.Object
    {
        // An empty name or a null request ends the coroutine without ever calling onProcess.
        if (string.IsNullOrEmpty(fileName))
            yield break;

        ResourceRequest request = Resources.LoadAsync(fileName, typeof(T));
        if (request == null)
            yield break;

        // Wait for async operation to be completed
        while (!request.isDone)
        {
            // Yields one frame per poll.
            yield return 0;
        }
        
        T orgObj = request.asset as T;
        // A missing asset, or one of another type, becomes null after the as-cast. It is logged,
        // and the callback still receives that null.
        if (orgObj == null)
            Logger.Log(string.Format("LoadObjectAsync: ({0}) error!", fileName));

        if (onProcess != null)
        {
            onProcess(request.progress, request.isDone, orgObj);
        }
    }

    #region post form
    private static IEnumerator DoLoad(string path, WWWForm form, System.Action<WWW> callback, Action<string> onError = null)
    {
        // A null form issues a GET and a form issues a POST. Either way the path is rewritten into
        // a streaming-assets URL.
        WWW www = form == null ? new WWW(GetRealPath(path)) : new WWW(GetRealPath(path), form);
        var dt = DateTime.Now;
        var startTime = dt.Ticks;
        while (!www.isDone)
        {
            if (DateTime.Now.Ticks - startTime >= ResourceManager.TimeOutWait)
            {
                Debug.LogError("网络超时");
                break;
            }
            // Polls every half second, so a timeout is noticed up to 0.5 s late.
            yield return new WaitForSeconds(0.5f);
        }
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            // Runs only when error is empty. callback is not null-checked, while onError is
            // optional.
            callback(www);
        }
        else
        {
            Debug.LogError("请求发生网络错误，url为：" + www.url + "\n错误信息为：" + www.error);
            if (onError != null)
                onError(www.error);
        }
    }

    public static void GetAssetBundle(string path,
        Action<AssetBundle> callback, Action<string> onError = null)
    {
        CoroutineManager.StartCoroutine(DoLoad(path, null, www =>
        {
            callback(www.assetBundle);
        }, onError));
    }
    #endregion

    #region 旧的加载AB包代码
    public AssetBundle LoadBundle(string name)
    {
        byte[] fileData = null;
        AssetBundle bundla = null;
        // Example: name "ui" on a mobile device reads persistentDataPath + "/ui.assetbundle".
        // ReadAllBytes throws if the file is absent.
        string fileName = DataPath + name + ".assetbundle";
        fileData = File.ReadAllBytes(fileName);
        bundla = AssetBundle.CreateFromMemoryImmediate(fileData);
        return bundla;
    }
    #endregion

    public static string DataPath
    {
        get
        {
            // Mobile builds use the writable persistent data folder, and other platforms use a
            // fixed local directory.
            if (Application.isMobilePlatform)
                return Application.persistentDataPath + "/";
            return "D:/UpGameAsset/";
        }
    }

    private static string GetRealPath(string url)
    {
        string urlTemp = url;

        if (Application.platform == RuntimePlatform.Android)
            urlTemp = "jar:file://" + Application.dataPath + "!/assets/" + urlTemp;
        else
            urlTemp = "file://" + Application.streamingAssetsPath + "/" + urlTemp;

        return urlTemp;
    }
}
