namespace ZalnoMex
{
	/// <summary>
	/// Why the crossing was skipped; NONE when it was not, else the ZalnoMexMacros REASON_* codes of the crossing.
	/// </summary>
	public enum CROSS_SKIP_REASON
	{
		NONE = 0,
		REASON_NO_TRUMP = 100,
		REASON_NO_MATCH = 101,
		REASON_ALL_QUIT = 102,
	}
}
