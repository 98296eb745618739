using UnityEngine;

namespace ReturnBonus
{
	/// <summary>
	/// The return bonus event while it runs: its data and the adapter that talks to the server.
	/// Panel finds it with FindObjectOfType: it sits in the lobby, whose start asks the event's
	/// check and values, so Data holds them before the popup chain shows the panel.
	/// </summary>
	public class Lifetime : MonoBehaviour
	{
		public Adapter Adapter = new Adapter();

		public Data Data = new Data();

		private void Start()
		{
			Adapter.Read<Response.Check>(RenviNor.UnityToTSDK.ReqReturnBonusCheck, RenviNor.TSDKToUnity.OnNotifyReturnBonusCheck, check => Data.LeaveDays = check.leaveDays);
			Adapter.Read<Response.ConfigValues>(RenviNor.UnityToTSDK.ReqReturnBonusReadConfigValues, RenviNor.TSDKToUnity.OnNotifyReturnBonusReadConfigValues, values =>
			{
				Data.TaskBonusAmount = values.bonusAmount;
				Data.TaskRequiredGamesPerDay = values.requiredGamesPerDay;
			});
		}
	}
}
