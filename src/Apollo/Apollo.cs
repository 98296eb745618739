/*
 * Declares enums for screen direction, language, ID document, carrier, network state, real-name
 * authentication errors and ways to get payment tokens. It also declares three delegate shapes:
 * one for account reset results, one for log output and an internal one that names a call by
 * object id and method id.
 */
namespace Apollo
{
    /// <summary>
    /// 横竖屏方向
    /// </summary>
    public enum APOLLO_SCREENDIR
    {
        APO_SCREENDIR_SENSOR = 0, //重力感应横竖屏,最小IOS8.0
        APO_SCREENDIR_PORTRAIT = 1, //竖屏
        APO_SCREENDIR_LANDSCAPE = 2, //横屏
    }

    //objc sdk修改接口需要调整
    public enum ApolloLanguage
    {
        Chinese = 0,
        English = 1,
        Dutch = 2,
        French = 3,
        German = 4,
        Italian = 5,
        Portuguese = 6,
        Russian = 7,
        Spanish = 8,
        Turkish = 9,
        Vietnamese = 10
    }

    public enum ApolloIDType
    {
        IDCards = 0,
        HKMacaoPass = 1,
        HKMacaoTaiwanID = 2,
        PassPort = 3,
        PoliceCertificate = 4
    }

    public delegate void AccountResetHandle(ApolloResult result);

    /// <summary>
    /// @memo: sdk提供给自定义上报使用的日志输出回调
    /// </summary>
    public delegate void ApolloBuglyLogDelegate(string condition, string stackTrace, UnityEngine.LogType type);

    //This definitions should sync with platform values
    public enum Carrier
    {
        /// <summary>
        /// None (0) and Unknown (1) are separate values, so "no carrier" and "unrecognised carrier"
        /// stay distinct.
        /// </summary>
        None = 0,
        Unknown = 1,
        ChinaMobile = 2,
        ChinaUnicom = 3,
        ChinaTelecom = 4,
        ChinaSpacecom = 5,
    }

    public enum DetailNetworkState
    {
        NotReachable = 0,
        /// <summary>
        /// Value 1 names no network kind; reachable kinds start at 2.
        /// </summary>
        Reserve1 = 1,
        ReachableViaWiFi = 2,
        ReachableViaOthers = 3,
        /// <summary>
        /// Cellular values run from 4 for an unknown generation up to 7 for 4G.
        /// </summary>
        ReachableViaWWAN_UNKNOWN = 4,
        ReachableViaWWAN_2G = 5,
        ReachableViaWWAN_3G = 6,
        ReachableViaWWAN_4G = 7,
    }

    /// <summary>
    /// SDK的错误码
    /// </summary>
    public enum ApolloRealNameAuthErrCode
    {
        /// <summary>
        /// Codes start at 1, and zero is not a member of this enum.
        /// </summary>
        SystemError = 1, 	//系统错误
        NoAuth = 2, 		//未授权
        RequestFrequently = 3, //两次请求间隔小于60秒
        NoRecord = 4, 			//未查到实名记录
        AlreadyRegisted = 5, 	//已经实名过
        BindCountLimit = 6, 	//实名的用户到达上线(一个游戏一个身份证ID,只能实名7个用户)
        UserNoRegist = 7, 		//用户未登录
        InvalidParam = 8, 		//非法参数
        InvalidIDCard = 9, 		//不合法的身份证号码
        InvalidBirth = 10, 		//不合法的生日
        InvalidChineseName = 11, //不合法的真实姓名
        InvalidToken = 12, 		//token失效，需要重新获取token
    };

    public enum APO_PAY_GOODS_TOKENTYPE
    {
        /// <summary>
        /// The three modes are numbered 1 to 3, and none of them has 0.
        /// </summary>
        APO_PAY_GOODS_GETTOKENTYPE_SERVER = 1, //游戏服务器直接获取sdktoken
        APO_PAY_GOODS_GETTOKENTYPE_SDK = 2,//从服务器获取后，转发有SDK发起请求
        APO_PAY_GOODS_GETTOKENTYPE_CLIENT = 3,//由Apollo从三方申请并保存para，游戏仅缓存para
    }

    internal delegate void ApolloSendVoidMethodDelegate(ulong objectId, int methodId);

}
