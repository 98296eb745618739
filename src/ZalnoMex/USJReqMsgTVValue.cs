/*
 * Acts as a tagged union for request bodies: an Int64 selector, taken by SJReqMsgTV from its iType
 * field, picks one member object through select, which creates that member on first use and
 * returns the same instance after that. construct, pack, unpack, load and visualize all go through
 * select and pass the work to the chosen member, so exactly one member is written or read per
 * call. A selector with no case makes select return null, and each of those methods then touches
 * no buffer and returns TDR_NO_ERROR. Members picked by earlier selectors stay allocated, because
 * nothing here sets them back to null.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
public class USJReqMsgTVValue
{
	public USJReqMsgTVValue()
	{
	}

	/// <summary>
	/// Both versions are 1, so the clamping in pack, unpack and load always ends with cutVer equal
	/// to 1. For example, 0 becomes 1, 7 becomes 1, and 1 stays 1.
	/// </summary>
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;

	///
	///<summary> 获取联合体成员引用 </summary>
	///
	public tsf4g_csharp_interface select(Int64 selector)
	{
		// The order of the cases does not matter, because each selector value maps to one field.
		// The 1000–1009 block sitting between 57 and 60 has no effect on behaviour. To add a
		// request type, add a case here and a matching field.
		switch (selector)
		{
		case 0:
			{
				// The member is created only when its field is null. A later select with the same
				// id returns the object already there, along with any values an earlier unpack or
				// direct assignment left in it. Because the fields are public, an instance
				// assigned from outside is reused rather than replaced.
				if(null == stREQUEST_DEFAULT)
				{
					stREQUEST_DEFAULT = new TCMD_DEFAULT();
				}
				return stREQUEST_DEFAULT; 
			}
		case 10:
			{
				if(null == stREQUEST_BASE_INFO)
				{
					stREQUEST_BASE_INFO = new TCMD_REQUEST_BASE_INFO();
				}
				return stREQUEST_BASE_INFO; 
			}
		case 28:
			{
				if(null == stREQUEST_DEAL_DIPAI)
				{
					stREQUEST_DEAL_DIPAI = new TCMD_REQUEST_DEAL_FINISH();
				}
				return stREQUEST_DEAL_DIPAI; 
			}
		case 30:
			{
				if(null == stREQUEST_SET_BENEATH)
				{
					stREQUEST_SET_BENEATH = new TCMD_REQUEST_SET_BENEATH();
				}
				return stREQUEST_SET_BENEATH; 
			}
		case 32:
			{
				if(null == stREQUEST_TRUST_ON_GIVE_CARDS)
				{
					stREQUEST_TRUST_ON_GIVE_CARDS = new TCMD_REQUEST_TRUST_ON_GIVE_CARDS();
				}
				return stREQUEST_TRUST_ON_GIVE_CARDS; 
			}
		case 33:
			{
				if(null == stREQUEST_GIVE_CARDS)
				{
					stREQUEST_GIVE_CARDS = new TCMD_REQUEST_GIVE_CARDS();
				}
				return stREQUEST_GIVE_CARDS; 
			}
		case 37:
			{
				if(null == stREQUEST_ORDER)
				{
					stREQUEST_ORDER = new TCMD_REQUEST_ORDER();
				}
				return stREQUEST_ORDER; 
			}
		case 44:
			{
				if(null == stREQUEST_EXIT)
				{
					stREQUEST_EXIT = new TCMD_REQUEST_EXIT();
				}
				return stREQUEST_EXIT; 
			}
		case 46:
			{
				if(null == stREQUEST_EXIT_ANSWER)
				{
					stREQUEST_EXIT_ANSWER = new TCMD_REQUEST_EXIT_ANSWER();
				}
				return stREQUEST_EXIT_ANSWER; 
			}
		case 48:
			{
				if(null == stREQUEST_SETCARD)
				{
					stREQUEST_SETCARD = new TCMD_REQUEST_SETCARD();
				}
				return stREQUEST_SETCARD; 
			}
		case 49:
			{
				if(null == stREQUEST_UPDATEVIEWOPITION)
				{
					stREQUEST_UPDATEVIEWOPITION = new TCMD_REQUEST_UPDATEVIEWOPITION();
				}
				return stREQUEST_UPDATEVIEWOPITION; 
			}
		case 53:
			{
				if(null == stREQUEST_AUTOEXIT)
				{
					stREQUEST_AUTOEXIT = new TCMD_REQUEST_AUTOEXIT();
				}
				return stREQUEST_AUTOEXIT; 
			}
		case 55:
			{
				if(null == stREQUEST_BUYITEM)
				{
					stREQUEST_BUYITEM = new TCMD_REQUEST_BUYITEM();
				}
				return stREQUEST_BUYITEM; 
			}
		case 57:
			{
				if(null == stREQUEST_PLAYERITEM)
				{
					stREQUEST_PLAYERITEM = new TCMD_REQUEST_PLAYERITEM();
				}
				return stREQUEST_PLAYERITEM; 
			}
		case 1000:
			{
				if(null == stREQUEST_ORDER_SCORE)
				{
					stREQUEST_ORDER_SCORE = new TCMD_REQUEST_ORDER_SCORE();
				}
				return stREQUEST_ORDER_SCORE; 
			}
		case 1001:
			{
				if(null == stREQUEST_QUIT_ORDER_SCORE)
				{
					stREQUEST_QUIT_ORDER_SCORE = new TCMD_REQUEST_QUIT_ORDER_SCORE();
				}
				return stREQUEST_QUIT_ORDER_SCORE; 
			}
		case 1002:
			{
				if(null == stREQUEST_ORDER_TRUMP)
				{
					stREQUEST_ORDER_TRUMP = new TCMD_REQUEST_ORDER_TRUMP();
				}
				return stREQUEST_ORDER_TRUMP; 
			}
		case 1003:
			{
				if(null == stREQUEST_SET_BENEATH_SF)
				{
					stREQUEST_SET_BENEATH_SF = new TCMD_REQUEST_SET_BENEATH_SF();
				}
				return stREQUEST_SET_BENEATH_SF; 
			}
		case 1004:
			{
				if(null == stREQUEST_SET_FRIEND)
				{
					stREQUEST_SET_FRIEND = new TCMD_REQUEST_SET_FRIEND();
				}
				return stREQUEST_SET_FRIEND; 
			}
		case 1005:
			{
				if(null == stREQUEST_DOUBLE_SF)
				{
					stREQUEST_DOUBLE_SF = new TCMD_REQUEST_DOUBLE_SF();
				}
				return stREQUEST_DOUBLE_SF; 
			}
		case 1006:
			{
				if(null == stREQUEST_GIVE_CARD_SF)
				{
					stREQUEST_GIVE_CARD_SF = new TCMD_REQUEST_GIVE_CARD_SF();
				}
				return stREQUEST_GIVE_CARD_SF; 
			}
		case 1007:
			{
				if(null == stREQUEST_BASE_INFO_SF)
				{
					stREQUEST_BASE_INFO_SF = new TCMD_REQUEST_BASE_INFO_SF();
				}
				return stREQUEST_BASE_INFO_SF; 
			}
		case 1008:
			{
				if(null == stREQUEST_TRUST_SF)
				{
					stREQUEST_TRUST_SF = new TCMD_REQUEST_TRUST_SF();
				}
				return stREQUEST_TRUST_SF; 
			}
		case 1009:
			{
				if(null == stREQUEST_TRUST_ON_GIVE_CARDS_SF)
				{
					stREQUEST_TRUST_ON_GIVE_CARDS_SF = new TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF();
				}
				return stREQUEST_TRUST_ON_GIVE_CARDS_SF; 
			}
		case 60:
			{
				if(null == stREQUEST_LIANJU_READY)
				{
					stREQUEST_LIANJU_READY = new TCMD_REQUEST_LIANJU_READY();
				}
				return stREQUEST_LIANJU_READY; 
			}
		case 62:
			{
				if(null == stREQUEST_EXIT_SAVE)
				{
					stREQUEST_EXIT_SAVE = new TCMD_REQUEST_EXIT_SAVE();
				}
				return stREQUEST_EXIT_SAVE; 
			}
		case 66:
			{
				if(null == stREQUEST_NEXT_ANTIBENEATH)
				{
					stREQUEST_NEXT_ANTIBENEATH = new TCMD_REQUEST_NEXT_ANTIBENEATH();
				}
				return stREQUEST_NEXT_ANTIBENEATH; 
			}
		case 68:
			{
				if(null == stREQUEST_QUITEANTI)
				{
					stREQUEST_QUITEANTI = new TCMD_REQUEST_QUITEANTI();
				}
				return stREQUEST_QUITEANTI; 
			}
		case 101:
			{
				if(null == stREQUEST_CHAT)
				{
					stREQUEST_CHAT = new TCMD_REQUEST_CHAT();
				}
				return stREQUEST_CHAT; 
			}
		case 103:
			{
				if(null == stREQUEST_SCENE_TABLE)
				{
					stREQUEST_SCENE_TABLE = new TCMD_REQUEST_SCENE_TABLE();
				}
				return stREQUEST_SCENE_TABLE; 
			}
		case 113:
			{
				if(null == stREQUEST_TRUST)
				{
					stREQUEST_TRUST = new TCMD_REQUEST_TRUST();
				}
				return stREQUEST_TRUST; 
			}
		case 123:
			{
				if(null == stREQUEST_STARTNUM_ERROR)
				{
					stREQUEST_STARTNUM_ERROR = new TCMD_REQUEST_STARTNUM_ERROR();
				}
				return stREQUEST_STARTNUM_ERROR; 
			}
		case 124:
			{
				if(null == stREQUEST_QUIT_CONTINUOUS)
				{
					stREQUEST_QUIT_CONTINUOUS = new TCMD_REQUEST_QUIT_CONTINUOUS();
				}
				return stREQUEST_QUIT_CONTINUOUS; 
			}
		case 125:
			{
				if(null == stREQUEST_REPORT_CLINET_INFO)
				{
					stREQUEST_REPORT_CLINET_INFO = new TCMD_REQUEST_REPORT_CLINET_INFO();
				}
				return stREQUEST_REPORT_CLINET_INFO; 
			}
		case 126:
			{
				if(null == stREQUEST_CARDS_RECORD)
				{
					stREQUEST_CARDS_RECORD = new TCMD_CMD_REQUEST_CARDS_RECORD();
				}
				return stREQUEST_CARDS_RECORD; 
			}
		case 127:
			{
				if(null == stREQUEST_QUIT_CROSS)
				{
					stREQUEST_QUIT_CROSS = new TCMD_REQUEST_QUIT_CROSS();
				}
				return stREQUEST_QUIT_CROSS; 
			}
		case 128:
			{
				if(null == stREQUEST_SET_CROSS)
				{
					stREQUEST_SET_CROSS = new TCMD_REQUEST_SET_CROSS();
				}
				return stREQUEST_SET_CROSS; 
			}
		case 129:
			{
				if(null == stREQUEST_DOUBLE)
				{
					stREQUEST_DOUBLE = new TCMD_REQUEST_DOUBLE();
				}
				return stREQUEST_DOUBLE; 
			}
		case 130:
			{
				if(null == stREQUEST_END_GAME)
				{
					stREQUEST_END_GAME = new TCMD_REQUEST_END_GAME();
				}
				return stREQUEST_END_GAME; 
			}
		case 131:
			{
				if(null == stREQUEST_VOTE)
				{
					stREQUEST_VOTE = new TCMD_REQUEST_VOTE();
				}
				return stREQUEST_VOTE; 
			}
		case 132:
			{
				if(null == stREQUEST_KICK_PLAYER)
				{
					stREQUEST_KICK_PLAYER = new TCMD_REQUEST_KICK_PLAYER();
				}
				return stREQUEST_KICK_PLAYER; 
			}
		// Every caller in this class checks for null. An unknown selector such as 5 therefore
		// packs, unpacks, loads, constructs and prints nothing, and still reports success.
		default:
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Only the member for this selector is reset, and it is created first if it was null. Other
	/// members keep their state. SJReqMsgTV.construct zeroes iType before calling this, so it
	/// resets the id 0 member.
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

	public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		// An empty array, or a size larger than the array, is rejected before any writing starts.
		// The write buffer is then limited to the first size bytes.
		if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(selector,ref destBuf, cutVer);
		// buffer and usedSize are updated only on success. On any error the caller's values stay
		// as they were passed.
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			// buffer is replaced by the write buffer's starting array, and usedSize is set to the
			// number of bytes written, counted from that start.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;	
	}

	public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		//目标主版本号等于当前主版本号时，取出的次版本号才可信
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			// A cutVer of 0, or one newer than this class knows, is treated as the current
			// version. The member therefore always receives a version in the range
			// BASEVERSION..CURRVERSION.
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// select may allocate the member even while packing, so after a pack the field for this
		// selector is non-null.
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			// The member's result is returned as is. Its bytes follow whatever the caller already
			// wrote to destBuf, such as SJReqMsgTV's two Int32 fields.
			return objref.pack( ref destBuf, cutVer);
		}

		return ret;
	}

	///
	///<summary> 从目标数组解包 </summary>
	///<param name="buffer"> 源数组 </param>
	///<param name="size"> 数组大小 </param>
	///<param name="usedSize"> 解包占用的字节数 </param>
	///<param name="cutVer"> 解包时使用的目标版本号,0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		// The same buffer checks apply as in pack. If they fail, usedSize is left unchanged.
		if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(selector,ref srcBuf, cutVer);
		// Unlike pack, usedSize is assigned whether or not unpack succeeded. After a failure it
		// reflects how far srcBuf had advanced before the error.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	///
	///<summary> 从输入缓冲区解包 </summary>
	///<param name="srcBuf"> 输入缓冲区 </param>
	///<param name="cutVer"> 解包时使用的目标版本号,0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		//目标主版本号等于当前主版本号时，取出的次版本号才可信
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// The selector has to be known before the body is read. SJReqMsgTV reads iType from the
		// stream first and passes it here, so the body's layout depends on bytes already consumed.
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			// The data is read into the member instance that select returns. That instance may be
			// one reused from an earlier call.
			return objref.unpack( ref srcBuf, cutVer);
		}

		return ret;
	}
	///
	///<summary> 从目标数组解包 </summary>
	///<param name="buffer"> 源数组 </param>
	///<param name="size"> 数组大小 </param>
	///<param name="usedSize"> 解包占用的字节数 </param>
	///<param name="cutVer"> 解包时使用的目标版本号,0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType load(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		// This is the array form of load. It uses the same validation and usedSize handling as the
		// array form of unpack.
		if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(selector,ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	///
	///<summary> 从输入缓冲区解包，加载宿主机上的数据格式 </summary>
	///<param name="srcBuf"> 输入缓冲区 </param>
	///<param name="cutVer"> 解包时使用的目标版本号，0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType load(Int64 selector, ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		// The endian setting on srcBuf is changed before the version check and is not restored
		// here. The change stays on srcBuf after return, even when load exits early with
		// TDR_ERR_CUTVER_TOO_SMALL. Apart from this step and the call to load on the member, the
		// method matches unpack.
		srcBuf.disableEndian();

		//目标主版本号等于当前主版本号时，取出的次版本号才可信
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
			// The member's load runs with srcBuf already switched by the step above. Later reads
			// that the member makes from the same buffer run with that switch still in place.
			return objref.load( ref srcBuf, cutVer);
		}

		return ret;
	}

	///
	///<summary> 打印访问器 </summary>
	///<param name="selector"> 联合体选择器 </param>
	///<param name="buffer"> 打印字符串 </param>
	///<param name="indent"> 打印缩进 </param>
	///<param name="separator"> 字段分隔符 </param>
	///<return> 错误码 </return>
	///
	private TdrError.ErrorType visualize(Int64 selector, ref String buffer, int indent, char separator) 
	{
		// A fresh TdrVisualBuf is used for each call, so the returned string holds only this
		// union's output.
		TdrVisualBuf destBuf = new TdrVisualBuf();
		
		TdrError.ErrorType ret = visualize(selector, ref destBuf,indent,separator);
		
		// The text collected so far is copied to buffer even when ret reports an error, so a
		// failed call can return partial output.
		buffer = destBuf.getVisualBuf();
		
		return ret;
	}
	///
	///<summary> 打印访问器 </summary>
	///<param name="selector"> 联合体选择器 </param>
	///<param name="destBuf"> 打印缓冲区 </param>
	///<param name="indent"> 打印缩进 </param>
	///<param name="separator"> 字段分隔符 </param>
	///<return> 错误码 </return>
	///
	public TdrError.ErrorType visualize(Int64 selector, ref TdrVisualBuf destBuf, int indent, char separator)
	{
		// indent is passed through unchanged. SJReqMsgTV already adds one level for a non-negative
		// indent before calling here, so the member's fields print nested under the "[stValue]"
		// line.
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface objref = select(selector);
		if (null != objref)
		{
			// Only the selected member is printed. An unknown selector leaves destBuf unchanged
			// and returns TDR_NO_ERROR.
			return objref.visualize( ref destBuf, indent, separator);
		}

		return ret;
	}

	
	/// <summary>
	/// Each field stays null until select runs with the id in its trailing comment, and that id
	/// matches the case that fills it. Code that reads these fields directly, rather than through
	/// select, has to allow for null on any id not yet selected.
	/// </summary>
	public TCMD_DEFAULT stREQUEST_DEFAULT;//id=0
	public TCMD_REQUEST_BASE_INFO stREQUEST_BASE_INFO;//id=10
	public TCMD_REQUEST_DEAL_FINISH stREQUEST_DEAL_DIPAI;//id=28
	public TCMD_REQUEST_SET_BENEATH stREQUEST_SET_BENEATH;//id=30
	public TCMD_REQUEST_TRUST_ON_GIVE_CARDS stREQUEST_TRUST_ON_GIVE_CARDS;//id=32
	public TCMD_REQUEST_GIVE_CARDS stREQUEST_GIVE_CARDS;//id=33
	public TCMD_REQUEST_ORDER stREQUEST_ORDER;//id=37
	public TCMD_REQUEST_EXIT stREQUEST_EXIT;//id=44
	public TCMD_REQUEST_EXIT_ANSWER stREQUEST_EXIT_ANSWER;//id=46
	public TCMD_REQUEST_SETCARD stREQUEST_SETCARD;//id=48
	public TCMD_REQUEST_UPDATEVIEWOPITION stREQUEST_UPDATEVIEWOPITION;//id=49
	public TCMD_REQUEST_AUTOEXIT stREQUEST_AUTOEXIT;//id=53
	public TCMD_REQUEST_BUYITEM stREQUEST_BUYITEM;//id=55
	public TCMD_REQUEST_PLAYERITEM stREQUEST_PLAYERITEM;//id=57
	public TCMD_REQUEST_LIANJU_READY stREQUEST_LIANJU_READY;//id=60
	public TCMD_REQUEST_EXIT_SAVE stREQUEST_EXIT_SAVE;//id=62
	public TCMD_REQUEST_NEXT_ANTIBENEATH stREQUEST_NEXT_ANTIBENEATH;//id=66
	public TCMD_REQUEST_QUITEANTI stREQUEST_QUITEANTI;//id=68
	public TCMD_REQUEST_CHAT stREQUEST_CHAT;//id=101
	public TCMD_REQUEST_SCENE_TABLE stREQUEST_SCENE_TABLE;//id=103
	public TCMD_REQUEST_TRUST stREQUEST_TRUST;//id=113
	public TCMD_REQUEST_STARTNUM_ERROR stREQUEST_STARTNUM_ERROR;//id=123
	public TCMD_REQUEST_QUIT_CONTINUOUS stREQUEST_QUIT_CONTINUOUS;//id=124
	public TCMD_REQUEST_REPORT_CLINET_INFO stREQUEST_REPORT_CLINET_INFO;//id=125
	public TCMD_CMD_REQUEST_CARDS_RECORD stREQUEST_CARDS_RECORD;//id=126
	public TCMD_REQUEST_QUIT_CROSS stREQUEST_QUIT_CROSS;//id=127
	public TCMD_REQUEST_SET_CROSS stREQUEST_SET_CROSS;//id=128
	public TCMD_REQUEST_DOUBLE stREQUEST_DOUBLE;//id=129
	public TCMD_REQUEST_END_GAME stREQUEST_END_GAME;//id=130
	public TCMD_REQUEST_VOTE stREQUEST_VOTE;//id=131
	public TCMD_REQUEST_KICK_PLAYER stREQUEST_KICK_PLAYER;//id=132
	/// <summary>
	/// The ids 1000 to 1009 follow 132 here but come between 57 and 60 in the switch. Field order
	/// has no effect on the wire format, because only the selected member is ever packed or read.
	/// </summary>
	public TCMD_REQUEST_ORDER_SCORE stREQUEST_ORDER_SCORE;//id=1000
	public TCMD_REQUEST_QUIT_ORDER_SCORE stREQUEST_QUIT_ORDER_SCORE;//id=1001
	public TCMD_REQUEST_ORDER_TRUMP stREQUEST_ORDER_TRUMP;//id=1002
	public TCMD_REQUEST_SET_BENEATH_SF stREQUEST_SET_BENEATH_SF;//id=1003
	public TCMD_REQUEST_SET_FRIEND stREQUEST_SET_FRIEND;//id=1004
	public TCMD_REQUEST_DOUBLE_SF stREQUEST_DOUBLE_SF;//id=1005
	public TCMD_REQUEST_GIVE_CARD_SF stREQUEST_GIVE_CARD_SF;//id=1006
	public TCMD_REQUEST_BASE_INFO_SF stREQUEST_BASE_INFO_SF;//id=1007
	public TCMD_REQUEST_TRUST_SF stREQUEST_TRUST_SF;//id=1008
	public TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF stREQUEST_TRUST_ON_GIVE_CARDS_SF;//id=1009
};
}
