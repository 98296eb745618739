/*
 * Decides from an update config file whether the running version needs a forced or an optional
 * update, and shows the matching popup. FilterAndShow calls Filter, which fills an UpdateInfo
 * through ParseLogCFGUpdateInfo and SetUpdateInfo. It then parses a saved key-value string into
 * m_saveUpdateInfoMap. When the config allows the YYB path and updateMethod is 1 or 2,
 * UpdateYYBSave takes over; otherwise UpdateAlternative or UpdateCompelled shows a notice.
 * ParseLogCFGUpdateInfo resets and sets ifCanUpdateFromYYB as a side effect, so FilterAndShow
 * reads that flag only after Filter has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class UpdateCritieria
{
    /// <summary>
    /// Filled by ParseSaveUpdateInfo, which replaces it with a new dictionary on each call.
    /// </summary>
    public static Dictionary<string, string> m_saveUpdateInfoMap;
    /// <summary>
    /// Set from cUpdateFromYYB by ParseLogCFGUpdateInfo; it is only meaningful after that parse has
    /// run.
    /// </summary>
    public static bool ifCanUpdateFromYYB = false;

    /// <summary>
    /// Returns true when a patch entry's VER equals the running version. A "-" path or a null
    /// parsed config gives false. Only the primary white-list path is tried here, not the fallback
    /// used by ParseLogCFGUpdateInfo.
    /// </summary>
    public static bool isSmartUpdate()
    {
        bool result = false;

        string path = SerializeCFGPath.GetWhiteListPath("-");

        if (!path.Equals("-"))
        {
            AndroidUpdateCFGParser Config = new AndroidUpdateCFGParser(path);

            UpdateCfg cfg = Config.UpdateCFG;

            if (cfg != null)
            {
                foreach (PatchConfig _config in cfg.patches)
                {
                    // Compares against Ver0.Current, as the other checks here do.
                    if (Ver0.Current == new Ver0(_config.VER))
                    {
                        result = true;
                        break;
                    }
                }
            }
        }
        return result;
    }

    public static bool Filter(UpdateWay type)
    {
        UpdateInfo ignore;

        return Filter(type, out ignore);
    }

    public enum UpdateWay
    {
        Compelled,
        Alternative,
        None
    };

    /// <summary>
    /// The defaults are not valid, way None and Url "-", so a config that matches nothing leaves
    /// Filter returning false.
    /// </summary>
    public class UpdateInfo
    {
        public bool isValid;
        public bool isSmartUpdate;
        public string Url;
        public string notice_title;
        public string notice_content;
        public UpdateWay way;

        public UpdateInfo()
        {
            this.isValid = false;
            this.isSmartUpdate = false;
            this.Url = "-";
            this.way = UpdateWay.None;
            this.notice_content = string.Empty;
            this.notice_title = "版本更新";
        }
    }

    /// <summary>
    /// Returns true only when the parsed info is valid and its way equals the requested type;
    /// requesting None always returns false.
    /// </summary>
    public static bool Filter(UpdateWay type, out UpdateInfo info)
    {
        info = new UpdateInfo();

        ParseLogCFGUpdateInfo(ref info);

        if (info.isValid)
        {
            if (type == UpdateWay.Alternative && info.way == UpdateWay.Alternative)
            {
                return true;
            }
            else if (type == UpdateWay.Compelled && info.way == UpdateWay.Compelled)
            {
                return true;
            }
            return false;
        }

        return false;
    }

    public static bool FilterAndShow(UpdateWay type, out GameObject popupObj)
    {
        UpdateInfo info;
        bool result = Filter(type, out info);        
        GameObject popup = null;

        ParseSaveUpdateInfo();

        Logger.Log("Morgan Add For YYB Update!");
        // The saved-update map can set result to true even when the config did not match. If
        // UpdateYYBSave sets popup, the notice below is skipped.
        if (ifCanUpdateFromYYB == true && m_saveUpdateInfoMap.ContainsKey("updateMethod"))
        {
            if (("2" == m_saveUpdateInfoMap["updateMethod"]) || ("1" == m_saveUpdateInfoMap["updateMethod"]))
            {
                Logger.Log("m_enableSaveUpdate is true, and saveupdate is 2, we use it.");
                result = true;
                UpdateYYBSave.AysncUpdateInfo(m_saveUpdateInfoMap, true, info.way, info.Url,out popup);                                
            }
        }

        if (result && popup == null)
        {
            if (type == UpdateWay.Alternative)
            {
                UpdateAlternative.ShowUpdateNotice(info.notice_content, info.notice_title, info.Url, out popup);
            }
            else if (type == UpdateWay.Compelled)
            {
                UpdateCompelled.ShowUpdateNotice(info.notice_content, info.notice_title, info.Url, out popup);  
            }
            else
            {
                // Reached when type is None and the saved-update branch set result to true without
                // producing a popup.
                throw new System.InvalidOperationException("unreachable");
            }
        }
        popupObj = popup;
        return result;

    }

    public static bool ParseLogCFGUpdateInfo(ref UpdateInfo info)
    {
        bool isSuccess = false;
        ifCanUpdateFromYYB = false;

        string WhiteListPath = SerializeCFGPath.GetWhiteListPath("-");

        Logger.Log("UpdateApp LogConfig path:" + WhiteListPath);

        // Falls back to the possible path when the primary lookup returns the "-" sentinel.
        if (WhiteListPath.Equals("-"))
        {
            WhiteListPath = SerializeCFGPath.GetPossibleWhiteListPath("-");

        }

        Logger.Log("UpdateApp (p)LogConfig path:" + WhiteListPath);

        if (!WhiteListPath.Equals("-"))
        {
            UpdateCfg cfg = null;
            AndroidUpdateCFGParser Config = new AndroidUpdateCFGParser(WhiteListPath);

            cfg = Config.UpdateCFG;

            if (cfg != null)
            {
                Logger.Log("UpdateApp LogConfig is valid");

                try
                {
                    Ver0 CurrentVersion = Ver0.Current;
                    IEnumerator item = null;

                    // Explicit list matches win over the thresholds. The compelled list is checked
                    // first, so a version that appears in both lists gets a forced update.
                    item = cfg.compelledUpdateList.GetEnumerator();

                    while (item.MoveNext())
                    {
                        string _ver = (string)item.Current;
                        Ver0 _configver = new Ver0(_ver);

                        if (_configver == CurrentVersion)
                        {
                            SetUpdateInfo(cfg, true, ref info);
                            // Returns before cUpdateFromYYB is read below, so a list match leaves
                            // ifCanUpdateFromYYB false.
                            return true;
                        }
                    }

                    item = cfg.alternativeUpdateList.GetEnumerator();

                    while (item.MoveNext())
                    {
                        string _ver = (string)item.Current;
                        Ver0 _configver = new Ver0(_ver);

                        if (_configver == CurrentVersion)
                        {
                            SetUpdateInfo(cfg, false, ref info);
                            return true;
                        }
                    }

                    // With versions A < B < C and cv = B, av = C: A is forced, B is optional and C
                    // gets nothing. If instead cv > av, only versions below cv are forced and the
                    // thresholds never choose an optional update.
                    Ver0 cv = new Ver0(cfg.compelledUpdateThreshold);
                    Ver0 av = new Ver0(cfg.alternativeUpdateThreshold);

                    if (cv == av)//2个值相同,不处理
                    {
                        info.isValid = false;
                    }
                    else if (cv < av)
                    {
                        if (CurrentVersion < cv)//强制更新
                        {
                            SetUpdateInfo(cfg, true, ref info);
                        }
                        else if (CurrentVersion >= cv && CurrentVersion < av)//推荐更新
                        {
                            SetUpdateInfo(cfg, false, ref info);
                        }
                        else
                        {
                            info.isValid = false;
                        }
                    }
                    else
                    {
                        if (CurrentVersion < cv)//强制更新
                        {
                            SetUpdateInfo(cfg, true, ref info);
                        }
                        else
                        {
                            info.isValid = false;
                        }
                    }
                }
                catch
                {
                    // Any exception thrown while matching versions lands here. info keeps whatever
                    // was already set, and the method still goes on to read cUpdateFromYYB.
                    Logger.Log("UpdateApp LogConfig Version failed");
                    isSuccess = false;
                }

                if (cfg != null)
                {
                    int tempFromCFG = 0;
                    // TryParse leaves 0 for a null, empty or non-numeric value, so only a value
                    // that parses to 1 enables the YYB path.
                    int.TryParse(cfg.cUpdateFromYYB, out tempFromCFG);
                    if (tempFromCFG == 1)
                    {
                        ifCanUpdateFromYYB = true;
                    }
                }
            }
        }

        // Only the list-match returns give true. Threshold decisions and failures return false, so
        // callers here use info rather than this value.
        return isSuccess;
    }

    /// <summary>
    /// A patch entry overrides the full package URL: the first patch whose VER equals the running
    /// version sets Url to its URL and isSmartUpdate to true.
    /// </summary>
    static void SetUpdateInfo(UpdateCfg cfg, bool isCompelled, ref UpdateInfo info)
    {
        try
        {
            Ver0 CurrentVersion = Ver0.Current;

            info.isValid = true;
            if (isCompelled)
            {
                info.way = UpdateWay.Compelled;
                info.notice_content = cfg.cUpdateTips;
                info.notice_title = cfg.cUpdateTitle;
            }
            else
            {
                info.way = UpdateWay.Alternative;
                info.notice_content = cfg.aUpdateTips;
                info.notice_title = cfg.aUpdateTitle;
            }

            info.isSmartUpdate = false;
            info.Url = cfg.apkURL;

            
            IEnumerator item = cfg.patches.GetEnumerator();

            while (item.MoveNext())
            {
                PatchConfig pc = (PatchConfig)item.Current;

                Ver0 _configver = new Ver0(pc.VER);

                if (_configver == CurrentVersion)
                {
                    info.isSmartUpdate = true;
                    info.Url = pc.URL;
                    break;
                }
            }
        }
        catch
        {
            Logger.Log("UpdateApp LogConfig Patch Version failed");
            // isValid is cleared even though way and the texts may already be set.
            info.isValid = false;
        }

        Logger.Log("UpdateApp LogConfig Info");
        Logger.Log("UpdateApp LogConfig Method:" + info.way.ToString());
        Logger.Log("UpdateApp LogConfig URL:" + info.Url);
        Logger.Log("UpdateApp LogConfig isSmartWay:" + info.isSmartUpdate);
        Logger.Log("UpdateApp LogConfig isValid:" + info.isValid);
        Logger.Log("UpdateApp LogConfig Content:" + info.notice_content);
        Logger.Log("UpdateApp LogConfig Title:" + info.notice_title);
    }

    static void ParseSaveUpdateInfo()
    {

        Logger.Log("Morgan Add For ParseSaveUpdateInfo!");

        string UpdateInfoString = UpdateProgressCallback.SaveUpdateInfo;
        // Worked: "updateMethod^2;foo^bar" gives updateMethod → 2 and foo → bar. A piece without
        // exactly one '^', such as an empty trailing item, is skipped, and a repeated key keeps
        // its last value.
        string[] tempInfoList = UpdateInfoString.Split(';');
        m_saveUpdateInfoMap = new Dictionary<string, string>();

        foreach (string updateItem in tempInfoList)
        {
            string[] updateItemPair = updateItem.Split('^');
            if (updateItemPair.Length != 2)
            {
                Logger.Log("Morgan Add For ParseSaveUpdateInfo fail!");
                continue;
            }
            m_saveUpdateInfoMap[updateItemPair[0]] = updateItemPair[1];
            Logger.Log("Morgan Add For ParseSaveUpdateInfo success!");
        }
    }

    public static void CheckSaveUpdate()
    {
        // Calls a static update check in the platform SDK; no result comes back to this method.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
        playerClass.CallStatic("WGCheckNeedUpdate");
    }


}
