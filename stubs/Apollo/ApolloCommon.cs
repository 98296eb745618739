// Stand-in for the Apollo sign-in SDK's common, quick-login and crash-report services (vendor
// code, not available). URLs and web views are not opened: they are logged. A wake-up link the
// program was started with (the host's --wakeup) goes to the quick-login notify once it is set.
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

    public class ApolloQuickLoginService : IApolloQuickLoginService
    {
        private static ApolloWakeupInfo wakeup;
        private ApolloQuickLoginNotify notify;

        // The link the platform starts the game with: "qq:" or "wechat:", then key=value pairs
        // joined by '&' (WeChat's messageExt is the message, the others the extension info). The
        // account is the one signed in on that platform, else the platform's own on this device,
        // which its sign-in gives.
        public static void Wakeup(string link)
        {
            wakeup = null;
            if (string.IsNullOrEmpty(link) || link.IndexOf(':') < 0)
            {
                return;
            }
            wakeup = new ApolloWakeupInfo();
            wakeup.Platform = (ApolloPlatform)System.Enum.Parse(typeof(ApolloPlatform), link.Substring(0, link.IndexOf(':')), true);
            wakeup.MessageExt = string.Empty;
            foreach (string pair in link.Substring(link.IndexOf(':') + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == "messageExt")
                {
                    wakeup.MessageExt = pair.Substring(eq + 1);
                }
                else if (eq > 0)
                {
                    wakeup.ExtensionInfo.Add(new ApolloKVPair { Key = pair.Substring(0, eq), Value = pair.Substring(eq + 1) });
                }
            }
            ApolloAccountInfo record = new ApolloAccountInfo();
            IApollo.Instance.GetAccountService().GetRecord(ref record);
            wakeup.OpenId = record.Platform == wakeup.Platform ? record.OpenId : ApolloAccountService.PlatformAccount(wakeup.Platform);
        }

        // A wake-up not yet handed on goes to the notify as it is set, once.
        public void SetQuickLoginNotify(ApolloQuickLoginNotify notify)
        {
            this.notify = notify;
            if (wakeup != null && notify != null)
            {
                ApolloWakeupInfo info = wakeup;
                wakeup = null;
                notify(info);
            }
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
