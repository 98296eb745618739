/*
 * Groups exactly four TCardsRecord objects and serializes them back to back, with no count field
 * of its own. Every pack, unpack, load and visualize call walks astRecords from index 0 to 3 and
 * passes the same buffer to each record. Each record's bytes therefore start where the previous
 * one ended, and the first record that fails stops the walk with its error. The byte-array
 * overloads only validate the array, wrap it in a TDR buffer and delegate.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
public class TCardsRecords : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public TCardsRecords()
	{
		astRecords = new TCardsRecord[4];
		for (int i = 0; i < 4; i++ )
		{
			astRecords[i] = new TCardsRecord();
		}
	}
	/// <summary>
	/// The constructor fills all four slots; the pack, unpack and load loops index 0 to 3 directly
	/// and call into each element, so the array needs at least four non-null records.
	/// </summary>
	public TCardsRecord[] astRecords;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	
	
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		return iRet;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = this.pack(ref destBuf ,cutVer);

		// buffer and usedSize are updated only when every record packed without error.
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		// Both versions are 1, so cutVer always becomes 1 before it reaches the records.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}	
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// No record count is written, so a reader must expect exactly four records; a record whose
		// iGiveCount is 0 still contributes its 4-byte count.
		for (int i = 0; i < 4; i++)
		{
			iRet = astRecords[i].pack(ref destBuf ,cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet; 
			}
		}
		
		return iRet;
	}
	
	/// <summary>
	/// Four records of at most 2604 bytes each: 4 × 2604 = 10416.
	/// </summary>
	public uint getMaxNetSize()
	{
		return 10416;
	}
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		// usedSize is taken from the read buffer even when a record failed to unpack.
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		for (int i = 0; i < 4; i++)
		{
			iRet = astRecords[i].unpack(ref srcBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return iRet;
			}
		}
		
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}
	
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		// Each nested TCardsRecord.load also calls this on the same buffer, and then reads its
		// fixed 2604-byte layout, so a full load covers 4 × 2604 = 10416 bytes.
		srcBuf.disableEndian( );
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		for (int i = 0; i < 4; i++)
		{
			iRet = astRecords[i].load(ref srcBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return iRet;
			}
		}
		
		return iRet;
	}
	
	public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		TdrVisualBuf destBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = this.visualize(ref destBuf ,indent, separator);
		buffer = destBuf.getVisualBuf();
		
		return iRet;
	}
	
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		for (int i =0;i<4;i++)
		{
			// Null records are skipped only here; the pack, unpack and load loops have no such
			// check.
			if (astRecords[i] == null)
				continue;
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astRecords]", i, true );
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// A negative indent is passed through unchanged; otherwise each record prints one
			// level deeper than its [astRecords] label.
			if (0 > indent)
			{
				iRet = astRecords[i].visualize(ref destBuf, indent, separator);
			}
			else
			{
				iRet = astRecords[i].visualize(ref destBuf, indent + 1, separator);
			}
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		return iRet;
	}
	
	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			
		TdrReadBuf destBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = this.getSizeInfo(destBuf, ref sizeInfo);

		return ret;
	}
			
    /// <summary>
    /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO; no size is read from the buffer.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}


}
