namespace ZalnoMex
{
	/// <summary>
	/// Why the crossing was skipped; NONE when it was not, else the ZalnoMexMacros REASON_* codes of the crossing
	/// (REASON_NO_TRUMP, REASON_NO_MATCH, REASON_ALL_QUIT) under the client's names.
	/// </summary>
	public enum CROSS_SKIP_REASON
	{
		NONE = 0,
		REASON_CHALLENGE = 100,
		REASON_SKIPPED = 101,
		REASON_ALL_QUIT = 102,
	}
}
