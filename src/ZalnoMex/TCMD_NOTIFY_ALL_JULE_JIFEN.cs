/*
 * Serialises, deserialises and prints a message made of four fixed PartyTableScoreInfo entries
 * followed by a variable run of TSOTLVUNIT records. On the wire the order is the four score
 * entries, then an Int16 count, then that many TLV units. The count field nTLVNum is shared state:
 * pack, unpack and visualize read it to decide how many units to handle. Each byte-array overload
 * wraps the array in a TDR read or write buffer and delegates to its buffer overload, which walks
 * the fields in order and returns at the first non-success ErrorType.
 */
using System;
using tsf4g_tdr_csharp;
using ZalnoMex;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;
namespace ZalnoMex
{

public class TCMD_NOTIFY_ALL_JULE_JIFEN  : tsf4g_csharp_interface ,IPackable,IUnpackable
{
	/// <summary>
	/// Both versions are 1, so every cutVer reaching pack, unpack or load ends up as 1 and the
	/// BASEVERSION check never rejects it.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Fills both arrays with fresh elements so every slot in the 4- and 16-element loops below is
	/// non-null from the start.
	/// </summary>
	public  TCMD_NOTIFY_ALL_JULE_JIFEN()
	{
		astPartyTableScoreInfo = new  PartyTableScoreInfo[4];
		for( int i = 0; i < 4; ++i )
		{
			astPartyTableScoreInfo[i] = new  PartyTableScoreInfo();
		}
		astTLVInfo = new  TSOTLVUNIT[16];
		for( int i = 0; i < 16; ++i )
		{
			astTLVInfo[i] = new  TSOTLVUNIT();
		}
	}
	/// <summary>
	/// Resets each element through its own construct and zeroes the TLV count, returning the first
	/// error met; the arrays are reused, not reallocated.
	/// </summary>
	public  ErrorType construct()
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		for( int i = 0; i < 4; ++i )
		{
			ret = astPartyTableScoreInfo[i].construct();
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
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
	/// A null or empty array, or a size beyond its length, is rejected before anything is written;
	/// the caller's buffer and usedSize change only on success.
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
		// cutVer 0 or above CURRVERSION becomes CURRVERSION, e.g. 0 -> 1 and 7 -> 1.
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
		   cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		for( int i = 0; i < 4; ++i )
		{
			ret = astPartyTableScoreInfo[i].pack(ref destBuf, cutVer);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		// The count goes into destBuf first and is only then checked against 0..16 and the array
		// length, so a failing check returns after the count is already written.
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
  		if (astTLVInfo.Length < this.nTLVNum)
  		{
  			return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
  		}
		// Only the first nTLVNum units are packed, e.g. a count of 3 writes astTLVInfo[0..2] and
		// ignores the rest.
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
	/// Returns a fixed constant that does not depend on nTLVNum or any field value.
	/// </summary>
	public  uint getMaxNetSize()
	{
		 return 833690;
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
		// usedSize is assigned whether or not unpack succeeded.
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
		for( int i = 0; i < 4; ++i )
		{
			ret = astPartyTableScoreInfo[i].unpack(ref srcBuf, cutVer);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		// nTLVNum is overwritten from the stream before validation, so after a range error the
		// object keeps the rejected count.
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
  		// Replaces the array with exactly nTLVNum new units only when it is too short; it is never
  		// shrunk, so slots past the count keep their earlier contents.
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
	/// Unlike unpack, calls disableEndian on srcBuf first, skips the range checks on nTLVNum and
	/// always reads all 16 TLV units whatever the count says.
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
		for( int i = 0; i < 4; ++i )
		{
			ret = astPartyTableScoreInfo[i].load(ref srcBuf, cutVer);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		ret = srcBuf.readInt16(ref nTLVNum);
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
  		// Guarantees 16 slots before the fixed 16-unit read below.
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
	/// <summary>
	/// Prints the four score entries, the count, then the first nTLVNum TLV units; null elements
	/// are skipped with no output.
	/// </summary>
	public  ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		ErrorType ret = ErrorType.TDR_NO_ERROR;
		for( int i = 0; i < 4; ++i )
		{
			if (null == astPartyTableScoreInfo[i])
			{
				continue;
			}
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astPartyTableScoreInfo]", i, true);
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// A negative indent is passed to children unchanged; otherwise children get indent + 1
			// so they print one level deeper.
			if (0 >indent)
			{
				ret = astPartyTableScoreInfo[i].visualize(ref destBuf, indent, separator);
			}
			else
			{
				ret = astPartyTableScoreInfo[i].visualize(ref destBuf, indent + 1, separator);
			}
			if (ret != ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum );
		if(ret != ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
  		// The count is printed before these checks, so an out-of-range value still appears in the
  		// output before the error returns.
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
	/// Unlike the other byte-array overloads, this one does not test buffer for null before reading
	/// its length.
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
	/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged.
	/// </summary>
	public ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		
		return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		
	}



	/// <summary>
	/// Always four entries, each packed and unpacked in full regardless of content.
	/// </summary>
	public PartyTableScoreInfo[] astPartyTableScoreInfo;
	/// <summary>
	/// Number of leading astTLVInfo entries that pack, unpack and visualize handle; they accept 0
	/// to 16.
	/// </summary>
	public Int16 nTLVNum;
	/// <summary>
	/// Holds 16 units after construction; unpack swaps in an array of exactly nTLVNum units only if
	/// the current one is shorter.
	/// </summary>
	public TSOTLVUNIT[] astTLVInfo;
}
}
