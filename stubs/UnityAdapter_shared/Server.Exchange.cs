// Part of the stand-in for the native SDK and the game server (not the real ones): the voucher
// exchange. The personal info the player registers (kept as the client encodes it), the exchange
// of tickets for an entry of StreamingAssets/item.xml.243 (230: refused when the tickets are short)
// and the records of the exchanges made (231).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using RenviNor;
using ValviDor.Exchange;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public partial class Player
        {
            // The registered personal info (base64, as the client sends it); empty until registered.
            public string RegisteredInfo = string.Empty;
            // The exchanges made: time, prize name, recipient (the phone or QQ number given).
            public List<Tuple<uint, string, string>> Exchanges = new List<Tuple<uint, string, string>>();
        }

        [Cgi("/Mobile_HappyDDZ_Activity_RegisterInfo", UnityToTSDK.ItemExchangeRegisterInfoGet, TSDKToUnity.RspItemExchangeRegisterInfoGet)]
        [Cgi("/Mobile_HappyDDZ_Activity_RegisterInfo", UnityToTSDK.ItemExchangeRegisterInfoPut, TSDKToUnity.RspItemExchangeRegisterInfoPut)]
        static string RegisterInfo(string url, string body)
        {
            Dictionary<string, string> arguments = Arguments(body);
            int ret = 0;
            if (arguments["cmd"] == "102")
            {
                Self.RegisteredInfo = Uri.UnescapeDataString(arguments["info"]);
            }
            else if (Self.RegisteredInfo.Length == 0)
            {
                ret = 2007;
            }
            return "{\"result\":0,\"resultstr\":\"\",\"ret\":" + ret + ",\"uin\":" + Self.Uin + ",\"info\":\"" + Self.RegisteredInfo + "\"}";
        }

        [On(UnityToTSDK.ReqItemExchangeExecute)]
        static void ItemExchange(Adapter.U2TItemExchange message)
        {
            Adapter.T2UItemExchange reply = new Adapter.T2UItemExchange();
            reply.szTransparent = new byte[Adapter.IE_MAX_TRANS_LEN];
            reply.szDesc = new byte[Adapter.IE_MAX_DESC_LENTH];
            reply.iSourceItemID = message.iSourceItemID;
            reply.iDestItemID = message.iDestItemID;
            XElement entry = null;
            string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, "item.xml.243");
            foreach (XElement e in XDocument.Load(path).Descendants("Entry"))
            {
                if ((int)e.Attribute("id") == message.iExchangeID)
                {
                    entry = e;
                }
            }
            int held;
            Self.Items.TryGetValue(message.iSourceItemID, out held);
            if (entry == null || (int)entry.Attribute("useItemID") != message.iSourceItemID || held < (int)entry.Attribute("useItemCount"))
            {
                reply.nResultID = 1;
                reply.szDesc = Bytes(entry == null ? "no such prize" : "tickets short", Adapter.IE_MAX_DESC_LENTH);
                reply.iSourceItemRemain = held;
                Send(TSDKToUnity.OnNotifyItemExchangeExecute, reply);
                return;
            }
            held -= (int)entry.Attribute("useItemCount");
            Self.Items[message.iSourceItemID] = held;
            string recipient = message.nPhoneNumLen > 0 ? Text(message.szPhoneNum) : message.dwQQNum.ToString();
            Self.Exchanges.Add(Tuple.Create((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), (string)entry.Attribute("getItemName"), recipient));
            reply.iSourceItemRemain = held;
            reply.iDestItemNum = (int)entry.Attribute("destItemCount");
            Send(TSDKToUnity.OnNotifyItemExchangeExecute, reply);
        }

        [On(UnityToTSDK.ReqItemExchangeGetRecord)]
        static void ItemExchangeRecords(Adapter.U2TFetchExchangeRecord message)
        {
            Adapter.T2UFetchExchangeRecord reply = new Adapter.T2UFetchExchangeRecord();
            reply.szTransparent = new byte[Adapter.IE_MAX_TRANS_LEN];
            reply.szDesc = new byte[Adapter.IE_MAX_DESC_LENTH];
            reply.astExchangeRecord = new Adapter.T2UExchangeRecord[Adapter.IE_MAX_EXCHANGE_RECORD_NUM];
            for (int i = 0; i < reply.astExchangeRecord.Length; i++)
            {
                reply.astExchangeRecord[i].szName = new byte[Adapter.IE_MAX_NAME_NUM];
                reply.astExchangeRecord[i].szItemDesc = new byte[Adapter.IE_MAX_DESC_LENTH];
            }
            reply.nTotalRecordNum = (short)Self.Exchanges.Count;
            reply.iFrom = message.iFrom;
            for (int i = message.iFrom; i < message.iTo && i < Self.Exchanges.Count && reply.nRecordNum < reply.astExchangeRecord.Length; i++)
            {
                Adapter.T2UExchangeRecord record = reply.astExchangeRecord[reply.nRecordNum];
                record.dwTime = Self.Exchanges[i].Item1;
                record.szItemDesc = Bytes(Self.Exchanges[i].Item2, Adapter.IE_MAX_DESC_LENTH);
                record.nItemDescLen = (short)Encoding.UTF8.GetByteCount(Self.Exchanges[i].Item2);
                record.szName = Bytes(Self.Exchanges[i].Item3, Adapter.IE_MAX_NAME_NUM);
                record.nNameLen = (short)Encoding.UTF8.GetByteCount(Self.Exchanges[i].Item3);
                reply.astExchangeRecord[reply.nRecordNum++] = record;
            }
            reply.iTo = reply.iFrom + reply.nRecordNum;
            Send(TSDKToUnity.OnNotifyItemExchangeGetRecord, reply);
        }
    }
}
