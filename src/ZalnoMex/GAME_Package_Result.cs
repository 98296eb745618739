namespace ZalnoMex
{
	/// <summary>
	/// Result codes of a table answer such as sitting down; the callers compare them with plain int
	/// codes, 0 being success.
	/// </summary>
	public class GAME_Package_Result
	{
		public const int GMPR_SUCCEED = 0;
	}
}
