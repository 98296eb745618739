using System;

namespace ReturnBonus
{
	/// <summary>
	/// Talks to the server for the return bonus event through TSDK messages; each callback gets
	/// back the context it was given, and the reply (null on timeout).
	/// </summary>
	public class Adapter
	{
		private const string LOGPREFIX = "Return Bonus, Adpt: ";

		public void ReadStatus(Action<object, object> onSuccess, Action<object, object> onFailure, object context, float timeout)
		{
			GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<Response.Status>(
				RenviNor.TSDKToUnity.OnNotifyReturnBonusReadTaskStatus,
				(len, message) =>
				{
					Logger.Log(LOGPREFIX + "read status OK.");
					if (onSuccess != null) { onSuccess(context, message); }
				},
				() =>
				{
					Logger.Log(LOGPREFIX + "read status FAILED.");
					if (onFailure != null) { onFailure(context, null); }
				},
				(int)timeout
			);

			RenviNor.U2TMsgCommon msg = new RenviNor.U2TMsgCommon();
			msg.cmdId = (int)RenviNor.UnityToTSDK.ReqReturnBonusReadTaskStatus;
			GameManager.GetTsdkManager().OnRenviNor(msg);
		}

		// Sends request and hands its reply (T, once) to onReply.
		public void Read<T>(RenviNor.UnityToTSDK request, RenviNor.TSDKToUnity reply, Action<T> onReply)
		{
			GameManager.GetTsdkManager().RegisterMessageHandler<T>(reply, true, (len, message) => onReply(message));
			RenviNor.U2TMsgCommon msg = new RenviNor.U2TMsgCommon();
			msg.cmdId = (int)request;
			GameManager.GetTsdkManager().OnRenviNor(msg);
		}
	}
}
