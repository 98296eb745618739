/*
 * Sends CGI requests to the TSDK layer and routes the replies back to callers. RequestCgi and
 * RequestMailCgi first register a time-limited handler for the response command. They then call
 * ExecuteRequestCgi, which prefixes the url with a domain chosen from the IOS private config and
 * passes a U2TRequestCgi to OnRenviNor. RequestCgi also registers a handler that updates
 * LocalStorage.ServerTimeSpan from server time notices.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using RenviNor;
using ProtoBuf;
using LitJson;
using Apollo;

//CGI封装器
public static class CGIManager
{
    static TSDKWrapper.TSDKHandler<T2USyncSvrTime> syncSvrTimeHandler;

    public static void GetDiamondNumber()
    {
        U2TMsgQueryPlayerMoney queryCmd = new U2TMsgQueryPlayerMoney ();
        queryCmd.cmdId = (int)RenviNor.UnityToTSDK.QueryPlayerMoney;
        queryCmd.uin = LocalStorage.Uin;
        queryCmd.reqFlag = 2;
        GameManager.GetTsdkManager().OnRenviNor(queryCmd);
    }

    public static void RequestCgi(CGIType type, string url, string body, RenviNor.UnityToTSDK requestCmd,
        RenviNor.TSDKToUnity responseCmd, Action<string> onSuccess, Action onFail = null)
    {
        //响应
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UResponseCgi>(responseCmd, (XCGIId, XCGIRetInfo) =>
            {
                // Only a result of 200 counts as success, and its data is read as a string from
                // offset 0; any other result calls onFail only if one was given.
                if (XCGIRetInfo.result == 200)
                {
                    onSuccess(TSDKWrapper.GetString(XCGIRetInfo.data, 0));
                }
                else if (onFail != null)
                {
                    onFail();
                }
            }, onFail, 10);

        // 注册CGI服务器时间同步
        GameManager.GetTsdkManager().RegisterMessageHandler<T2USyncSvrTime>(RenviNor.TSDKToUnity.OnNotifySyncSvrTime,
        true, (id, evt) =>
        {
            try
            {
                var DateTime1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // nSvrTime is read as seconds since the Unix epoch in UTC; the stored span is
                // server time minus local time, so a server 5 seconds ahead gives +5 s.
                var serverTime = DateTime1970.AddSeconds(evt.nSvrTime).ToLocalTime();
                Logger.Log("serverTime={0}", serverTime);
                LocalStorage.ServerTimeSpan = serverTime - DateTime.Now;
            }
            catch
            {
                // If nSvrTime is out of range the conversion throws, and the previous span is
                // kept.
                Logger.Log("Bad nSvrTime");
            }
        });

        ExecuteRequestCgi(type, url, body, requestCmd);
    }

    public static void RequestMailCgi(string url, string body, RenviNor.UnityToTSDK requestCmd,
        RenviNor.TSDKToUnity responseCmd, Action<RenviNor.T2UMsgMailInfo> onSuccess, Action onFail = null)
    {
        //响应
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgMailInfo>(
            responseCmd, (XCGIId, XCGIRetInfo) =>
        {
            onSuccess(XCGIRetInfo);
        }
         , onFail, 8);

        GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        CGIManager.ExecuteRequestCgi(CGIType.Normal, url, body, requestCmd);
    }

    //获取CGI域名
    public static string GetCgiDomain(CGIType type)
    {
        var iosConf = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        var cgiDomains = iosConf.CgiDomain;
        var cgiDomain = string.Empty;
        if (type != CGIType.NONE && cgiDomains != null)
        {
            // Enum value 0 picks NormalDomain and any other non-NONE value picks ExchangeDomain;
            // NONE or null domains leave an empty prefix, so the url goes unchanged.
            cgiDomain = type == 0 ? cgiDomains.NormalDomain : cgiDomains.ExchangeDomain;
        }
        return cgiDomain;
    }

    public static void ExecuteRequestCgi(CGIType type, string url, string body, RenviNor.UnityToTSDK requestCmd)
    {
        var cgiDomain = CGIManager.GetCgiDomain(type);
        var request = new U2TRequestCgi();
        request.cmdId = (int)requestCmd;
        request.url = TSDKWrapper.GetBytes(cgiDomain + url, 1024);
        request.body = TSDKWrapper.GetBytes(body, 2048);
        // The reported length is one less than the buffer length, so the final byte is not
        // counted.
        request.bodyLength = request.body.Length - 1;
        GameManager.GetTsdkManager().OnRenviNor(request);
    }
}
