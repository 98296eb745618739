/*
 * Holds the value of a TLV unit as a union keyed by a selector, which is the unit's type. select
 * maps fourteen selector values to struct members, creating each one on first use. construct,
 * pack, unpack, load and visualize delegate to the selected struct. Selectors 2 and 10001 have no
 * struct and are handled inline as 32-bit ints in iClientCapablility and iPlayTimeOut. For any
 * other selector the selector-based methods read, write or print nothing and return TDR_NO_ERROR,
 * after which TSOTLVUNIT.unpack skips the declared length. Members filled for earlier selectors
 * stay set; only the selector passed in decides which one is used.
 */
namespace ZalnoMex {

public class USOTLVValue {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	
	/// <summary>
	/// Struct members stay null until select first asks for them; only the one matching the current
	/// selector carries meaning.
	/// </summary>
	public TDefaultInfo	stDefaultInfo;
	/// <summary>
	/// Holds the value for selector 2, sent as a 32-bit int.
	/// </summary>
	public int	iClientCapablility;
	public TChooseCards	stChooseCards;
	public TTrustInfo	stTrustInfo;
	/// <summary>
	/// Holds the value for selector 10001, sent as a 32-bit int.
	/// </summary>
	public int	iPlayTimeOut;
	public TTransBuffer	stTransBuffer;
	public TGameRecords	stGameRecords;
	public TCardsRecords	stCardsRecords;
	public TCrossReplayInfo	stCrossReplayInfo;
	public TDoubleReplayInfo	stDoubleReplayInfo;
	public TContinuousReplayInfo	stContinuousReplayInfo;
	public TRoundID	stRoundID;
	public TLVSettleConfig	stSettleConfig;
	public TChuanGuanInfo	stChuanGuanInfo;
	public TOrderScoreReplayInfo	stOrderScoreReplayInfo;
	public TSetFriendReplayInfo	stSetFriendReplayInfo;

	public USOTLVValue() {
	}

	/// <summary>
	/// Returns the struct member for the selector, allocating it on the first call, so even pack or
	/// visualize of a selector creates its member. It returns null for 2, for 10001 and for every
	/// unlisted selector. Callers read null as "handle as an int, or do nothing".
	/// </summary>
	public tsf4g_csharp_interface select(long selector) {
		switch (selector)
		{
			case 1:
				if (stDefaultInfo == null) {
					stDefaultInfo = new TDefaultInfo();
				}
				return stDefaultInfo;
			case 3:
				if (stChooseCards == null) {
					stChooseCards = new TChooseCards();
				}
				return stChooseCards;
			case 10000:
				if (stTrustInfo == null) {
					stTrustInfo = new TTrustInfo();
				}
				return stTrustInfo;
			case 10002:
				if (stTransBuffer == null) {
					stTransBuffer = new TTransBuffer();
				}
				return stTransBuffer;
			case 10003:
				if (stGameRecords == null) {
					stGameRecords = new TGameRecords();
				}
				return stGameRecords;
			case 10004:
				if (stCardsRecords == null) {
					stCardsRecords = new TCardsRecords();
				}
				return stCardsRecords;
			case 10005:
				if (stCrossReplayInfo == null) {
					stCrossReplayInfo = new TCrossReplayInfo();
				}
				return stCrossReplayInfo;
			case 10006:
				if (stDoubleReplayInfo == null) {
					stDoubleReplayInfo = new TDoubleReplayInfo();
				}
				return stDoubleReplayInfo;
			case 10007:
				if (stContinuousReplayInfo == null) {
					stContinuousReplayInfo = new TContinuousReplayInfo();
				}
				return stContinuousReplayInfo;
			case 10008:
				if (stRoundID == null) {
					stRoundID = new TRoundID();
				}
				return stRoundID;
			case 10009:
				if (stSettleConfig == null) {
					stSettleConfig = new TLVSettleConfig();
				}
				return stSettleConfig;
			case 10010:
				if (stChuanGuanInfo == null) {
					stChuanGuanInfo = new TChuanGuanInfo();
				}
				return stChuanGuanInfo;
			case 20000:
				if (stOrderScoreReplayInfo == null) {
					stOrderScoreReplayInfo = new TOrderScoreReplayInfo();
				}
				return stOrderScoreReplayInfo;
			case 20001:
				if (stSetFriendReplayInfo == null) {
					stSetFriendReplayInfo = new TSetFriendReplayInfo();
				}
				return stSetFriendReplayInfo;
		}
		return null;
	}

	/// <summary>
	/// For a struct selector this returns that struct's construct result. For 2 or 10001 it zeroes
	/// the matching int, and any other selector changes nothing.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector) {
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface stTemp = select(selector);
		if (null != stTemp) {
			return stTemp.construct();
		}

		if (2 == selector) {
			iClientCapablility = 0;
		} else if (10001 == selector) {
			iPlayTimeOut = 0;
		}

		return iRet;
	}

	/// <summary>
	/// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for an empty array or a size larger than it. buffer
	/// and usedSize are updated only on success.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
		// A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION before dispatch.
		if ((0 == cutVer) || (CURRVERSION < cutVer)) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface stTemp = select(selector);
		if (null != stTemp)
		{
			// A struct member packs itself and its result is returned directly, bypassing the int
			// cases below.
			return stTemp.pack(ref destBuf, cutVer);
		}

		// Selectors 2 and 10001 each write exactly 4 bytes, so an enclosing TSOTLVUNIT
		// back-patches a length of 4 for them. Any other selector that reaches here writes
		// nothing.
		if (2 == selector) {
			iRet = destBuf.writeInt32(iClientCapablility);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		} else if (10001 == selector) {
			iRet = destBuf.writeInt32(iPlayTimeOut);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}
	/// <summary>
	/// usedSize is set even on failure, to the number of bytes read before the error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
		if ((0 == cutVer) || (CURRVERSION < cutVer)) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Same dispatch as pack: the struct reads itself, each int selector reads 4 bytes, and an
		// unknown selector consumes no bytes and reports no error.
		tsf4g_csharp_interface stTemp = select(selector);
		if (null != stTemp)
		{
			return stTemp.unpack(ref srcBuf, cutVer);
		}

		if (2 == selector) {
			iRet = srcBuf.readInt32(ref iClientCapablility);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		} else if (10001 == selector) {
			iRet = srcBuf.readInt32(ref iPlayTimeOut);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
		}

	public tsf4g_tdr_csharp.TdrError.ErrorType load(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType load(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
		// Conversion is turned off on the shared read buffer before dispatch, so the selected
		// struct's load receives srcBuf with it already off.
		srcBuf.disableEndian();
		if ((0 == cutVer) || (CURRVERSION < cutVer)) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface stTemp = select(selector);
		if (null != stTemp)
		{
			return stTemp.load(ref srcBuf, cutVer);
		}

		// The int selectors read 4 bytes here, and no declared length is checked against them on
		// this path.
		if (2 == selector) {
			iRet = srcBuf.readInt32(ref iClientCapablility);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		} else if (10001 == selector) {
			iRet = srcBuf.readInt32(ref iPlayTimeOut);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// Renders into a fresh visual buffer and hands back its text in buffer, even when rendering
	/// fails.
	/// </summary>
	private tsf4g_tdr_csharp.TdrError.ErrorType visualize(long selector, ref string buffer, int indent, char separator) {
		tsf4g_tdr_csharp.TdrVisualBuf dest = new tsf4g_tdr_csharp.TdrVisualBuf();
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.visualize(selector, ref dest, indent, separator);
		buffer = dest.getVisualBuf();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(long selector, ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator) {
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// A struct prints its own fields at the indent it is given. The int selectors print one
		// named line. An unknown selector prints nothing, so only the [stValue] header written by
		// TSOTLVUNIT appears.
		tsf4g_csharp_interface stTemp = select(selector);
		if (null != stTemp)
		{
			return stTemp.visualize(ref destBuf, indent, separator);
		}

		if (2 == selector) {
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iClientCapablility]", "{0:d}", iClientCapablility);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		} else if (10001 == selector) {
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iPlayTimeOut]", "{0:d}", iPlayTimeOut);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		
		return iRet;
	}
}

}
