/*
 * Defines two message classes that turn their public fields into a byte stream through
 * tsf4g_tdr_csharp buffers and read them back. Each class writes with pack, reads a counted layout
 * with unpack, reads a fixed layout with load, and dumps itself as text with visualize. The byte[]
 * overloads wrap the caller's array in a TdrWriteBuf or TdrReadBuf and delegate to the buffer
 * overloads. Fields are handled in declaration order, and each count is written or read before the
 * array it governs. TSOTLVUNIT entries handle themselves through their own methods, using the same
 * buffer, so they share and advance its position.
 */
namespace ZalnoMex
{
/// <summary>
/// Message with four int32 fields, up to 8 int32 values in Card counted by iCardnum, and up to 16
/// TSOTLVUNIT entries counted by nTLVNum.
/// </summary>
public class TCMD_NOTIFY_SET_BENEATH_CONFIRM : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// These two values bound cutVer in pack, unpack and load. Because both are 1, every cutVer
	/// that gets past the normalisation ends up as 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

    public int iNBankerchair;
    public int iOrdererchair;
    public int iNtimelong;
    public int iCardnum;
    /// <summary>
    /// Holds 8 slots. pack and unpack touch only the first iCardnum slots, while load reads all 8.
    /// </summary>
    public int[] Card; /* version in [1,1],  refer to iCardnum */
    public short nTLVNum;
    public TSOTLVUNIT[] astTLVInfo; /* version in [1,1],  refer to nTLVNum */
	/// <summary>
	/// Allocates both arrays at their maximum sizes and fills astTLVInfo with instances. construct
	/// calls all 16 entries, and pack and unpack call entries up to nTLVNum, without checking for
	/// null.
	/// </summary>
	public TCMD_NOTIFY_SET_BENEATH_CONFIRM ()
	{
	    this.Card = new int[8];
	    this.astTLVInfo = new TSOTLVUNIT[16];
	    for(int i=0;i<16;++i)
	    {
	    	this.astTLVInfo[i] = new TSOTLVUNIT();
	    }

	}

	/// <summary>
	/// Zeroes the scalar fields and both counts, then reconstructs all 16 TLV entries and stops at
	/// the first entry that reports an error. The values in Card are not cleared, but with iCardnum
	/// at 0 none of them are packed.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		this.iNBankerchair = 0;
		this.iOrdererchair = 0;
		this.iNtimelong = 0;
		this.iCardnum = 0;
		this.nTLVNum = 0;
		for (int i = 0; i < 16; ++i) {
			ret = this.astTLVInfo[i].construct();
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
		}

		return ret;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, before wrapping the array
	/// with size as the write limit. buffer and usedSize are updated only when packing succeeds, so
	/// after a failure usedSize keeps the caller's old value.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0, or any value above CURRVERSION, is treated as the current version. For
		// example, 0 or 5 both become 1.
		if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Wire order is the four int32 fields, then iCardnum Card values, then nTLVNum as int16,
		// then nTLVNum units. For example, iCardnum 3 with nTLVNum 0 packs 16 + 12 + 2 = 30 bytes.
		ret = destBuf.writeInt32(this.iNBankerchair);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = destBuf.writeInt32(this.iOrdererchair);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = destBuf.writeInt32(this.iNtimelong);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = destBuf.writeInt32(this.iCardnum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// iCardnum must lie in 0..8. Any other value ends packing with an error before any Card
		// value is written.
		if (0 > this.iCardnum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (8 < this.iCardnum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Stops with an error if Card has been replaced by an array shorter than iCardnum, so the
		// loop below never indexes past its end.
		if (this.Card.Length < this.iCardnum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < this.iCardnum; ++i)
		{
			ret = destBuf.writeInt32(this.Card[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		// unpack reads this int16 back to know how many units follow.
		ret = destBuf.writeInt16(this.nTLVNum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// nTLVNum must lie in 0..16, with the same errors as for iCardnum.
		if (0 > this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astTLVInfo.Length < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < this.nTLVNum; ++i)
		{
			// Each unit writes into the same destBuf with the same normalised cutVer, continuing
			// from the current position.
			ret = this.astTLVInfo[i].pack( ref destBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	/// <summary>
	/// Returns a fixed upper bound for the packed size. No field values are consulted.
	/// </summary>
	public uint getMaxNetSize()
	{
		return 166770;
	}

	/// <summary>
	/// Unlike pack, this sets usedSize even when unpacking fails, so it reports how many bytes were
	/// consumed before the error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return ret;
	}

	/// <summary>
	/// Reads the layout pack writes, in the same order, and overwrites the fields in place.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref this.iNBankerchair);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = srcBuf.readInt32(ref this.iOrdererchair);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = srcBuf.readInt32(ref this.iNtimelong);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = srcBuf.readInt32(ref this.iCardnum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// The count is checked before any array slot is read. A count of, for example, 9 or -1
		// stops decoding without touching Card.
		if (0 > this.iCardnum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (8 < this.iCardnum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Card is replaced only when it is shorter than iCardnum. Otherwise the existing array is
		// reused, and slots from iCardnum upward keep whatever values they held before.
		if (this.Card.Length < this.iCardnum)
		{
			this.Card = new int[this.iCardnum];
		}
		for (int i = 0; i < this.iCardnum; ++i)
		{
			ret = srcBuf.readInt32(ref this.Card[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		ret = srcBuf.readInt16(ref this.nTLVNum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		if (0 > this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// When too short, the array is rebuilt with exactly nTLVNum fresh entries. Otherwise the
		// existing entries are reused and unpack overwrites only the first nTLVNum.
		if (this.astTLVInfo.Length < this.nTLVNum)
		{
			this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
			for(int i=0;i<this.nTLVNum;++i)
			{
		    	this.astTLVInfo[i] = new TSOTLVUNIT();
		    }

		}
		for (int i = 0; i < this.nTLVNum; ++i)
		{
			ret = this.astTLVInfo[i].unpack( ref srcBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	/// <summary>
	/// Same buffer checks as unpack, and usedSize is set whether or not load succeeds.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return ret;
	}

	/// <summary>
	/// Reads the fixed layout. Unlike unpack, it ignores the counts when reading arrays and does
	/// not range-check them: it consumes all 8 Card values and all 16 TLV units. For example, the
	/// Card part spans 8 × 4 = 32 bytes even when iCardnum is 2.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		// Called before any read, so every read below, including the nested TLV loads on this same
		// buffer, happens after disableEndian has been applied.
		srcBuf.disableEndian();

		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref this.iNBankerchair);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = srcBuf.readInt32(ref this.iOrdererchair);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = srcBuf.readInt32(ref this.iNtimelong);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = srcBuf.readInt32(ref this.iCardnum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// Card is reallocated to 8 slots only if it was replaced by a shorter array, so that the
		// fixed 8-slot loop stays inside it.
		if (this.Card.Length < 8)
		{
			this.Card = new int[8];
		}
		for (int i = 0; i < 8; ++i)
		{
			ret = srcBuf.readInt32(ref this.Card[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		ret = srcBuf.readInt16(ref this.nTLVNum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// A shorter astTLVInfo is replaced by 16 fresh entries, because load calls all 16 without
		// null checks.
		if (this.astTLVInfo.Length < 16)
		{
			this.astTLVInfo = new TSOTLVUNIT[16];
			for(int i=0;i<16;++i)
			{
		    	this.astTLVInfo[i] = new TSOTLVUNIT();
		    }

		}
		for (int i = 0; i < 16; ++i)
		{
			ret = this.astTLVInfo[i].load( ref srcBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	/// <summary>
	/// Renders into a fresh TdrVisualBuf and returns its text through buffer even when visualize
	/// stops on an error, so buffer then holds the partial text.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		tsf4g_tdr_csharp.TdrVisualBuf tmpBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.visualize(ref tmpBuf, indent, separator);
	    buffer = tmpBuf.getVisualBuf();

		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Each scalar is printed with its bracketed field name in decimal format.
		ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNBankerchair]", "{0:d}", this.iNBankerchair);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}

		ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOrdererchair]", "{0:d}", this.iOrdererchair);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}

		ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNtimelong]", "{0:d}", this.iNtimelong);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}

		ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCardnum]", "{0:d}", this.iCardnum);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}
		// The count is checked here too and stops output with the same errors pack uses. Card has
		// 8 slots, so a larger count would index past it.
		if (0 > this.iCardnum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (8 < this.iCardnum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// printArray writes the header with iCardnum as the element count. Each value is then
		// appended with sprintf, and one separator closes the array.
		ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[Card]", this.iCardnum);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}
		for (int i = 0; i < this.iCardnum; ++i)
		{
			ret = destBuf.sprintf("{0:d}", this.Card[i]);
	        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		ret = destBuf.sprintf("{0}", separator);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}
		if (0 > this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < this.nTLVNum; ++i)
		{
			// Null entries are skipped, so neither a header nor a body is printed for them.
			if(null == this.astTLVInfo[i])
            {
                continue;
            }

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
			    return ret;
			}
			// A negative indent passes to nested units unchanged. Otherwise nested units go one
			// level deeper, so indent 2 becomes 3.
			if (0 > indent)
			{
				ret = this.astTLVInfo[i].visualize( ref destBuf, indent, separator);
			}
			else
			{
				ret = this.astTLVInfo[i].visualize( ref destBuf, (indent+1), separator);
			}

			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	/// <summary>
	/// Rejects an empty array or a size larger than it, then wraps the array and defers to the
	/// overload below.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo( byte[] buffer, int size, ref uint sizeInfo)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.getSizeInfo( srcBuf, ref sizeInfo);

		return ret;
	}

	/// <summary>
	/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for every input without reading srcBuf, so sizeInfo is
	/// never set.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo( tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
	{


		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}


/// <summary>
/// Message made of twelve int32 values in nReserved followed by up to 16 TSOTLVUNIT entries counted
/// by nTLVNum.
/// </summary>
public class TCMD_NOTIFY_GIVE : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// Fixed length 12. Every slot is packed, unpacked, loaded and printed; no count governs it.
    /// </summary>
    public int[] nReserved; /* size = 12 */
    public short nTLVNum;
    public TSOTLVUNIT[] astTLVInfo; /* version in [1,1],  refer to nTLVNum */
	/// <summary>
	/// Allocates nReserved and all 16 TLV entries up front, because the methods below index them
	/// without null checks.
	/// </summary>
	public TCMD_NOTIFY_GIVE ()
	{
	    this.nReserved = new int[12];
	    this.astTLVInfo = new TSOTLVUNIT[16];
	    for(int i=0;i<16;++i)
	    {
	    	this.astTLVInfo[i] = new TSOTLVUNIT();
	    }

	}

	/// <summary>
	/// Resets only nTLVNum and the 16 TLV entries. The values in nReserved stay as they were and
	/// are packed as they are.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		this.nTLVNum = 0;
		for (int i = 0; i < 16; ++i) {
			ret = this.astTLVInfo[i].construct();
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
				return ret;
			}
		}

		return ret;
	}

	/// <summary>
	/// The array and usedSize are updated only on success. A null, empty or too-small array is
	/// rejected before any write.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return ret;
	}

	/// <summary>
	/// Wire order is 12 int32 values (48 bytes), then nTLVNum as int16, then nTLVNum units. With
	/// nTLVNum 0 the message is 50 bytes.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// cutVer 0 or above CURRVERSION becomes 1, the only version these bounds allow.
		if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The loop indexes nReserved from 0 to 11 directly, so the array must keep at least 12
		// slots.
		for (int i = 0; i < 12; ++i)
		{
			ret = destBuf.writeInt32(this.nReserved[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		ret = destBuf.writeInt16(this.nTLVNum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// nTLVNum must lie in 0..16. It has already been written to destBuf when this check runs.
		if (0 > this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Stops with an error if astTLVInfo has been replaced by an array shorter than nTLVNum.
		if (this.astTLVInfo.Length < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < this.nTLVNum; ++i)
		{
			ret = this.astTLVInfo[i].pack( ref destBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	public uint getMaxNetSize()
	{
		return 166770;
	}

	/// <summary>
	/// usedSize reports the bytes consumed even when unpacking fails partway.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// nReserved is filled in place and never reallocated here, unlike Card in the other class.
		for (int i = 0; i < 12; ++i)
		{
			ret = srcBuf.readInt32(ref this.nReserved[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		ret = srcBuf.readInt16(ref this.nTLVNum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// The count is validated before any unit is read, so an out-of-range value leaves the TLV
		// entries untouched.
		if (0 > this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Only a too-short array is rebuilt, with exactly nTLVNum fresh entries. Otherwise the
		// existing entries beyond nTLVNum keep their earlier contents.
		if (this.astTLVInfo.Length < this.nTLVNum)
		{
			this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
			for(int i=0;i<this.nTLVNum;++i)
			{
		    	this.astTLVInfo[i] = new TSOTLVUNIT();
		    }

		}
		for (int i = 0; i < this.nTLVNum; ++i)
		{
			ret = this.astTLVInfo[i].unpack( ref srcBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return ret;
	}

	/// <summary>
	/// Reads the fixed layout: 12 int32 values, the int16 count, then all 16 TLV units regardless
	/// of nTLVNum, which is not range-checked here.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		// Called before the first read, so the reserved values, the count and the nested TLV loads
		// are all read after disableEndian.
		srcBuf.disableEndian();

		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		for (int i = 0; i < 12; ++i)
		{
			ret = srcBuf.readInt32(ref this.nReserved[i]);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		ret = srcBuf.readInt16(ref this.nTLVNum);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		// A shorter array is replaced by 16 fresh entries so that the fixed 16-unit loop can call
		// load on each.
		if (this.astTLVInfo.Length < 16)
		{
			this.astTLVInfo = new TSOTLVUNIT[16];
			for(int i=0;i<16;++i)
			{
		    	this.astTLVInfo[i] = new TSOTLVUNIT();
		    }

		}
		for (int i = 0; i < 16; ++i)
		{
			ret = this.astTLVInfo[i].load( ref srcBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	/// <summary>
	/// The text is handed back through buffer even if visualize stops early, so it may be partial.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		tsf4g_tdr_csharp.TdrVisualBuf tmpBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.visualize(ref tmpBuf, indent, separator);
	    buffer = tmpBuf.getVisualBuf();

		return ret;
	}

	/// <summary>
	/// Prints nReserved as a 12-element array on one line, then nTLVNum, then each non-null TLV
	/// entry with its index.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 12);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}
		for (int i = 0; i < 12; ++i)
		{
			ret = destBuf.sprintf("{0:d}", this.nReserved[i]);
	        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}
		ret = destBuf.sprintf("{0}", separator);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

		ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}
		// The range check mirrors pack and stops output before any TLV entry is printed.
		if (0 > this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < this.nTLVNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < this.nTLVNum; ++i)
		{
			// Null entries produce no output at all, not even the indexed header.
			if(null == this.astTLVInfo[i])
            {
                continue;
            }

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
			    return ret;
			}
			// A negative indent is passed on unchanged. Otherwise the nested unit is printed one
			// level deeper.
			if (0 > indent)
			{
				ret = this.astTLVInfo[i].visualize( ref destBuf, indent, separator);
			}
			else
			{
				ret = this.astTLVInfo[i].visualize( ref destBuf, (indent+1), separator);
			}

			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	        {
	            return ret;
	        }

		}

		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo( byte[] buffer, int size, ref uint sizeInfo)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = this.getSizeInfo( srcBuf, ref sizeInfo);

		return ret;
	}

	/// <summary>
	/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf, so callers never get a size
	/// from this message.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo( tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
	{


		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}
}
