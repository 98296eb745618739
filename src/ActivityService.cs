/*
 * Sends activity reward requests to the TSDK layer and passes the replies to the activity
 * controller. Each request registers a time-limited reply handler, sends the message, then reports
 * the claim. It also packs dotted IPv4 text into a number.
 */
using System;
using RenviNor;

public class ActivityService
{
	public enum LOGINTYPE
	{
		eLoingTypeNone,
		eLoginTypeWeixin,
		eLoginTypeQQ_OpenId,
		eLoginTypeWeixinGuest,
		eLoginTypeQQ_PC
	}

	private static TSDKWrapper.TSDKHandler<T2UMsgActivityAward> awardHandler;

	private static Action successCallback;

	private static Action failureCallback;

	public ActivityService()
	{
	}

	public static uint IP2Int(string ipStr)
	{
		string[] strs = ipStr.Split(new char[] { '.' });
		uint num = 4294967040 | uint.Parse(strs[3]);
		num = num & 4294902015 | uint.Parse(strs[2]) << 8;
		num = num & 4278255615 | uint.Parse(strs[1]) << 16;
		num = num & 16777215 | uint.Parse(strs[0]) << 24;
		return num;
	}

	public void TakeAward(int missionID, int activityId)
	{
		// The handler is registered before the send so it is in place when the reply comes; its
		// second callback routes to OnRecvFailure.
		GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgActivityAward>(TSDKToUnity.RspActivityReward, (int x, T2UMsgActivityAward message) => Singleton<ActivityController>.Instance.OnRecvTakeAward(message), () => Singleton<ActivityController>.Instance.OnRecvFailure(), 8);
		U2TMsgGetActivityAward u2TMsgActivityAward = new U2TMsgGetActivityAward()
		{
			cmdId = (int)UnityToTSDK.ReqActivityReward,
			iMissionID = missionID,
			iConfigID = activityId,
			clientVersion = Ver0.Current.VersionCode
		};
		GameManager.GetTsdkManager().OnRenviNor(u2TMsgActivityAward);
		ValviDor.Report.UserBehavior.ActivityRewardReport(activityId);
	}

	public void TakeLuckActivityAward(int missionID, int activityId, string itemlist, Action<int> successed)
	{
		// Same flow as TakeAward, but the reply goes to OnRecvLuckTaskAward along with the
		// caller's callback.
		GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgActivityAward>(TSDKToUnity.RspActivityReward, (int x, T2UMsgActivityAward message) => Singleton<ActivityController>.Instance.OnRecvLuckTaskAward(message, successed), () => Singleton<ActivityController>.Instance.OnRecvFailure(), 8);
		// A null itemlist throws here, after the handler is registered but before anything is
		// sent; nItemListLen counts characters, not bytes.
		U2TMsgGetActivityAward u2TMsgActivityAward = new U2TMsgGetActivityAward()
		{
			cmdId = (int)UnityToTSDK.ReqActivityReward,
			iMissionID = missionID,
			iConfigID = activityId,
			clientVersion = Ver0.Current.VersionCode,
			nItemListLen = itemlist.Length,
			szItemList = TSDKWrapper.GetBytes(itemlist, 2048)
		};
		GameManager.GetTsdkManager().OnRenviNor(u2TMsgActivityAward);
		ValviDor.Report.UserBehavior.ActivityRewardReport(activityId);
	}
}
