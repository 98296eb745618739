// Stand-in for the Apollo sign-in SDK's common, quick-login and crash-report services (vendor
// code, not available). URLs and web views are not opened: they are logged. No other app wakes
// this one up, so the quick-login notify is kept and never called.
using UnityEngine;

namespace Apollo
{
    public interface IApolloCommonService : IApolloService
    {
        string GetChannelId();
        void OpenUrl(string url);
        void OpenWebViewWithJson(string json);
        void ReportPrajna(string traceId);
    }

    internal class ApolloCommonService : IApolloCommonService
    {
        // The install channel this build reports.
        private const string ChannelId = "2000";

        public string GetChannelId()
        {
            return ChannelId;
        }

        public void OpenUrl(string url)
        {
            Debug.Log("Apollo stand-in: open url " + url);
        }

        public void OpenWebViewWithJson(string json)
        {
            Debug.Log("Apollo stand-in: open web view " + json);
        }

        public void ReportPrajna(string traceId)
        {
            Debug.Log("Apollo stand-in: report trace " + traceId);
        }
    }

    public class ApolloKVPair
    {
        public string Key;
        public string Value;
    }

    public class ApolloWakeupInfo
    {
        public ApolloPlatform Platform;
        public string OpenId;
        public string MessageExt;
        public System.Collections.Generic.List<ApolloKVPair> ExtensionInfo = new System.Collections.Generic.List<ApolloKVPair>();
    }

    public delegate void ApolloQuickLoginNotify(ApolloWakeupInfo wakeupInfo);

    public interface IApolloQuickLoginService : IApolloService
    {
        void SetQuickLoginNotify(ApolloQuickLoginNotify notify);
    }

    internal class ApolloQuickLoginService : IApolloQuickLoginService
    {
        private ApolloQuickLoginNotify notify;

        public void SetQuickLoginNotify(ApolloQuickLoginNotify notify)
        {
            this.notify = notify;
        }
    }

    public interface IApolloReportService : IApolloService
    {
        void EnableExceptionHandler(LogSeverity level);
    }

    public class ApolloReportService : IApolloReportService
    {
        private static readonly ApolloReportService instance = new ApolloReportService();
        public static ApolloReportService Instance
        {
            get { return instance; }
        }

        public void ApolloReportInit(bool catchCallStack, bool enableLog)
        {
            Debug.Log("Apollo stand-in: crash report init");
        }

        public void EnableExceptionHandler(LogSeverity level)
        {
            Debug.Log("Apollo stand-in: crash report from " + level);
        }
    }
}
