/*
 * Serializes a message holding a 32-bit seat ID, a one-byte flag, a 16-bit count and up to 16
 * TSOTLVUNIT entries through the TDR read, write and visual buffers. Each byte-array overload
 * validates the array, wraps it in a TdrWriteBuf or TdrReadBuf, and delegates to the buffer
 * overload. The buffer overloads handle fields in the order seat ID, flag, count, entries. pack,
 * unpack and visualize use only the first nTLVNum entries and require the count to lie between 0
 * and 16, while load reads all 16 entries regardless of the count. A new object has iSeatID 0
 * until construct sets it to -1, because the constructor only allocates the entry array.
 */
using tsf4g_tdr_csharp;
namespace ZalnoMex
{
public class TCMD_NOTIFY_TRUST : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public TCMD_NOTIFY_TRUST()
    {
    // All 16 slots are filled here because construct indexes every slot, and pack needs the array
    // to hold at least nTLVNum entries.
    astTLVInfo = new TSOTLVUNIT[16];
    for (int i=0; i<16; ++i)
    {
        astTLVInfo[i] = new TSOTLVUNIT();
    }
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // The seat resets to -1, unlike the 0 a newly created object holds before construct runs.
        iSeatID = -1;
        chBTrust = 0;
        nTLVNum = 0;
        // Entries are reset in index order, and the first failing entry's error is returned,
        // leaving the later ones untouched.
        for (int i = 0; i< 16; i++)
        {
            iRet = astTLVInfo[i].construct();
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Rejects a null or empty array, or a size that exceeds its length, before any writing.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            // On failure neither buffer nor usedSize is touched, so the caller keeps its old array
            // reference and size.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // With both constants at 1, a cutVer of 0 or 2 becomes 1 here, so every call continues
        // with version 1 and the BASEVERSION check never fails.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // Fields go out in a fixed order: 4 bytes of seat ID, 1 byte of flag, 2 bytes of count.
        // unpack and load read them back in that same order.
        iRet =  destBuf.writeInt32(iSeatID);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    } 
        iRet =  destBuf.writeInt8(chBTrust);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    } 
        iRet =  destBuf.writeInt16(nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
	    // These range checks come after the count is written. A count of 17 therefore returns
	    // TDR_ERR_REFER_SURPASS_COUNT with 7 bytes already in destBuf.
	    if (0 > nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	    }
	    if (16 < nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	    }
	    // With the constructor's 16-slot array, this fires only if astTLVInfo has been replaced by
	    // a shorter array.
	    if (astTLVInfo.Length < nTLVNum) 
	    {
		    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
	    }
        // Only indexes 0 to nTLVNum-1 are packed, so a count of 0 produces just the 7 header bytes
        // and no entries.
        for (int i=0; i<nTLVNum; ++i)
        {
            iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
		        return iRet;
	        }
        }
        return iRet;
    }

    public uint getMaxNetSize()
    {
        // Four bytes of seat ID and 1 of flag make the 5, then 2 for the count and 10420*16 for
        // the array: 5 + 2 + 166720 = 166727.
        uint maxNetSize = 5;
        maxNetSize+=(2+10420*16);
        return maxNetSize;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
        // Assigned after the call regardless of its result.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // A failure partway through leaves the fields read so far already overwritten, for example
        // a new seat ID with the old flag.
        iRet =  srcBuf.readInt32(ref iSeatID);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    } 
        iRet =  srcBuf.readInt8(ref chBTrust);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    } 
        iRet =  srcBuf.readInt16(ref nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
	    if (0 > nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	    }
	    if (16 < nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	    }
	    // Grown only when shorter than the count, and then to exactly nTLVNum slots. A longer
	    // array is kept, and its slots past nTLVNum retain their old data.
	    if (astTLVInfo.Length < nTLVNum)
	    {
            astTLVInfo = new TSOTLVUNIT[nTLVNum];
            for (int i=0; i<nTLVNum; ++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
	    }
        for (int i=0; i<nTLVNum; ++i)
        {
            iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
		        return iRet;
	        }
        }
        return iRet;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        // The read buffer's endian handling is turned off before reading and stays off afterwards.
        srcBuf.disableEndian();
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet =  srcBuf.readInt32(ref iSeatID);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
        iRet =  srcBuf.readInt8(ref chBTrust);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
        iRet =  srcBuf.readInt16(ref nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
	    // load neither range-checks nTLVNum nor uses it to bound the loop. After ensuring 16 slots
	    // it loads every one, so the read goes through all 16 entries whatever the count says.
	    if (astTLVInfo.Length < 16)
        {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i=0; i<16; ++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
	    }
        for (int i=0; i<16; ++i)
        {
            iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
		        return iRet;
	        }
        }
        return iRet;
    }
    public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
    {
        TdrVisualBuf destBuf = new TdrVisualBuf();
        TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
        // Set from the visual buffer even when an error stopped the output early.
        buffer = destBuf.getVisualBuf();
        return iRet;
    }
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	    // Seat ID and count print in decimal and the flag as two hex digits, so a flag of 1 shows
	    // as 0x01.
	    iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSeatID]","{0:d}", iSeatID);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
            return iRet;
	    }
	    iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBTrust]","0x{0:x2}", chBTrust);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
            return iRet;
	    }
        iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]","{0:d}", nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
            return iRet;
	    }
	    // An out-of-range count is already in the output by the time this check rejects it.
	    if (0 > nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	    }
	    if (16 < nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	    }
        for (int i = 0; i < nTLVNum; i++)
        {
            // Null slots produce no output, not even their index line.
            if (null == astTLVInfo[i])
            {
                continue;
            }
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // A negative indent is forwarded as is. Otherwise entries are indented one level
            // deeper than this object's own fields.
            if (0 > indent)
            {
                iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
            }
            else
            {
                iRet = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
    {
        // Only the array length and size are checked before wrapping. The nested overload always
        // returns TDR_ERR_HAVE_NOT_SET_SIZEINFO, so sizeInfo is never set by this class.
        if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
        return iRet;
    }

    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
    {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
    /// <summary>
    /// Written and read as a 32-bit integer ahead of every other field.
    /// </summary>
    public int iSeatID;	/* 座位ID */
    public sbyte chBTrust;	/* 是否进入了托管 */
    /// <summary>
    /// Counts the leading astTLVInfo entries used by pack, unpack and visualize; valid values run
    /// from 0 to 16.
    /// </summary>
    public short nTLVNum;	/* 属性个数 */
    public TSOTLVUNIT[] astTLVInfo;	/* size(astTLVInfo)=16 */
}
}
