/*
 * Reads the Android section of an XML upgrade file into an UpdateCfg: version thresholds, prompt
 * texts and titles, two version lists, a package URL and versioned patch entries. The UpdateCFG
 * getter drives the work by calling Parse on the path given to the constructor. It returns the
 * filled cfg on success and null on failure. Parse logs every value through Print once the section
 * has been read. Any exception, whether from a missing file, malformed XML or an absent attribute,
 * turns into a logged false result.
 */
#region 命名空间引用
using System;
using System.Xml;
using System.Text.RegularExpressions;
#endregion
/// <summary>
/// Android升级配置文件解析对象
/// </summary>
public class AndroidUpdateCFGParser
{
    /// <summary>
    /// 解析后白名单配置对象
    /// </summary>
    private UpdateCfg cfg;
    /// <summary>
    /// 本地白名单配置文件路径
    /// </summary>
    private string path;

    #region Ctor
    public AndroidUpdateCFGParser(string dir)
    {
        // dir is handed unchanged to XmlDocument.Load, so it must be the full path of the XML file
        // itself.
        path = dir;
        cfg = new UpdateCfg();
    }
    #endregion

    #region 外部接口
    /// <summary>
    /// 解析文件
    /// </summary>
    public UpdateCfg UpdateCFG
    {
        get
        {
            // Nothing is cached: each read re-runs Parse against the same cfg instance made in the
            // constructor, so its fields are reassigned and the list Add calls run again on that
            // instance.
            if (!Parse(path))
            {
                return null;
            }
            return cfg;
        }
    }

    private bool Parse(string file)
    {
        bool bReturn = true;
        try
        {
            //加载配置文件，并把数据交给XMLDocument  
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(file);
            //获得XML所有内容  
            XmlElement rss = xmlDoc.DocumentElement;
            XmlNodeList nodeServerList = null;
            XmlNode node = null;
            XmlNodeList childServerList = null;
            //读升级信息
            nodeServerList = rss.SelectNodes("/LoggerSystem/Upgrade/Android");


            if (nodeServerList != null)
            {
                // The loop ends with break, so only the first Android element found under the root
                // LoggerSystem/Upgrade path is read, even if the file holds several.
                foreach (XmlNode xmlNode in nodeServerList)
                {
                    node = xmlNode.SelectSingleNode("Version");
                    if (node != null)
                    {
                        // A Version element lacking MiniVersion or CurrVersion makes the attribute
                        // indexer return null, so .Value throws; the general catch below then
                        // makes Parse, and with it the getter, fail.
                        cfg.compelledUpdateThreshold = node.Attributes["MiniVersion"].Value;

                        cfg.alternativeUpdateThreshold = node.Attributes["CurrVersion"].Value;

                    }

                    // The ifUpdateFromYYB attribute is stored as the raw string; no conversion or
                    // check happens here.
                    node = xmlNode.SelectSingleNode("UpdateFromYYB");
                    if (node != null)
                    {
                        cfg.cUpdateFromYYB = node.Attributes["ifUpdateFromYYB"].Value;      //是否—是否强制从当前渠道更新
                    }

                    node = xmlNode.SelectSingleNode("CanUpdateDesc");
                    if (node != null)
                    {
                        cfg.aUpdateTips = node.Attributes["Value"].Value;   //获得推荐更新提示
                        cfg.aUpdateTitle = node.Attributes["Title"].Value;  //获得推荐更新标题
                    }

                    node = xmlNode.SelectSingleNode("MustUpdateDesc");
                    if (node != null)
                    {
                        cfg.cUpdateTips = node.Attributes["Value"].Value;   //强制更新提示
                        cfg.cUpdateTitle = node.Attributes["Title"].Value;  //强制更新标题
                    }

                    // Each ver child adds its v attribute in document order; a ver element without
                    // v throws in the same way as a missing Version attribute.
                    childServerList = xmlNode.SelectNodes("VersionGroup/ver");
                    if (childServerList != null)
                    {
                        foreach (XmlNode cNode in childServerList)
                        {
                            String CV = cNode.Attributes["v"].Value;
                            cfg.compelledUpdateList.Add(CV);
                        }
                    }

                    childServerList = xmlNode.SelectNodes("AlternativeGroup/ver");
                    if (childServerList != null)
                    {
                        foreach (XmlNode cNode in childServerList)
                        {
                            String CV = cNode.Attributes["v"].Value;
                            cfg.alternativeUpdateList.Add(CV);
                        }
                    }

                    node = xmlNode.SelectSingleNode("UpdateURL");
                    if (node != null)
                        cfg.apkURL = node.InnerText.Trim();

                    // Patch entries are found by walking the direct children and testing their
                    // element names, since the version is written into the name itself.
                    node = xmlNode.FirstChild;
                    while (node != null)
                    {
                        if (Regex.IsMatch(node.Name, @"Patch(\d+)\.(\d+)\.(\d+)"))
                        {
                            PatchConfig patch = new PatchConfig();

                            patch.URL = node.InnerText.Trim();
                            // Substring(5) drops the five-letter Patch prefix: an element named
                            // Patch1.2.3 with non-empty text yields VER 1.2.3 and the trimmed text
                            // as URL.
                            patch.VER = node.Name.Substring(5);
                            // The first pattern is not anchored at the end, so a name such as
                            // Patch1.2.3a passes it; this test keeps only versions ending in three
                            // dot-separated numbers and drops entries whose text is empty.
                            if (!string.IsNullOrEmpty(patch.URL)
                                && Regex.IsMatch(patch.VER, @"(\d+)\.(\d+)\.(\d+)$"))
                            {
                                cfg.patches.Add(patch);
                            }
                        }
                        node = node.NextSibling;
                    }

                    break;
                }
                // Print runs after the loop whether or not an Android element matched, logging
                // whatever cfg holds at that point.
                Print();
            }
            else
            {
                bReturn = false;
            }
        }
        catch (XmlException e)
        {
            // XmlException, for malformed XML, has to stay ahead of the general catch, which takes
            // file and attribute errors; both return false so the getter hands back null.
            Logger.Log("UpdateApp XMLError" + e.ToString());
            return false;
        }
        catch (System.Exception ioe)
        {
            Logger.Log("UpdateApp IOError" + ioe.ToString());
            return false;
        }
        return bReturn;
    }

    private void Print()
    {
        Logger.Log("UpdateApp Android WhiteListCFG minVer:" + cfg.compelledUpdateThreshold);
        Logger.Log("UpdateApp Android WhiteListCFG newVer:" + cfg.alternativeUpdateThreshold);
        Logger.Log("UpdateApp Android WhiteListCFG apkURL:" + cfg.apkURL);
        Logger.Log("UpdateApp Android WhiteListCFG alternativeTip:" + cfg.aUpdateTips);
        Logger.Log("UpdateApp Android WhiteListCFG compelledTip:" + cfg.cUpdateTips);
        Logger.Log("UpdateApp Android WhiteListCFG alternativeTitle:" + cfg.aUpdateTitle);
        Logger.Log("UpdateApp Android WhiteListCFG compelledTitle:" + cfg.cUpdateTitle);

        if (cfg.patches != null)
        {
            // The loop variable is named cfg and hides the field, which is why the field is
            // reached through this.cfg.
            foreach (PatchConfig cfg in this.cfg.patches)
            {
                Logger.Log("UpdateApp Android WhiteListCFG PATCH_VER:" + cfg.VER);
                Logger.Log("UpdateApp Android WhiteListCFG PATCH_URL:" + cfg.URL);
            }
        }

        if (cfg.compelledUpdateList != null)
        {
            foreach (string item in this.cfg.compelledUpdateList)
            {
                Logger.Log("UpdateApp Android WhiteListCFG CV:" + item);
            }
        }

        if (cfg.alternativeUpdateList != null)
        {

            foreach (string item in this.cfg.alternativeUpdateList)
            {
                Logger.Log("UpdateApp Android WhiteListCFG AV:" + item);
            }
        }
    }
    #endregion
}
