/*
 * Holds one message's fields and moves them between this object and TDR byte buffers. pack writes
 * the scalar fields and then each counted array, unpack reads them back in the same order, load
 * reads a fixed layout in which every array slot is present, and visualize renders the fields as
 * text. Each array (BeneathCard, astRoundRecord, astPlayerInfo, astTLVInfo) follows its short
 * count field in the byte order. pack, unpack and visualize touch only the first count entries of
 * each array, and child records handle their own bytes through their own methods with the same
 * cutVer. Every method stops at the first non-zero error code, so a buffer or object may already
 * hold part of the result.
 */
using System;
using tsf4g_tdr_csharp;


namespace ZalnoMex
 {
/// <summary>
/// All fields are public, so before pack the caller must keep each count field within its array's
/// length and within the limit checked below.
/// </summary>
public class TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT : tsf4g_csharp_interface, IPackable, IUnpackable
 {
	/// <summary>
	/// Both versions are 1, so a cutVer of 0 or 5 is clamped to 1. With these values the
	/// BASEVERSION check never rejects anything.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public sbyte	chPlayMode;
	public sbyte	chIsCross;
	public sbyte	chRandomStart;
	public sbyte	chMaxRound;
	public short	nMaxScore;
	public short	nRoomEndReson;
	/// <summary>
	/// Number of leading BeneathCard entries that pack, unpack and visualize handle; it must lie in
	/// 0..16.
	/// </summary>
	public short	nBeneathCardLen;
	/// <summary>
	/// Capacity 16 from the constructor. Only the first nBeneathCardLen entries go through pack and
	/// unpack, while load always reads all 16.
	/// </summary>
	public short[]	BeneathCard;
	/// <summary>
	/// Count of used astRoundRecord entries, in 0..32.
	/// </summary>
	public short	nRoundNum;
	public TSmallRoundRecord[]	astRoundRecord;
	/// <summary>
	/// Count of used astPlayerInfo entries, in 0..16.
	/// </summary>
	public short	nPlayerNum;
	public TPrivateRoomPlayerInfo[]	astPlayerInfo;
	/// <summary>
	/// Count of used astTLVInfo entries, in 0..16.
	/// </summary>
	public short	nTLVNum;
	public TSOTLVUNIT[]	astTLVInfo;
	/// <summary>
	/// Preallocates every array at its maximum capacity (16, 32, 16, 16) and fills the record
	/// arrays with fresh instances, so pack and load can index any slot within those limits.
	/// BeneathCard starts as zeros.
	/// </summary>
	public TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT()
	{
		BeneathCard = new short[16];
		astRoundRecord = new  TSmallRoundRecord[32];
		for( int i = 0; i < 32; ++i )
		{
			astRoundRecord[i] = new TSmallRoundRecord();
		}
		astPlayerInfo = new  TPrivateRoomPlayerInfo[16];
		for( int i = 0; i < 16; ++i )
		{
			astPlayerInfo[i] = new TPrivateRoomPlayerInfo();
		}
		astTLVInfo = new  TSOTLVUNIT[16];
		for( int i = 0; i < 16; ++i )
		{
			astTLVInfo[i] = new TSOTLVUNIT();
		}
	}
	/// <summary>
	/// Zeroes the scalars and counts and calls construct on every preallocated child, returning the
	/// first non-zero error. BeneathCard contents are left as they are, but with the counts at 0 a
	/// following pack writes no array entries.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType	iRet = TdrError.ErrorType.TDR_NO_ERROR;
		chPlayMode = 0;
		chIsCross = 0;
		chRandomStart = 0;
		chMaxRound = 0;
		nMaxScore = 0;
		nRoomEndReson = 0;
		nBeneathCardLen = 0;
		nRoundNum = 0;

		for( int i = 0; i < 32; ++i )
		{
			iRet = astRoundRecord[i].construct();
			if (iRet != 0 )
			{
				return iRet;
			}
		}

		nPlayerNum = 0;

		for( int i = 0; i < 16; ++i )
		{
			iRet = astPlayerInfo[i].construct();
			if (iRet != 0 )
			{
				return iRet;
			}
		}

		nTLVNum = 0;

		for( int i = 0; i < 16; ++i )
		{
			iRet = astTLVInfo[i].construct();
			if (iRet != 0 )
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
	/// written back only on success, so on error usedSize keeps whatever the caller passed in.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength( 0 ) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf hsWriteBuf = new TdrWriteBuf( ref buffer, size );

		TdrError.ErrorType iRet = pack( ref hsWriteBuf, cutVer );
		if( iRet == TdrError.ErrorType.TDR_NO_ERROR )
		{
			// The caller gets back whatever array the write buffer reports as its start, so code
			// after pack should use the returned reference rather than a copy taken earlier.
			buffer = hsWriteBuf.getBeginPtr();
			usedSize = hsWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 means "current". Any value above CURRVERSION is treated as CURRVERSION
		// too.
		if( cutVer == 0 || cutVer > CURRVERSION )
		{
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		//pack chPlayMode
		iRet = destBuf.writeInt8( chPlayMode );
		// The write order here must match unpack and load field for field; moving any block makes
		// those readers misplace every later field.
		if( iRet != 0 )
		{	
			return iRet;
		}



		//pack chIsCross
		iRet = destBuf.writeInt8( chIsCross );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//pack chRandomStart
		iRet = destBuf.writeInt8( chRandomStart );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//pack chMaxRound
		iRet = destBuf.writeInt8( chMaxRound );
		if( iRet != 0 )
		{	
			return iRet;
		}

		//pack nMaxScore
		iRet = destBuf.writeInt16( nMaxScore );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//pack nRoomEndReson
		iRet = destBuf.writeInt16( nRoomEndReson );
		if( iRet != 0 )
		{	
			return iRet;
		}

		//pack nBeneathCardLen
		iRet = destBuf.writeInt16( nBeneathCardLen );
		if( iRet != 0 )
		{	
			return iRet;
		}
		// The count is written before it is range-checked, so an error return here leaves the
		// count's two bytes already in destBuf.
		if( 0 > nBeneathCardLen )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nBeneathCardLen )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The array can only be shorter than the count if the public field was replaced. With the
		// constructor's array of 16, the limit check above already covers this case.
		if( BeneathCard.Length < nBeneathCardLen )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Example: nBeneathCardLen = 3 writes BeneathCard[0], [1] and [2] as 6 bytes, and the
		// other 13 slots are not written.
		for(UInt32 i = 0;i < nBeneathCardLen;++i)
		{
			iRet = destBuf.writeInt16( BeneathCard[i] );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//pack nRoundNum
		iRet = destBuf.writeInt16( nRoundNum );
		if( iRet != 0 )
		{	
			return iRet;
		}
		if( 0 > nRoundNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 32 < nRoundNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if( astRoundRecord.Length < nRoundNum )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Each round record writes its own bytes with the same cutVer. An error from any record
		// ends the whole pack.
		for(UInt32 i = 0;i < nRoundNum;++i)
		{
			iRet = astRoundRecord[i].pack( ref destBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//pack nPlayerNum
		iRet = destBuf.writeInt16( nPlayerNum );
		if( iRet != 0 )
		{	
			return iRet;
		}
		if( 0 > nPlayerNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nPlayerNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if( astPlayerInfo.Length < nPlayerNum )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for(UInt32 i = 0;i < nPlayerNum;++i)
		{
			iRet = astPlayerInfo[i].pack( ref destBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//pack nTLVNum
		iRet = destBuf.writeInt16( nTLVNum );
		if( iRet != 0 )
		{	
			return iRet;
		}
		if( 0 > nTLVNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nTLVNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if( astTLVInfo.Length < nTLVNum )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for(UInt32 i = 0;i < nTLVNum;++i)
		{
			iRet = astTLVInfo[i].pack( ref destBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// Returns a fixed constant and does not look at the current counts.
	/// </summary>
	public UInt32 getMaxNetSize()
	{
		return 174352;
	}

	/// <summary>
	/// Unlike the pack wrapper, usedSize is set even when decoding fails, and then shows how far
	/// reading got.
	/// </summary>
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength( 0 ) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf hsReadBuf = new TdrReadBuf( ref buffer, size );

		TdrError.ErrorType iRet = unpack(  ref hsReadBuf,  cutVer );

		usedSize = hsReadBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( cutVer == 0 || cutVer > CURRVERSION )
		{
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		//unpack chPlayMode
		iRet = srcBuf.readInt8( ref chPlayMode );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack chIsCross
		iRet = srcBuf.readInt8( ref chIsCross );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack chRandomStart
		iRet = srcBuf.readInt8( ref chRandomStart );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack chMaxRound
		iRet = srcBuf.readInt8( ref chMaxRound );
		if( iRet != 0 )
		{	
			return iRet;
		}

		//unpack nMaxScore
		iRet = srcBuf.readInt16( ref nMaxScore );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack nRoomEndReson
		iRet = srcBuf.readInt16( ref nRoomEndReson );
		if( iRet != 0 )
		{	
			return iRet;
		}

		//unpack nBeneathCardLen
		iRet = srcBuf.readInt16( ref nBeneathCardLen );
		if( iRet != 0 )
		{	
			return iRet;
		}
		if( 0 > nBeneathCardLen )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nBeneathCardLen )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The array is replaced only when it is too short, and the new array is exactly
		// nBeneathCardLen long. A longer array is reused as is. Example: a decode of 10 cards
		// followed by a decode of 4 leaves entries 4..9 with the earlier values.
		if( BeneathCard.Length < nBeneathCardLen )
		{
			BeneathCard = new short[(UInt32)nBeneathCardLen];
		}

		for(UInt32 i = 0;i < nBeneathCardLen;++i)
		{
			iRet = srcBuf.readInt16( ref BeneathCard[i] );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//unpack nRoundNum
		iRet = srcBuf.readInt16( ref nRoundNum );
		if( iRet != 0 )
		{	
			return iRet;
		}
		if( 0 > nRoundNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 32 < nRoundNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Same grow-only rule as for BeneathCard: new slots get fresh instances, while an array
		// that is already long enough keeps its objects and unpack overwrites them in place.
		if( astRoundRecord.Length < nRoundNum )
		{
			astRoundRecord = new  TSmallRoundRecord[(UInt32)nRoundNum];
			for( int h = 0; h < nRoundNum; ++h )
			{
				astRoundRecord[h] = new TSmallRoundRecord();
			}
		}

		for(UInt32 i = 0;i < nRoundNum;++i)
		{
			iRet = astRoundRecord[i].unpack( ref srcBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//unpack nPlayerNum
		iRet = srcBuf.readInt16( ref nPlayerNum );
		if( iRet != 0 )
		{	
			return iRet;
		}
		if( 0 > nPlayerNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nPlayerNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Grow-only, as above. Player records beyond nPlayerNum keep whatever they held before.
		if( astPlayerInfo.Length < nPlayerNum )
		{
			astPlayerInfo = new  TPrivateRoomPlayerInfo[(UInt32)nPlayerNum];
			for( int h = 0; h < nPlayerNum; ++h )
			{
				astPlayerInfo[h] = new TPrivateRoomPlayerInfo();
			}
		}

		for(UInt32 i = 0;i < nPlayerNum;++i)
		{
			iRet = astPlayerInfo[i].unpack( ref srcBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//unpack nTLVNum
		iRet = srcBuf.readInt16( ref nTLVNum );
		if( iRet != 0 )
		{	
			return iRet;
		}
		if( 0 > nTLVNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nTLVNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Grow-only, as above, for the TLV records.
		if( astTLVInfo.Length < nTLVNum )
		{
			astTLVInfo = new  TSOTLVUNIT[(UInt32)nTLVNum];
			for( int h = 0; h < nTLVNum; ++h )
			{
				astTLVInfo[h] = new TSOTLVUNIT();
			}
		}

		for(UInt32 i = 0;i < nTLVNum;++i)
		{
			iRet = astTLVInfo[i].unpack( ref srcBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		return iRet;
	}


	/// <summary>
	/// Same buffer checks and usedSize behaviour as the unpack wrapper, but decodes the fixed
	/// layout through load.
	/// </summary>
	public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength( 0 ) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf hsReadBuf = new TdrReadBuf( ref buffer, size );

		TdrError.ErrorType iRet = load(  ref hsReadBuf,  cutVer );

		usedSize = hsReadBuf.getUsedSize();

		return iRet;
	}


	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		// Called on the read buffer before any field is read. unpack does not make this call, so
		// the two methods read integers through differently configured buffers.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if( cutVer == 0 || cutVer > CURRVERSION )
		{
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		//unpack chPlayMode
		iRet = srcBuf.readInt8( ref chPlayMode );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack chIsCross
		iRet = srcBuf.readInt8( ref chIsCross );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack chRandomStart
		iRet = srcBuf.readInt8( ref chRandomStart );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack chMaxRound
		iRet = srcBuf.readInt8( ref chMaxRound );
		if( iRet != 0 )
		{	
			return iRet;
		}

		//unpack nMaxScore
		iRet = srcBuf.readInt16( ref nMaxScore );
		if( iRet != 0 )
		{	
			return iRet;
		}



		//unpack nRoomEndReson
		iRet = srcBuf.readInt16( ref nRoomEndReson );
		if( iRet != 0 )
		{	
			return iRet;
		}

		//unpack nBeneathCardLen
		iRet = srcBuf.readInt16( ref nBeneathCardLen );
		if( iRet != 0 )
		{	
			return iRet;
		}

		// nBeneathCardLen is read but not checked or used for the loop. All 16 shorts (32 bytes)
		// are always read, so the count may disagree with how many entries are meaningful.
		if( BeneathCard.Length < 16 )
		{
			BeneathCard = new short[16];
		}

		for(UInt32 i = 0;i < 16;++i)
		{
			iRet = srcBuf.readInt16( ref BeneathCard[i] );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//unpack nRoundNum
		iRet = srcBuf.readInt16( ref nRoundNum );
		if( iRet != 0 )
		{	
			return iRet;
		}

		if( astRoundRecord.Length < 32 )
		{
			astRoundRecord = new  TSmallRoundRecord[32];
			for( int h = 0; h < 32; ++h )
			{
				astRoundRecord[h] = new TSmallRoundRecord();
			}
		}

		// All 32 round records are read through their own load, whatever nRoundNum says. Example:
		// nRoundNum = 3 still consumes 32 records.
		for(UInt32 i = 0;i < 32;++i)
		{
			iRet = astRoundRecord[i].load( ref srcBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//unpack nPlayerNum
		iRet = srcBuf.readInt16( ref nPlayerNum );
		if( iRet != 0 )
		{	
			return iRet;
		}

		if( astPlayerInfo.Length < 16 )
		{
			astPlayerInfo = new  TPrivateRoomPlayerInfo[16];
			for( int h = 0; h < 16; ++h )
			{
				astPlayerInfo[h] = new TPrivateRoomPlayerInfo();
			}
		}

		// Reads all 16 player records regardless of nPlayerNum.
		for(UInt32 i = 0;i < 16;++i)
		{
			iRet = astPlayerInfo[i].load( ref srcBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		//unpack nTLVNum
		iRet = srcBuf.readInt16( ref nTLVNum );
		if( iRet != 0 )
		{	
			return iRet;
		}

		if( astTLVInfo.Length < 16 )
		{
			astTLVInfo = new  TSOTLVUNIT[16];
			for( int h = 0; h < 16; ++h )
			{
				astTLVInfo[h] = new TSOTLVUNIT();
			}
		}

		// Reads all 16 TLV records regardless of nTLVNum, which ends the fixed layout.
		for(UInt32 i = 0;i < 16;++i)
		{
			iRet = astTLVInfo[i].load( ref srcBuf, cutVer );
			if( iRet != 0 )
			{	
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// The string is assigned even when an error is returned, and then holds the text written up to
	/// the failure.
	/// </summary>
	public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		TdrVisualBuf hsVisualBuf = new TdrVisualBuf();

		TdrError.ErrorType iRet = visualize(ref hsVisualBuf, indent,  separator);
		buffer = hsVisualBuf.getVisualBuf();
		return iRet;
	}

	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType	iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// sbyte fields print as two hex digits (for example 0x05). Short fields print in decimal.
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chPlayMode]", "0x{0:x2}", chPlayMode);
		if( iRet != 0 )
		{
			return iRet;
		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chIsCross]", "0x{0:x2}", chIsCross);
		if( iRet != 0 )
		{
			return iRet;
		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chRandomStart]", "0x{0:x2}", chRandomStart);
		if( iRet != 0 )
		{
			return iRet;
		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chMaxRound]", "0x{0:x2}", chMaxRound);
		if( iRet != 0 )
		{
			return iRet;
		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMaxScore]", "{0:d}", nMaxScore);
		if( iRet != 0 )
		{
			return iRet;
		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nRoomEndReson]", "{0:d}", nRoomEndReson);
		if( iRet != 0 )
		{
			return iRet;
		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBeneathCardLen]", "{0:d}", nBeneathCardLen);
		if( iRet != 0 )
		{
			return iRet;
		}
		// The range check runs after the count is printed, so an out-of-range count shows up in
		// the text before the error code is returned.
		if( 0 > nBeneathCardLen )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nBeneathCardLen )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Writes the array's header with its length, then each value in decimal, then a separator
		// to close the line.
		iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[BeneathCard]", nBeneathCardLen);
		if( iRet != 0 )
		{
			return iRet;
		}

		for(UInt32 i = 0;i < nBeneathCardLen;++i)
		{
			iRet = destBuf.sprintf("{0:d}", BeneathCard[i]);
			if( iRet != 0 )
			{	
				return iRet;
			}
		}
		iRet = destBuf.sprintf("{0}", separator);
		if( iRet != 0 )
		{
			return iRet;
		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nRoundNum]", "{0:d}", nRoundNum);
		if( iRet != 0 )
		{
			return iRet;
		}
		if( 0 > nRoundNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 32 < nRoundNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for(int i = 0;i < nRoundNum;++i)
		{
			// A null slot is skipped with no header printed. Slots from the constructor or from
			// unpack are never null.
			if (astRoundRecord[i] == null)
				continue;


			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astRoundRecord]", i, true);
			if( iRet != 0 )
			{
				return iRet;
			}
			// A negative indent is passed to the child unchanged. Otherwise the child is indented
			// one more level, so indent 0 gives children at 1.
			if (0 > indent)
			{
				iRet = astRoundRecord[i].visualize(ref destBuf, indent, separator);
			}
			else
			{
				iRet = astRoundRecord[i].visualize(ref destBuf, indent+1, separator);
			}
			if( iRet != 0 )
			{
				return iRet;
			}

		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nPlayerNum]", "{0:d}", nPlayerNum);
		if( iRet != 0 )
		{
			return iRet;
		}
		if( 0 > nPlayerNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nPlayerNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for(int i = 0;i < nPlayerNum;++i)
		{
			// Same skip-and-indent rule as for round records.
			if (astPlayerInfo[i] == null)
				continue;


			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astPlayerInfo]", i, true);
			if( iRet != 0 )
			{
				return iRet;
			}
			if (0 > indent)
			{
				iRet = astPlayerInfo[i].visualize(ref destBuf, indent, separator);
			}
			else
			{
				iRet = astPlayerInfo[i].visualize(ref destBuf, indent+1, separator);
			}
			if( iRet != 0 )
			{
				return iRet;
			}

		}

		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
		if( iRet != 0 )
		{
			return iRet;
		}
		if( 0 > nTLVNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 16 < nTLVNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for(int i = 0;i < nTLVNum;++i)
		{
			// Same skip-and-indent rule as for round records.
			if (astTLVInfo[i] == null)
				continue;


			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
			if( iRet != 0 )
			{
				return iRet;
			}
			if (0 > indent)
			{
				iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
			}
			else
			{
				iRet = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
			}
			if( iRet != 0 )
			{
				return iRet;
			}

		}
		return iRet;
	}

	/// <summary>
	/// Rejects an empty array or a size larger than the array, wraps the bytes in a read buffer and
	/// defers to the overload below.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref UInt32 sizeInfo)
	{
		if(buffer.GetLength( 0 )== 0 || size > buffer.GetLength( 0 ))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf tempReadBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = getSizeInfo(tempReadBuf, ref sizeInfo);
		return iRet;
	}

	/// <summary>
	/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO. It reads nothing from srcBuf and leaves
	/// sizeInfo unchanged.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}
}
