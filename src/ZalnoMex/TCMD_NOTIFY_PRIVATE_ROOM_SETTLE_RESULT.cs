/*
 * Packs, unpacks, loads and prints one message made of a few 8-bit and 16-bit scalar fields
 * followed by three counted lists: BeneathCard values, TRoundRecord entries and TSOTLVUNIT
 * entries. Each byte-array method checks the buffer, wraps it in a TDR read or write buffer and
 * calls its buffer overload. That overload handles the fields in declaration order and returns the
 * first code that is not TDR_NO_ERROR. pack and unpack carry only the counted entries of each
 * list, while load reads every slot of every list. Nested entries are handled by calling their own
 * methods on the same buffer.
 */
namespace ZalnoMex
{
public class TCMD_NOTIFY_PRIVATE_ROOM_SETTLE_RESULT:
tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public sbyte	chPlayMode; //作战模式	

	
	public sbyte	chIsCross; //是否跨大局模式	

	
	public sbyte	chRandomStart; //随机开局标记	

	
	public sbyte	chMaxRound; //最大局数 	

	
	public short	nMaxScore; //最大分数 	

	
	public short	nRoomEndReson; //房间结束原因 ENUM_ROOM_END_REASON	

	
	/// <summary>
	/// Count of BeneathCard entries that pack, unpack and visualize use; each of them rejects a
	/// value below 0 or above 16.
	/// </summary>
	public short	nBeneathCardLen; //底牌长度	

	/// <summary>
	/// The constructor sizes this to 16 slots. Only the first nBeneathCardLen of them are written
	/// by pack or read by unpack.
	/// </summary>
	public short[] BeneathCard; //底牌列表	

	
	/// <summary>
	/// Count of astRoundRecord entries that pack, unpack and visualize use; each of them rejects a
	/// value below 0 or above 32.
	/// </summary>
	public short	nRoundNum; //当前局数	

	/// <summary>
	/// The constructor fills all 32 slots with objects, because pack, unpack and load call methods
	/// on the slots without null checks.
	/// </summary>
	public TRoundRecord[] astRoundRecord; //每局结算信息	

	
	/// <summary>
	/// Count of astTLVInfo entries that pack, unpack and visualize use; each of them rejects a
	/// value below 0 or above 16.
	/// </summary>
	public short	nTLVNum; //TLV个数	

	public TSOTLVUNIT[] astTLVInfo; //TLV信息	

	
	/// <summary>
	/// Preallocates all three arrays to their maximum sizes and fills each object slot, so a new
	/// instance can be packed or loaded straight away.
	/// </summary>
	public TCMD_NOTIFY_PRIVATE_ROOM_SETTLE_RESULT() {
		BeneathCard = new short[16];
		astRoundRecord = new TRoundRecord[32];
		for (int i = 0; i < 32 ; ++i ) { 
			astRoundRecord[i] = new TRoundRecord();
		}
		astTLVInfo = new TSOTLVUNIT[16];
		for (int i = 0; i < 16 ; ++i ) { 
			astTLVInfo[i] = new TSOTLVUNIT();
		}
	}
	
	/// <summary>
	/// Both are 1, so after the clamp in pack, unpack and load every cutVer becomes 1 and passes
	/// the BASEVERSION check.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;


	/// <summary>
	/// Zeroes the scalars and counts, then calls construct on each round record and then each TLV
	/// unit, in order. The first failure is returned at once, and any later entries are left as
	/// they were.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        chPlayMode = 0;
        chIsCross = 0;
        chRandomStart = 0;
        chMaxRound = 0;
        nMaxScore = 0;
        nRoomEndReson = 0;
        nBeneathCardLen = 0;
        nRoundNum = 0;
		for (int i = 0; i < 32 ; ++i ) { 
			iRet = astRoundRecord[i].construct();
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}
        nTLVNum = 0;
		for (int i = 0; i < 16 ; ++i ) { 
			iRet = astTLVInfo[i].construct();
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}
		return iRet;
	}
	
	/// <summary>
	/// Rejects a null or empty buffer, or a size larger than the array, before anything is written.
	/// buffer and usedSize are updated only on success, so after a failed pack the caller keeps its
	/// old values.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size , ref int usedSize, uint cutVer) { 
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { 
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return iRet;
	}
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) { 
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION; for example 0 becomes 1
		// and 7 becomes 1. The clamped value is what the nested pack calls receive.
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer) { 
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The write order here must match the read order in unpack and load exactly, or every
		// later field is read at the wrong offset.
		iRet = destBuf.writeInt8( this.chPlayMode );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = destBuf.writeInt8( this.chIsCross );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = destBuf.writeInt8( this.chRandomStart );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = destBuf.writeInt8( this.chMaxRound );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = destBuf.writeInt16( this.nMaxScore );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = destBuf.writeInt16( this.nRoomEndReson );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		// The count is written before it is range-checked. On a bad count the destination buffer
		// already holds it, but the byte-array wrapper still reports failure and does not update
		// usedSize.
		iRet = destBuf.writeInt16( this.nBeneathCardLen );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		if (this.nBeneathCardLen < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nBeneathCardLen > 16) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
	        // A count within 0 to 16 can still exceed the array if the field was replaced with a
	        // shorter array. This check stops the loop from indexing past its end.
	        if (this.BeneathCard.Length < this.nBeneathCardLen) {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only counted entries are written: with nBeneathCardLen = 3, BeneathCard[0] to [2]
            // follow the count and slots 3 to 15 are not sent.
            for (int i = 0 ; i < this.nBeneathCardLen; ++i ) { 
				iRet = destBuf.writeInt16( this.BeneathCard[i] );
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		iRet = destBuf.writeInt16( this.nRoundNum );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		if (this.nRoundNum < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nRoundNum > 32) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
	        if (this.astRoundRecord.Length < this.nRoundNum) {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Each round record packs itself into the same destBuf with the clamped cutVer, so its
            // bytes follow the round count directly.
            for (int i = 0 ; i < this.nRoundNum; ++i ) { 
				iRet = this.astRoundRecord[i].pack(ref destBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		iRet = destBuf.writeInt16( this.nTLVNum );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		if (this.nTLVNum < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nTLVNum > 16) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
	        if (this.astTLVInfo.Length < this.nTLVNum) {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // TLV units are packed last, after their count, in the same way as the round records.
            for (int i = 0 ; i < this.nTLVNum; ++i ) { 
				iRet = this.astTLVInfo[i].pack(ref destBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		
		return iRet;
	}
	
	
	public uint getMaxNetSize() { 
		return 207086;
	}

	
	/// <summary>
	/// Unlike pack, usedSize is set even when unpack fails, so it shows how many bytes were
	/// consumed before the error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { 
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}	

	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) { 
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer) { 
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = srcBuf.readInt8( ref this.chPlayMode );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt8( ref this.chIsCross );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt8( ref this.chRandomStart );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt8( ref this.chMaxRound );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt16( ref this.nMaxScore );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt16( ref this.nRoomEndReson );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		// The count is range-checked before any array is resized, so a bad value cannot cause an
		// allocation beyond 16 entries.
		iRet = srcBuf.readInt16( ref this.nBeneathCardLen );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		if (this.nBeneathCardLen < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nBeneathCardLen > 16) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
        // The array only grows when it is too short and never shrinks. Entries past the new count
        // keep their earlier values, and readers must go by nBeneathCardLen, not Length.
        if (this.BeneathCard.Length < this.nBeneathCardLen) {
        this.BeneathCard = new short[this.nBeneathCardLen];
        }
		for (int i = 0 ; i < this.nBeneathCardLen; ++i ) { 
				iRet = srcBuf.readInt16( ref this.BeneathCard[i] );
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		iRet = srcBuf.readInt16( ref this.nRoundNum );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		if (this.nRoundNum < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nRoundNum > 32) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
        // If a bigger array is needed, every slot gets a new object before the read loop calls
        // unpack on it; the old objects are dropped.
        if (this.astRoundRecord.Length < this.nRoundNum) {
        this.astRoundRecord = new TRoundRecord[this.nRoundNum];
		for (int i = 0; i < this.nRoundNum ; ++i ) { 
			this.astRoundRecord[i] = new TRoundRecord();
		}
        }
		// Each record reads itself from srcBuf, moving it forward, so the TLV count is read from
		// just after the last record.
		for (int i = 0 ; i < this.nRoundNum; ++i ) { 
				iRet = this.astRoundRecord[i].unpack(ref srcBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		iRet = srcBuf.readInt16( ref this.nTLVNum );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		if (this.nTLVNum < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nTLVNum > 16) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
        // Same grow-only rule as the round records: slots beyond nTLVNum keep whatever they held
        // before.
        if (this.astTLVInfo.Length < this.nTLVNum) {
        this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
		for (int i = 0; i < this.nTLVNum ; ++i ) { 
			this.astTLVInfo[i] = new TSOTLVUNIT();
		}
        }
		for (int i = 0 ; i < this.nTLVNum; ++i ) { 
				iRet = this.astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		
		return iRet;
	}		

	
	/// <summary>
	/// Same buffer checks as unpack. usedSize is set whether or not load succeeds.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { 
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	
	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) { 
		// load calls disableEndian on the read buffer before any read; unpack makes no such call,
		// so the two can decode the same bytes differently.
		srcBuf.disableEndian();
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer) { 
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = srcBuf.readInt8( ref this.chPlayMode );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt8( ref this.chIsCross );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt8( ref this.chRandomStart );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt8( ref this.chMaxRound );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt16( ref this.nMaxScore );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		iRet = srcBuf.readInt16( ref this.nRoomEndReson );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            return iRet;
		}

		// Here the count is read but not range-checked, because the loop below does not depend on
		// it.
		iRet = srcBuf.readInt16( ref this.nBeneathCardLen );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		{
        if (this.BeneathCard.Length < 16) {
        this.BeneathCard = new short[16];
        }
		// All 16 slots are always read. With nBeneathCardLen = 3, unpack reads 3 values but load
		// reads 16, so the two expect different byte layouts.
		for (int i = 0 ; i < 16; ++i ) { 
				iRet = srcBuf.readInt16( ref this.BeneathCard[i] );
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		}
		iRet = srcBuf.readInt16( ref this.nRoundNum );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		{
        // The array is grown to 32 only if it is shorter, and then each slot gets a fresh object
        // so load can be called on it.
        if (this.astRoundRecord.Length < 32) {
        this.astRoundRecord = new TRoundRecord[32];
		for (int i = 0; i < 32 ; ++i ) { 
			this.astRoundRecord[i] = new TRoundRecord();
		}
        }
		// Each of the 32 records is read through its own load with the same srcBuf and cutVer,
		// whatever nRoundNum says.
		for (int i = 0 ; i < 32; ++i ) { 
				iRet = this.astRoundRecord[i].load(ref srcBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		}
		iRet = srcBuf.readInt16( ref this.nTLVNum );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
		    return iRet;
		}
		
		{
        // The TLV section works like the round records: all 16 units are read in full after their
        // count.
        if (this.astTLVInfo.Length < 16) {
        this.astTLVInfo = new TSOTLVUNIT[16];
		for (int i = 0; i < 16 ; ++i ) { 
			this.astTLVInfo[i] = new TSOTLVUNIT();
		}
        }
		for (int i = 0 ; i < 16; ++i ) { 
				iRet = this.astTLVInfo[i].load(ref srcBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
	            	return iRet;
				}
		}

		}
		
		return iRet;
	}		
	
	
	/// <summary>
	/// Builds the text in a fresh visual buffer and hands it back through buffer, even when a later
	/// step fails, so a partial dump can be returned with an error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
		tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
		buffer = destBuf.getVisualBuf();
		return iRet;	
	}

	
	/// <summary>
	/// Prints each field as a labeled line in declaration order: 8-bit fields in hex with two
	/// digits and 16-bit fields in decimal. Nested entries are printed one level deeper.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator) { 
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chPlayMode]", "0x{0:x2}", this.chPlayMode);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chIsCross]", "0x{0:x2}", this.chIsCross);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chRandomStart]", "0x{0:x2}", this.chRandomStart);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chMaxRound]", "0x{0:x2}", this.chMaxRound);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMaxScore]", "{0:d}", this.nMaxScore);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nRoomEndReson]", "{0:d}", this.nRoomEndReson);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBeneathCardLen]", "{0:d}", this.nBeneathCardLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		// The count line has already been printed, so a count outside 0 to 16 returns an error
		// after partial output.
		if (this.nBeneathCardLen < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nBeneathCardLen > 16) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
		// Prints the array label with its count. The counted values then follow, and a single
		// separator ends the list.
		iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[BeneathCard]", this.nBeneathCardLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}
		
        for (int i = 0; i < this.nBeneathCardLen ; ++i) {
		iRet = destBuf.sprintf("{0:d}", this.BeneathCard[i]);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		}
		iRet = destBuf.sprintf("{0}", separator);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nRoundNum]", "{0:d}", this.nRoundNum);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		if (this.nRoundNum < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nRoundNum > 32) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
        // Null slots are skipped without printing their index line, so the indexes shown can have
        // gaps.
        for (int i = 0; i < this.nRoundNum ; ++i) {
		if (this.astRoundRecord[i] == null) {
			continue;
		}
		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astRoundRecord]", i, true);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		// A negative indent is passed on unchanged, while any other value is increased by one for
		// the nested entry. For example, indent 2 prints a record's fields at 3.
		if (indent < 0) {
		iRet = this.astRoundRecord[i].visualize(ref destBuf, indent, separator);
		} else {
		iRet = this.astRoundRecord[i].visualize(ref destBuf, indent + 1, separator);
		}
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		if (this.nTLVNum < 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		} 
		
		if (this.nTLVNum > 16) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		} 
		
		
        // The TLV units are printed the same way as the round records, each preceded by its index
        // line.
        for (int i = 0; i < this.nTLVNum ; ++i) {
		if (this.astTLVInfo[i] == null) {
			continue;
		}
		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}

		if (indent < 0) {
		iRet = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
		} else {
		iRet = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
		}
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
			return iRet;
		}
		}

		
		return iRet;
	}		

	
	/// <summary>
	/// Rejects an empty buffer or a size larger than the array, then wraps the bytes in a read
	/// buffer for the overload below.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) { 
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { 
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);
		return iRet;
	}	

	
	public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo) { 
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}


}
