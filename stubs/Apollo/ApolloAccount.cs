// Stand-in for the Apollo sign-in SDK's account service (vendor code, not available). A login on
// any platform succeeds: it gets an OpenId and fresh tokens, and the record is kept in a file under
// persistentDataPath, so a later start finds it through GetRecord. Logout forgets the record, not
// the platform's account: signing in again on that platform is the same account.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Apollo
{
    public enum ApolloPlatform
    {
        None = 0,
        Wechat = 1,
        QQ = 2,
        Guest = 3,
        PCLogin = 4,
        QRWechat = 5,
    }

    public enum ApolloResult
    {
        Success = 0,
        NetworkException,
        Timeout,
        Unknown,
        UserCancel,
        PlatformNotInstall,
        TokenInvalid,
        Empty,
        NeedRealNameAuth,
    }

    public enum ApolloTokenType
    {
        Access = 1,
        Pay = 2,
    }

    public class ApolloToken
    {
        public ApolloTokenType Type;
        public string Value;
    }

    public class ApolloAccountInfo
    {
        public ApolloPlatform Platform;
        public string OpenId;
        public string Pf;
        public string PfKey;
        public List<ApolloToken> TokenList = new List<ApolloToken>();

        public ApolloToken GetToken(ApolloTokenType type)
        {
            foreach (ApolloToken token in TokenList)
            {
                if (token.Type == type)
                {
                    return token;
                }
            }
            return new ApolloToken { Type = type, Value = string.Empty };
        }
    }

    public delegate void AccountLoginHandle(ApolloResult result, ApolloAccountInfo accountInfo);

    public delegate void AccountRefreshAtkHandle(ApolloResult result, List<ApolloToken> tokenList);

    public interface IApolloAccountService : IApolloService
    {
        event AccountLoginHandle LoginEvent;
        event AccountRefreshAtkHandle RefreshAtkEvent;

        void Login(ApolloPlatform platform);
        void Logout();
        ApolloResult GetRecord(ref ApolloAccountInfo accountInfo);
        void RefreshAccessToken();
        bool IsPlatformInstalled(ApolloPlatform platform);
    }

    internal class ApolloAccountService : IApolloAccountService
    {
        public event AccountLoginHandle LoginEvent;
        public event AccountRefreshAtkHandle RefreshAtkEvent;

        private static string RecordPath
        {
            get { return Path.Combine(Application.persistentDataPath, "ApolloAccount.txt"); }
        }

        public void Login(ApolloPlatform platform)
        {
            ApolloAccountInfo record = ReadRecord();
            // The same platform signs in the same account again, after a logout too; another platform
            // is another one.
            string openId = (record != null && record.Platform == platform) ? record.OpenId : PlatformAccount(platform);
            record = new ApolloAccountInfo();
            record.Platform = platform;
            record.OpenId = openId;
            record.Pf = platform.ToString().ToLower() + "_m";
            record.PfKey = NewId();
            record.TokenList.Add(new ApolloToken { Type = ApolloTokenType.Access, Value = NewId() });
            record.TokenList.Add(new ApolloToken { Type = ApolloTokenType.Pay, Value = NewId() });
            WriteRecord(record);
            File.WriteAllText(AccountPath(platform), openId);
            Debug.Log("Apollo stand-in: login " + platform + " openId " + openId);
            ApolloObjectManager.Post(() =>
            {
                if (LoginEvent != null)
                {
                    LoginEvent(ApolloResult.Success, record);
                }
            });
        }

        public void Logout()
        {
            if (File.Exists(RecordPath))
            {
                File.Delete(RecordPath);
            }
            Debug.Log("Apollo stand-in: logout");
        }

        public ApolloResult GetRecord(ref ApolloAccountInfo accountInfo)
        {
            ApolloAccountInfo record = ReadRecord();
            if (accountInfo == null)
            {
                accountInfo = new ApolloAccountInfo();
            }
            if (record == null)
            {
                accountInfo.Platform = ApolloPlatform.None;
                return ApolloResult.Empty;
            }
            accountInfo.Platform = record.Platform;
            accountInfo.OpenId = record.OpenId;
            accountInfo.Pf = record.Pf;
            accountInfo.PfKey = record.PfKey;
            accountInfo.TokenList = record.TokenList;
            return ApolloResult.Success;
        }

        public void RefreshAccessToken()
        {
            ApolloAccountInfo record = ReadRecord();
            ApolloResult result = record == null ? ApolloResult.Empty : ApolloResult.Success;
            if (record != null)
            {
                record.GetToken(ApolloTokenType.Access).Value = NewId();
                WriteRecord(record);
            }
            ApolloObjectManager.Post(() =>
            {
                if (RefreshAtkEvent != null)
                {
                    RefreshAtkEvent(result, record != null ? record.TokenList : new List<ApolloToken>());
                }
                if (LoginEvent != null)
                {
                    LoginEvent(result, record);
                }
            });
        }

        public bool IsPlatformInstalled(ApolloPlatform platform)
        {
            return platform != ApolloPlatform.None;
        }

        internal static string NewId()
        {
            return Guid.NewGuid().ToString("N").ToUpper();
        }

        // The platform's own account on this device (the QQ or WeChat app's user, the guest's id),
        // kept apart from the record that a logout forgets.
        private static string AccountPath(ApolloPlatform platform)
        {
            return Path.Combine(Application.persistentDataPath, "ApolloAccount." + platform + ".txt");
        }

        // That account, made at its first use (a sign-in or a wake-up by the platform).
        internal static string PlatformAccount(ApolloPlatform platform)
        {
            if (!File.Exists(AccountPath(platform)))
            {
                File.WriteAllText(AccountPath(platform), NewId());
            }
            return File.ReadAllText(AccountPath(platform));
        }

        private static ApolloAccountInfo ReadRecord()
        {
            if (!File.Exists(RecordPath))
            {
                return null;
            }
            ApolloAccountInfo record = new ApolloAccountInfo();
            foreach (string line in File.ReadAllLines(RecordPath))
            {
                int eq = line.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string key = line.Substring(0, eq);
                string value = line.Substring(eq + 1);
                switch (key)
                {
                    case "Platform": record.Platform = (ApolloPlatform)Enum.Parse(typeof(ApolloPlatform), value); break;
                    case "OpenId": record.OpenId = value; break;
                    case "Pf": record.Pf = value; break;
                    case "PfKey": record.PfKey = value; break;
                    case "Access": record.TokenList.Add(new ApolloToken { Type = ApolloTokenType.Access, Value = value }); break;
                    case "Pay": record.TokenList.Add(new ApolloToken { Type = ApolloTokenType.Pay, Value = value }); break;
                }
            }
            return record;
        }

        private static void WriteRecord(ApolloAccountInfo record)
        {
            List<string> lines = new List<string>();
            lines.Add("Platform=" + record.Platform);
            lines.Add("OpenId=" + record.OpenId);
            lines.Add("Pf=" + record.Pf);
            lines.Add("PfKey=" + record.PfKey);
            foreach (ApolloToken token in record.TokenList)
            {
                lines.Add(token.Type + "=" + token.Value);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(RecordPath, lines.ToArray());
        }
    }
}
