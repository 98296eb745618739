/*
 * Handles the personal-info registration and item-exchange requests for the exchange feature.
 * Registration info is read and written through CGIManager.RequestCgi. That call takes a form body
 * plus a pair of TSDK command ids, and hands back a JSON string, which MiniJSON parses. Item
 * exchange and record queries go through the TSDK manager. Each of those registers a reply handler
 * with a time limit of 8 before sending its packed struct with OnRenviNor, so the handler exists
 * before any reply can arrive. A successful get or put stores the PersonalInfo in Data.Info, which
 * ItemExchangeExecute reads back for Real-type entries.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using MiniJSON;

namespace ValviDor.Exchange
{
    public static class Adapter
    {
        private const string LOG_PREFIX = "Exchange, Adpt: ";

        // TSDK
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct U2TItemExchange
        {
            /// <summary>
            /// Sequential layout with Pack = 1 puts the fields in declaration order with no
            /// padding. Reordering, retyping or resizing any of them changes the bytes the
            /// receiving side reads. ItemExchangeExecute fills cmdId from
            /// RenviNor.UnityToTSDK.ReqItemExchangeExecute.
            /// </summary>
            public int cmdId; // 230
            public int iExchangeID;
            public int iSourceItemNum; // 需要消耗的个数
            public int iSourceItemID; //道具ID，目前只支持论坛ID
            public int iDestItemNum;
            public int iDestItemID;
            /// <summary>
            /// ItemExchangeExecute sets this from the string's Length, while szPhoneNum is always
            /// sized to IE_MAX_PHONE_NUM; the length says how much of the fixed array is
            /// meaningful.
            /// </summary>
            public short nPhoneNumLen; //手机号长度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_PHONE_NUM)]
            public byte[] szPhoneNum; //手机号码
            public short nIDCardLen;//身份证长度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_IDCARD_NUM)]
            public byte[] szIDCard;//身份证号
            public uint dwQQNum;//接受话费兑换的QQ号
        }

        // TSDK
        public const int IE_MAX_PHONE_NUM = 20; //手机号码的最大长度
        // TSDK
        public const int IE_MAX_IDCARD_NUM = 20; //身份证的最大长度
        // TSDK
        public const int IE_MAX_TRANS_LEN = 100;//透传字段最大长度
        // TSDK
        public const int IE_MAX_DESC_LENTH = 128;//描述字段的最大长度


        // TSDK
        /*返回的响应*/
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct T2UItemExchange
        {
            /// <summary>
            /// ItemExchangeExecute reads only nResultID, and reads szDesc only when nResultID is
            /// non-zero, to pass the description to onFailure.
            /// </summary>
            public short nResultID;//结果返回码，0，成功，非0表示失败
            public short nTransLen; //透传长度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_TRANS_LEN)]
            public byte[] szTransparent;//透传内容
            public int iSourceItemID;//消耗的道具ID
            public int iSourceItemRemain;//兑换之后，剩余的道具数量
            public int iDestItemID;
            public int iDestItemNum;
            public short nDescLen;//描述长度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_DESC_LENTH)]
            public byte[] szDesc;//描述

        }

        // TSDK
        /*查询兑换的记录, szTransparent作为字符串被返回*/
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct U2TFetchExchangeRecord
        {
            /// <summary>
            /// ItemExchangeGetRecord fills cmdId from
            /// RenviNor.UnityToTSDK.ReqItemExchangeGetRecord.
            /// </summary>
            public int cmdId; // 231
            public int iFrom; //返回一个数组结构体指针，表示需要获取列表区间的左边界
            public int iTo;//返回一个数组结构体指针，表示需要获取列表区间的右边界，也就是本次查询的结构体数量，iTo - ifrom
        }
        /// <summary>
        /// Fixed capacity of astExchangeRecord. Only the first nRecordNum elements are treated as
        /// records, and the rest of the 500 slots are ignored.
        /// </summary>
        public const int IE_MAX_EXCHANGE_RECORD_NUM = 500;
        public const int IE_MAX_NAME_NUM = 128;
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct T2UFetchExchangeRecord
        {
            public short nResultID;
            public short nTransLen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_TRANS_LEN)]
            public byte[] szTransparent;
            public short nDescLen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_DESC_LENTH)]
            public byte[] szDesc;
            /// <summary>
            /// nTotalRecordNum, iFrom and iTo are passed through untouched to the onSuccess
            /// callback of ItemExchangeGetRecord.
            /// </summary>
            public short nTotalRecordNum;
            public int iFrom;
            public int iTo;
            public short nRecordNum; //返回的记录的数量，也就是结构体数量
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_EXCHANGE_RECORD_NUM)]
            public T2UExchangeRecord[] astExchangeRecord;
        }

        // TSDK
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct T2UExchangeRecord
        {
            /// <summary>
            /// Each record has its own fixed-size name and description arrays, so every element of
            /// astExchangeRecord has the same size and the whole reply has one fixed layout.
            /// </summary>
            public uint dwTime; //兑换的时间戳
            public short nNameLen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_NAME_NUM)]
            public byte[] szName;//道具名
            public short nItemDescLen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IE_MAX_DESC_LENTH)]
            public byte[] szItemDesc;//道具描述信息
            public int iReserve1;
            public int iReserve2;
        }

        /// <summary>
        /// isSet false always comes with null info, meaning the server holds no record for this
        /// uin; isSet true comes with the decoded info.
        /// </summary>
        public delegate void GetPersonalInfoSuccess(bool isSet, PersonalInfo info);

        /// <summary>
        /// Sends cmd=101 with no other fields. The JSON reply is split three ways: a missing
        /// record, a failure, or a stored base64 info string to decode.
        /// </summary>
        public static void RegisterInfoGet(GetPersonalInfoSuccess onSuccess, Action onFailure = null)
        {
            CGIManager.RequestCgi(
                CGIType.Normal,
                "/cgi-bin/CommonMobileCGI/Mobile_HappyDDZ_Activity_RegisterInfo",
                "cmd=101",

                RenviNor.UnityToTSDK.ItemExchangeRegisterInfoGet,
                RenviNor.TSDKToUnity.RspItemExchangeRegisterInfoGet,

                x =>
                {
                    // MiniJSON yields integers as long, hence the long casts. A missing key or a
                    // value of another type throws inside this callback, and nothing here catches
                    // it.
                    var j = Json.Deserialize(x) as Dictionary<string, object>;
                    var result = (long)j["result"];
                    var resultstr = (string)j["resultstr"];
                    var ret = (long)j["ret"];
                    var uin = (uint)(long)j["uin"];

                    // This must be tested before the general failure branch, because ret 2007 is
                    // non-zero and would otherwise be reported as a failure.
                    if (result == 0 && ret == 2007)
                    {
                        // NEW USER OR QUERY TSDK F 后台，当发现注册的uin在数据库里没有相应的记录时，会返回此值，新用户一定是这个值
                        if (onSuccess != null)
                        {
                            onSuccess(false, null);
                        }
                    }
                    else if (result != 0 || ret != 0)
                    {
                        Logger.Log(LOG_PREFIX + "RegisterInfoGet FAILED, Result: {0} {1} {2}", result, ret, resultstr);
                        if (onFailure != null) { onFailure(); }
                    }
                    else
                    {
                        var infoCode = (string)j["info"];
                        PersonalInfo info = null;

                        // Data.Info is assigned only after FromBase64 succeeds. A decoding error
                        // calls onFailure and returns, leaving the cached info unchanged and never
                        // calling onSuccess.
                        try
                        {
                            info = PersonalInfo.FromBase64(infoCode);
                            Data.Info = info;
                        }
                        catch (Exception e)
                        {
                            Logger.Log(LOG_PREFIX + "RegisterInfoGet FAILED, decoding error {0}", e.Message);
                            if (onFailure != null) { onFailure(); }
                            return;
                        }
                        Logger.Log(LOG_PREFIX + "RegisterInfoGet OK.");
                        if (onSuccess != null)
                        {
                            onSuccess(true, info);
                        }
                    }
                },

                () =>
                {
                    // Runs when the request itself fails, so no JSON is available and onFailure
                    // gets no details.
                    Logger.Log(LOG_PREFIX + "RegisterInfoGet FAILED.");
                    if (onFailure != null) { onFailure(); }
                }
            );

        }

        public static void RegisterInfoPut(PersonalInfo personalInfo, Action onSuccess, Action onFailure = null)
        {
            // cmd=102 carries the whole PersonalInfo as one base64 field named info.
            var body = "cmd=102" + "&info=" + personalInfo.GetBase64();
            CGIManager.RequestCgi(
                CGIType.Normal,
                "/cgi-bin/CommonMobileCGI/Mobile_HappyDDZ_Activity_RegisterInfo",
                body,

                RenviNor.UnityToTSDK.ItemExchangeRegisterInfoPut,
                RenviNor.TSDKToUnity.RspItemExchangeRegisterInfoPut,

                x =>
                {
                    var j = Json.Deserialize(x) as Dictionary<string, object>;
                    var result = (long)j["result"];
                    var resultstr = (string)j["resultstr"];
                    var ret = (long)j["ret"];
                    var uin = (uint)(long)j["uin"];

                    if (result != 0 || ret != 0)
                    {
                        Logger.Log(LOG_PREFIX + "RegisterInfoPut FAILED, Result: {0} {1} {2}", result, ret, resultstr);
                        if (onFailure != null) { onFailure(); }
                    }
                    else
                    {
                        Logger.Log(LOG_PREFIX + "RegisterInfoPut OK.");
                        // The cache is updated only after the server reports result 0 and ret 0,
                        // so Data.Info only holds info the server accepted.
                        Data.Info = personalInfo;
                        if (onSuccess != null)
                        {
                            onSuccess();
                        }
                    }
                },

                () =>
                {
                    Logger.Log(LOG_PREFIX + "RegisterInfoPut FAILED.");
                    if (onFailure != null) { onFailure(); }
                }
            );
        }

        /// <summary>
        /// On a reply, a non-zero nResultID calls onFailure with that code and the reply's
        /// description. If no reply comes within the time limit, onFailure gets (null, null).
        /// ConfirmPhoneQQPopup uses that null code to tell a network failure from a refused
        /// exchange.
        /// </summary>
        public static void ItemExchangeExecute(Config.Exchange.Entry entry, string specifyPhone, string specifyQQ, Action onSuccess, Action<int?, string> onFailure = null)
        {
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UItemExchange>(
                RenviNor.TSDKToUnity.OnNotifyItemExchangeExecute, 
                (len, message) => 
                {
                    if (message.nResultID == 0)
                    {
                        Logger.Log(LOG_PREFIX + "item exchange OK.");
                        if (onSuccess != null) { onSuccess(); }
                    }
                    else
                    {
                        Logger.Log(LOG_PREFIX + "item exchange FAILED. ({0})", message.nResultID);
                        if (onFailure != null)
                        {
                            var desc = TSDKWrapper.GetString(message.szDesc);
                            onFailure(message.nResultID, desc);
                        }
                    }
                },
                () =>
                {
                    Logger.Log(LOG_PREFIX + "item exchange FAILED.");
                    if (onFailure != null)
                    {
                        onFailure(null, null);
                    }
                },
                8
            );

            // The defaults matter for the else branch: with no phone given, the phone length
            // becomes 0 and the phone array is filled from an empty string.
            var phone = string.Empty;
            var qq = string.Empty;
            var idCard = string.Empty;

            // Real-type entries take phone, QQ and ID card from Data.Info, which RegisterInfoGet
            // or RegisterInfoPut must have filled beforehand. Other types take only what the
            // caller passes and leave idCard empty.
            if (entry.Type == PersonalInfo.Type.Real)
            {
                var info = Data.Info;
                phone = info.Phone;
                qq = info.QQNum;
                idCard = info.IDCard;
            }
            else
            {
                phone = specifyPhone == null ? string.Empty : specifyPhone;
                // A null QQ becomes "0" so uint.Parse still gets digits. For example, a Phone
                // entry from ConfirmPhoneQQPopup passes specifyQQ as null and ends with dwQQNum =
                // 0.
                qq = specifyQQ == null ? "0" : specifyQQ;
            }

            //构建请求结构体
            U2TItemExchange msg = new U2TItemExchange();
            {
                msg.cmdId = (int)RenviNor.UnityToTSDK.ReqItemExchangeExecute;
                msg.iExchangeID = entry.ID;
                msg.iSourceItemID = entry.UseItemID;
                msg.iSourceItemNum = entry.UseItemCount;
                msg.iDestItemID = entry.DestItemID;
                msg.iDestItemNum = entry.DestItemCount;

                // The length fields take the string's char count, while the byte arrays are fixed
                // at 20 elements whatever the string length.
                msg.nIDCardLen = (short)idCard.Length;
                msg.szIDCard = TSDKWrapper.GetBytes(idCard, IE_MAX_IDCARD_NUM);

                msg.nPhoneNumLen = (short)phone.Length;
                msg.szPhoneNum = TSDKWrapper.GetBytes(phone, IE_MAX_PHONE_NUM);

                // uint.Parse throws for text that is not digits or exceeds uint range, and that
                // happens before OnRenviNor, so no request is sent.
                msg.dwQQNum = uint.Parse(qq);
            }
            
            Logger.Log(LOG_PREFIX + "item exchange Request: {0}x{1} => {2}x{3}", 
                msg.iSourceItemID, msg.iSourceItemNum, msg.iDestItemID, msg.iDestItemNum);

            Logger.Log(LOG_PREFIX + "item exchange Request: idcard length: {0}, phone length: {1}, qq: {2}",
                msg.nIDCardLen, msg.nPhoneNumLen, msg.dwQQNum);

            // Sent only after the handler above is registered, so the reply cannot arrive before
            // something is listening for it.
            GameManager.GetTsdkManager().OnRenviNor(msg);
        }



        /// <summary>
        /// Whichever way the request ends (success, failure or timeout), onFinally runs once, after
        /// onSuccess or onFailure.
        /// </summary>
        public static void ItemExchangeGetRecord(
            int startFrom, int loadCount, 
            Action<T2UFetchExchangeRecord> onSuccess, 
            Action<int?, string> onFailure = null, Action onFinally = null)
        {
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UFetchExchangeRecord>(
                RenviNor.TSDKToUnity.OnNotifyItemExchangeGetRecord, 
                (len, message) =>
                {
                    if (message.nResultID == 0)
                    {
                        Logger.Log(LOG_PREFIX + "exchange record OK.");

                        // Writes a zero byte at each record's declared name and description
                        // length, so anything reading these arrays up to a zero stops at the
                        // declared length. This needs every nNameLen and nItemDescLen to be below
                        // its array's size.
                        for (var i = 0; i < message.nRecordNum; i++)
                        {
                            message.astExchangeRecord[i].szItemDesc[message.astExchangeRecord[i].nItemDescLen] = 0;
                            message.astExchangeRecord[i].szName[message.astExchangeRecord[i].nNameLen] = 0;
                        }
                        
                        if (onSuccess != null) onSuccess(message);
                        if (onFinally != null) onFinally();
                    }
                    else
                    {
                        Logger.Log(LOG_PREFIX + "exchange record FAILED. ({0})", message.nResultID);
                        if (onFailure != null)
                        {
                            var desc = TSDKWrapper.GetString(message.szDesc);
                            onFailure(message.nResultID, desc);
                        }
                        if (onFinally != null) onFinally();
                    }
                },
                () =>
                {
                    Logger.Log(LOG_PREFIX + "exchange record FAILED.");
                    if (onFailure != null)
                    {
                        onFailure(null, null);
                    }
                    if (onFinally != null) onFinally();
                },
                8
            );
            

            U2TFetchExchangeRecord msg = new U2TFetchExchangeRecord();
            {
                msg.cmdId = (int)RenviNor.UnityToTSDK.ReqItemExchangeGetRecord;
                msg.iFrom = startFrom;
                // iTo is an exclusive end: startFrom 40 with loadCount 20 asks for records 40
                // through 59, giving iFrom 40 and iTo 60.
                msg.iTo = startFrom + loadCount;
            }

            Logger.Log(LOG_PREFIX + "exchange record Request: From {0} to {1}", msg.iFrom, msg.iTo);
            GameManager.GetTsdkManager().OnRenviNor(msg);
        }

    }
}
