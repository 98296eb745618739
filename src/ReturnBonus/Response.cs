using System.Runtime.InteropServices;

namespace ReturnBonus
{
	/// <summary>The server's replies for the return bonus event.</summary>
	public static class Response
	{
		/// <summary>Reply to ReqReturnBonusReadTaskStatus: one status for each of the four tasks.</summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Status
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public int[] status;
		}

		/// <summary>Reply to ReqReturnBonusCheck: the days the player was away.</summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Check
		{
			public int leaveDays;
		}

		/// <summary>Reply to ReqReturnBonusReadConfigValues: the four tasks' bonuses and the hands a
		/// day the match tasks ask.</summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ConfigValues
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public int[] bonusAmount;
			public int requiredGamesPerDay;
		}
	}
}
