/*
 * Keeps a fixed list of XML config files, each paired with a document type and a numeric stuff id,
 * stored under the app's persistent data folder. PrepareConfigFile first copies any missing file
 * out of streaming assets, then asks the SDK to download each entry that has a nonzero id. The
 * download-finished handler registered in Start matches the reply by id, counts it, clears the
 * entry's Loaded flag and raises OnConfigFileReloaded. Documents are parsed lazily: GetConfig
 * finds the entry by type, and reading Document deserializes the file on first access after Loaded
 * is cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.IO;
using Config.Match;

public class ConfigProvider : MonoBehaviour
{
    public class ConfigEntry
    {
        /// <summary>
        /// Shared by all entries; FilePath is this prefix plus FileName, so "Common.xml.243"
        /// resolves to a file directly inside persistentDataPath.
        /// </summary>
        static readonly string configCachePath = Application.persistentDataPath + "/";
        object document;
        string fileName;
        public Type DocumentType { get; set; }
        public object Document
        {
            get
            {
                // The parsed result is cached until something sets Loaded to false, as the
                // download handler and PrepareConfigFile do, which forces a fresh read from disk
                // on the next access.
                if (!Loaded)
                {
                    Logger.Log("Load Config File: " + FileName);
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(DocumentType);
                        TextReader reader = new StreamReader(this.FilePath);
                        document = serializer.Deserialize(reader);
                        // Loaded is set before the match post-processing, so if that processing
                        // throws, the entry still counts as loaded and the partly processed
                        // document is kept.
                        Loaded = true;
                        //比赛配置文件需要做特殊处理。
                        if (this.DocumentType == typeof(Root))
                        {
                            Root root = document as Root;
                            //过滤新手赛，只显示玩家达到入场要求的场次
                            root.Match = root.FilterMatches(root.Match);
                            root.TstMatch = root.FilterMatches(root.TstMatch);
                            root.BreakthroughMatch = root.FilterMatches(root.BreakthroughMatch);
                            root.SpeedMatch = root.FilterMatches(root.SpeedMatch);
                            
                            //划分不同类型的场次
                            root.DispatchMatchesByType();
                            //划分场次对应的匹配入口
                            root.DispatchMatchEntranceByType();
                        }
                        reader.Close();
                        reader.Dispose();
                    }
                    catch (Exception e)
                    {
                        // Errors are only logged; the getter then returns whatever document held
                        // before, which is null if the file was never parsed successfully.
                        Logger.Log("Config File Parse Error: " + e.Message);
                    }
                }

                return document;
            }
        }
        public string FilePath { get; private set; }
        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
                // Setting FileName is the only way FilePath gets assigned, so an entry must set
                // FileName before FilePath is read.
                FilePath = configCachePath + fileName;
            }
        }
        public ushort StuffID { get; set; }
        public bool Loaded { get;set; }
    }

    /// <summary>
    /// GetConfig and GetEntry return the first entry whose type matches, so each document type
    /// should appear here only once.
    /// </summary>
    List<ConfigEntry> configs;

    public ConfigProvider()
    {
        configs = new List<ConfigEntry>()
        {
            new ConfigEntry()
            { 
                DocumentType = typeof(IOSPrivateConfig),
                FileName = "243.xml",
                StuffID = 502,
            },
            new ConfigEntry()
            {
                DocumentType = typeof(StoreConfig),
                FileName = "item.xml.243",
                StuffID = 513,
            },
            new ConfigEntry()
            {
                DocumentType = typeof(MissionConfig),
                FileName = "MissionSysConfig.xml.243",
                StuffID = 136,
            },
            new ConfigEntry()
            {
                DocumentType = typeof(Root),
                FileName = "MatchConfig.xml.243",
                StuffID = 618,
            },
            new ConfigEntry()
            {
                DocumentType = typeof(CommonConfig),
                FileName = "Common.xml.243",
                StuffID = 721,
                Loaded = false,
            },
        };
    }

    /// <summary>
    /// Listeners receive the file name and stuff id of an entry whose newer copy finished
    /// downloading; the document itself reloads lazily on its next access.
    /// </summary>
    public static event Action<string, ushort> OnConfigFileReloaded;
    private int DownloadCount { get; set; }
    void Start()
    {
        GameManager.GetTsdkManager().RegisterMessageHandler
            <RenviNor.T2UMsgDownloadConfigFinished>
            (RenviNor.TSDKToUnity.RspDownloadCfgEnd, false,
            new TSDKWrapper.TSDKHandler<RenviNor.T2UMsgDownloadConfigFinished>(
            (int msgId, RenviNor.T2UMsgDownloadConfigFinished msg) =>
            {

                    Logger.Log("Config File Download Finished：{0}  DownloadCount = {1}", msg.shStuffID, DownloadCount);
                    // Walks the config manager's list rather than this instance's, and stops at
                    // the first entry with the matching id.
                    foreach (ConfigEntry entry in GameManager.GetConfigManager().configs)
                    {
                        if (entry.StuffID == msg.shStuffID)
                        {
                            // Counted only when the id matches an entry, so unknown ids are
                            // ignored; a repeated reply for the same id counts again.
                            DownloadCount += 1;
                            entry.Loaded = false;
                            if (OnConfigFileReloaded != null)
                            {
                                Logger.Log("Config File Download bbbbb：");
                                OnConfigFileReloaded(entry.FileName, entry.StuffID);
                                Logger.Log("Config File Download aaaa：" );
                            }
                            break;
                        }
                    }
                }));
    }
    
    public IEnumerator PrepareConfigFile()
    {
        // Reset so IsAllDownload tracks only the downloads requested by this run.
        DownloadCount = 0;
        foreach (ConfigEntry entry in configs)
        {
            entry.Loaded = false;
            //检查本地配置文件
            if (!File.Exists(entry.FilePath))
            {
                // Waits for the copy so the file exists locally before the download request is
                // sent; entries already on disk skip this step.
                yield return StartCoroutine(CopyLocalConfig(entry));
            }

            // An id of zero marks an entry that is never downloaded; every entry in the list has a
            // nonzero id.
            if (entry.StuffID != 0)
            {
                DownloadConfig(entry);
            }
        }
    }

    public void DownloadConfig(ConfigEntry entry)
    {
        DownloadConfig(entry.FileName, entry.StuffID);
    }

    /// <summary>
    /// The file name is packed into a fixed 128-byte field before the request goes to the SDK
    /// manager.
    /// </summary>
    private void DownloadConfig(string FileName, ushort StuffID)
    {
        RenviNor.U2TMsgDownloadConfig req = new RenviNor.U2TMsgDownloadConfig();
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqDownloadCfg;
        req.szFileName = TSDKWrapper.GetBytes(FileName, 128);
        req.shStuffID = StuffID;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    IEnumerator CopyLocalConfig(ConfigEntry entry)
    {
        WWW www = new WWW(DirectoryTool.LocalPathToStreamingAssetsPath(entry.FileName));
        yield return www;
        // Checked again after the wait, so a file that appeared meanwhile is not overwritten by
        // the bundled copy.
        if (!File.Exists(entry.FilePath))
        {
            File.WriteAllBytes(entry.FilePath, www.bytes);
        }
        Logger.Log("Config File Copy Finished：" + entry.FileName);
    }

    /// <summary>
    /// Triggers parsing on the first call for a type; returns null when no entry has that type or
    /// when parsing failed.
    /// </summary>
    public DocumentType GetConfig<DocumentType>() where DocumentType : class
    {
        foreach (ConfigEntry entry in configs)
        {
            if (entry.DocumentType == typeof(DocumentType))
            {
                return entry.Document as DocumentType;
            }
        }
        return null;
    }

    public ConfigEntry GetEntry<DocumentType>() where DocumentType : class
    {
        foreach (ConfigEntry entry in configs)
        {
            if (entry.DocumentType == typeof(DocumentType))
            {
                return entry;
            }
        }
        // Unlike GetConfig, a missing type throws instead of returning null.
        throw new InvalidOperationException("Specified entry is not found");
    }

    public bool IsAllDownload()
    {
        // With the five entries listed, this becomes true after five matched download replies.
        return DownloadCount >= configs.Count;
    }
}
