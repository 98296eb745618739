/*
 * Holds a counted list of up to 25 TGiveCards entries and converts it to and from bytes through
 * the TDR buffers. Each byte-array entry point wraps the array in a TdrWriteBuf, TdrReadBuf or
 * TdrVisualBuf and calls the matching buffer overload. That overload handles iGiveCount first and
 * then walks astGiveCards in order, passing the same buffer to each entry so their bytes follow
 * one another. pack, unpack and visualize use only the first iGiveCount entries, while load always
 * reads all 25 slots.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
public class TCardsRecord : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public TCardsRecord()
	{
		astGiveCards = new TGiveCards[25];
		for (int i = 0; i < 25; i++ )
		{
			astGiveCards[i] = new TGiveCards();
		}
	}
	/// <summary>
	/// Number of astGiveCards entries in use; pack, unpack and visualize reject it when it is below
	/// 0 or above 25.
	/// </summary>
	public Int32 iGiveCount;
	/// <summary>
	/// The constructor fills all 25 slots so that pack and load can call into each entry without a
	/// null check; unpack replaces the array only when it is shorter than the incoming count.
	/// </summary>
	public TGiveCards[] astGiveCards;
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

		// buffer and usedSize are changed only on success, so after an error the caller's values
		// are left as they were.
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
		
		// With both versions at 1, any cutVer (0, 1 or larger) ends up as 1 here, and that value
		// is passed down to every entry.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}	
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The count is written as a 4-byte integer ahead of the entries, which is the order unpack
		// reads them back.
		iRet = destBuf.writeInt32(iGiveCount);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		
		if (0 > iGiveCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		// For an iGiveCount of 3, the loop below packs entries 0 to 2, and the other 22 slots add
		// no bytes.
		if (25 < iGiveCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		if (astGiveCards.Length < iGiveCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < iGiveCount; i++)
		{
			iRet = astGiveCards[i].pack(ref destBuf ,cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet; 
			}
		}
		
		return iRet;
	}
	
	/// <summary>
	/// Upper bound of the packed size: 4 bytes for the count plus 25 entries at TGiveCards' 104
	/// bytes each, so 4 + 2600 = 2604.
	/// </summary>
	public uint getMaxNetSize()
	{
		return 2604;
	}
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		// usedSize is set whether or not unpacking succeeded.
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
		
		iRet = srcBuf.readInt32(ref iGiveCount);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}

		if (0 > iGiveCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if (25 < iGiveCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The existing array is reused when it is long enough, so slots past the new count keep
		// whatever they held before; otherwise a new array of exactly iGiveCount elements is made.
		if (astGiveCards.Length < iGiveCount)
		{
			astGiveCards = new TGiveCards[iGiveCount];
			for (int i = 0; i < iGiveCount; i++ )
			{
				astGiveCards[i] = new TGiveCards();
			}
		}
		for (int i = 0; i < iGiveCount; i++)
		{
			iRet = astGiveCards[i].unpack(ref srcBuf, cutVer);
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
		// load reads a fixed layout instead of the counted one: the count is read but not
		// range-checked, and all 25 entries follow, each loading its own fixed 104-byte block, so
		// a full read covers 2604 bytes.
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
		
		iRet = srcBuf.readInt32(ref iGiveCount);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}

		
		if (astGiveCards.Length < 25)
		{
			astGiveCards = new TGiveCards[25];
			for (int i = 0; i < 25; i++ )
			{
				astGiveCards[i] = new TGiveCards();
			}
		}
		for (int i = 0; i < 25; i++)
		{
			iRet = astGiveCards[i].load(ref srcBuf, cutVer);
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
		
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iGiveCount]", "{0:d}", iGiveCount);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		
		if (0 > iGiveCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if (25 < iGiveCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i =0;i<iGiveCount;i++)
		{
			if (astGiveCards[i] == null)
				continue;
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astGiveCards]", i, true );
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// A negative indent is passed down unchanged; otherwise each nesting level adds one,
			// so an entry's fields print one step deeper than its [astGiveCards] label.
			if (0 > indent)
			{
				iRet = astGiveCards[i].visualize(ref destBuf, indent, separator);
			}
			else
			{
				iRet = astGiveCards[i].visualize(ref destBuf, indent + 1, separator);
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
    /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf; the byte-array overload
    /// above only adds its buffer checks in front of this call.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}


}
