/*
 * Connects mail to the TSDK layer for system mail. Fetch and ReadMail register a timed reply
 * handler with the TSDK manager, then send a request message. Receive instead calls the mail's own
 * CGI URL through CGIManager. Results reach onSuccess, or onFailure with the result code or null
 * when no usable code exists. Fetched messages become Mail objects, are filtered, and are sorted
 * newest first.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;

namespace Mail2
{
	public static class SystemAdapter
	{
		private const string LOG_PREFIX = "Mail2 Adpt(S): ";
		private const int TSDK_SYSTEM_MAIL_CODE = 24302; // gamecode for system mail in TSDK
		private const string SYSTEM_MAIL_DATE_FORMAT = "yyyy-M-d-H:m:s";
		private const int TIMEOUT = 15; // timeout for TSDKWrapper.RegisterMessageHandlerWithTimeLimit

		/// <summary>
		/// The handler is registered before the request below is sent, so it is in place for the
		/// reply. A non-zero result reaches onFailure as the code, while the timeout branch passes
		/// null.
		/// </summary>
		public static void Fetch(Action<List<Mail>> onSuccess, Action<int?> onFailure)
		{
			//receive TSDK MsgMailInfo Message 
			GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgMailInfo>(RenviNor.TSDKToUnity.RspMailInfo, (ILen, message) =>
            {
				if (message.result == 0)
				{
					Logger.Log(LOG_PREFIX + "Fetch OK. ({0} mails)", message.msgNum);
                    List<Mail> mails = T2UMessage_To_MailList(message);
					onSuccess(mails);
				}
				else
				{
                    Logger.Log(LOG_PREFIX + "Fetch failed. ({0})", message.result);
					onFailure(message.result);
				}
            }, () =>
            {
                Logger.Log(LOG_PREFIX + "Fetch failed.");
				onFailure(null);
            }, TIMEOUT);

            Logger.Log(LOG_PREFIX + "Fetching system mail.");
            RenviNor.U2TMsgMailType sysMailTypeResult = new RenviNor.U2TMsgMailType();
            sysMailTypeResult.cmdId = (int)RenviNor.UnityToTSDK.GetMailInfo;
            sysMailTypeResult.mailType = TSDK_SYSTEM_MAIL_CODE;
            GameManager.GetTsdkManager().OnRenviNor(sysMailTypeResult);
		}

		public static void Receive(Mail mail, Action<Mail> onSuccess, Action<int?> onFailure)
		{
			Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo(false);
			if (accountInfo == null)
			{
                Alert.ShowLoginTokenExpiredAlert();
				return;
			}
			// The stored URL is a template. Each Replace swaps every occurrence of its placeholder
			// and leaves the text unchanged if that placeholder is absent. The log prints the
			// stored template.
			string CGI = mail.SystemMailDetails.CgiUrl;
			CGI = CGI.Replace("$GroupMsgID$", mail.ID.ToString());
			CGI = CGI.Replace("$pf$", accountInfo.Pf);
			CGI = CGI.Replace("$paytoken$", Helper.GetPayToken(accountInfo));
			CGI = CGI.Replace("$pfkey$", accountInfo.PfKey);
            Logger.Log("Receive() cgi = " + mail.SystemMailDetails.CgiUrl);
			
			// No body is sent, since all parameters travel in the substituted URL.
			CGIManager.RequestCgi(CGIType.NONE, CGI, string.Empty, 
            RenviNor.UnityToTSDK.SendSMailReaded, RenviNor.TSDKToUnity.RspSMailReaded,
            delegate (string response)
            {
                try
                {
                    Dictionary<string, object> responseDict = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
                    // A reply that is not a JSON object, or that lacks a result key, throws and is
                    // reported by the catch as onFailure(null).
                    int result = Convert.ToInt32(responseDict["result"]);
                    if (result == 0)
                    {
                        onSuccess(mail);
                    }
                    else if (result == 501018)
                    {
                        // For this code neither callback runs, and the alert alone handles it.
                        Alert.ShowLoginTokenExpiredAlert();
                    }
                    else
                    {
                        onFailure(result);
                    }
                }
                catch (Exception e)
                {
                    Logger.Log(LOG_PREFIX + "Receive parsing error ({0})", e.Message);
                    onFailure(null);
                }
            },
            delegate ()
            {
                onFailure(null);
            });
		}

		public static void ReadMail(Mail mail, Action<Mail> onSuccess, Action<int?> onFailure)
		{
			Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo(false);
			if (accountInfo == null)
			{
				Alert.ShowLoginTokenExpiredAlert();
				return;
			}
			
			GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgMailReaded>(RenviNor.TSDKToUnity.RspTextMailRead, (ILen, message) =>
            {
				if (message.result == 0)
				{
					onSuccess(mail);
                }
                else if (message.result == 501018)
                {
                    Alert.ShowLoginTokenExpiredAlert();
                }
                else
                {
					Logger.Log(LOG_PREFIX + "ReadMail failed. message.result={0}", message.result);
					onFailure(message.result);
				}
            }, () =>
            {
				Logger.Log(LOG_PREFIX + "ReadMail failed.");
                onFailure(null);
            }, TIMEOUT);

			Logger.Log(LOG_PREFIX + "Read system mail.");
            RenviNor.U2TMsgMailRead mailRead = new RenviNor.U2TMsgMailRead();
            mailRead.cmdId = (int)RenviNor.UnityToTSDK.SendTextMailRead;
            mailRead.transparentLen = 0;
            // No transparent data is sent. Only the first ID slot is filled, with msgNum set to 1,
            // so one mail is marked read.
            mailRead.szTransparent = new byte[256];
            mailRead.msgNum = 1;
            mailRead.msgID = new int[30];
            mailRead.msgID[0] = mail.ID;
            mailRead.resever = 0;
            GameManager.GetTsdkManager().OnRenviNor(mailRead);
		}

		private static List<Mail> T2UMessage_To_MailList(RenviNor.T2UMsgMailInfo message)
		{
			List<Mail> mails = new List<Mail>(message.msgNum);

			for (int i = 0; i < message.msgNum; i++)
			{
				// Each entry is converted in its own try. A bad date, a non-numeric button type or
				// action, or a count beyond msg then skips only that entry.
				try {
					Mail mail = new Mail();
					mail.Type = Type.SystemMail;
					mail.ID = message.msg[i].msgID;
					// A null provider means the current culture is used, and the format accepts
					// one-digit month, day, hour, minute and second fields.
					mail.SendAt = DateTime.ParseExact(TSDKWrapper.GetString(message.msg[i].time, 0), SYSTEM_MAIL_DATE_FORMAT, null);

					Mail.SystemMail details = new Mail.SystemMail();
					details.NickName = TSDKWrapper.GetString(message.msg[i].nickName, 0);
					details.Text = TSDKWrapper.GetString(message.msg[i].msgContext, 0);
					details.CgiUrl = TSDKWrapper.GetString(message.msg[i].btnCgiURL, 0);
					details.BtnShowType = int.Parse(TSDKWrapper.GetString(message.msg[i].btnShowType, 0));
					details.Action = int.Parse(TSDKWrapper.GetString(message.msg[i].action, 0));
					string rewards_str = TSDKWrapper.GetString(message.msg[i].rewardInfo, 0);
					Helpers.ParseRewardInfoString(rewards_str, out details.Reward, out details.RewardItemID, out details.RewardAmount);
					mail.SystemMailDetails = details;

					// An entry is kept only if its action is 1 or it carries a recognised reward.
					// Other entries are dropped without a log line.
					if (mail.SystemMailDetails.Action != 1 && mail.SystemMailDetails.Reward == Item.Type.NotSpecified) continue;

					mails.Add(mail);
				} catch (Exception ex)
				{
					Logger.Log(LOG_PREFIX+ex.Message);	
					continue;
				}
			}

			mails.Sort(Helpers.Comparer);

			return mails;
		}

		private static class Helpers
		{
			public static void ParseRewardInfoString(string infostr, out Item.Type type, out int item_id, out int amount)
			{
				try {
					// Reads two comma-separated integers at the start, each with an optional
					// minus, and ignores the rest. "1001,5;x" gives item 1001 and amount 5.
					Match match = Regex.Match(infostr, @"^((?:\-|)\d+),((?:\-|)\d+)");
					if (!match.Success) throw new InvalidOperationException();

					item_id = int.Parse(match.Groups[1].Value);
					amount = int.Parse(match.Groups[2].Value);

					var items = MyBag.Data.AllAvailableItems();
					if (items.ContainsKey(item_id))
					{
						type = items[item_id].Type;
					}
					else if (item_id == 0)
					{
						// Item ID 0 becomes the first available diamond item in dictionary order.
						// With no diamond item the parse fails.
						var diamonds = MyBag.Data.AllAvailableItems(Item.Type.Diamond);
						if (diamonds.Count >= 1)
						{
							type = Item.Type.Diamond;
							item_id = diamonds.Keys.First();
						}
						else
						{
							throw new InvalidOperationException();
						}
					}
					else
					{
						throw new InvalidOperationException();
					}
				} catch (InvalidOperationException) {
					// Every failure ends with no type, ID 0 and amount 0. Only
					// InvalidOperationException is caught here, so an int.Parse overflow reaches
					// the caller's per-entry catch.
					type = Item.Type.NotSpecified;
					item_id = 0;
					amount = 0;
				}
			}

			public static int Comparer(Mail x, Mail y)
			{
				// A missing send time counts as DateTime.MinValue, so undated mails sort after all
				// dated ones.
				DateTime date1 = x.SendAt ?? default(DateTime);
				DateTime date2 = y.SendAt ?? default(DateTime);

				int result = DateTime.Compare(date1, date2);

				if (result == 0)
				{
					result = x.ID.CompareTo(y.ID);
				}

				// Negation makes the order descending. If x is earlier than y, Compare gives -1,
				// this returns 1, and y comes first. Equal times put the higher ID first.
				return -result;
			}
		}
	}
}
