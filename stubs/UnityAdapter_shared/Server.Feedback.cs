// Part of the stand-in for the native SDK and the game server (not the real ones): feedback. The
// text sent is kept and the send reported a success; the support message (a signed request) is
// answered, the client log upload taken.
using System.Collections.Generic;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        // The feedback texts received, as the client sends them (escaped, with the network line).
        public static List<string> Feedbacks = new List<string>();
        public static int LogUploads;

        [On(UnityToTSDK.SendFeedback)]
        static void Feedback(U2TMsgSendFeedback message)
        {
            Feedbacks.Add(Text(message.content));
            T2UMsgFeedbackResult result = new T2UMsgFeedbackResult();
            result.bSuccess = true;
            Send(TSDKToUnity.RspFeedbackResult, result);
        }

        [On(UnityToTSDK.ReqSupportMessage)]
        static void SupportMessage(U2TRequestCgi message)
        {
            T2UResponseCgi response = new T2UResponseCgi();
            response.result = 200;
            response.serverTime = Bytes(string.Empty, 32);
            response.data = Bytes("{\"ret\":0}", 40000);
            Send(TSDKToUnity.RspSupportMessage, response);
        }

        [On(UnityToTSDK.UploadLog)]
        static void UploadLog(U2TMsgCommon message)
        {
            LogUploads++;
        }
    }
}
