/**
* File:     ReportScript.cs
* Created:  2017/05/15
*
*/

using MiniJSON;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Report window: the player ticks one reason, and submit sends a signed report request naming one
/// chosen player or, when none was set, every other seated player, then closes the window.
/// </summary>
public class ReportScript : UIBaseWindow
{
    const string SIGN_KEY = "SIGN_KEY_PLACEHOLDER";
    const string TLOG_NAME = "ReportFlow";
    /// <summary>
    /// Null until SetPlayerInfo runs after ShowWindow; ReportMessage treats null as reporting every
    /// other seated player.
    /// </summary>
    uint? uPlayerUin = null;

    /// <summary>
    /// Each item needs a child named FlagOn whose active state marks it as chosen; its array index
    /// is the reason code that gets sent.
    /// </summary>
    public GameObject[] ReportItems;//举报选项
    public UIButton SendButton;//举报发送按钮

    #region UIBaseWindow    

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_ReportPanle;
        _btnClose = transform.Find("MainObj/buttom/close").gameObject;

        if (SendButton == null)
        {
            SendButton = transform.Find("MainObj/buttom/submit").GetComponent<UIButton>();
        }
        UIEventListener.Get(SendButton.gameObject).onClick = delegate(GameObject go)
        {
             OnSendReportMessage();
         };
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);
        ClearAllChoose();
        // Sending stays disabled until OnChoose turns a reason on.
        SendButton.isEnabled = false;
        // No player picked yet: a profile picks its player after showing the window.
        uPlayerUin = null;
    }
    #endregion

    public void SetPlayerInfo(uint uUin)
    {
        uPlayerUin = uUin;
    }

    /// <summary>
    /// Turns the clicked item's FlagOn on or off, enabling sending only when it is turned on, then
    /// clears every other item, so at most one reason is chosen; clicking the chosen item again
    /// leaves none chosen and disables sending.
    /// </summary>
    public void OnChoose(GameObject obj)
    {
        GameObject chooseObj = obj.transform.Find("FlagOn").gameObject;
        var chooseObjActive = chooseObj.activeSelf;
        if (chooseObjActive == true)
        {
            chooseObj.SetActive(false);
            SendButton.isEnabled = false;

        }
        else
        {
            chooseObj.SetActive(true);
            SendButton.isEnabled = true;
        }
        ClearAllChoose(obj);
    }

    public void OnClose()
    {
        UIManager.GetInstance().HideWindow(windowID);
    }

    /// <summary>
    /// The reason is the index of the first item whose FlagOn is active, e.g. the third item gives
    /// 2; with none active it stays 0. The window closes right after the request is issued, without
    /// waiting for the reply.
    /// </summary>
    public void OnSendReportMessage()
    {
        int nReason = 0;
        int itemCount = ReportItems.Length;
        for (int i = 0; i < itemCount; ++i)
        {
            var item = ReportItems[i];
            GameObject chooseObj = item.transform.Find("FlagOn").gameObject;
            if (chooseObj.activeSelf == true)
            {
                nReason = i;
                break;
            }
        }

        ReportMessage(nReason, LocalStorage.GameRoundID);
        UIManager.GetInstance().HideWindow(windowID);
    }

    /// <summary>
    /// Turns off FlagOn on every item except obj; with obj null, on all items.
    /// </summary>
    private void ClearAllChoose(GameObject obj = null)
    {
        int itemCount = ReportItems.Length;
        for (int i = 0; i < itemCount; ++i)
        {
            if (obj != null)
            {
                var item = ReportItems[i];
                if(obj == item)
                {
                    continue;
                }
            }
            var chooseObj = ReportItems[i].transform.Find("FlagOn").gameObject;
            chooseObj.SetActive(false);
        }
    }

    /// <summary>
    /// Builds a fixed-order key=value string ending with the signing key; its MD5 becomes the sign
    /// parameter and the string itself is never sent. Returns empty when no account is logged in or
    /// when any step throws.
    /// </summary>
    string GetSignStr()
    {
        string signStr = string.Empty;
        try
        {
            Apollo.ApolloAccountInfo account = LoginManager.GetAccountInfo(false);
            if (account == null)
            {
                return signStr;
            }
            signStr += "accounttype=" + (int)LoginManager.CurrentPlatform.ToTSDKPlatform();
            signStr += "&clienttype=64";
            signStr += "&gameid=243";
            signStr += "&openid=" + account.OpenId;
            signStr += "&stamp=" + ConvertDateTimeInt(System.DateTime.Now);
            signStr += "&tlogname=" + TLOG_NAME;
            signStr += "&signkey=" + SIGN_KEY;
        }
        catch (Exception e)
        {
            Logger.Log("GetSignStr Exception = {0}", e.Message);
        }
        return signStr;
    }
    /// <summary>
    /// Returns the MD5 as 32 uppercase hex digits, two per hash byte; if hashing throws, the input
    /// comes back unhashed.
    /// </summary>
    string GetMd5Hash(string input)
    {
        try
        {
            // Create a new instance of the MD5CryptoServiceProvider object.
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("X2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }
        catch (Exception e)
        {
            Logger.Log("GetMd5Hash Exception = {0}", e.Message);
        }
        return input;
    }

    /// <summary>
    /// Whole seconds between time and midnight of 1 January 1970 converted to local time; the cast
    /// to int drops the fraction.
    /// </summary>
    int ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (int)(time - startTime).TotalSeconds;
    }

    /// <summary>
    /// Does nothing when no account is logged in.
    /// </summary>
    void ReportMessage(int nReason, string nRoundID)
    {
        Apollo.ApolloAccountInfo account = LoginManager.GetAccountInfo(false);
        if (account == null)
        {
            return;
        }
        int accounttype = (int)LoginManager.CurrentPlatform.ToTSDKPlatform();
        int clienttype = ValviDorPublicDefine.CLIENTTYPE;
        int nStamp = ConvertDateTimeInt(System.DateTime.Now);

        const string REPORT_CGI = "/cgi-bin/CommonMobileCGI/Mobile_ClientReportTlog";

        clienttype = ValviDorPublicDefine.CLIENTTYPE;
        int nBePortNum = 1;
        // beportnum is 1 when a single player was set and 3 when the report covers all other
        // players; it also selects the filter in the loop below.
        if (uPlayerUin == null)
        {
            nBePortNum = 3;
        }
        // Only the nickname is escaped because it is free user text; the other values are numbers
        // or ids inserted as they are.
        string cgiUrl = string.Format("uin={0}&accounttype={1}&gameid={2}&clienttype={3}&openid={4}&stamp={5}&tlogname=ReportFlow&sceneid={6}&reason1={7}&roundid={8}&nick={9}&beportnum={10}", LocalStorage.Uin, accounttype, ValviDorPublicDefine.GAMEID, clienttype, account.OpenId, nStamp, LocalStorage.SceneId, nReason, nRoundID, Uri.EscapeDataString(LocalStorage.NickString ?? string.Empty), nBePortNum);
        int nIndex = 0;

        string strMultOuInfo = string.Empty;

        // Seats that are null or have playerId <= 0 are skipped. Each added player gets parameters
        // with a running suffix, e.g. three other seated players in mode 3 become zrnick0 to
        // zrnick2 with matching zropenid and zruin.
        PlayerDataVO[] playerData = PlayerDataMgr.Instance.M_PlayerData;
        for (int i = 0; i < playerData.Length; i++)
        {
            if (playerData[i] == null || playerData[i].playerId <= 0)
            {
                continue;
            }
            if (nBePortNum == 1)
            {
                if (playerData[i].playerUin == uPlayerUin)
                {
                    strMultOuInfo += string.Format("&zrnick{0}={1}&zropenid{2}={3}&zruin{4}={5}", nIndex, Uri.EscapeDataString(playerData[i].nickString ?? string.Empty), nIndex, playerData[i].openIdString, nIndex, playerData[i].playerUin);
                    nIndex += 1;
                    continue;
                }
                else
                {
                    continue;
                }
            }
            // The local player's uin is excluded, so the reporter never appears among the reported
            // players.
            if ((nBePortNum == 3) && (playerData[i].playerUin != LocalStorage.Uin))
            {
                strMultOuInfo += string.Format("&zrnick{0}={1}&zropenid{2}={3}&zruin{4}={5}", nIndex, Uri.EscapeDataString(playerData[i].nickString ?? string.Empty), nIndex, playerData[i].openIdString, nIndex, playerData[i].playerUin);
                nIndex += 1;
            }
        }
        Logger.Log("ReportMessage >>>>>cgiurl=" + cgiUrl + strMultOuInfo);
        string strParam = GetSignStr();
        string md5Str = GetMd5Hash(strParam);
        Logger.Log("ReportMessage >>> strSign=" + md5Str);

        // The sign goes last and covers only the GetSignStr fields, not the round, scene or
        // reported players.
        var cgi = cgiUrl + strMultOuInfo + "&sign=" + md5Str.ToUpper();
        CGIManager.RequestCgi(CGIType.Normal, REPORT_CGI, cgi, RenviNor.UnityToTSDK.ReqTipOffMessage, RenviNor.TSDKToUnity.RspTipOffMessage
            , (string x) =>
            {
                Logger.Log("ReqTipOffMessage Success.");
                // The cast to long matches MiniJSON, which parses JSON integers as long.
                var jsonObj = Json.Deserialize(x) as Dictionary<string, object>;
                var result = (long)jsonObj["CgiResult"];
                var szResult = (string)jsonObj["CgiRetStr"];
                Logger.Log("result=" + result);

                // Success shows the message box whatever CgiResult holds; the failure callback
                // only logs.
                UIManager.GetInstance().ShowMessageBox("发送成功", () => { });
            }
            , () =>
            {
                Logger.Log("ReqTipOffMessage Failed.");
            });
    }
}
