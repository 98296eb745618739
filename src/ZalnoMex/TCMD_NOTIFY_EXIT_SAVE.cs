/*
 * Serializes a message made of a one-byte flag, a 16-bit count and up to 16 TSOTLVUNIT entries,
 * using the TDR buffer classes. The byte-array overloads of pack, unpack, load and getSizeInfo
 * check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the matching
 * buffer overload. pack and unpack handle only the first nTLVNum entries and reject counts outside
 * 0 to 16. load always reads all 16 entries and does not check the count. visualize renders the
 * same fields as text and recurses into each entry.
 */
using tsf4g_tdr_csharp;
namespace ZalnoMex
{
public class TCMD_NOTIFY_EXIT_SAVE : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public TCMD_NOTIFY_EXIT_SAVE()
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
    /// <summary>
    /// Resets the flag and count to 0, then each of the 16 entries in index order. The first entry
    /// that fails stops the loop and its error is returned, so later entries are left unreset.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        chBCanExitSave = 0;
        nTLVNum = 0;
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
        // A null or empty array, or a size larger than the array, is rejected before anything is
        // written.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            // buffer and usedSize are updated only on success. On any error the caller's array
            // reference and usedSize keep their previous values.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // Both version constants are 1, so a cutVer of 0, 1 or anything larger ends up as 1, and
        // the BASEVERSION check below cannot fail with these values.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet =  destBuf.writeInt8(chBCanExitSave);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    } 
        iRet =  destBuf.writeInt16(nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
	    // The count is checked only after it has been written. A count below 0 or above 16
	    // therefore returns an error with three bytes already in destBuf.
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
        // Entries from index nTLVNum upward are not written. For example, with nTLVNum 3 only
        // astTLVInfo[0] to astTLVInfo[2] are packed.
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
        // One byte for the flag, 2 for the count, plus 10420*16, giving 1 + 2 + 166720 = 166723.
        uint maxNetSize = 1;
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
        // usedSize is assigned whether or not unpack succeeded.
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
        iRet =  srcBuf.readInt8(ref chBCanExitSave);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    } 
        iRet =  srcBuf.readInt16(ref nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
	    // Fields read before a failing check stay overwritten, so a rejected message can still
	    // leave the flag and count changed.
	    if (0 > nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	    }
	    if (16 < nTLVNum)
	    {
		    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	    }
	    // The array is only ever grown, and then to exactly nTLVNum slots. In a longer array,
	    // slots past nTLVNum keep whatever they held before.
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
        // Endian handling on the read buffer is turned off before the first field is read, and it
        // is not switched back here.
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
        iRet =  srcBuf.readInt8(ref chBCanExitSave);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
        iRet =  srcBuf.readInt16(ref nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
		    return iRet;
	    }
	    // Unlike unpack, load ignores nTLVNum when deciding how many entries to read. It makes
	    // sure there are at least 16 slots and then loads all 16, so the count is neither
	    // range-checked nor used to bound the loop.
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
        // buffer receives whatever text was produced, even if visualize returned an error partway
        // through.
        buffer = destBuf.getVisualBuf();
        return iRet;
    }
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	    // The flag prints as two hex digits, so 1 becomes 0x01; the count prints in decimal.
	    iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBCanExitSave]","0x{0:x2}", chBCanExitSave);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
            return iRet;
	    }
        iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]","{0:d}", nTLVNum);
	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
            return iRet;
	    }
	    // This is the same 0 to 16 check as in pack, but it runs after the count has been printed,
	    // so an out-of-range count still appears in the output before the error is returned.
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
            // Null slots are skipped without printing their index line.
            if (null == astTLVInfo[i])
            {
                continue;
            }
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // A negative indent is passed to entries unchanged. A zero or positive indent is
            // raised by one, so entries print one level deeper than this object's fields.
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
        // Only the array length and size are checked here. The nested overload returns
        // TDR_ERR_HAVE_NOT_SET_SIZEINFO in every case, so a valid buffer still yields that error
        // and sizeInfo is left unchanged.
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
    public sbyte chBCanExitSave;	/* 可退出对局 */
    /// <summary>
    /// Counts the leading astTLVInfo entries that pack, unpack and visualize handle; they accept
    /// only values from 0 to 16.
    /// </summary>
    public short nTLVNum;	/* 属性个数 */
    public TSOTLVUNIT[] astTLVInfo;	/* size(astTLVInfo)=16 */
}
}
