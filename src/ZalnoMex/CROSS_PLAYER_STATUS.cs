namespace ZalnoMex
{
	/// <summary>
	/// A player's crossing status; the values are the ZalnoMexMacros STATUS_* codes of the crossing.
	/// </summary>
	public enum CROSS_PLAYER_STATUS
	{
		STATUS_UNPROCESSED = 200,
		STATUS_CROSSED = 201,
		STATUS_QUITED = 202,
	}
}
