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
	}
}
