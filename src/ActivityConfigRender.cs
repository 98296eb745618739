//------------------------------------------------------------------------------
// 内    容:   TSDK配置数据加载器
//------------------------------------------------------------------------------
using Configuration;
using Activity;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using ValviDor;

/// <summary>
/// Fetches activity configs and mission progress through the TSDK manager, reuses a locally cached
/// reply for configs marked with code 100, and reports through delegateConfigLoaded or
/// configLoadFaild.
/// </summary>
public class ActivityConfigRender
{

    /// <summary>
    /// Receives every config the loader holds, one TaskData per mission in the reply, and the
    /// reply's luck mission.
    /// </summary>
    public delegate void ConfigLoaded(IList<ActivityConfig> config, List<TaskData> taskDatas, RenviNor.TLuckMissionInfo luckTask);

    /// <summary>
    /// Must be assigned before a reply arrives, since OnReadMissionInfo calls it without a null
    /// check.
    /// </summary>
    public ConfigLoaded delegateConfigLoaded;

    public delegate void ConfigLoadFaild();
    public ConfigLoadFaild configLoadFaild;

    /// <summary>
    /// 配置缓存目录
    /// </summary>
    static readonly string ConfigCachePath = DirectoryTool.temporaryCachePath + "/ConfigCache/";

    /// <summary>
    /// 静态的，不影响其他地方配置加载
    /// </summary>
    public static bool IsLoadedConfig = false;
    private const string configCachePath = "/data/data/com.tencent.qqgame.qqhlupwvga/files/";
    /// <summary>
    /// Cache file holding a whole serialized reply; it is read before each request and rewritten
    /// when new config bytes arrive.
    /// </summary>
    private readonly string filename = ConfigCachePath + "customizeConfig";
    /// <summary>
    /// Cached reply: supplies the ids and MD5s sent in the request, and the bytes for configs
    /// answered with code 100.
    /// </summary>
    private RenviNor.T2UGroupCustomizeConfig _customizeConfig;

    public void loadConfig()
    {
        // On the first call the cache buffers get fixed sizes (32 entries, 16-byte MD5, 30000-byte
        // config), so the request builder can read customizeConfigContents.Length even when no
        // cache file exists or it fails to convert.
        if (_customizeConfig.customizeConfigContents == null)
        {
            _customizeConfig.customizeConfigContents = new RenviNor.T2UGroupCustomizeConfigContent[32];
            for (int i = 0; i < _customizeConfig.customizeConfigContents.Length; i++)
            {
                _customizeConfig.customizeConfigContents[i].szMd5 = new byte[16];
                _customizeConfig.customizeConfigContents[i].szCfg = new byte[30000];
            }
            _customizeConfig.RspGroupConfigFlag = new int[32];
            _customizeConfig.szM_ucTransparent = new byte[256];
        }
        LoadActivityConfig();
    }

    private void LoadActivityConfig()
    {
        // The handler is registered before the cache file is read and the request sent, and it
        // later reads _customizeConfig as filled below; OnFailed and the limit of 10 are handed to
        // the same registration.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit(RenviNor.TSDKToUnity.OnNotifyGroupCustomizeConfig,
           delegate(int x, RenviNor.T2UGroupCustomizeConfig message)
           {
               if (message.iRet == 0)
               {
                   bool hasError = false;
                   Logger.Log("LoadActivityConfig RegisterMessageHandlerWithTimeLimit nRspGroupConfigNum = {0}",message.nRspGroupConfigNum);

                   // After one successful parse, later replies skip config loading and only
                   // refresh mission data; the flag is static, so this holds across instances.
                   if (IsLoadedConfig)
                   {
                       OnReadMissionInfo(message.iMissionInfoNum, message.astMissionInfoList, message.stLuckMissionInfo);
                       return;
                   }

                   ActivityConfigLoader.getInstance().releaseConfig();
                   try
                   {
                       for (int configIdx = 0; configIdx < message.nRspGroupConfigNum && configIdx < message.customizeConfigContents.Length; configIdx++)
                       {
                           // Reply codes per config: 0 brings new bytes, 100 means reuse the
                           // cached bytes, and any other value skips the config.
                           int confId = message.customizeConfigContents[configIdx].iID;

                           //配置加载出错时，直接跳过
                           if (message.customizeConfigContents[configIdx].iRet != 0 && message.customizeConfigContents[configIdx].iRet != 100)
                           {
                               Logger.Log(string.Format("******OnNotifyGroupCustomizeConfig!****** configid = {0},iRet = {1}", confId, message.customizeConfigContents[configIdx].iRet));
                               continue;
                           }
                           //使用本地缓存
                           if (message.customizeConfigContents[configIdx].iRet == 100)
                           {
                               //找到对应的配置
                               for (int configCacheIdx = 0; configCacheIdx < _customizeConfig.nRspGroupConfigNum && configCacheIdx < _customizeConfig.customizeConfigContents.Length; configCacheIdx++)
                               {
                                   // Matched by id, not by position; if no cached entry has the
                                   // id, the reply's own szCfg and iCfgLen are loaded as they are.
                                   int confCacheId = _customizeConfig.customizeConfigContents[configCacheIdx].iID;
                                   if (confId == confCacheId)
                                   {
                                       message.customizeConfigContents[configIdx].iCfgLen = _customizeConfig.customizeConfigContents[configCacheIdx].iCfgLen;
                                       message.customizeConfigContents[configIdx].szCfg = _customizeConfig.customizeConfigContents[configCacheIdx].szCfg;
                                       break;
                                   }
                               }
                           }
                           else //否则需要更新本地缓存
                           {
                               // Any config with code 0 sets this, so the cache file is rewritten;
                               // a reply made only of code-100 entries leaves the file untouched.
                               hasError = true;
                           }
                           //调用原gameconfig的加载规则，加载到内存中
                           ActivityConfigLoader.getInstance().load(message.customizeConfigContents[configIdx].szCfg, message.customizeConfigContents[configIdx].iCfgLen);
                       }

                       if (!Directory.Exists(ConfigCachePath))
                       {
                           Directory.CreateDirectory(ConfigCachePath);
                       }

                       if (hasError)
                       {
                           // The reply written here already holds the cached bytes copied in
                           // above, so the file keeps every config for the next request.
                           File.WriteAllBytes(filename, Struct_Transform.StructToBytes(message));
                       }

                       // Set only when the whole loop and the file write finish without an
                       // exception.
                       IsLoadedConfig = true;
                   }
                   catch (Exception e)
                   {
                       Logger.Log("LoadActivityConfig  Exception: " + e.Message);
                       OnFailed();
                   }

                   // Runs after the catch too, so a failed parse can raise both configLoadFaild
                   // and delegateConfigLoaded for one reply.
                   OnReadMissionInfo(message.iMissionInfoNum, message.astMissionInfoList, message.stLuckMissionInfo);
                 
                   Logger.Log("******LoadActivityConfig    end !******");
               }
               else
               {
                   OnFailed();
               }
           },
           OnFailed
        , 10);

        if (File.Exists(filename))
        {
            try
            {
                // On a conversion error _customizeConfig keeps its previous contents, such as the
                // empty buffers from loadConfig.
                _customizeConfig = Struct_Transform.ConverBytesToStructure<RenviNor.T2UGroupCustomizeConfig>(File.ReadAllBytes(filename));
            }
            catch (Exception e)
            {
                Logger.Log("ConverBytesToStructure<T2UGroupCustomizeConfig> = {0}", e.Message);
            }
        }
        RenviNor.U2TMsgGroupCustomizeConfig cmd = new RenviNor.U2TMsgGroupCustomizeConfig();
        cmd.cmdId = RenviNor.TSDKCmd.QY_CMD_GROUP_CUSTOMIZE_CONFIG;
        cmd.confVersion = GameManager.GetTsdkManager().VERSION();
        // At most 50 configs are listed, and no more than the cached contents array holds, while
        // the configs array always has 50 slots.
        cmd.iConfigNum = Mathf.Min(Mathf.Min(_customizeConfig.nRspGroupConfigNum, 50), _customizeConfig.customizeConfigContents.Length);
        // All 50 slots exist, but only the first iConfigNum are filled; for example, 3 cached
        // configs fill slots 0 to 2.
        cmd.configs = new RenviNor.GroupConfigInfo[50];
        for (int i = 0; i < cmd.iConfigNum; i++)
        {
            cmd.configs[i].iConfigId = _customizeConfig.customizeConfigContents[i].iID;
            cmd.configs[i].nMd5Len = _customizeConfig.customizeConfigContents[i].nMd5Len;
            cmd.configs[i].szMd5 = _customizeConfig.customizeConfigContents[i].szMd5;
        }

        GameManager.GetTsdkManager().OnRenviNor(cmd);

        Logger.Log("******ReqGroupCustomizeConfig!******");
    }

    private void OnReadMissionInfo(int iMissionInfoNum, RenviNor.TMissionInfo[] astMissionInfoList, RenviNor.TLuckMissionInfo stLuckMissionInfo)
    {
        List<TaskData> taskDatas = new List<TaskData>();
        // Example: two missions, the first with three children, give a list of two TaskData whose
        // first holds three ChildTask entries.
        for (int i = 0; i < iMissionInfoNum; i++)
        {
            TaskData taskData = new TaskData();
            RenviNor.TMissionInfo task = astMissionInfoList[i];
            taskData.id = task.iMissionID;
            taskData.status = task.nMissionStatus;
            taskData.children = new List<ChildTask>(task.iChildInfoNum);
            for (int j = 0; j < task.iChildInfoNum; j++)
            {
                // The description is decoded from szDesc using its stored length iDescLen.
                ChildTask childTask = new ChildTask { index = i, id = task.astChildInfoList[j].iMissionID, status = task.astChildInfoList[j].nMissionStatus, total = task.astChildInfoList[j].iTotal, process = task.astChildInfoList[j].iCurrentProgress, descript = TSDKWrapper.GetString(task.astChildInfoList[j].szDesc, task.astChildInfoList[j].iDescLen) };
                taskData.children.Add(childTask);
            }
            taskDatas.Add(taskData);
        }

        // Passes every config the loader holds, not only those in this reply, so replies after the
        // first report the configs parsed earlier.
        delegateConfigLoaded(ActivityConfigLoader.getInstance().getAllCachedConfig(), taskDatas, stLuckMissionInfo);
    }

    private void OnFailed()
    {
        // When the user opened the center by button, configLoadFaild is passed as the message box
        // callback; otherwise it runs at once.
        if (Singleton<ActivityController>.Instance.ClickActivityBtn)
        {
            UIManager.GetInstance().ShowMessageBox(
               "活动中心拉取失败",
               () =>
               {
                   configLoadFaild();
               }, false, false);
        }
        else
        {
            configLoadFaild();
        }

    }
}
