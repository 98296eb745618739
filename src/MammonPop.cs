/*
 * Fetches the Mammon activity state from a CGI endpoint and parses the JSON reply into the shared
 * MammonScript.MammonData. On Start it shows the activity at most once per month and day.
 * ShowState builds a query string from the logged-in account, sends it, and routes the reply to
 * ProceedCgiResult. That method calls success only if parsing finishes without an exception, and
 * fail otherwise. When Start's fail path runs, or no popup is due, the component destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MammonPop : MonoBehaviour
{
	public static bool Show;

	public MammonPop()
	{
	}

	private void FirstLoginPopUp()
	{
		int storedMonth = PlayerPrefsHelper.GetInt("MammonMonth", 0);
		int storedDay = PlayerPrefsHelper.GetInt("MammonDay", 0);
		// Only month and day are compared, so the same date a year later also counts as shown; the
		// default 0 matches no real month, so a first run is never blocked.
		bool shownToday = (storedMonth != DateTime.Now.Month ? false : storedDay == DateTime.Now.Day);
		if (MammonScript.MammonData.FirstLoginPopUp != 1 || shownToday)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			// The date is saved before showing, so a second popup the same day destroys itself.
			PlayerPrefsHelper.SetInt("MammonMonth", DateTime.Now.Month);
			PlayerPrefsHelper.SetInt("MammonDay", DateTime.Now.Day);
			MammonScript.Show();
		}
	}

	/// <summary>
	/// Returns an empty string when no account info is available, which ShowState treats as
	/// failure. Otherwise it returns an 11-field query string with ids, access token, pf values and
	/// pay token.
	/// </summary>
	public static string GetMammonArguments(string cmd)
	{
		string mammonArgument;
		Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo(false);
		if (accountInfo == null)
		{
			mammonArgument = string.Empty;
		}
		else
		{
			int accountType = (int)Helper.ToTSDKPlatform(LoginManager.CurrentPlatform);
			int clientType = ValviDorPublicDefine.CLIENTTYPE;
			mammonArgument = string.Format("uin={0}&gameid={1}&accounttype={2}&clienttype={3}&cmd={4}&openid={5}&openkey={6}&pf={7}&pfkey={8}&paytoken={9}&systemversion={10}", new object[] { LocalStorage.Uin, ValviDorPublicDefine.GAMEID, accountType, clientType, cmd, accountInfo.OpenId, accountInfo.GetToken(Apollo.ApolloTokenType.Access).Value, accountInfo.Pf, accountInfo.PfKey, Helper.GetPayToken(accountInfo), "3.9.33" });
		}
		return mammonArgument;
	}

	private static void ProceedCgiResult(string responseContext, Action success, Action fail)
	{
		Logger.Log("ShowState [Get]");
		try
		{
			// A missing key or a wrong cast anywhere below, outside the per-entry marquee catch,
			// throws to the outer catch, which calls fail instead of success.
			Dictionary<string, object> json = (Dictionary<string, object>)MiniJSON.Json.Deserialize(responseContext);
			long status = (long)json["Status"];
			long result = (long)json["result"];
			Logger.Log(string.Concat(new object[] { "ShowState=", status, " result=", result, " AcceptRewardStatus=", json["AcceptRewardStatus"] }));
			MammonDataClass mammonDataClas = new MammonDataClass()
			{
				status = status,
				result = result,
				ServerTime = (long)json["ServiceTime"],
				BeginTime = (long)json["BeginTime"],
				EndTime = (long)json["EndTime"],
				ParticipantsNum = (long)json["ParticipantsNum"],
				PlayerCheckInNum = (long)json["PlayerCheckInNum"],
				BGStr = (string)json["BackGroundUrl"],
				NowActivityICON = (string)json["GiftUrl"],
				PaiHangbangICON = (string)json["MascotUrl"],
				CanGetAwardState = (long)json["AcceptRewardStatus"],
				ShowMascot = (long)json["ShowMascot"],
				FirstLoginPopUp = (long)json["FirstLoginPopUp"],
				AutoShowMammonPanel = (long)json["ShowActivity"],
				MammonTimeCount = (long)json["ShowMascot"],
				MammonPeriodsCount = (long)json["PeriodNum"]
			};
			// MammonData is replaced before the marquee and lists are parsed, so a later exception
			// leaves this partly filled object in place while fail runs.
			MammonScript.MammonData = mammonDataClas;
			string[] marqueeEntries = ((string)json["Marquee"]).Split(new char[] { '|' });
			MammonScript.MammonData.ScrollTip = new string[marqueeEntries.Length];
			Dictionary<int, CfgAvailableItem> bagItems = MyBag.Data.AllAvailableItems();
			// Each entry is "name,itemId,amount"; names are cut to 10 characters, and item name
			// and unit come from the bag data. Entries with under three fields leave their slot
			// null. A bad entry, such as an id missing from the bag, is logged and skipped without
			// failing the parse.
			for (int i = 0; i < marqueeEntries.Length; i++)
			{
				try
				{
					string[] fields = marqueeEntries[i].Split(new char[] { ',' });
					if (fields.Length >= 3)
					{
						string playerName = fields[0];
						if (playerName.Length > 10)
						{
							playerName = playerName.Substring(0, 10);
						}
						int itemId = Convert.ToInt32(fields[1]);
						string amount = fields[2];
						MammonScript.MammonData.ScrollTip[i] = string.Concat(new object[] { "恭喜  [DBBF54]", playerName, "[-]  累计招财  [DBBF54]", bagItems[itemId].Name, amount, bagItems[itemId].Unit, "[-]" });
					}
				}
				catch (Exception exception)
				{
					Logger.Log(" ERR: " + exception.Message.ToString());
				}
			}
			List<object> rewardInfo = json["RewardInfo"] as List<object>;
			// Only an entry with ItemID 40000001 sets NowAwardTotleCoin; with several matches the
			// last wins, and with none the field is not set here.
			for (int j = 0; j < rewardInfo.Count; j++)
			{
				Dictionary<string, object> item = rewardInfo[j] as Dictionary<string, object>;
				if ((long)item["ItemID"] == 40000001)
				{
					MammonScript.MammonData.NowAwardTotleCoin = (long)item["ItemCnt"];
				}
			}
			List<object> historyInfo = json["HistoryInfo"] as List<object>;
			MammonScript.MammonData.HistoryData = new MammonDataHistoryData[historyInfo.Count];
			for (int k = 0; k < historyInfo.Count; k++)
			{
				MammonScript.MammonData.HistoryData[k] = new MammonDataHistoryData();
				Dictionary<string, object> item1 = historyInfo[k] as Dictionary<string, object>;
				object periodNum = item1["PeriodNum"];
				object beginTime = item1["BeginTime"];
				object endTime = item1["EndTime"];
				object bigRewardName = item1["BigRewardName"];
				object bigRewardPerson = item1["BigRewardPerson"];
				object bigRewardImageUrl = item1["BigRewardImageUrl"];
				object bigRewardAccountType = item1["BigRewardAccountType"];
				long parsedPeriodNum = 0;
				// Concat with string.Empty turns null into "" and other values into their text, so
				// PeriodNum is set only when that text parses as a long.
				if (long.TryParse(string.Concat(periodNum, string.Empty), out parsedPeriodNum))
				{
					MammonScript.MammonData.HistoryData[k].PeriodNum = parsedPeriodNum;
					parsedPeriodNum = 0;
				}
				MammonScript.MammonData.HistoryData[k].BeginTime = string.Concat(beginTime, string.Empty);
				MammonScript.MammonData.HistoryData[k].Endtime = string.Concat(endTime, string.Empty);
				string rewardName = string.Concat(bigRewardName, string.Empty);
				string rewardPerson = string.Concat(bigRewardPerson, string.Empty);
				string headIconUrl = string.Concat(bigRewardImageUrl, string.Empty);
				MammonScript.MammonData.HistoryData[k].BigRewardName = rewardName;
				MammonScript.MammonData.HistoryData[k].BigRewardPerson = rewardPerson;
				// Unless the URL already ends in /96 or /100, a slash is added if missing, then 96
				// for account type 1 or 100 for type 2, so "abc" with type 2 becomes "abc/100". A
				// null account type throws on ToString and fails the parse.
				if (!string.IsNullOrEmpty(headIconUrl) && !string.IsNullOrEmpty(bigRewardAccountType.ToString()))
				{
					int accountType = Convert.ToInt32(bigRewardAccountType);
					if (!headIconUrl.EndsWith("/96") && !headIconUrl.EndsWith("/100"))
					{
						if (!headIconUrl.EndsWith("/"))
						{
							headIconUrl = string.Concat(headIconUrl, "/");
						}
						if (accountType == 1)
						{
							headIconUrl = string.Concat(headIconUrl, "96");
						}
						else if (accountType == 2)
						{
							headIconUrl = string.Concat(headIconUrl, "100");
						}
					}
				}
				MammonScript.MammonData.HistoryData[k].HeadIconURL = headIconUrl;
			}
		}
		catch (Exception exception1)
		{
			Exception exception = exception1;
			Logger.Log("MammonPop Error: {0}", new object[] { exception.Message });
			if (fail != null)
			{
				fail();
			}
			return;
		}
		if (success != null)
		{
			success();
		}
	}

	private void Start()
	{
		MammonPop.ShowState(new Action(this.FirstLoginPopUp), () => UnityEngine.Object.Destroy(base.gameObject));
	}

	public static void ShowState(Action Success, Action fail = null)
	{
		string mammonArguments = MammonPop.GetMammonArguments("get");
		// Without account info the request is skipped and fail runs; a failed request also routes
		// to fail.
		if (mammonArguments == string.Empty && fail != null)
		{
			fail();
			return;
		}
		Logger.Log("ShowState  RequestCgi  begin ##############################");
		CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_GodOfWealthActivity", mammonArguments, RenviNor.UnityToTSDK.Activity_Mammon, RenviNor.TSDKToUnity.RspActivity_Mammon, (string x) => MammonPop.ProceedCgiResult(x, Success, fail), () => {
			Logger.Log("RequestCgi HLSJ_GodOfWealthActivity failed.");
			if (fail != null)
			{
				fail();
			}
		});
	}
}
