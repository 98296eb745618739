namespace ZalnoMex
{
	/// <summary>
	/// Phases of a hand; the values are the ZalnoMexMacros GS_* codes (0 to 10 the base game, 100 up the find-friend mode),
	/// and the other names the client gives some of them.
	/// </summary>
	public enum GAME_STATUS
	{
		GS_NOSTART = 0,
		GS_DEAL = 1,
		GS_ORDER = 2,
		GS_ORDER_GETBENEATH = 3,
		GS_ANTIBENEATH = 4,
		GS_ANTIBENEATH_GETBENEATH = 5,
		GS_GIVE = 6,
		GS_SETTLE = 7,
		GS_CONTINUOUS = 8,
		GS_CROSS = 9,
		GS_DOUBLE = 10,
		GS_DEAL_SF = 100,
		GS_ORDER_SCORE = 101,
		GS_ORDER_TRUMP = 102,
		GS_SET_BENEATH = 103,
		GS_SET_FRIEND = 104,
		GS_GIVE_CARD_SF = 105,
		GS_SETTLE_SF = 106,
		GS_READY = GS_NOSTART,
		GS_NULL = GS_NOSTART,
		GS_NONE = GS_NOSTART,
		GS_WAITING = GS_NOSTART,
		GS_UNINITIALIZED = GS_NOSTART,
		GS_SEND_CARD = GS_DEAL,
		GS_BID = GS_ORDER,
		GS_MAIN = GS_GIVE,
	}
}
