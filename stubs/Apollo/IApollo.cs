// Stand-in for the Apollo sign-in SDK (vendor code, not available): the entry object and the
// service lookup. Only the members the scripts call. The real SDK reaches native code through an
// object manager; here ApolloObjectManager only delivers the SDK's callbacks on a later frame, as
// the native side would, so a caller may subscribe after its call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Apollo
{
    public enum ApolloServiceType
    {
        SNS = 1,
        Sns = 1,
        ReportService = 4,
        Notice = 6,
        QuickLogin = 7,
        COMMON = 8,
        Common = 8,
    }

    // Other names the scripts use for the same service ids.
    public static class IService
    {
        public const ApolloServiceType SNS = ApolloServiceType.SNS;
    }

    public static class ServiceName
    {
        public const ApolloServiceType Sns = ApolloServiceType.SNS;
    }

    public static class EApolloService
    {
        public const ApolloServiceType COMMON = ApolloServiceType.COMMON;
    }

    public static class APOLLO_SERVICE_TYPE
    {
        public const ApolloServiceType APOLLO_SERVICE_COMMON = ApolloServiceType.COMMON;
        public const ApolloServiceType APOLLO_SERVICE_NOTICE = ApolloServiceType.Notice;
    }

    public interface IApolloServiceBase
    {
    }

    public interface IApolloService : IApolloServiceBase
    {
    }

    public class ApolloInfo
    {
        public string QQAppId;
        public string WXAppId;
        public int MaxMessageBufferSize;
        public string PluginName;

        public ApolloInfo(string qqAppId, string wxAppId, int maxMessageBufferSize, string pluginName)
        {
            QQAppId = qqAppId;
            WXAppId = wxAppId;
            MaxMessageBufferSize = maxMessageBufferSize;
            PluginName = pluginName;
        }
    }

    public class IApollo
    {
        private static readonly IApollo instance = new IApollo();
        public static IApollo Instance
        {
            get { return instance; }
        }

        private readonly Dictionary<ApolloServiceType, IApolloService> services = new Dictionary<ApolloServiceType, IApolloService>();
        private ApolloAccountService accountService;

        public ApolloInfo Info { get; private set; }

        public void Initialize(ApolloInfo info)
        {
            Info = info;
            ApolloObjectManager.Ensure();
            Debug.Log("Apollo stand-in: initialized");
        }

        public IApolloAccountService GetAccountService()
        {
            if (accountService == null)
            {
                accountService = new ApolloAccountService();
            }
            return accountService;
        }

        public IApolloService GetService(int serviceType)
        {
            return GetService((ApolloServiceType)serviceType);
        }

        public IApolloService GetService(ApolloServiceType serviceType)
        {
            IApolloService service;
            if (!services.TryGetValue(serviceType, out service))
            {
                switch (serviceType)
                {
                    case ApolloServiceType.SNS:
                        service = new ApolloSnsService();
                        break;
                    case ApolloServiceType.ReportService:
                        service = ApolloReportService.Instance;
                        break;
                    case ApolloServiceType.Notice:
                        service = new ApolloNoticeService();
                        break;
                    case ApolloServiceType.QuickLogin:
                        service = new ApolloQuickLoginService();
                        break;
                    case ApolloServiceType.COMMON:
                        service = new ApolloCommonService();
                        break;
                    default:
                        return null;
                }
                services[serviceType] = service;
            }
            return service;
        }
    }

    /// <summary>
    /// Delivers the SDK's callbacks on the next frame, as the native SDK calls back later.
    /// </summary>
    public class ApolloObjectManager : MonoBehaviour
    {
        private static ApolloObjectManager instance;
        private static readonly List<Action> pending = new List<Action>();

        public static void Ensure()
        {
            if (instance == null)
            {
                pending.Clear();
                GameObject go = new GameObject("ApolloObjectManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<ApolloObjectManager>();
            }
        }

        public static void Post(Action callback)
        {
            Ensure();
            pending.Add(callback);
        }

        private void Update()
        {
            if (pending.Count == 0)
            {
                return;
            }
            Action[] due = pending.ToArray();
            pending.Clear();
            foreach (Action callback in due)
            {
                callback();
            }
        }
    }
}
