/*
 * Serialises, deserialises and prints a message holding an Int32 iBankerChair and up to 16
 * TSOTLVUNIT records, with an Int16 count written between them. nTLVNum is the shared count that
 * pack, unpack and visualize use to bound the TLV loop, while load ignores it and always reads 16
 * units. Byte-array overloads wrap the array in a TDR buffer and delegate to the buffer overloads,
 * which return at the first failing field.
 */
using System;
using tsf4g_tdr_csharp;
using ZalnoMex;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;
namespace ZalnoMex
{

public class TCMD_NOTIFY_ANTIBENEATH_START  : tsf4g_csharp_interface ,IPackable,IUnpackable
{
	/// <summary>
	/// With both versions at 1, any cutVer is normalised to 1 and the BASEVERSION check cannot
	/// fail.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Pre-creates all 16 TLV units so construct and load can index every slot directly.
	/// </summary>
	public  TCMD_NOTIFY_ANTIBENEATH_START()
	{
		astTLVInfo = new  TSOTLVUNIT[16];
		for( int i = 0; i < 16; ++i )
		{
			astTLVInfo[i] = new  TSOTLVUNIT();
		}
	}
	/// <summary>
	/// Sets iBankerChair to -1 and the count to 0, then resets each of the 16 units, stopping at
	/// the first error.
	/// </summary>
	public  ErrorType construct()
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		iBankerChair = -1;
		nTLVNum = 0;
		for( int i = 0; i < 16; ++i )
		{
			ret = astTLVInfo[i].construct();
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		return ret;
	}
	/// <summary>
	/// Rejects a null or empty array or a size beyond its length; the caller's buffer and usedSize
	/// are updated only when packing succeeds.
	/// </summary>
	public  ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
		ret = pack(ref destBuf, cutVer);
		if (ret == ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	public  ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		// cutVer 0 or greater than CURRVERSION is replaced by CURRVERSION, e.g. 0 -> 1.
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
		   cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Written as a signed 32-bit value, so the -1 from construct round-trips as -1.
		ret = destBuf.writeInt32(this.iBankerChair);
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// The count is written before the range checks below, so a rejected count has already been
		// placed in destBuf.
		ret = destBuf.writeInt16(this.nTLVNum);
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
  		if (0 > nTLVNum)
  		{
  			return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
  		}
  		if (16 < nTLVNum)
  		{
  			return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
  		}
  		// A caller that shortened astTLVInfo below nTLVNum gets TDR_ERR_VAR_ARRAY_CONFLICT here
  		// instead of an index exception in the loop.
  		if (astTLVInfo.Length < this.nTLVNum)
  		{
  			return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
  		}
		for( int i = 0; i < nTLVNum; ++i )
		{
			ret = astTLVInfo[i].pack(ref destBuf, cutVer);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		return ret;
	}
	/// <summary>
	/// Fixed constant, independent of the current field values.
	/// </summary>
	public  uint getMaxNetSize()
	{
		 return 166726;
	}
	public  ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
		ret = unpack(ref srcBuf, cutVer);
		// usedSize is set even when unpack returned an error.
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	public  ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
		   cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Fields are read in the same order pack writes them; any change to one side must be
		// mirrored in the other.
		ret = srcBuf.readInt32(ref iBankerChair);
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt16(ref nTLVNum);
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
  		if (0 > nTLVNum)
  		{
  			return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
  		}
  		if (16 < nTLVNum)
  		{
  			return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
  		}
  		// Allocates exactly nTLVNum fresh units only when the array is too short; a longer array
  		// is kept with its extra slots untouched.
  		if (astTLVInfo.Length < this.nTLVNum)
  		{
  			astTLVInfo = new  TSOTLVUNIT[nTLVNum];
  			for( int i = 0; i < nTLVNum; ++i )
  			{
  				astTLVInfo[i] = new  TSOTLVUNIT();
  			}
  		}
		for( int i = 0; i < nTLVNum; ++i )
		{
			ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		return ret;
	}
	public  ErrorType load(ref byte[] buffer, int size ,ref int usedSize, uint cutVer)
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
		ret = load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	/// <summary>
	/// Calls disableEndian on srcBuf, then reads the chair and count like unpack, but performs no
	/// range check and always loads all 16 units.
	/// </summary>
	public  ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		srcBuf.disableEndian();
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
		   cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readInt32(ref iBankerChair);
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt16(ref nTLVNum);
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
  		// Makes sure 16 slots exist before the fixed 16-unit read.
  		if (astTLVInfo.Length < 16)
  		{
  			astTLVInfo = new  TSOTLVUNIT[16];
  			for( int i = 0; i < 16; ++i )
  			{
  				astTLVInfo[i] = new  TSOTLVUNIT();
  			}
  		}
		for( int i = 0; i < 16; ++i )
		{
			ret = astTLVInfo[i].load(ref srcBuf, cutVer);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		return ret;
	}
	public  ErrorType visualize(ref string buffer, int indent, char separator)
	{
		TdrVisualBuf destBuf = new TdrVisualBuf ();
		ErrorType ret = visualize(ref destBuf, indent, separator);
		buffer = destBuf.getVisualBuf();
		return ret;
	}
	public  ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		// Output order mirrors the wire order: chair, count, then each TLV unit under an index
		// header.
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBankerChair]", "{0:d}", iBankerChair );
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum );
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
  		if (0 > nTLVNum)
  		{
  			return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
  		}
  		if (16 < nTLVNum)
  		{
  			return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
  		}
		for( int i = 0; i < nTLVNum; ++i )
		{
			if (null == astTLVInfo[i])
			{
				continue;
			}
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Negative indent is passed through as is; otherwise nested units print at indent + 1.
			if (0 >indent)
			{
				ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
			}
			else
			{
				ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
			}
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		return ret;
	}
	/// <summary>
	/// Does not test buffer for null before reading its length, unlike the other byte-array
	/// overloads.
	/// </summary>
	public ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
		ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
		return ret;
	}
	/// <summary>
	/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO; sizeInfo is never written.
	/// </summary>
	public ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		
		return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		
	}



	/// <summary>
	/// Set to -1 by construct; carried as-is through pack, unpack and load.
	/// </summary>
	public Int32 iBankerChair;
	/// <summary>
	/// How many leading astTLVInfo units are packed, unpacked and printed; pack, unpack and
	/// visualize accept 0 to 16.
	/// </summary>
	public Int16 nTLVNum;
	/// <summary>
	/// Length 16 after construction; only unpack or load may replace it, never with fewer elements
	/// than they need.
	/// </summary>
	public TSOTLVUNIT[] astTLVInfo;
}
}
