/*
 * Keeps a static registry of game-wide managers keyed by the ManagerName strings. Awake adds each
 * manager as a component on this persistent object, or as a plain object for ResourceManager, then
 * configures frame rate and coroutines and subscribes to scene-load events. The static getters
 * read the registry through Instance, so they return null for any manager until Awake has run.
 * Device-model and screenshot replies arrive as string messages handled in the TSDK section.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ManagerName
{
    public const string InviteFriend = "InviteFriendManager";
    public const string ObjPool = "ObjectPoolManager";
    public const string Sound = "AudioController";
    public const String TssUnity = "TssUnityManager";
    public const string Tsdk = "TSDKWrapper";
    public const string Friend = "FriendManager";
    public const string Apollo = "ApolloObjectManager";
    public const string Config = "ConfigProvider";
    public const string ImageCache = "ImageProvider";
    public const string Res = "ResourceManager";
    public const string UpdateProgress = "";
    public const string CloudVoice = "GCloudVoiceManager";
}

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every GameManager object reads and writes this same dictionary; a key holds one
    /// manager, and the first registration wins.
    /// </summary>
    private static readonly Dictionary<string, object> _managers = new Dictionary<string, object>();

    private static GameManager _instance;

    public static string Version
    {
        get { return CurrentBundleVersion.VERSION; }
    }
    public static GameManager Instance
    {
        // If Awake has not yet run, this constructs a bare object. Lookups through it still reach
        // the static registry.
        get { return _instance ?? (_instance = new GameManager()); }
    }

    #region Initialization

    private void Awake()
    {
        _instance = this;

        AddManager<TSDKWrapper>(ManagerName.Tsdk);
        AddManager<AudioController>(ManagerName.Sound);
        AddManager<FriendManager>(ManagerName.Friend);
        AddManager<InviteFriendManager>(ManagerName.InviteFriend);
        AddManager<ConfigProvider>(ManagerName.Config);
        AddManager<ObjectPoolManager>(ManagerName.ObjPool);
        // ResourceManager is not a Component, so it goes through the object overload instead of
        // AddComponent.
        AddManager(ManagerName.Res, new ResourceManager());
        AddManager<GCloudVoiceManager>(ManagerName.CloudVoice);

        // Caps rendering at 40 frames per second.
        Application.targetFrameRate = 40;
        // ResourceManager starts its coroutines through CoroutineManager, so this is initialised
        // during Awake alongside the registry.
        CoroutineManager.Init(this);

        GetTsdkManager().GetDeviceModel();

        EventCenter.AddEventHandler(EventID.Event_LoadLevelFinished, OnLoadLevelFinished);
        EventCenter.AddEventHandler(EventID.Event_LoadLevelBegin, OnLoadLevelBegin);

        this.name = "GameManagerInstance";
        // Keeps this object, and every manager component added to it, alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }

    #endregion

    # region Public Static Getters

    public static AudioController GetAudioManager()
    {
        return Instance.GetManager<AudioController>(ManagerName.Sound);
    }

    public static FriendManager GetFriendManager()
    {
        return Instance.GetManager<FriendManager>(ManagerName.Friend);
    }

    public static TSDKWrapper GetTsdkManager()
    {
        return Instance.GetManager<TSDKWrapper>(ManagerName.Tsdk);
    }

    public static ConfigProvider GetConfigManager()
    {
        return Instance.GetManager<ConfigProvider>(ManagerName.Config);
    }

    public static ObjectPoolManager GetObjPoolManager()
    {
        return Instance.GetManager<ObjectPoolManager>(ManagerName.ObjPool);
    }

    public static ResourceManager GetResManager()
    {
        return Instance.GetManager<ResourceManager>(ManagerName.Res);
    }
    
    public static GCloudVoiceManager GetCloudVoiceManager()
    {
        return Instance.GetManager<GCloudVoiceManager>(ManagerName.CloudVoice);
    }
    #endregion

    #region utliies


    /// <summary>
    /// 切换场景是返回的信息
    /// </summary>
    /// <param name="args"></param>
    void OnLoadLevelFinished(object[] args)
    {
        // ToolScene raises this event with the reason passed to LoadSceneAnsy. Only reason 1 is
        // acted on, and any other value is ignored.
        int reason = (int)args[0];
        if(reason==1){   //被踢下线
            UIManager.GetInstance().ShowMessageBox("您的帐号已在其他设备登录欢乐升级，您已离开游戏。", () => { }, false, false);
        }
    }


    void OnLoadLevelBegin(object[] args)
    {
    }
    #endregion

    #region TSDKRespond

    private void ScreenShotCaptured(string message)
    {
        // Despite the name, loadSuc is true for an empty message, and the share window opens only
        // when message has content.
        bool loadSuc = string.Equals(message, string.Empty);
        Logger.Log("[Gamemanger ScreenShotCaptured] loadSuc=" + loadSuc + " message=" + message);

        if (!loadSuc)
        {
            ScreenshotShare.ShowWindow(message);
        }
    }

    private void OnSystemVersionCode(string message)
    {
        Logger.Log("OnSystemVersionCode Message:" + message);

        if (!message.Equals(String.Empty))
        {

        }
    }

    private void OnDeviceModel(string message)
    {
        Logger.Log("GameManager:OnDeviceModel:message:" + message);
        // An empty reply leaves any previously stored device model unchanged.
        if (!message.Equals(string.Empty))
        {
            LocalStorage.DeviceModel = message;
        }
    }

    #endregion

    /// <summary>
    /// Example: "42" gives true with result 42, and "-5" or "" give false with result 0. A digit
    /// string past int range, such as "99999999999", passes the regex, and int.Parse then throws
    /// OverflowException.
    /// </summary>
    private bool isNumberic(string message, out int result)
    {
        Regex rex = new Regex(@"^\d+$");
        result = 0;
        if (rex.IsMatch(message))
        {
            result = int.Parse(message);
            return true;
        }
        return false;

    }


    #region Private Methods

    private void AddManager(string typeName, object obj)
    {
        // A duplicate key is ignored silently, with no error and no replacement.
        if (!_managers.ContainsKey(typeName))
        {
            _managers.Add(typeName, obj);
        }
    }

    /// <summary>
    /// Returns the already registered manager cast to T. On a first call it adds and registers a
    /// new component but returns null, not that component.
    /// </summary>
    private T AddManager<T>(string typeName) where T : Component
    {
        object manager = null;
        _managers.TryGetValue(typeName, out manager);
        if (manager != null)
        {
            return (T)manager;
        }
        else
        {
            Component compent = this.gameObject.AddComponent<T>();
            _managers.Add(typeName, compent);
            return null;
        }
    }

    private T GetManager<T>(string typeName) where T : class
    {
        // An unknown name yields null. A stored object of another type makes the cast below throw
        // InvalidCastException.
        if (!_managers.ContainsKey(typeName))
        {
            return null;
        }

        object manager = null;
        _managers.TryGetValue(typeName, out manager);
        return (T)manager;
    }

   

    #endregion

    #region Tools

    /// <summary>
    /// Finds an active object by name, clones it as a sibling under the same parent, and copies its
    /// local scale, rotation and position. If ParentObj is given, the clone is moved under it;
    /// assigning Transform.parent keeps the world pose, so the local values change.
    /// </summary>
    public GameObject CloneGameObject(string TargetObjName, GameObject ParentObj = null)
    {
        GameObject targetObj = GameObject.Find(TargetObjName);
        if (targetObj)
        {
            GameObject clone = Instantiate(targetObj) as GameObject;
            clone.transform.parent = targetObj.transform.parent;

            clone.transform.localScale = targetObj.transform.localScale;
            clone.transform.localRotation = targetObj.transform.localRotation;
            clone.transform.localPosition = targetObj.transform.localPosition;

            if (ParentObj)
            {
                clone.transform.parent = ParentObj.transform;
            }
            return clone;
        }

        Logger.Log("Could not find targetObj!");
        return null;
    }

    #endregion
}
