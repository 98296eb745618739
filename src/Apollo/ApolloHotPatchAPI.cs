using System;
using System.Collections.Generic;
using ApolloTdr.NonTlv;

namespace Apollo
{
    /// <summary>
    /// Numeric values are fixed codes, so new operators must be appended with fresh numbers rather
    /// than renumbering existing ones.
    /// </summary>
    public enum IspCode
    {
        /// <summary>
        /// Zero is the default value of the enum, so an uninitialised field reads as NONE.
        /// </summary>
        NONE = 0,
        CTC = 1,			//电信
        CNC = 2,			//联通
        CERNET = 3,		    //教育网
        BJDXT = 4,
        MOBILE = 5,		    //移动
        TIETONG = 6,		    //铁通
        TOPWAY	= 7,
        UNIVERSITY = 8,
        FOUNDERBN = 9,		//方正宽带
        GWBN = 10,
        PCCW = 11,		    //电讯盈科
        BGCTV = 12,
        CTM = 13,
        FTG = 14,
        SMARTONE = 15,
        OCN = 16,
        NEWWORLDTEL = 17,
        WHARFTT = 18,
        CITYTEL = 19,
        ICABLE = 20,
        CNLINK = 21,
        CITICPACIFIC = 22,
        HUTCHISONTEL = 23,
        CONSULTLINK = 24,
        NOVA = 25,
        PACNET = 26,
        NEWNETWORK = 27,
        DYX = 28,
        SUNNYVISION = 29,
        EVEROKGROUP = 30,
        SINGTEL	= 31,		//新加坡电讯
        QVSP = 32,
        INFOTECH = 33,
        CHINATEL = 34,
    }

    /// <summary>
    /// 应用申请使用的权限
    /// </summary>
    public enum SystemPermission
    {
        //日历相关
        READ_CALENDAR=0,                        //读取日历信息，对应：android.permission.READ_CALENDAR，**iOS只有一个日历权限，请求读或写权限会一起弹窗**
        /// <summary>
        /// On iOS, asking for either calendar permission shows one shared prompt, so read and write
        /// cannot be granted separately there.
        /// </summary>
        WRITE_CALENDAR=1,                       //写入日历信息，对应：android.permission.WRITE_CALENDAR

        //相机
        CAMERA=2,                                //使用相机功能，对应：android.permission.CAMERA

        //通讯录
        READ_CONTACTS=3,                        //读取联系人通讯录信息，对应：android.permission.READ_CONTACTS
        WRITE_CONTACTS=4,                       //写入联系人通讯录信息，对应：android.permission.WRITE_CONTACTS
        /// <summary>
        /// Grouped with the contacts permissions even though it lists Google accounts.
        /// </summary>
        GET_ACCOUNTS=5,                        //访问Google帐户列表，对应：android.permission.GET_ACCOUNTS

        //位置信息
        ACCESS_FINE_LOCATION=6,                 //获取精确位置信息，对应：android.permission.ACCESS_FINE_LOCATION
        /// <summary>
        /// Coarse and fine location are separate values, so checking one says nothing about the
        /// other.
        /// </summary>
        ACCESS_COARSE_LOCATION=7,               //获取粗略位置信息，对应：android.permission.ACCESS_COARSE_LOCATION

        //麦克风
        RECORD_AUDIO=8,                        //麦克风权限，对应：android.permission.RECORD_AUDIO

        //电话
        READ_PHONE_STATE = 9,                  //访问电话状态，对应：android.permission.READ_PHONE_STATE
        CALL_PHONE = 10,                       //拨打电话，对应：android.permission.CALL_PHONE
        READ_CALL_LOG = 11,                    //读取通话记录，对应：android.permission.READ_CALL_LOG
        WRITE_CALL_LOG = 12,                   //写入通话记录，对应：android.permission.WRITE_CALL_LOG
        ADD_VOICEMAIL = 13,                    //添加语音邮箱，对应：com.android.voicemail.permission.ADD_VOICEMAIL
        USE_SIP = 14,                          //使用SIP视频，对应：android.permission.USE_SIP
        PROCESS_OUTGOING_CALLS = 15,           //处理拨出电话，对应：android.permission.PROCESS_OUTGOING_CALLS

        //传感器
        BODY_SENSORS = 16,                      // 使用body传感器，对应：android.permission.BODY_SENSORS

        //短信
        SEND_SMS = 17,                           //发送短信，对应：android.permission.SEND_SMS
        RECEIVE_SMS = 18,                        //接收短信，对应：android.permission.RECEIVE_SMS
        READ_SMS = 19,                          //读取短信内容，对应：android.permission.READ_SMS
        RECEIVE_WAP_PUSH = 20,                  //接收WAP PUSH信息，对应：android.permission.RECEIVE_WAP_PUSH
        RECEIVE_MMS = 21,                       //接收彩信，对应：android.permission.RECEIVE_MMS

        //存储
        READ_EXTERNAL_STORAGE = 22,             //读取外部存储，对应：android.permission.READ_EXTERNAL_STORAGE
        /// <summary>
        /// The values run from 0 to 23 without gaps, so a new permission should take the next
        /// number.
        /// </summary>
        WRITE_EXTERNAL_STORAGE = 23,            //写入外部存储，对应：android.permission.WRITE_EXTERNAL_STORAGE
    }

    /// <summary>
    /// Only the first member is explicit; OnUdpDataRecvedProc follows at 1 by implicit numbering,
    /// so inserting a member between them shifts it.
    /// </summary>
    public enum MethodID : int
	{
		OnDataRecvedProc = 0x00000000,
		OnUdpDataRecvedProc,
	}

	/// <summary>
	/// Carries no payload, so a handler learns only that UDP data arrived and must fetch it by
	/// other means.
	/// </summary>
	public delegate void RecvedUdpDataHandler();

	public delegate void OnAddWXCardNotifyHandle(ApolloCardResult cardRet);

	public delegate void OnApolloPayInitHandle(ApolloResult result);

	public delegate void OnBindGroupNotifyHandle(ApolloGroupResult groupRet);

	public delegate void OnCreateWXGroupNotifyHandle(ApolloGroupResult groupRet);

	public delegate void OnJoinWXGroupNotifyHandle(ApolloGroupResult groupRet);

	public delegate void OnLocationGotNotifyHandle(ApolloLocation aRelation);

	public delegate void OnQueryGroupInfoNotifyHandle(ApolloGroupResult groupRet);

	public delegate void OnQueryGroupKeyNotifyHandle(ApolloGroupResult groupRet);

	public delegate void OnQueryWXGroupStatusNotifyHandle(ApolloGroupResult groupRet);

	public delegate void OnSnsGroupNotifyHandle(ApolloGroupResult groupRet);

	public delegate void OnUnbindGroupNotifyHandle(ApolloGroupResult groupRet);

	/// <summary>
	/// Receives a numeric flag plus a text description rather than a result object, unlike the
	/// other notify delegates here.
	/// </summary>
	public delegate void OnWebviewNotifyHandle(int flag, string desc);

	public delegate void RealNameAuthHandler(ApolloRealNameAuthResult result);

	/// <summary>
	/// The codes start at 100, which keeps them apart from zero and small values.
	/// </summary>
	enum LoginErrCode
	{
		NeedCheckPic = 100,
		TcpConnectFailed = 101,
		SendDataError = 102,
		GetResponseError = 103,
		ParseResponseError = 104,
		ReplycodeError = 105,
		UnknowError = 106,
		HttpGetFailed = 107
	};

    /// <summary>
    /// CheckPermission returns an int rather than a bool, so callers compare against the status
    /// codes instead of testing truth.
    /// </summary>
    public interface IApolloSystemService : IApolloServiceBase
    {
        /// <summary>
        /// 检查权限
        /// </summary>
        int CheckPermission(SystemPermission permission);

        /// <summary>
        /// 检查设备是否Root
        /// </summary>
        bool IsDeviceRooted();

        /// <summary>
        /// 获取设备UUID
        /// </summary>
        string GetUUID();

        /// <summary>
        /// 获取设备IDFA
        /// </summary>
        /// <returns></returns>
        string GetIDFA();
    }

    /// <summary>
    /// Each generic method requires T to have a parameterless constructor, so records can be
    /// created before they are filled.
    /// </summary>
    public interface IApolloResLoaderService : IApolloServiceBase
    {
        /// <summary>
        /// Loads the tdr bin.
        /// </summary>
        /// <returns><c>true</c>, if tdr bin was loaded, <c>false</c> otherwise.</returns>
        /// <param name="assetBuffer">Asset buffer.</param>
        /// <param name="records">Records.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
		bool LoadTdrBin<T>(byte[] assetBuffer, ref List<T> records) where T : tsf4g_csharp_interface, new();

        /// <summary>
        /// Gets the record by index.
        /// </summary>
        /// <returns><c>true</c>, if record by index was gotten, <c>false</c> otherwise.</returns>
        /// <param name="filePath">File path.</param>
        /// <param name="index">Index.</param>
        /// <param name="record">Record.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
		bool GetRecordByIndex<T>(string filePath, int index, ref T record) where T : tsf4g_csharp_interface, new();

        /// <summary>
        /// Gets the record by index.
        /// </summary>
        /// <returns><c>true</c>, if record by index was gotten, <c>false</c> otherwise.</returns>
        /// <param name="filePath">File path.</param>
        /// <param name="indexs">Indexs.</param>
        /// <param name="records">Records.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
		bool GetRecordByIndex<T>(string filePath, List<int> indexs, ref List<T> records) where T : tsf4g_csharp_interface, new();
    }

    /// <summary>
    /// Apollo domain dnscache.
    /// </summary>
    public interface IApolloDNSCache
    {
        bool Exist(string domainName, string mOId, string mSId, string mVersion, string mUserData);

        bool Remove(string domainName, string mOId, string mSId, string mVersion, string mUserData);

        /// <summary>
        /// The result is delivered through the ref buffer; the bool reports whether the read took
        /// place.
        /// </summary>
        bool Read(string domainName, string mOId, string mSId, string mVersion, string mUserData, ref string buffer);

        /// <summary>
        /// An entry is keyed by the domain name together with the four extra strings, so the same
        /// values must be passed to Exist, Read and Remove to reach it.
        /// </summary>
        bool Write(string domainName, string mOId, string mSId, string mVersion, string mUserData, string buffer);
    }
}
