using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Mail2
{
    /// <summary>
    /// The mailbox's store: the friend and system mails last fetched, the friend gifts that may
    /// still be claimed today, and the calls that fetch, read and claim them. System mail goes
    /// through SystemAdapter; friend mail comes in the same records from the TSDK friend-mail
    /// messages (rewardInfo "kind,amount", kind 0 beans and 1 charm; sketch holds the sender's
    /// avatar URL and msgContext the gift's name); with them, today's chances to give beans
    /// (LocalStorage.DonnerInfo). Every change raises OnAnyChange.
    /// </summary>
    public static class Data
    {
        private const string LOG_PREFIX = "Mail2 Data: ";
        /// <summary>
        /// Fields need no zero padding. With a null provider the current culture's time separator
        /// stands in for each ':'.
        /// </summary>
        private const string MAIL_DATE_FORMAT = "yyyy-M-d-H:m:s";
        private const int TIMEOUT = 15;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public static event Action OnAnyChange = delegate { };
        public static event Action OnFetched = delegate { };
        public static event Action OnFriendFetched = delegate { };
        public static event Action OnSystemFetched = delegate { };
        public static event Action<Mail> OnRemoveOne = delegate { };

        public static List<Mail> FriendMails = new List<Mail>();
        public static List<Mail> SystemMails = new List<Mail>();
        public static int FriendMailRemainingChances;

        public static int Count
        {
            get { return FriendMails.Count + SystemMails.Count; }
        }

        public static void Clear()
        {
            FriendMails.Clear();
            SystemMails.Clear();
            // With no chances left, FriendReceiveAll claims nothing until the next friend fetch.
            FriendMailRemainingChances = 0;
            OnAnyChange();
        }

        public static void Fetch()
        {
            // Each kind answers on its own, so OnFetched and OnAnyChange fire once per kind that
            // arrives.
            Fetch(Type.FriendMail);
            Fetch(Type.SystemMail);
        }

        public static void Fetch(Type type)
        {
            if (type == Type.SystemMail)
            {
                SystemAdapter.Fetch(mails =>
                {
                    // The list is replaced, not filled, so a reference taken before the fetch
                    // keeps the old mails. A failed fetch keeps the old list and raises nothing.
                    SystemMails = mails;
                    OnSystemFetched();
                    OnFetched();
                    OnAnyChange();
                }, errNo => { });
            }
            else if (type == Type.FriendMail)
            {
                // The reply handler is registered before the request goes out. A failed result or
                // a timeout is only logged; the mails and chances stay as they were.
                GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgMailInfo>(RenviNor.TSDKToUnity.RspFMailInfo, (ILen, message) =>
                {
                    if (message.result != 0)
                    {
                        Logger.Log(LOG_PREFIX + "Friend fetch failed. ({0})", message.result);
                        return;
                    }
                    FriendMails = ToFriendMails(message);
                    FriendMailRemainingChances = message.LeftNum;
                    OnFriendFetched();
                    OnFetched();
                    OnAnyChange();
                }, () =>
                {
                    Logger.Log(LOG_PREFIX + "Friend fetch failed.");
                }, TIMEOUT);

                RenviNor.U2TMsgMailType request = new RenviNor.U2TMsgMailType();
                request.cmdId = (int)RenviNor.UnityToTSDK.GetFMailInfo;
                GameManager.GetTsdkManager().OnRenviNor(request);

                // Today's chances to give beans to the friends who ask, which the give window reads.
                GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UIsGivenDonner>(RenviNor.TSDKToUnity.OnNotifyIsGivenDonner, true, (ILen, message) => { if (message.result == 0) LocalStorage.DonnerInfo = message; });
                RenviNor.U2TMsgCommon given = new RenviNor.U2TMsgCommon();
                given.cmdId = (int)RenviNor.UnityToTSDK.ReqIsGivenDonner;
                GameManager.GetTsdkManager().OnRenviNor(given);
            }
        }

        /// <summary>
        /// Claims one mail: a system mail through its CGI, a friend gift through the TSDK. The mail
        /// leaves its list on success; onFinally runs after either end.
        /// </summary>
        public static void Receive(Mail mail, Action<Mail> onSuccess, Action<int?> onFailure, Action onFinally)
        {
            if (mail.Type == Type.SystemMail)
            {
                SystemAdapter.Receive(mail, received =>
                {
                    Remove(received);
                    onSuccess(received);
                    onFinally();
                }, errNo =>
                {
                    onFailure(errNo);
                    onFinally();
                });
                return;
            }

            // A friend gift is claimed as a one-mail list; ReadFriendMails removes it and uses a
            // chance before onSuccess runs.
            ReadFriendMails(RenviNor.UnityToTSDK.SendFMailReaded, RenviNor.TSDKToUnity.RspFMailReaded, new List<Mail> { mail }, () =>
            {
                onSuccess(mail);
                onFinally();
            }, errNo =>
            {
                onFailure(errNo);
                onFinally();
            });
        }

        /// <summary>
        /// Marks a text system mail read; it leaves the list on success.
        /// </summary>
        public static void ReadMail(Mail mail, Action<Mail> onSuccess, Action<int?> onFailure, Action onFinally)
        {
            SystemAdapter.ReadMail(mail, read =>
            {
                Remove(read);
                onSuccess(read);
                onFinally();
            }, errNo =>
            {
                onFailure(errNo);
                onFinally();
            });
        }

        /// <summary>
        /// Claims the bean gifts at once, as many as today's chances allow; onSuccess gets the
        /// beans claimed.
        /// </summary>
        public static void FriendReceiveAll(Action<int> onSuccess, Action<int?> onFailure, Action onFinally)
        {
            // FriendMails is newest first, so trimming keeps the newest gifts: 5 bean mails and 3
            // chances claim the first 3. With 0 chances the request carries no IDs.
            List<Mail> beanMails = FriendMails.FindAll(m => m.FriendMailDetails.Reward == Mail.FriendMail.Type.Bean);
            if (beanMails.Count > FriendMailRemainingChances)
            {
                beanMails.RemoveRange(FriendMailRemainingChances, beanMails.Count - FriendMailRemainingChances);
            }
            // Summed from the trimmed list, so it is the amount asked for.
            int totalBeans = 0;
            foreach (Mail mail in beanMails)
            {
                totalBeans += mail.FriendMailDetails.RewardAmount;
            }
            ReadFriendMails(RenviNor.UnityToTSDK.SendFMailAllReaded, RenviNor.TSDKToUnity.RspFMailAllReaded, beanMails, () =>
            {
                onSuccess(totalBeans);
                onFinally();
            }, errNo =>
            {
                onFailure(errNo);
                onFinally();
            });
        }

        private static void ReadFriendMails(RenviNor.UnityToTSDK requestCmd, RenviNor.TSDKToUnity responseCmd, List<Mail> mails, Action onSuccess, Action<int?> onFailure)
        {
            // On result 0 each listed mail leaves its list and each bean mail uses one chance; a
            // timeout reports a null error number.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgMailReaded>(responseCmd, (ILen, message) =>
            {
                if (message.result == 0)
                {
                    foreach (Mail mail in mails)
                    {
                        if (mail.FriendMailDetails.Reward == Mail.FriendMail.Type.Bean)
                        {
                            FriendMailRemainingChances--;
                        }
                        Remove(mail);
                    }
                    onSuccess();
                }
                else
                {
                    onFailure(message.result);
                }
            }, () =>
            {
                onFailure(null);
            }, TIMEOUT);

            RenviNor.U2TMsgMailRead request = new RenviNor.U2TMsgMailRead();
            request.cmdId = (int)requestCmd;
            request.szTransparent = new byte[256];
            // One request carries at most 30 IDs; msgNum is how many are filled.
            request.msgID = new int[30];
            request.msgNum = Math.Min(mails.Count, request.msgID.Length);
            for (int i = 0; i < request.msgNum; i++)
            {
                request.msgID[i] = mails[i].ID;
            }
            GameManager.GetTsdkManager().OnRenviNor(request);
        }

        private static void Remove(Mail mail)
        {
            // A mail in neither list raises nothing, so a repeated Remove is silent.
            if (FriendMails.Remove(mail) || SystemMails.Remove(mail))
            {
                OnRemoveOne(mail);
                OnAnyChange();
            }
        }

        private static List<Mail> ToFriendMails(RenviNor.T2UMsgMailInfo message)
        {
            List<Mail> mails = new List<Mail>();
            // Each record is parsed alone: a bad time, uin or number logs its message and drops
            // that mail only.
            for (int i = 0; i < message.msgNum; i++)
            {
                try
                {
                    RenviNor.T2UMsgSMailMsg msg = message.msg[i];
                    // rewardInfo must start with "kind,amount"; trailing text is ignored. "1,3"
                    // gives kind 1 (charm) and amount 3; no match skips the mail without a log.
                    Match reward = Regex.Match(TSDKWrapper.GetString(msg.rewardInfo, 0), @"^(\d+),(\d+)");
                    if (!reward.Success) continue;

                    Mail mail = new Mail();
                    mail.Type = Type.FriendMail;
                    mail.ID = msg.msgID;
                    mail.SendAt = DateTime.ParseExact(TSDKWrapper.GetString(msg.time, 0), MAIL_DATE_FORMAT, null);
                    Mail.FriendMail details = new Mail.FriendMail();
                    details.Uin = uint.Parse(TSDKWrapper.GetString(msg.uin, 0));
                    details.NickName = TSDKWrapper.GetString(msg.nickName, 0);
                    details.AvatarUrl = TSDKWrapper.GetString(msg.sketch, 0);
                    // The cast does not check the kind, so an unlisted number is kept as it
                    // stands.
                    details.Reward = (Mail.FriendMail.Type)int.Parse(reward.Groups[1].Value);
                    details.RewardAmount = int.Parse(reward.Groups[2].Value);
                    details.AdditionalText = TSDKWrapper.GetString(msg.msgContext, 0);
                    mail.FriendMailDetails = details;
                    mails.Add(mail);
                }
                catch (Exception ex)
                {
                    Logger.Log(LOG_PREFIX + ex.Message);
                }
            }
            // Newest first.
            mails.Sort((x, y) => -Nullable.Compare(x.SendAt, y.SendAt));
            return mails;
        }
    }
}
