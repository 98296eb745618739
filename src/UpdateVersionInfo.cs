/*
 * 管理需要下载的更新数据结构
 */

public class UpdateVersionInfo
{

    //==为了更新update信息 添加
    private string mStrWindowInfoTitle = string.Empty;
    private string mStrWindowInfo = string.Empty;
    private string mStrPageInfoTitle = string.Empty;
    private string mStrPageInfo = string.Empty;
    /// <summary>
    /// Unlike the other text fields, this one starts as null rather than empty, so pStrTipInfoTitle
    /// returns null until it is set.
    /// </summary>
    private string mStrTipInfoTitle;
    private string mStrTipInfo = string.Empty;
    private string mStrFullDownloadPath = string.Empty;
    /// <summary>
    /// Defaults to 0, which matches VersionType.eUpDate_None. The property stores a plain int, so
    /// any value can be assigned.
    /// </summary>
    private int mUpdateType;

    public string pStrWindowInfoTitle
    {
        get { return mStrWindowInfoTitle; }
        set { mStrWindowInfoTitle = value; }
    }
    public string pStrWindowInfo
    {
        get { return mStrWindowInfo; }
        set { mStrWindowInfo = value; }
    }
    public string pStrPageInfoTitle
    {
        get { return mStrPageInfoTitle; }
        set { mStrPageInfoTitle = value; }
    }
    public string pStrPageInfo
    {
        get { return mStrPageInfo; }
        set { mStrPageInfo = value; }
    }
    public string pStrTipInfoTitle
    {
        get { return mStrTipInfoTitle; }
        set { mStrTipInfoTitle = value; }
    }
    public string pStrTipInfo
    {
        get { return mStrTipInfo; }
        set { mStrTipInfo = value; }
    }


    public string pFullDownloadPath
    {
        get { return mStrFullDownloadPath; }
        set { mStrFullDownloadPath = value; }
    }
    
    public int pUpdateType
    {
        get { return mUpdateType; }
        set { mUpdateType = value; }
    }

    ////==为了更新update信息
    public enum VersionType : int
    {
        eUpDate_None = 0,       //无更新
        /// <summary>
        /// Members after eUpDate_None take the consecutive values 1 to 4 in declaration order, so
        /// reordering them changes what a stored pUpdateType means.
        /// </summary>
        eUpDate_PromotInr,      //提示增量更新
        eUpDate_PromotFul,      //提示全量更新
        eUpDate_ForceFul,       //强制全量更新
        eUpDate_ForceInr      //强制增量更新
    }

    private static UpdateVersionInfo single;
    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call, so all callers read and write one set of update fields.
    /// </summary>
    public static UpdateVersionInfo GetSigle()
    {
        
        if (single == null)
        {
            single = new UpdateVersionInfo();
        }

        return single;
    }
}
