/*
 * Stores a count and up to 25 Int32 card values and converts them to and from TDR buffers. pack
 * writes the count and then only the first iCardsNum values, and unpack reads them back in that
 * same order. load instead reads the count plus a fixed block of all 25 values. visualize prints
 * the count and then the values in use as one array line. TCardsRecord keeps 25 of these and calls
 * the buffer overloads directly, so one TdrWriteBuf or TdrReadBuf flows through every entry.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
public class TGiveCards : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public TGiveCards()
	{
		Cards = new Int32[25];
	}
	/// <summary>
	/// Number of leading Cards values in use; pack, unpack and visualize require it to lie between
	/// 0 and 25, but load does not check it.
	/// </summary>
	public Int32 iCardsNum;
	/// <summary>
	/// Starts with 25 elements; unpack replaces it with an array of exactly iCardsNum elements when
	/// it is too short, and load restores a 25-element array before reading.
	/// </summary>
	public Int32[] Cards;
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

		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize change only when packing succeeded.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		// With both versions at 1, every cutVer is clamped to 1, so the BASEVERSION check below
		// cannot reject it.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}	
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = destBuf.writeInt32(iCardsNum);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		
		if (0 > iCardsNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if (25 < iCardsNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		// Example: an iCardsNum of 3 writes 4 + 3 × 4 = 16 bytes in total.
		if (Cards.Length < iCardsNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < iCardsNum; i++)
		{
			iRet = destBuf.writeInt32(Cards[i]);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet; 
			}
		}
		
		return iRet;
	}
	
	public uint getMaxNetSize()
	{
		// A 4-byte count plus 25 values of 4 bytes each: 4 + 100 = 104.
		return 104;
	}
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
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
		
		iRet = srcBuf.readInt32(ref iCardsNum);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}

		if (0 > iCardsNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if (25 < iCardsNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// A long-enough array is reused, so values past iCardsNum keep their earlier contents.
		if (Cards.Length < iCardsNum)
		{
			Cards = new Int32[iCardsNum];
		}
		for (int i = 0; i < iCardsNum; i++)
		{
			iRet = srcBuf.readInt32(ref Cards[i]);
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
		// Unlike unpack, load reads a fixed image: the count is not range-checked, and all 25
		// values are read regardless of it, 104 bytes in total.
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
		
		iRet = srcBuf.readInt32(ref iCardsNum);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}

		
		// A shorter array left behind by unpack is replaced here, because the loop below writes
		// all 25 slots.
		if (Cards.Length < 25)
		{
			Cards = new Int32[25];
		}
		for (int i = 0; i < 25; i++)
		{
			iRet = srcBuf.readInt32(ref Cards[i]);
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
		
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCardsNum]", "{0:d}", iCardsNum);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		
		if (0 > iCardsNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if (25 < iCardsNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		// printArray is given iCardsNum as the length; each value is then appended with sprintf,
		// and the separator is written once after the last value.
		iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Cards]", iCardsNum);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		for (int i =0;i<iCardsNum;i++)
		{
			iRet = destBuf.sprintf("{0:d}", Cards[i]);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		iRet = destBuf.sprintf("{0}", separator);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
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
    /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO; srcBuf is not read.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}


}
