/*
 * Declares integer constants for command codes, game states, result and reason codes, TLV keys and
 * size limits, a metadata class that returns fixed identifiers, and CardInfo, a serializable
 * record of a count plus up to 25 short card values. CardInfo moves between byte buffers through
 * the tsf4g TDR library. pack writes the count and then that many 16-bit values, unpack reads them
 * back and checks the count against 0..25, and load reads the count and then a fixed block of 25
 * values. Each byte-array overload checks the buffer, wraps it in a TdrWriteBuf or TdrReadBuf and
 * delegates to the buffer-based overload, which does the field work. visualize renders the same
 * fields as text.
 */
namespace ZalnoMex
{
	// Macros
	public class ZalnoMexMacros
	{
        /// <summary>
        /// Every member is a public const int, so the C# compiler copies each value into any code
        /// that references it. Changing a value here takes effect elsewhere only after that code is
        /// rebuilt.
        /// </summary>
        public const int MAX_ALL_ROOM_CONFIG_NUMBER = 40;
        /// <summary>
        /// This group is built from multiples of 13: 13, 26 and 39 are 1, 2 and 3 times 13. The
        /// three-card values 81 and 108 are three times the double values 27 and 36.
        /// </summary>
        public const int ORDER_VALUE_SIGLE_NORMAL = 13;
        public const int ORDER_VALUE_DOUBLE_NORMAL = 26;
        public const int ORDER_VALUE_THREE_NORMAL = 39;
        public const int ORDER_VALUE_DOUBLE_SMALLJOKE = 27;
        public const int ORDER_VALUE_DOUBLE_BIGJOKE = 36;
        public const int ORDER_VALUE_THREE_SMALLJOKE = 81;
        public const int ORDER_VALUE_THREE_BIGJOKE = 108;
        /// <summary>
        /// Equal to MAX_CARDS_NUM_PER_PLAYER below. CardInfo hard-codes the same 25 as its array
        /// bound and does not refer to either constant, so changing this value does not resize
        /// CardInfo.
        /// </summary>
        public const int MAX_CARD_NUM_PER_PLAYER = 25;
        public const int SJ_PLAYER_NUM = 4;
        public const int MAX_ITEM_NUMBER = 20;
        public const int MAX_URL_LENGTH = 1024;
        public const int MAX_CONTINUOUS_EVNET_NUMBER = 10;
        public const int SETTLE_REASON_MODULO = 1000;
        /// <summary>
        /// Request codes fall in a low range up to 132 and a second range from 1000 for the _SF
        /// commands, and notify codes are split the same way. A request and a notify can therefore
        /// share a number: 1000 is both CMD_REQUEST_ORDER_SCORE and CMD_NOTIFY_SEND_CARDS_SF, and
        /// 127 is both CMD_REQUEST_QUIT_CROSS and CMD_NOTIFY_QUIT_CROSS. A code has to be read
        /// together with its direction.
        /// </summary>
        public const int CMD_REQUEST_DEFAULT = 0;
        public const int CMD_REQUEST_BASE_INFO = 10;
        public const int CMD_REQUEST_DEAL_FINISH = 28;
        public const int CMD_REQUEST_SET_BENEATH = 30;
        public const int CMD_REQUEST_TRUST_ON_GIVE_CARDS = 32;
        public const int CMD_REQUEST_GIVE_CARDS = 33;
        public const int CMD_REQUEST_ORDER = 37;
        public const int CMD_REQUEST_EXIT = 44;
        public const int CMD_REQUEST_EXIT_ANSWER = 46;
        public const int CMD_REQUEST_SETCARD = 48;
        public const int CMD_REQUEST_UPDATEVIEWOPITION = 49;
        public const int CMD_REQUEST_AUTOEXIT = 53;
        public const int CMD_REQUEST_BUYITEM = 55;
        public const int CMD_REQUEST_PLAYERITEM = 57;
        public const int CMD_REQUEST_LIANJU_READY = 60;
        public const int CMD_REQUEST_EXIT_SAVE = 62;
        public const int CMD_REQUEST_NEXT_ANTIBENEATH = 66;
        public const int CMD_REQUEST_QUITEANTI = 68;
        public const int CMD_REQUEST_CHAT = 101;
        public const int CMD_REQUEST_SCENE_TABLE = 103;
        public const int CMD_REQUEST_TRUST = 113;
        public const int CMD_REQUEST_STARTNUM_ERROR = 123;
        public const int CMD_REQUEST_QUIT_CONTINUOUS = 124;
        public const int CMD_REQUEST_REPORT_CLINET_INFO = 125;
        public const int CMD_REQUEST_CARDS_RECORD = 126;
        public const int CMD_REQUEST_QUIT_CROSS = 127;
        public const int CMD_REQUEST_SET_CROSS = 128;
        public const int CMD_REQUEST_DOUBLE = 129;
        public const int CMD_REQUEST_END_GAME = 130;
        public const int CMD_REQUEST_VOTE = 131;
        public const int CMD_REQUEST_KICK_PLAYER = 132;
        public const int CMD_REQUEST_ORDER_SCORE = 1000;
        public const int CMD_REQUEST_QUIT_ORDER_SCORE = 1001;
        public const int CMD_REQUEST_ORDER_TRUMP = 1002;
        public const int CMD_REQUEST_SET_BENEATH_SF = 1003;
        public const int CMD_REQUEST_SET_FRIEND = 1004;
        public const int CMD_REQUEST_DOUBLE_SF = 1005;
        public const int CMD_REQUEST_GIVE_CARD_SF = 1006;
        public const int CMD_REQUEST_BASE_INFO_SF = 1007;
        public const int CMD_REQUEST_TRUST_SF = 1008;
        public const int CMD_REQUEST_TRUST_ON_GIVE_CARDS_SF = 1009;
        /// <summary>
        /// Some notify codes sit one above the matching request: BASE_INFO is 10 and 11, GIVE_CARDS
        /// 33 and 34, EXIT 44 and 45, CHAT 101 and 102. Others do not: ORDER is 37 and 40, and
        /// SET_CROSS is 128 for both. So one code cannot be derived from the other by arithmetic.
        /// </summary>
        public const int CMD_NOTIFY_DEFAULT = 0;
        public const int CMD_NOTIFY_BASE_INFO = 11;
        public const int CMD_NOTIFY_REPLAY_INFO = 12;
        public const int CMD_NOTIFY_WATCHER_INFO = 13;
        public const int CMD_NOTIFY_USER_READY = 14;
        public const int CMD_NOTIFY_LOCKMONEY = 15;
        public const int CMD_NOTIFY_GAMESTART = 16;
        public const int CMD_NOTIFY_GAMEFINISH = 17;
        public const int CMD_NOTIFY_FIRSTSENDCARDS = 18;
        public const int CMD_NOTIFY_FORCEQUIT = 27;
        public const int CMD_NOTIFY_SHOW_BENEATH = 29;
        public const int CMD_NOTIFY_SET_BENEATH_CONFIRM = 31;
        public const int CMD_NOTIFY_GIVE_CARDS = 34;
        public const int CMD_NOTIFY_MONEY_SCORE = 35;
        public const int CMD_NOTIFY_NEW_ROUND = 36;
        public const int CMD_NOTIFY_SETTING_LIMITE = 39;
        public const int CMD_NOTIFY_ORDER = 40;
        public const int CMD_NOTIFY_SHOW_LASTROUND = 41;
        public const int CMD_NOTIFY_SHOW_CURROUND = 42;
        public const int CMD_NOTIFY_SHOW_MESSAGE = 43;
        public const int CMD_NOTIFY_EXIT = 45;
        public const int CMD_NOTIFY_EXIT_ANSWER = 47;
        public const int CMD_NOTIFY_AUTOSTARTGAME = 50;
        public const int CMD_NOTIFY_ESCAPLE = 51;
        public const int CMD_NOTIFY_SERVER_GAME_END = 52;
        public const int CMD_NOTIFY_ITEMINFO = 54;
        public const int CMD_NOTIFY_BUYITEM = 56;
        public const int CMD_NOTIFY_PLAYERITEM = 58;
        public const int CMD_NOTIFY_OK_FOR_READY = 59;
        public const int CMD_NOTIFY_SET_SHUAI_FAILE = 61;
        public const int CMD_NOTIFY_EXIT_SAVE = 63;
        public const int CMD_NOTIFY_TRUST = 64;
        public const int CMD_NOTIFY_ANTI_BENEATH = 65;
        public const int CMD_NOTIFY_GIVE = 67;
        public const int CMD_NOTIFY_QUITE_ANTI = 69;
        public const int CMD_REFRESH_BASE_INFO = 70;
        public const int CMD_NOTIFY_CURRENT_CARDINFO = 71;
        public const int CMD_NOTIFY_STARTNUM_ERROR = 72;
        public const int CMD_NOTIFY_SCENE_INFO = 80;
        public const int CMD_NOTIFY_RCMDCONDITION = 81;
        public const int CMD_NOTIFY_CURRCMDURL = 82;
        public const int CMD_NOTIFY_CHAT = 102;
        public const int CMD_NOTIFY_SCENE_TABLE = 104;
        public const int CMD_NOTIFY_ALL_JULE_JIFEN = 108;
        public const int CMD_NOTIFY_ANTIBENEATH_START = 109;
        public const int CMD_NOTIFY_CONTINUOUS_EVENT = 110;
        public const int CMD_NOTIFY_CLIENT_MSG = 111;
        public const int CMD_NOTIFY_CARDS_RECORD = 112;
        public const int CMD_NOTIFY_CROSS_START = 126;
        public const int CMD_NOTIFY_QUIT_CROSS = 127;
        public const int CMD_NOTIFY_SET_CROSS = 128;
        public const int CMD_NOTIFY_MEET_AGAIN_TIME = 129;
        public const int CMD_NOTIFY_DOUBLE_SECTION_START = 130;
        public const int CMD_NOTIFY_DOUBLE_RESULT = 131;
        public const int CMD_NOTIFY_PRIVATE_ROOM_SETTLE_RESULT = 132;
        public const int CMD_NOTIFY_REQUEST_END_GAME = 133;
        public const int CMD_NOTIFY_VOTE_RESULT = 134;
        public const int CMD_NOTIFY_KICK_PLAYER = 135;
        public const int CMD_NOTIFY_ROOM_CLOSE = 136;
        public const int CMD_NOTIFY_ROOM_OWNER_CHANGE = 137;
        public const int CMD_NOTIFY_ROOM_INFO = 138;
        public const int CMD_NOTIFY_ENTER_PLAYER_SCORE = 139;
        public const int CMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT = 140;
        public const int CMD_NOTIFY_SMALL_ROOM_INFO = 141;
        public const int CMD_NOTIFY_SETTLE_CONFIG = 142;
        public const int CMD_NOTIFY_CHUANG_GUAN_LACK_BEAN = 143;
        public const int CMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE = 144;
        public const int CMD_NOTIFY_SEND_CARDS_SF = 1000;
        public const int CMD_NOTIFY_ORDER_SCORE_START = 1001;
        public const int CMD_NOTIFY_ORDER_SCORE = 1002;
        public const int CMD_NOTIFY_QUIT_ORDER_SCORE = 1003;
        public const int CMD_NOTIFY_ORDER_TRUMP_START = 1004;
        public const int CMD_NOTIFY_ORDER_TRUMP = 1005;
        public const int CMD_NOTIFY_SET_BENEATH_START = 1006;
        public const int CMD_NOTIFY_SET_BENEATH_SF = 1007;
        public const int CMD_NOTIFY_SET_FRIEND_START = 1008;
        public const int CMD_NOTIFY_SET_FRIEND = 1009;
        public const int CMD_NOTIFY_DOUBLE_SECTION_START_SF = 1010;
        public const int CMD_NOTIFY_DOUBLE_RESULT_SF = 1011;
        public const int CMD_NOTIFY_GIVE_CARD_SF_START = 1012;
        public const int CMD_NOTIFY_GIVE_CARD_SF = 1013;
        public const int CMD_NOTIFY_ADD_SCORE_SF = 1014;
        public const int CMD_NOTIFY_FRIEND_APPEAR_SF = 1015;
        public const int CMD_NOTIFY_SETTLE_RESULT_SF = 1016;
        public const int CMD_NOTIFY_REPLAY_INFO_SF = 1017;
        public const int CMD_NOTIFY_TRUST_SF = 1018;
        public const int CMD_NOTIFY_SETTLE_CONFIG_SF = 1019;
        public const int CMD_NOTIFY_ORDER_SCORE_REWARD_SF = 1020;
        public const int SCEI_NOTIFY_BEANS_LACK = 1;
        public const int SCEI_NOTIFY_PLAYER_ESCAPE = 2;
        public const int SCEI_NOTIFY_GAME_OVER = 3;
        public const int SCEI_NOTIFY_CONTINUOUS_INFO = 4;
        public const int SJSR_NORMAL = 1;
        public const int SJSR_LESS_BEANS = 2;
        public const int SJSR_REACH_MAX_LIMIT = 3;
        public const int SJMS_NORMAL = 0;
        public const int SJMS_SELF_TRUST_REACH_LIMIT = 1;
        public const int SJMS_PARTNER_TRUST_REACH_LIMIT = 2;
        /// <summary>
        /// These three reasons start at 100, while REASON_NORMAL_DOUBLE through REASON_LACK_DONER
        /// use 0, 1, 2 and 10, so the two reason groups do not overlap in value.
        /// </summary>
        public const int REASON_NO_TRUMP = 100;
        public const int REASON_NO_MATCH = 101;
        public const int REASON_ALL_QUIT = 102;
        public const int GIVE_TYPE_FIRST = 0;
        public const int GIVE_TYPE_SMALLER = 1;
        public const int GIVE_TYPE_BIGGER = 2;
        public const int GIVE_TYPE_KILL = 3;
        public const int RATIO_NONE_DOUBLE = 1;
        public const int RATIO_NORMAL_DOUBLE = 2;
        public const int RATIO_SUPER_DOUBLE = 4;
        /// <summary>
        /// Several RESULT_ groups reuse the same numbers. 0 is both RESULT_SUCC and RESULT_NO_WIN,
        /// and 1 is RESULT_LACK_DONER, RESULT_BANKER_WIN and RESULT_CONTINUE. A bare result value
        /// only maps to one constant when the reader knows which group it expects.
        /// </summary>
        public const int RESULT_SUCC = 0;
        public const int RESULT_LACK_DONER = 1;
        public const int RESULT_INVALID_RATIO = 2;
        public const int RESULT_HAS_DOUBLED = 3;
        public const int RESULT_COST_CARD_FAIL = 4;
        public const int REASON_NORMAL_DOUBLE = 0;
        public const int REASON_SERVER_DISABLE = 1;
        public const int REASON_LOW_VERSION = 2;
        public const int REASON_LACK_DONER = 10;
        public const int RESULT_NO_WIN = 0;
        public const int RESULT_BANKER_WIN = 1;
        public const int RESULT_NONBANKER_WIN = 2;
        /// <summary>
        /// Game states come in two runs, 0 to 10 and 100 to 106 for the _SF states. A range check
        /// on a state has to allow both runs to cover every constant here.
        /// </summary>
        public const int GS_NOSTART = 0;
        public const int GS_DEAL = 1;
        public const int GS_ORDER = 2;
        public const int GS_ORDER_GETBENEATH = 3;
        public const int GS_ANTIBENEATH = 4;
        public const int GS_ANTIBENEATH_GETBENEATH = 5;
        public const int GS_GIVE = 6;
        public const int GS_SETTLE = 7;
        public const int GS_CONTINUOUS = 8;
        public const int GS_CROSS = 9;
        public const int GS_DOUBLE = 10;
        public const int GS_DEAL_SF = 100;
        public const int GS_ORDER_SCORE = 101;
        public const int GS_ORDER_TRUMP = 102;
        public const int GS_SET_BENEATH = 103;
        public const int GS_SET_FRIEND = 104;
        public const int GS_GIVE_CARD_SF = 105;
        public const int GS_SETTLE_SF = 106;
        public const int emJMPSCENE_NOMONEY = 1;
        public const int emJMPSCENE_TOOMUCHMONEY = 2;
        public const int emJMPSCENE_RECOMMEND = 3;
        public const int PRER_NOT_END = 0;
        public const int PRER_ROUND_END = 1;
        public const int PRER_TIME_END = 2;
        public const int PRER_VOTE_END = 3;
        public const int PRER_WAIT_TIME_END = 4;
        public const int PRER_OWNER_EXIT = 5;
        public const int PRER_ROOM_EMPTY = 6;
        public const int VOTE_RESUTL_NOT_AGREE = 0;
        public const int VOTE_RESUTL_AGREE = 1;
        public const int VOTE_RESUTL_UNVOTE = 2;
        public const int KICK_RESUTL_SUCC = 0;
        public const int KICK_RESUTL_NOT_OWNER = 1;
        public const int KICK_RESUTL_ERROR_PARA = 2;
        public const int KICK_RESUTL_ERROR_STATUS = 3;
        public const int RESULT_CONTINUE = 1;
        public const int RESULT_CHUANG_GUAN_FAIL = 2;
        public const int RESULT_CHUANG_GUAN_SUCC = 3;
        public const int MAX_TLV_NUM = 16;
        public const int MAX_CARDS_NUM_PER_PLAYER = 25;
        public const int MAX_TRANS_BUFFER_LEN = 128;
        public const int MAX_GAME_RECORD_NUM = 60;
        public const int CROSS_CARD_NUMBER = 5;
        /// <summary>
        /// Upstream TLV keys are 1 to 3 and downstream keys start at 10000, with a second
        /// downstream run at 20000. Among these constants, the direction of a key can be told from
        /// its value alone.
        /// </summary>
        public const int EM_UP_TLV_DEFAULT_KEY = 1;
        public const int EM_UP_TLV_REPORT_CAPABILITY = 2;
        public const int EM_UP_TLV_SO_CHOOSE_GIVE_CARDS = 3;
        public const int EM_DOWN_TLV_TRUST_INFO = 10000;
        public const int EM_DOWN_TLV_NOTIFY_PLAY_TIMEOUT = 10001;
        public const int EM_DOWN_TLV_NOTIFY_PARTNER_MEET_AGAIN = 10002;
        public const int EM_DOWN_TLV_NOTIFY_GAME_RECORDS = 10003;
        public const int EM_DOWN_TLV_NOTIFY_CARDS_RECORDS = 10004;
        public const int EM_DOWN_TLV_CROSS_REPLAY_INFO = 10005;
        public const int EM_DOWN_TLV_DOUBLE_REPLAY_INFO = 10006;
        public const int EM_DOWN_TLV_CONTINUOUS_REPLAY_INFO = 10007;
        public const int EM_DOWN_TLV_NOTIFY_ROUNDID = 10008;
        public const int EM_DOWN_TLV_NOTIFY_SETTLE_CONFIG = 10009;
        public const int EM_DOWN_TLV_CHUANG_GUAN_INFO = 10010;
        public const int EM_DOWN_TLV_ORDER_SCORE_REPLAY_INFO = 20000;
        public const int EM_DOWN_TLV_SET_FRIEND_REPLAY_INFO = 20001;
        public const int STAGE_GIVE_CARDS = 101;
        public const int STAGE_RECEIVE_CARDS = 102;
        public const int STAGE_CROSS_FINISH = 103;
        public const int STAGE_CROSS_QUIT = 104;
        public const int STATUS_UNPROCESSED = 200;
        public const int STATUS_CROSSED = 201;
        public const int STATUS_QUITED = 202;
        public const int STATUS_WAIT_PAY = 1;
        public const int STATUS_WAIT_NEXT_ROUND = 2;
        /// <summary>
        /// The EMCC values are distinct powers of two, so several can be held in one int with
        /// bitwise OR and tested with AND. For example, 2 | 4 = 6 carries both
        /// EMCC_PLAYTIME_ADAPTIVE and EMCC_SUPPORT_DOUBLE.
        /// </summary>
        public const int EMCC_INVALID = 1;
        public const int EMCC_PLAYTIME_ADAPTIVE = 2;
        public const int EMCC_SUPPORT_DOUBLE = 4;
        public const int EMCC_SUPPORT_REMEMBER_CARD = 8;

    }

	// Meta infomation
    public class MetaLib
    {
        /// <summary>
        /// All four accessors return literals and compute nothing at runtime. getMd5Sum returns a
        /// stored string and does not hash any data.
        /// </summary>
        public static int getVersion() { return 1; }
        public static string getName() { return "ZalnoMex"; }
        public static string getMd5Sum() { return "e9d6f91d721df60ac647eccae17797aa"; }
        public static string getTdrVersion() { return "2.6.11, build at 20140627"; }
    }


	// Structs

	public class CardInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so the cutVer normalization in pack, unpack and
		/// load always settles on 1. A cutVer of 0 becomes 1, 1 stays 1, and any larger request is
		/// lowered to 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Cards starts with 25 entries, the largest count pack and unpack accept. pack can then
		/// serialize any in-range count without the array-conflict error, and load can fill all 25
		/// slots in place.
		/// </summary>
		public CardInfo ( )
		{
			Cards = new short[25];
		}

		/// <summary>
		/// There are no fields to reset here. construct leaves nCardsLength and Cards as they are
		/// and always reports TDR_NO_ERROR.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct ( )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return __ret;
		}

		/// <summary>
		/// Rejects a null or empty buffer, or a size larger than the array, then packs through a
		/// TdrWriteBuf bounded by size. buffer and usedSize are assigned only when packing
		/// succeeds, so after a failure usedSize keeps whatever value the caller passed in.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack (ref destBuf, cutVer);
			if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count is written before its range checks. A count outside 0..25, or larger than
			// Cards, therefore fails with its two bytes already in destBuf.
			__ret = destBuf.writeInt16 (nCardsLength);
			if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return __ret;
			}

			if (0 > nCardsLength) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			// Accepts 0 to 25 entries. For example, nCardsLength 3 writes 2 bytes of count plus 3
			// × 2 bytes of cards, 8 bytes in all.
			if (25 < nCardsLength) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Cards may be shorter than 25, because unpack can replace it with an array exactly as
			// long as the count. The count is therefore checked against the real array length
			// before indexing.
			if (Cards.Length < nCardsLength) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first nCardsLength entries are written; entries past that index are not
			// serialized.
			for (int i0 = 0; i0 < nCardsLength; i0 ++) {
				__ret = destBuf.writeInt16 (Cards[i0]);
				if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
					return __ret;
				}
			}

			return __ret;
		}

		/// <summary>
		/// Worst case for pack: 2 bytes for the Int16 count plus 25 Int16 cards at 2 bytes each, 50
		/// bytes, giving 52 in total.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 2 + 50;
		}
		
		/// <summary>
		/// Unlike pack, this sets usedSize whether or not unpack succeeds. After a failure,
		/// usedSize reports how far reading got, not the size of a complete record.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			__ret = srcBuf.readInt16 (ref nCardsLength);
			if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return __ret;
			}

			// Same 0..25 bounds as pack, checked before any card is read, so a bad count consumes
			// only its own 2 bytes.
			if (0 > nCardsLength) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (25 < nCardsLength) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array grows only when it is too short, and then it is sized exactly to the
			// count. A longer array is reused, so entries at index nCardsLength and beyond keep
			// their previous values. For example, after the constructor Cards has 25 slots, and a
			// count of 3 overwrites only slots 0 to 2.
			if (Cards.Length < nCardsLength) {
				Cards = new short[nCardsLength];
			}
			for (int i0 = 0; i0 < nCardsLength; i0 ++) {
				__ret = srcBuf.readInt16 (ref Cards[i0]);
				if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
					return __ret;
				}
			}

			return __ret;
		}

		/// <summary>
		/// Same buffer checks as unpack. usedSize is likewise set even when load fails.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			
			return ret;
		}
		
		/// <summary>
		/// Reads a fixed layout, unlike the variable one pack writes: the count, then 25 Int16
		/// values whatever the count says, 52 bytes when complete. nCardsLength is stored as read,
		/// with no range check. pack and visualize later use only the first nCardsLength entries
		/// and reject a count outside 0..25.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			// disableEndian is applied to the caller's TdrReadBuf and is not switched back in this
			// method. Any later reads through that same buffer object run with it still applied.
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType __ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			__ret = srcBuf.readInt16 (ref nCardsLength);
			if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return __ret;
			}

			// The loop below always writes indices 0 to 24, so at least 25 slots must exist. A
			// longer array is kept as it is.
			if (Cards.Length < 25) {
				Cards = new short[25];
			}
			for (int i0 = 0; i0 < 25; i0 ++) {
				__ret = srcBuf.readInt16 (ref Cards[i0]);
				if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
					return __ret;
				}
			}

			return __ret;
		}

		/// <summary>
		/// Builds the text in a new TdrVisualBuf and assigns it to buffer even when rendering
		/// stopped on an error. In that case buffer holds only the part rendered before the
		/// failure.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return ret;
		}
		
		/// <summary>
		/// Emits the count first, then applies the same 0..25 check as pack. It then passes the
		/// label [Cards] and the count to printArray, writes each of the first nCardsLength cards
		/// as a decimal, and ends with one separator character.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			__ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nCardsLength]", "{0:d}", nCardsLength);
			if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return __ret;
			}

			// An out-of-range count stops output right after the count line, so no [Cards] section
			// is produced.
			if (0 > nCardsLength) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (25 < nCardsLength) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			__ret = tsf4g_tdr_csharp.TdrBufUtil.printArray (ref destBuf, indent, separator, "[Cards]", nCardsLength);
			if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return __ret;
			}
			for (int i0 = 0; i0 < nCardsLength; i0 ++) {
				__ret = destBuf.sprintf ("{0:d}", Cards[i0]);
				if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
					return __ret;
				}
			}
			__ret = destBuf.sprintf ("{0}", separator);
			if (__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return __ret;
			}
			return __ret;
		}

		/// <summary>
		/// Checks the buffer length and size, then delegates to the TdrReadBuf overload. That
		/// overload returns TDR_ERR_HAVE_NOT_SET_SIZEINFO, so this call returns either the buffer
		/// error or that code, and sizeInfo is not assigned.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
			
			return ret;
		}
		
		/// <summary>
		/// Ignores srcBuf and returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on every call, leaving sizeInfo
		/// unchanged.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}

        /// <summary>
        /// Number of meaningful entries in Cards. pack, unpack and visualize require it to be
        /// between 0 and 25, while load stores it without checking.
        /// </summary>
        public short nCardsLength;
        /// <summary>
        /// Card values as Int16. pack and visualize use only indices below nCardsLength, while load
        /// reads and stores all 25 slots.
        /// </summary>
        public short[] Cards;
	}
}
