/*
 * Serializes four numeric fields to and from TDR buffers and prints them as text. Each byte-array
 * overload checks the buffer, wraps it in a TdrWriteBuf or TdrReadBuf and hands off to the
 * buffer-based overload. That overload normalizes cutVer, then writes or reads the fields in one
 * fixed order and stops at the first error. pack and unpack form a matching pair, and load reads
 * the same order after calling disableEndian on the read buffer. visualize builds text through
 * TdrVisualBuf, and getSizeInfo only reports that no size info is set.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex{
public class TSOClientData : tsf4g_csharp_interface,IPackable,IUnpackable 
{				
public Int16 nCardLevel = 0;				
public Int16 nLifeStar = 0;				
public Int32 iTonGuanCount = 0;				
public Int16 nRoundCount = 0;				
				
			
/// <summary>
/// Both versions are 1, so after normalization every method works with cutVer 1.
/// </summary>
public static readonly UInt32 BASEVERSION = 1;
public static readonly UInt32 CURRVERSION = 1;
public TdrError.ErrorType construct()
{
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
}
/// <summary>
/// Rejects a null or empty buffer and a size larger than the array. buffer and usedSize are
/// overwritten from the write buffer only on success; on any error both keep their incoming values.
/// </summary>
public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{
if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}
TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
if (ret == 0)	
{
	buffer = destBuf.getBeginPtr();
	usedSize = destBuf.getUsedSize();
}
return ret;
}
public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
{
TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
// cutVer 0, or any value above CURRVERSION, becomes CURRVERSION; for example 0 and 5 both become
// 1, and 1 stays 1.
if(cutVer == 0 ||  CURRVERSION < cutVer)
	cutVer = CURRVERSION;
if(BASEVERSION > cutVer)
	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

// pack  nCardLevel  
  
ret = destBuf.writeInt16( nCardLevel );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
// pack  nLifeStar  
  
ret = destBuf.writeInt16( nLifeStar );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
// pack  iTonGuanCount  
  
ret = destBuf.writeInt32( iTonGuanCount );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
// pack  nRoundCount  
  
ret = destBuf.writeInt16( nRoundCount );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
// Reached only when all four writes succeed. The order nCardLevel, nLifeStar, iTonGuanCount,
// nRoundCount must stay identical in unpack and load, since the readers take the bytes back
// strictly in sequence.
return ret;
}
public UInt32 getMaxNetSize()
{
// The Int16, Int16, Int32 and Int16 fields take 2 + 2 + 4 + 2 bytes, which gives 10.
return 10;
}

public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{
if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}
TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
// usedSize is assigned after a failed read as well as after a successful one.
usedSize = srcBuf.getUsedSize();
return ret;
}

/// <summary>
/// Fields are read in the same order pack writes them. A failing read returns at once, and any
/// fields read before it have already been overwritten through ref.
/// </summary>
public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
{
TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
if(cutVer == 0 ||  CURRVERSION < cutVer)
	cutVer = CURRVERSION;
if(BASEVERSION > cutVer)
	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;


			
	
// unpack   nCardLevel
		
 
ret = srcBuf.readInt16(ref  nCardLevel );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
	
// unpack   nLifeStar
		
 
ret = srcBuf.readInt16(ref  nLifeStar );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
	
// unpack   iTonGuanCount
		
 
ret = srcBuf.readInt32(ref  iTonGuanCount );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
	
// unpack   nRoundCount
		
 
ret = srcBuf.readInt16(ref  nRoundCount );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
return ret;
}
public TdrError.ErrorType load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{
if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}
TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
usedSize = srcBuf.getUsedSize();
return ret;
}

public TdrError.ErrorType load(ref TdrReadBuf srcBuf,UInt32 cutVer)
{
// Endian conversion on srcBuf is switched off before any read, which is the only step that sets
// load apart from unpack here.
srcBuf.disableEndian();
TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
if(cutVer == 0 ||  CURRVERSION < cutVer)
	cutVer = CURRVERSION;
if(BASEVERSION > cutVer)
	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;


			
	
// load   nCardLevel
		
 
ret = srcBuf.readInt16(ref  nCardLevel );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
	
// load   nLifeStar
		
 
ret = srcBuf.readInt16(ref  nLifeStar );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
	
// load   iTonGuanCount
		
 
ret = srcBuf.readInt32(ref  iTonGuanCount );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
	
// load   nRoundCount
		
 
ret = srcBuf.readInt16(ref  nRoundCount );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
return ret;
}
public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
{
	TdrVisualBuf destBuf = new TdrVisualBuf();
	TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
	buffer = destBuf.getVisualBuf();
	return ret;
}

/// <summary>
/// Prints one entry per field in decimal format {0:d} and stops at the first printVariable error.
/// </summary>
public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
{
TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

	ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nCardLevel]", "{0:d}", nCardLevel);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		return ret;
		
	ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nLifeStar]", "{0:d}", nLifeStar);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		return ret;
		
	ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTonGuanCount]", "{0:d}", iTonGuanCount);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		return ret;
		
	ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nRoundCount]", "{0:d}", nRoundCount);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		return ret;
		
return ret;
}

public  TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref UInt32 sizeInfo)
{
if (buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}
TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
TdrError.ErrorType ret = this.getSizeInfo(srcBuf, ref sizeInfo);
return ret;
}

/// <summary>
/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO whatever srcBuf holds, so the byte-array overload ends in
/// this error whenever its buffer checks pass.
/// </summary>
public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
{
return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
}
}
}
