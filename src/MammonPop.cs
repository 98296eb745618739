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
		int num = PlayerPrefsHelper.GetInt("MammonMonth", 0);
		int num1 = PlayerPrefsHelper.GetInt("MammonDay", 0);
		// Month and day are compared without the year, so the popup shows at most once per
		// calendar day.
		bool now = (num != DateTime.Now.Month ? false : num1 == DateTime.Now.Day);
		// The stored date is written only when the panel is actually shown.
		if (MammonScript.MammonData.FirstLoginPopUp != 1 || now)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			PlayerPrefsHelper.SetInt("MammonMonth", DateTime.Now.Month);
			PlayerPrefsHelper.SetInt("MammonDay", DateTime.Now.Day);
			MammonScript.Show();
		}
	}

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
			int num = (int)Helper.ToTSDKPlatform(LoginManager.CurrentPlatform);
			int num1 = ValviDorPublicDefine.CLIENTTYPE;
			mammonArgument = string.Format("uin={0}&gameid={1}&accounttype={2}&clienttype={3}&cmd={4}&openid={5}&openkey={6}&pf={7}&pfkey={8}&paytoken={9}&systemversion={10}", new object[] { LocalStorage.Uin, ValviDorPublicDefine.GAMEID, num, num1, cmd, accountInfo.OpenId, accountInfo.GetToken(Apollo.ApolloTokenType.Access).Value, accountInfo.Pf, accountInfo.PfKey, Helper.GetPayToken(accountInfo), "3.9.33" });
		}
		return mammonArgument;
	}

	private static void ProceedCgiResult(string responseContext, Action success, Action fail)
	{
		Logger.Log("ShowState [Get]");
		try
		{
			// Any missing key or wrong type in the top-level fields throws and sends the whole
			// result to the fail path.
			Dictionary<string, object> strs = (Dictionary<string, object>)MiniJSON.Json.Deserialize(responseContext);
			long now = (long)strs["Status"];
			long num = (long)strs["result"];
			Logger.Log(string.Concat(new object[] { "ShowState=", now, " result=", num, " AcceptRewardStatus=", strs["AcceptRewardStatus"] }));
			MammonDataClass mammonDataClas = new MammonDataClass()
			{
				status = now,
				result = num,
				ServerTime = (long)strs["ServiceTime"],
				BeginTime = (long)strs["BeginTime"],
				EndTime = (long)strs["EndTime"],
				ParticipantsNum = (long)strs["ParticipantsNum"],
				PlayerCheckInNum = (long)strs["PlayerCheckInNum"],
				BGStr = (string)strs["BackGroundUrl"],
				NowActivityICON = (string)strs["GiftUrl"],
				PaiHangbangICON = (string)strs["MascotUrl"],
				CanGetAwardState = (long)strs["AcceptRewardStatus"],
				ShowMascot = (long)strs["ShowMascot"],
				FirstLoginPopUp = (long)strs["FirstLoginPopUp"],
				AutoShowMammonPanel = (long)strs["ShowActivity"],
				MammonTimeCount = (long)strs["ShowMascot"],
				MammonPeriodsCount = (long)strs["PeriodNum"]
			};
			// MammonData is replaced before the marquee, reward and history parts are read, so a
			// later exception leaves the new object partly filled.
			MammonScript.MammonData = mammonDataClas;
			string[] strArrays = ((string)strs["Marquee"]).Split(new char[] { '|' });
			MammonScript.MammonData.ScrollTip = new string[strArrays.Length];
			Dictionary<int, CfgAvailableItem> mammonArguments = MyBag.Data.AllAvailableItems();
			// Each marquee entry is "name,itemId,amount". Entries with fewer than three fields, or
			// an item id absent from the bag config, leave a null slot in ScrollTip; the error is
			// caught per entry so the remaining entries still parse.
			for (int i = 0; i < strArrays.Length; i++)
			{
				try
				{
					string[] strArrays1 = strArrays[i].Split(new char[] { ',' });
					if (strArrays1.Length >= 3)
					{
						string str = strArrays1[0];
						// Player names are cut to 10 characters for the scrolling text.
						if (str.Length > 10)
						{
							str = str.Substring(0, 10);
						}
						int num1 = Convert.ToInt32(strArrays1[1]);
						string str1 = strArrays1[2];
						MammonScript.MammonData.ScrollTip[i] = string.Concat(new object[] { "恭喜  [DBBF54]", str, "[-]  累计招财  [DBBF54]", mammonArguments[num1].Name, str1, mammonArguments[num1].Unit, "[-]" });
					}
				}
				catch (Exception exception)
				{
					Logger.Log(" ERR: " + exception.Message.ToString());
				}
			}
			List<object> mammonArguments1 = strs["RewardInfo"] as List<object>;
			for (int j = 0; j < mammonArguments1.Count; j++)
			{
				Dictionary<string, object> item = mammonArguments1[j] as Dictionary<string, object>;
				// Only the reward with this item id sets the coin total; if several match, the
				// last one wins, and if none match, the total keeps its default.
				if ((long)item["ItemID"] == 40000001)
				{
					MammonScript.MammonData.NowAwardTotleCoin = (long)item["ItemCnt"];
				}
			}
			List<object> mammonArguments2 = strs["HistoryInfo"] as List<object>;
			MammonScript.MammonData.HistoryData = new MammonDataHistoryData[mammonArguments2.Count];
			for (int k = 0; k < mammonArguments2.Count; k++)
			{
				MammonScript.MammonData.HistoryData[k] = new MammonDataHistoryData();
				Dictionary<string, object> item1 = mammonArguments2[k] as Dictionary<string, object>;
				object item2 = item1["PeriodNum"];
				object item3 = item1["BeginTime"];
				object item4 = item1["EndTime"];
				object item5 = item1["BigRewardName"];
				object item6 = item1["BigRewardPerson"];
				object item7 = item1["BigRewardImageUrl"];
				object item8 = item1["BigRewardAccountType"];
				long num2 = 0;
				// A period number that does not parse leaves PeriodNum at its default.
				if (long.TryParse(string.Concat(item2, string.Empty), out num2))
				{
					MammonScript.MammonData.HistoryData[k].PeriodNum = num2;
					num2 = 0;
				}
				MammonScript.MammonData.HistoryData[k].BeginTime = string.Concat(item3, string.Empty);
				MammonScript.MammonData.HistoryData[k].Endtime = string.Concat(item4, string.Empty);
				string str2 = string.Concat(item5, string.Empty);
				string str3 = string.Concat(item6, string.Empty);
				string str4 = string.Concat(item7, string.Empty);
				MammonScript.MammonData.HistoryData[k].BigRewardName = str2;
				MammonScript.MammonData.HistoryData[k].BigRewardPerson = str3;
				if (!string.IsNullOrEmpty(str4) && !string.IsNullOrEmpty(item8.ToString()))
				{
					int num3 = Convert.ToInt32(item8);
					// A head URL without a size suffix gets "/96" for account type 1 or "/100" for
					// type 2. Other types only get a trailing slash, and URLs that already end in
					// a suffix are left unchanged.
					if (!str4.EndsWith("/96") && !str4.EndsWith("/100"))
					{
						if (!str4.EndsWith("/"))
						{
							str4 = string.Concat(str4, "/");
						}
						if (num3 == 1)
						{
							str4 = string.Concat(str4, "96");
						}
						else if (num3 == 2)
						{
							str4 = string.Concat(str4, "100");
						}
					}
				}
				MammonScript.MammonData.HistoryData[k].HeadIconURL = str4;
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
		// Success runs only after every section has parsed without an exception.
		if (success != null)
		{
			success();
		}
	}

	private void Start()
	{
		// If the state cannot be loaded, the popup destroys itself instead of showing stale data.
		MammonPop.ShowState(new Action(this.FirstLoginPopUp), () => UnityEngine.Object.Destroy(base.gameObject));
	}

	public static void ShowState(Action Success, Action fail = null)
	{
		string mammonArguments = MammonPop.GetMammonArguments("get");
		if (mammonArguments == string.Empty && fail != null)
		{
			fail();
			return;
		}
		Logger.Log("ShowState  RequestCgi  begin ##############################");
		// Both the parse-failure path and the request-failure path end in the same fail callback.
		CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/HLSJ_GodOfWealthActivity", mammonArguments, RenviNor.UnityToTSDK.Activity_Mammon, RenviNor.TSDKToUnity.RspActivity_Mammon, (string x) => MammonPop.ProceedCgiResult(x, Success, fail), () => {
			Logger.Log("RequestCgi HLSJ_GodOfWealthActivity failed.");
			if (fail != null)
			{
				fail();
			}
		});
	}
}
