using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
/// <summary>
/// Union of notify payloads, one field per CMD_NOTIFY_* code; the mirror of USJReqMsgTVValue. The
/// owner's type code is the selector on every call, and it alone decides which field is used.
/// </summary>
public class USJMsgTVValue
{
	/// <summary>
	/// All payload fields start null, and select creates them one at a time.
	/// </summary>
	public USJMsgTVValue()
	{
	}

	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;

	/// <summary>
	/// The payload for a selector is created on first use and cached. An unknown selector gives
	/// null, and every call below then does nothing and reports TDR_NO_ERROR.
	/// </summary>
	public tsf4g_csharp_interface select(Int64 selector)
	{
		// Each case returns the same cached object on later calls. Data unpacked under one
		// selector is still there when that selector comes back. Switching selectors leaves the
		// other objects in place with their last contents.
		switch (selector)
		{
		// Selector 0 maps to TCMD_DEFAULT, the one member whose type is not a TCMD_NOTIFY_* type.
		case 0:
			{
				if(null == stNOTIFY_DEFAULT)
				{
					stNOTIFY_DEFAULT = new TCMD_DEFAULT();
				}
				return stNOTIFY_DEFAULT; 
			}
		// Codes are sparse. Values between listed cases, such as 15, 16 or 145 to 999, fall to
		// default and return null.
		case 11:
			{
				if(null == stNOTIFY_BASE_INFO)
				{
					stNOTIFY_BASE_INFO = new TCMD_NOTIFY_BASE_INFO();
				}
				return stNOTIFY_BASE_INFO; 
			}
		case 12:
			{
				if(null == stNOTIFY_REPLAY_INFO)
				{
					stNOTIFY_REPLAY_INFO = new TCMD_NOTIFY_REPLAY_INFO();
				}
				return stNOTIFY_REPLAY_INFO; 
			}
		case 13:
			{
				if(null == stNOTIFY_WATCHER_INFO)
				{
					stNOTIFY_WATCHER_INFO = new TCMD_NOTIFY_WATCHER_INFO();
				}
				return stNOTIFY_WATCHER_INFO; 
			}
		case 14:
			{
				if(null == stNOTIFY_USER_READY)
				{
					stNOTIFY_USER_READY = new TCMD_NOTIFY_USER_READY();
				}
				return stNOTIFY_USER_READY; 
			}
		case 17:
			{
				if(null == stNOTIFY_GAMEFINISH)
				{
					stNOTIFY_GAMEFINISH = new TCMD_NOTIFY_GAMEFINISH();
				}
				return stNOTIFY_GAMEFINISH; 
			}
		case 18:
			{
				if(null == stNOTIFY_FIRSTSENDCARDS)
				{
					stNOTIFY_FIRSTSENDCARDS = new TCMD_NOTIFY_FIRSTSENDCARDS();
				}
				return stNOTIFY_FIRSTSENDCARDS; 
			}
		case 27:
			{
				if(null == stNOTIFY_FORCEQUIT)
				{
					stNOTIFY_FORCEQUIT = new TCMD_NOTIFY_FORCEQUIT();
				}
				return stNOTIFY_FORCEQUIT; 
			}
		case 29:
			{
				if(null == stNOTIFY_SHOW_BENEATH)
				{
					stNOTIFY_SHOW_BENEATH = new TCMD_NOTIFY_SHOW_BENEATH();
				}
				return stNOTIFY_SHOW_BENEATH; 
			}
		case 31:
			{
				if(null == stNOTIFY_SET_BENEATH_CONFIRM)
				{
					stNOTIFY_SET_BENEATH_CONFIRM = new TCMD_NOTIFY_SET_BENEATH_CONFIRM();
				}
				return stNOTIFY_SET_BENEATH_CONFIRM; 
			}
		case 34:
			{
				if(null == stNOTIFY_GIVE_CARDS)
				{
					stNOTIFY_GIVE_CARDS = new TCMD_NOTIFY_GIVE_CARDS();
				}
				return stNOTIFY_GIVE_CARDS; 
			}
		case 35:
			{
				if(null == stNOTIFY_MONEY_SCORE)
				{
					stNOTIFY_MONEY_SCORE = new TCMD_NOTIFY_MONEY_SCORE();
				}
				return stNOTIFY_MONEY_SCORE; 
			}
		case 36:
			{
				if(null == stNOTIFY_NEW_ROUND)
				{
					stNOTIFY_NEW_ROUND = new TCMD_NOTIFY_NEW_ROUND();
				}
				return stNOTIFY_NEW_ROUND; 
			}
		case 39:
			{
				if(null == stNOTIFY_SETTING_LIMITE)
				{
					stNOTIFY_SETTING_LIMITE = new TCMD_NOTIFY_SETTING_LIMITE();
				}
				return stNOTIFY_SETTING_LIMITE; 
			}
		case 40:
			{
				if(null == stNOTIFY_ORDER)
				{
					stNOTIFY_ORDER = new TCMD_NOTIFY_ORDER();
				}
				return stNOTIFY_ORDER; 
			}
		case 41:
			{
				if(null == stNOTIFY_SHOW_LASTROUND)
				{
					stNOTIFY_SHOW_LASTROUND = new TCMD_NOTIFY_SHOW_LASTROUND();
				}
				return stNOTIFY_SHOW_LASTROUND; 
			}
		case 42:
			{
				if(null == stNOTIFY_SHOW_CURROUND)
				{
					stNOTIFY_SHOW_CURROUND = new TCMD_NOTIFY_SHOW_CURROUND();
				}
				return stNOTIFY_SHOW_CURROUND; 
			}
		case 43:
			{
				if(null == stNOTIFY_SHOW_MESSAGE)
				{
					stNOTIFY_SHOW_MESSAGE = new TCMD_NOTIFY_SHOW_MESSAGE();
				}
				return stNOTIFY_SHOW_MESSAGE; 
			}
		case 45:
			{
				if(null == stNOTIFY_EXIT)
				{
					stNOTIFY_EXIT = new TCMD_NOTIFY_EXIT();
				}
				return stNOTIFY_EXIT; 
			}
		case 47:
			{
				if(null == stNOTIFY_EXIT_ANSWER)
				{
					stNOTIFY_EXIT_ANSWER = new TCMD_NOTIFY_EXIT_ANSWER();
				}
				return stNOTIFY_EXIT_ANSWER; 
			}
		case 54:
			{
				if(null == stNOTIFY_ITEMINFO)
				{
					stNOTIFY_ITEMINFO = new TCMD_NOTIFY_ITEMINFO();
				}
				return stNOTIFY_ITEMINFO; 
			}
		case 58:
			{
				if(null == stNOTIFY_PLAYERITEM)
				{
					stNOTIFY_PLAYERITEM = new TCMD_NOTIFY_PLAYERITEM();
				}
				return stNOTIFY_PLAYERITEM; 
			}
		case 59:
			{
				if(null == stNOTIFY_OK_FOR_READY)
				{
					stNOTIFY_OK_FOR_READY = new TCMD_NOTIFY_OK_FOR_READY();
				}
				return stNOTIFY_OK_FOR_READY; 
			}
		case 61:
			{
				if(null == stNOTIFY_SET_SHUAI_FAILE)
				{
					stNOTIFY_SET_SHUAI_FAILE = new TCMD_NOTIFY_SET_SHUAI_FAILE();
				}
				return stNOTIFY_SET_SHUAI_FAILE; 
			}
		case 63:
			{
				if(null == stNOTIFY_EXIT_SAVE)
				{
					stNOTIFY_EXIT_SAVE = new TCMD_NOTIFY_EXIT_SAVE();
				}
				return stNOTIFY_EXIT_SAVE; 
			}
		case 64:
			{
				if(null == stNOTIFY_TRUST)
				{
					stNOTIFY_TRUST = new TCMD_NOTIFY_TRUST();
				}
				return stNOTIFY_TRUST; 
			}
		case 65:
			{
				if(null == stNOTIFY_ANTI_BENEATH)
				{
					stNOTIFY_ANTI_BENEATH = new TCMD_NOTIFY_ANTI_BENEATH();
				}
				return stNOTIFY_ANTI_BENEATH; 
			}
		case 67:
			{
				if(null == stNOTIFY_GIVE)
				{
					stNOTIFY_GIVE = new TCMD_NOTIFY_GIVE();
				}
				return stNOTIFY_GIVE; 
			}
		case 69:
			{
				if(null == stNOTIFY_QUITE_ANTI)
				{
					stNOTIFY_QUITE_ANTI = new TCMD_NOTIFY_QUITE_ANTI();
				}
				return stNOTIFY_QUITE_ANTI; 
			}
		case 71:
			{
				if(null == stNOTIFY_CURRENT_CARDINFO)
				{
					stNOTIFY_CURRENT_CARDINFO = new TCMD_NOTIFY_CURRENT_CARDINFO();
				}
				return stNOTIFY_CURRENT_CARDINFO; 
			}
		case 80:
			{
				if(null == stNOTIFY_SCENE_INFO)
				{
					stNOTIFY_SCENE_INFO = new TCMD_NOTIFY_SCENE_INFO();
				}
				return stNOTIFY_SCENE_INFO; 
			}
		case 81:
			{
				if(null == stNOTIFY_RCMDCONDITION)
				{
					stNOTIFY_RCMDCONDITION = new TCMD_NOTIFY_RCMDCONDITION();
				}
				return stNOTIFY_RCMDCONDITION; 
			}
		case 102:
			{
				if(null == stNOTIFY_CHAT)
				{
					stNOTIFY_CHAT = new TCMD_NOTIFY_CHAT();
				}
				return stNOTIFY_CHAT; 
			}
		case 108:
			{
				if(null == stNOTIFY_ALL_JULE_JIFEN)
				{
					stNOTIFY_ALL_JULE_JIFEN = new TCMD_NOTIFY_ALL_JULE_JIFEN();
				}
				return stNOTIFY_ALL_JULE_JIFEN; 
			}
		case 109:
			{
				if(null == stNOTIFY_ANTIBENEATH_START)
				{
					stNOTIFY_ANTIBENEATH_START = new TCMD_NOTIFY_ANTIBENEATH_START();
				}
				return stNOTIFY_ANTIBENEATH_START; 
			}
		case 110:
			{
				if(null == stNOTIFY_CONTINUOUS_EVENT)
				{
					stNOTIFY_CONTINUOUS_EVENT = new TCMD_NOTIFY_CONTINUOUS_EVENT();
				}
				return stNOTIFY_CONTINUOUS_EVENT; 
			}
		case 111:
			{
				if(null == stNOTIFY_CLIENT_MSG)
				{
					stNOTIFY_CLIENT_MSG = new TCMD_NOTIFY_CLIENT_MSG();
				}
				return stNOTIFY_CLIENT_MSG; 
			}
		case 112:
			{
				if(null == stNOTIFY_CARDS_RECORD)
				{
					stNOTIFY_CARDS_RECORD = new TCMD_NOTIFY_CARDS_RECORD();
				}
				return stNOTIFY_CARDS_RECORD; 
			}
		case 126:
			{
				if(null == stNOTIFY_CROSS_START)
				{
					stNOTIFY_CROSS_START = new TCMD_NOTIFY_CROSS_START();
				}
				return stNOTIFY_CROSS_START; 
			}
		case 127:
			{
				if(null == stNOTIFY_QUIT_CROSS)
				{
					stNOTIFY_QUIT_CROSS = new TCMD_NOTIFY_QUIT_CROSS();
				}
				return stNOTIFY_QUIT_CROSS; 
			}
		case 128:
			{
				if(null == stNOTIFY_SET_CROSS)
				{
					stNOTIFY_SET_CROSS = new TCMD_NOTIFY_SET_CROSS();
				}
				return stNOTIFY_SET_CROSS; 
			}
		case 129:
			{
				if(null == stNOTIFY_MEET_AGAIN_TIME)
				{
					stNOTIFY_MEET_AGAIN_TIME = new TCMD_NOTIFY_MEET_AGAIN_TIME();
				}
				return stNOTIFY_MEET_AGAIN_TIME; 
			}
		case 130:
			{
				if(null == stNOTIFY_DOUBLE_SECTION_START)
				{
					stNOTIFY_DOUBLE_SECTION_START = new TCMD_NOTIFY_DOUBLE_SECTION_START();
				}
				return stNOTIFY_DOUBLE_SECTION_START; 
			}
		case 131:
			{
				if(null == stNOTIFY_DOUBLE_RESULT)
				{
					stNOTIFY_DOUBLE_RESULT = new TCMD_NOTIFY_DOUBLE_RESULT();
				}
				return stNOTIFY_DOUBLE_RESULT; 
			}
		case 132:
			{
				if(null == stNOTIFY_PRIVATE_ROOM_SETTLE_RESULT)
				{
					stNOTIFY_PRIVATE_ROOM_SETTLE_RESULT = new TCMD_NOTIFY_PRIVATE_ROOM_SETTLE_RESULT();
				}
				return stNOTIFY_PRIVATE_ROOM_SETTLE_RESULT; 
			}
		case 133:
			{
				if(null == stNOTIFY_REQUEST_END_GAME)
				{
					stNOTIFY_REQUEST_END_GAME = new TCMD_NOTIFY_REQUEST_END_GAME();
				}
				return stNOTIFY_REQUEST_END_GAME; 
			}
		case 134:
			{
				if(null == stNOTIFY_VOTE_RESULT)
				{
					stNOTIFY_VOTE_RESULT = new TCMD_NOTIFY_VOTE_RESULT();
				}
				return stNOTIFY_VOTE_RESULT; 
			}
		case 135:
			{
				if(null == stNOTIFY_KICK_PLAYER)
				{
					stNOTIFY_KICK_PLAYER = new TCMD_NOTIFY_KICK_PLAYER();
				}
				return stNOTIFY_KICK_PLAYER; 
			}
		case 136:
			{
				if(null == stNOTIFY_ROOM_CLOSE)
				{
					stNOTIFY_ROOM_CLOSE = new TCMD_NOTIFY_ROOM_CLOSE();
				}
				return stNOTIFY_ROOM_CLOSE; 
			}
		case 137:
			{
				if(null == stNOTIFY_ROOM_OWNER_CHANGE)
				{
					stNOTIFY_ROOM_OWNER_CHANGE = new TCMD_NOTIFY_ROOM_OWNER_CHANGE();
				}
				return stNOTIFY_ROOM_OWNER_CHANGE; 
			}
		case 138:
			{
				if(null == stNOTIFY_ROOM_INFO)
				{
					stNOTIFY_ROOM_INFO = new TCMD_NOTIFY_ROOM_INFO();
				}
				return stNOTIFY_ROOM_INFO; 
			}
		case 139:
			{
				if(null == stNOTIFY_ENTER_PLAYER_SCORE)
				{
					stNOTIFY_ENTER_PLAYER_SCORE = new TCMD_NOTIFY_ENTER_PLAYER_SCORE();
				}
				return stNOTIFY_ENTER_PLAYER_SCORE; 
			}
		case 140:
			{
				if(null == stNOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT)
				{
					stNOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT = new TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT();
				}
				return stNOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT; 
			}
		case 141:
			{
				if(null == stNOTIFY_SMALL_ROOM_INFO)
				{
					stNOTIFY_SMALL_ROOM_INFO = new TCMD_NOTIFY_SMALL_ROOM_INFO();
				}
				return stNOTIFY_SMALL_ROOM_INFO; 
			}
		case 142:
			{
				if(null == stNOTIFY_SETTLE_CONFIG)
				{
					stNOTIFY_SETTLE_CONFIG = new TCMD_NOTIFY_SETTLE_CONFIG();
				}
				return stNOTIFY_SETTLE_CONFIG; 
			}
		case 143:
			{
				if(null == stNOTIFY_CHUANG_GUAN_LACK_BEAN)
				{
					stNOTIFY_CHUANG_GUAN_LACK_BEAN = new TCMD_NOTIFY_CHUANG_GUAN_LACK_BEAN();
				}
				return stNOTIFY_CHUANG_GUAN_LACK_BEAN; 
			}
		case 144:
			{
				if(null == stNOTIFY_CHUANG_GUAN_RE_ARRANGE)
				{
					stNOTIFY_CHUANG_GUAN_RE_ARRANGE = new TCMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE();
				}
				return stNOTIFY_CHUANG_GUAN_RE_ARRANGE; 
			}
		// Codes from 1000 on form a separate block of _SF types that runs without gaps up to 1020.
		case 1000:
			{
				if(null == stNOTIFY_SEND_CARDS_SF)
				{
					stNOTIFY_SEND_CARDS_SF = new TCMD_NOTIFY_SEND_CARDS_SF();
				}
				return stNOTIFY_SEND_CARDS_SF; 
			}
		case 1001:
			{
				if(null == stNOTIFY_ORDER_SCORE_START)
				{
					stNOTIFY_ORDER_SCORE_START = new TCMD_NOTIFY_ORDER_SCORE_START();
				}
				return stNOTIFY_ORDER_SCORE_START; 
			}
		case 1002:
			{
				if(null == stNOTIFY_ORDER_SCORE)
				{
					stNOTIFY_ORDER_SCORE = new TCMD_NOTIFY_ORDER_SCORE();
				}
				return stNOTIFY_ORDER_SCORE; 
			}
		case 1003:
			{
				if(null == stNOTIFY_QUIT_ORDER_SCORE)
				{
					stNOTIFY_QUIT_ORDER_SCORE = new TCMD_NOTIFY_QUIT_ORDER_SCORE();
				}
				return stNOTIFY_QUIT_ORDER_SCORE; 
			}
		case 1004:
			{
				if(null == stNOTIFY_ORDER_TRUMP_START)
				{
					stNOTIFY_ORDER_TRUMP_START = new TCMD_NOTIFY_ORDER_TRUMP_START();
				}
				return stNOTIFY_ORDER_TRUMP_START; 
			}
		case 1005:
			{
				if(null == stNOTIFY_ORDER_TRUMP)
				{
					stNOTIFY_ORDER_TRUMP = new TCMD_NOTIFY_ORDER_TRUMP();
				}
				return stNOTIFY_ORDER_TRUMP; 
			}
		case 1006:
			{
				if(null == stNOTIFY_SET_BENEATH_START)
				{
					stNOTIFY_SET_BENEATH_START = new TCMD_NOTIFY_SET_BENEATH_START();
				}
				return stNOTIFY_SET_BENEATH_START; 
			}
		case 1007:
			{
				if(null == stNOTIFY_SET_BENEATH_SF)
				{
					stNOTIFY_SET_BENEATH_SF = new TCMD_NOTIFY_SET_BENEATH_SF();
				}
				return stNOTIFY_SET_BENEATH_SF; 
			}
		case 1008:
			{
				if(null == stNOTIFY_SET_FRIEND_START)
				{
					stNOTIFY_SET_FRIEND_START = new TCMD_NOTIFY_SET_FRIEND_START();
				}
				return stNOTIFY_SET_FRIEND_START; 
			}
		case 1009:
			{
				if(null == stNOTIFY_SET_FRIEND)
				{
					stNOTIFY_SET_FRIEND = new TCMD_NOTIFY_SET_FRIEND();
				}
				return stNOTIFY_SET_FRIEND; 
			}
		case 1010:
			{
				if(null == stNOTIFY_DOUBLE_SECTION_START_SF)
				{
					stNOTIFY_DOUBLE_SECTION_START_SF = new TCMD_NOTIFY_DOUBLE_SECTION_START_SF();
				}
				return stNOTIFY_DOUBLE_SECTION_START_SF; 
			}
		case 1011:
			{
				if(null == stNOTIFY_DOUBLE_RESULT_SF)
				{
					stNOTIFY_DOUBLE_RESULT_SF = new TCMD_NOTIFY_DOUBLE_RESULT_SF();
				}
				return stNOTIFY_DOUBLE_RESULT_SF; 
			}
		case 1012:
			{
				if(null == stNOTIFY_GIVE_CARD_SF_START)
				{
					stNOTIFY_GIVE_CARD_SF_START = new TCMD_NOTIFY_GIVE_CARD_SF_START();
				}
				return stNOTIFY_GIVE_CARD_SF_START; 
			}
		case 1013:
			{
				if(null == stNOTIFY_GIVE_CARD_SF)
				{
					stNOTIFY_GIVE_CARD_SF = new TCMD_NOTIFY_GIVE_CARD_SF();
				}
				return stNOTIFY_GIVE_CARD_SF; 
			}
		case 1014:
			{
				if(null == stNOTIFY_ADD_SCORE_SF)
				{
					stNOTIFY_ADD_SCORE_SF = new TCMD_NOTIFY_ADD_SCORE_SF();
				}
				return stNOTIFY_ADD_SCORE_SF; 
			}
		case 1015:
			{
				if(null == stNOTIFY_FRIEND_APPEAR_SF)
				{
					stNOTIFY_FRIEND_APPEAR_SF = new TCMD_NOTIFY_FRIEND_APPEAR_SF();
				}
				return stNOTIFY_FRIEND_APPEAR_SF; 
			}
		case 1016:
			{
				if(null == stNOTIFY_SETTLE_RESULT_SF)
				{
					stNOTIFY_SETTLE_RESULT_SF = new TCMD_NOTIFY_SETTLE_RESULT_SF();
				}
				return stNOTIFY_SETTLE_RESULT_SF; 
			}
		case 1017:
			{
				if(null == stNOTIFY_REPLAY_INFO_SF)
				{
					stNOTIFY_REPLAY_INFO_SF = new TCMD_NOTIFY_REPLAY_INFO_SF();
				}
				return stNOTIFY_REPLAY_INFO_SF; 
			}
		case 1018:
			{
				if(null == stNOTIFY_TRUST_SF)
				{
					stNOTIFY_TRUST_SF = new TCMD_NOTIFY_TRUST_SF();
				}
				return stNOTIFY_TRUST_SF; 
			}
		case 1019:
			{
				if(null == stNOTIFY_SETTLE_CONFIG_SF)
				{
					stNOTIFY_SETTLE_CONFIG_SF = new TCMD_NOTIFY_SETTLE_CONFIG_SF();
				}
				return stNOTIFY_SETTLE_CONFIG_SF; 
			}
		case 1020:
			{
				if(null == stNOTIFY_ORDER_SCORE_REWARD_SF)
				{
					stNOTIFY_ORDER_SCORE_REWARD_SF = new TCMD_NOTIFY_ORDER_SCORE_REWARD_SF();
				}
				return stNOTIFY_ORDER_SCORE_REWARD_SF; 
			}
		// Returning null here makes construct, pack, unpack, load and visualize return
		// TDR_NO_ERROR without touching the buffer. From the error code alone, an unmapped code
		// looks the same as a successful call.
		default:
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Creates the payload object for the selector if needed, then resets it. The object stays
	/// cached.
	/// </summary>
	public TdrError.ErrorType construct(Int64 selector)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			ret = objref.construct();
		}
		return ret;
	}

	/// <summary>
	/// The selector only picks the member. Nothing of it is written, so a reader must get the type
	/// code some other way. buffer and usedSize change only on success.
	/// </summary>
	public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		// cutVer is clamped here and again inside the member's own pack. With both versions 1, the
		// check below never fires.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// select creates the member if needed. Packing a code not used before writes a new object
		// as its constructor left it.
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			return objref.pack(ref destBuf, cutVer);
		}

		return ret;
	}

	public TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
		// usedSize is set even when ret is an error.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	/// <summary>
	/// The union adds no tag or length of its own. The member's unpack alone decides how many bytes
	/// are consumed.
	/// </summary>
	public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			return objref.unpack(ref srcBuf, cutVer);
		}

		return ret;
	}

	public TdrError.ErrorType load(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType load(Int64 selector, ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		// This runs before the version check and even for an unmapped selector, so srcBuf is
		// switched over on every call.
		srcBuf.disableEndian();

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			return objref.load(ref srcBuf, cutVer);
		}

		return ret;
	}

	/// <summary>
	/// Nothing is written for an unmapped selector.
	/// </summary>
	public TdrError.ErrorType visualize(Int64 selector, ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			return objref.visualize(ref destBuf, indent, separator);
		}

		return ret;
	}

	/// <summary>
	/// Each id comment must match its case label in select. A new member needs both a field and a
	/// case, or select returns null for its code.
	/// </summary>
	public TCMD_DEFAULT stNOTIFY_DEFAULT;//id=0
	public TCMD_NOTIFY_BASE_INFO stNOTIFY_BASE_INFO;//id=11
	public TCMD_NOTIFY_REPLAY_INFO stNOTIFY_REPLAY_INFO;//id=12
	public TCMD_NOTIFY_WATCHER_INFO stNOTIFY_WATCHER_INFO;//id=13
	public TCMD_NOTIFY_USER_READY stNOTIFY_USER_READY;//id=14
	public TCMD_NOTIFY_GAMEFINISH stNOTIFY_GAMEFINISH;//id=17
	public TCMD_NOTIFY_FIRSTSENDCARDS stNOTIFY_FIRSTSENDCARDS;//id=18
	public TCMD_NOTIFY_FORCEQUIT stNOTIFY_FORCEQUIT;//id=27
	public TCMD_NOTIFY_SHOW_BENEATH stNOTIFY_SHOW_BENEATH;//id=29
	public TCMD_NOTIFY_SET_BENEATH_CONFIRM stNOTIFY_SET_BENEATH_CONFIRM;//id=31
	public TCMD_NOTIFY_GIVE_CARDS stNOTIFY_GIVE_CARDS;//id=34
	public TCMD_NOTIFY_MONEY_SCORE stNOTIFY_MONEY_SCORE;//id=35
	public TCMD_NOTIFY_NEW_ROUND stNOTIFY_NEW_ROUND;//id=36
	public TCMD_NOTIFY_SETTING_LIMITE stNOTIFY_SETTING_LIMITE;//id=39
	public TCMD_NOTIFY_ORDER stNOTIFY_ORDER;//id=40
	public TCMD_NOTIFY_SHOW_LASTROUND stNOTIFY_SHOW_LASTROUND;//id=41
	public TCMD_NOTIFY_SHOW_CURROUND stNOTIFY_SHOW_CURROUND;//id=42
	public TCMD_NOTIFY_SHOW_MESSAGE stNOTIFY_SHOW_MESSAGE;//id=43
	public TCMD_NOTIFY_EXIT stNOTIFY_EXIT;//id=45
	public TCMD_NOTIFY_EXIT_ANSWER stNOTIFY_EXIT_ANSWER;//id=47
	public TCMD_NOTIFY_ITEMINFO stNOTIFY_ITEMINFO;//id=54
	public TCMD_NOTIFY_PLAYERITEM stNOTIFY_PLAYERITEM;//id=58
	public TCMD_NOTIFY_OK_FOR_READY stNOTIFY_OK_FOR_READY;//id=59
	public TCMD_NOTIFY_SET_SHUAI_FAILE stNOTIFY_SET_SHUAI_FAILE;//id=61
	public TCMD_NOTIFY_EXIT_SAVE stNOTIFY_EXIT_SAVE;//id=63
	public TCMD_NOTIFY_TRUST stNOTIFY_TRUST;//id=64
	public TCMD_NOTIFY_ANTI_BENEATH stNOTIFY_ANTI_BENEATH;//id=65
	public TCMD_NOTIFY_GIVE stNOTIFY_GIVE;//id=67
	public TCMD_NOTIFY_QUITE_ANTI stNOTIFY_QUITE_ANTI;//id=69
	public TCMD_NOTIFY_CURRENT_CARDINFO stNOTIFY_CURRENT_CARDINFO;//id=71
	public TCMD_NOTIFY_SCENE_INFO stNOTIFY_SCENE_INFO;//id=80
	public TCMD_NOTIFY_RCMDCONDITION stNOTIFY_RCMDCONDITION;//id=81
	public TCMD_NOTIFY_CHAT stNOTIFY_CHAT;//id=102
	public TCMD_NOTIFY_ALL_JULE_JIFEN stNOTIFY_ALL_JULE_JIFEN;//id=108
	public TCMD_NOTIFY_ANTIBENEATH_START stNOTIFY_ANTIBENEATH_START;//id=109
	public TCMD_NOTIFY_CONTINUOUS_EVENT stNOTIFY_CONTINUOUS_EVENT;//id=110
	public TCMD_NOTIFY_CLIENT_MSG stNOTIFY_CLIENT_MSG;//id=111
	public TCMD_NOTIFY_CARDS_RECORD stNOTIFY_CARDS_RECORD;//id=112
	public TCMD_NOTIFY_CROSS_START stNOTIFY_CROSS_START;//id=126
	public TCMD_NOTIFY_QUIT_CROSS stNOTIFY_QUIT_CROSS;//id=127
	public TCMD_NOTIFY_SET_CROSS stNOTIFY_SET_CROSS;//id=128
	public TCMD_NOTIFY_MEET_AGAIN_TIME stNOTIFY_MEET_AGAIN_TIME;//id=129
	public TCMD_NOTIFY_DOUBLE_SECTION_START stNOTIFY_DOUBLE_SECTION_START;//id=130
	public TCMD_NOTIFY_DOUBLE_RESULT stNOTIFY_DOUBLE_RESULT;//id=131
	public TCMD_NOTIFY_PRIVATE_ROOM_SETTLE_RESULT stNOTIFY_PRIVATE_ROOM_SETTLE_RESULT;//id=132
	public TCMD_NOTIFY_REQUEST_END_GAME stNOTIFY_REQUEST_END_GAME;//id=133
	public TCMD_NOTIFY_VOTE_RESULT stNOTIFY_VOTE_RESULT;//id=134
	public TCMD_NOTIFY_KICK_PLAYER stNOTIFY_KICK_PLAYER;//id=135
	public TCMD_NOTIFY_ROOM_CLOSE stNOTIFY_ROOM_CLOSE;//id=136
	public TCMD_NOTIFY_ROOM_OWNER_CHANGE stNOTIFY_ROOM_OWNER_CHANGE;//id=137
	public TCMD_NOTIFY_ROOM_INFO stNOTIFY_ROOM_INFO;//id=138
	public TCMD_NOTIFY_ENTER_PLAYER_SCORE stNOTIFY_ENTER_PLAYER_SCORE;//id=139
	public TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT stNOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT;//id=140
	public TCMD_NOTIFY_SMALL_ROOM_INFO stNOTIFY_SMALL_ROOM_INFO;//id=141
	public TCMD_NOTIFY_SETTLE_CONFIG stNOTIFY_SETTLE_CONFIG;//id=142
	public TCMD_NOTIFY_CHUANG_GUAN_LACK_BEAN stNOTIFY_CHUANG_GUAN_LACK_BEAN;//id=143
	public TCMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE stNOTIFY_CHUANG_GUAN_RE_ARRANGE;//id=144
	public TCMD_NOTIFY_SEND_CARDS_SF stNOTIFY_SEND_CARDS_SF;//id=1000
	public TCMD_NOTIFY_ORDER_SCORE_START stNOTIFY_ORDER_SCORE_START;//id=1001
	public TCMD_NOTIFY_ORDER_SCORE stNOTIFY_ORDER_SCORE;//id=1002
	public TCMD_NOTIFY_QUIT_ORDER_SCORE stNOTIFY_QUIT_ORDER_SCORE;//id=1003
	public TCMD_NOTIFY_ORDER_TRUMP_START stNOTIFY_ORDER_TRUMP_START;//id=1004
	public TCMD_NOTIFY_ORDER_TRUMP stNOTIFY_ORDER_TRUMP;//id=1005
	public TCMD_NOTIFY_SET_BENEATH_START stNOTIFY_SET_BENEATH_START;//id=1006
	public TCMD_NOTIFY_SET_BENEATH_SF stNOTIFY_SET_BENEATH_SF;//id=1007
	public TCMD_NOTIFY_SET_FRIEND_START stNOTIFY_SET_FRIEND_START;//id=1008
	public TCMD_NOTIFY_SET_FRIEND stNOTIFY_SET_FRIEND;//id=1009
	public TCMD_NOTIFY_DOUBLE_SECTION_START_SF stNOTIFY_DOUBLE_SECTION_START_SF;//id=1010
	public TCMD_NOTIFY_DOUBLE_RESULT_SF stNOTIFY_DOUBLE_RESULT_SF;//id=1011
	public TCMD_NOTIFY_GIVE_CARD_SF_START stNOTIFY_GIVE_CARD_SF_START;//id=1012
	public TCMD_NOTIFY_GIVE_CARD_SF stNOTIFY_GIVE_CARD_SF;//id=1013
	public TCMD_NOTIFY_ADD_SCORE_SF stNOTIFY_ADD_SCORE_SF;//id=1014
	public TCMD_NOTIFY_FRIEND_APPEAR_SF stNOTIFY_FRIEND_APPEAR_SF;//id=1015
	public TCMD_NOTIFY_SETTLE_RESULT_SF stNOTIFY_SETTLE_RESULT_SF;//id=1016
	public TCMD_NOTIFY_REPLAY_INFO_SF stNOTIFY_REPLAY_INFO_SF;//id=1017
	public TCMD_NOTIFY_TRUST_SF stNOTIFY_TRUST_SF;//id=1018
	public TCMD_NOTIFY_SETTLE_CONFIG_SF stNOTIFY_SETTLE_CONFIG_SF;//id=1019
	public TCMD_NOTIFY_ORDER_SCORE_REWARD_SF stNOTIFY_ORDER_SCORE_REWARD_SF;//id=1020
};
}
