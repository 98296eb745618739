// Part of the stand-in for the native SDK and the game server (not the real ones): the settings'
// feedback. A feedback (forum id, text) is kept for the player signed in and succeeds when there is
// one and the text is not empty; the support message (a signed JSON record) is kept when its sign,
// the SHA1 of buid, buid, t and r, matches; a log upload is counted.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public class Feedback
        {
            public uint Uin;
            public int ForumId;
            public string Text;
        }

        public static readonly List<Feedback> Feedbacks = new List<Feedback>();
        public static readonly List<string> SupportMessages = new List<string>();
        public static int LogUploads;

        [On(UnityToTSDK.SendFeedback)]
        static void SendFeedback(U2TMsgSendFeedback message)
        {
            string text = Text(message.content);
            T2UMsgFeedbackResult result = new T2UMsgFeedbackResult();
            result.bSuccess = Self.Uin != 0 && text.Length > 0;
            if (result.bSuccess) Feedbacks.Add(new Feedback { Uin = Self.Uin, ForumId = message.fid, Text = text });
            Send(TSDKToUnity.RspFeedbackResult, result);
        }

        // The support request carries no URL.
        [Cgi("", UnityToTSDK.ReqSupportMessage, TSDKToUnity.RspSupportMessage)]
        static string SupportMessage(string url, string body)
        {
            int ret = 1;
            try
            {
                JsonElement record = JsonDocument.Parse(body).RootElement;
                string buid = record.GetProperty("buid").GetString();
                string sign = buid + buid + record.GetProperty("t").GetString() + record.GetProperty("r").GetString();
                string expected = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(sign)));
                if (expected == record.GetProperty("sign").GetString()) { SupportMessages.Add(body); ret = 0; }
            }
            catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException) { }
            return "{\"ret\":" + ret + "}";
        }

        [On(UnityToTSDK.UploadLog)]
        static void UploadLog(U2TMsgCommon message)
        {
            LogUploads++;
        }
    }
}
