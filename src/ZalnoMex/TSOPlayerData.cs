/*
 * Serializes a record of five numeric fields plus up to 32 nested TBestMatchRecord entries, and
 * prints it as text. The byte-array overloads check the buffer and hand off to buffer-based
 * overloads. Those normalize cutVer and process the fields in a fixed order, stopping at the first
 * error. In pack and unpack, nMatchRecordNum is handled first and then decides how many records
 * follow, within 0 to 32. load instead calls disableEndian and always reads all 32 record slots.
 * visualize prints the first nMatchRecordNum non-null records, and each record handles its own
 * data through its own methods.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex{
public class TSOPlayerData : tsf4g_csharp_interface,IPackable,IUnpackable 
{				
public Int16 nCardLevel = 0;				
public Int16 nLifeStar = 0;				
public Int32 iTonGuanCount = 0;				
public Int16 nRoundCount = 0;				
/// <summary>
/// Number of valid entries in astBestMatchRecord. pack, unpack and visualize reject values below 0
/// or above 32.
/// </summary>
public Int16 nMatchRecordNum = 0;				
//array item 
public TBestMatchRecord[] astBestMatchRecord;
/// <summary>
/// Fills all 32 slots up front, so pack and load can call into any slot up to index 31 without
/// allocating.
/// </summary>
public TSOPlayerData ()
{
	astBestMatchRecord = new TBestMatchRecord[32];
	for (int i = 0 ; i < 32 ; i++)
    {	
	astBestMatchRecord[i] = new TBestMatchRecord();
    }
}				
				
			
public static readonly UInt32 BASEVERSION = 1;
public static readonly UInt32 CURRVERSION = 1;
public TdrError.ErrorType construct()
{
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
}
/// <summary>
/// Uses the same checks as the other byte-array overloads: a null or empty buffer, or a size beyond
/// the array, fails. buffer and usedSize change only on success.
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
// cutVer 0, or any value above CURRVERSION, is raised or lowered to 1.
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
		
// pack  nMatchRecordNum  
  
ret = destBuf.writeInt16( nMatchRecordNum );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
// The count is range-checked only after it has been written, so when a bad value returns an error,
// destBuf already holds the five fixed fields.
if (0 > nMatchRecordNum) 
{
return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}
if ( 32 < nMatchRecordNum )
{
 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}
	// pack astBestMatchRecord 	
	if (astBestMatchRecord.Length < nMatchRecordNum)
		return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
 	// Only the first nMatchRecordNum records are written, each with the same cutVer. For example,
 	// with a count of 3 entries 0 to 2 are packed and slots 3 to 31 are ignored. The length check
 	// above fails with TDR_ERR_VAR_ARRAY_CONFLICT if the array was replaced by a shorter one.
 	for (int i0 = 0;i0 < nMatchRecordNum;i0++)
	{
		ret = astBestMatchRecord[i0].pack(ref destBuf,cutVer);
		if( ret != 0)
			return ret;
	}
 
return ret;
}
public UInt32 getMaxNetSize()
{
// The five fixed fields take 12 bytes (2 + 2 + 4 + 2 + 2); the remainder covers the record
// entries.
return 4748;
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
		
	
// unpack   nMatchRecordNum
		
 
ret = srcBuf.readInt16(ref  nMatchRecordNum );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		
// A count read from the buffer outside 0..32 aborts before any record is read, which keeps the
// loop inside the 32-slot limit.
if (0 > nMatchRecordNum) 
{
return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}
if ( 32 < nMatchRecordNum )
{
 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}

	// unpack astBestMatchRecord 
	if (astBestMatchRecord.Length < nMatchRecordNum)
	{
		// The array is replaced only when it is shorter than the count. The new array is exactly
		// nMatchRecordNum long, with a fresh record in each slot.
		astBestMatchRecord = new TBestMatchRecord[nMatchRecordNum];
		for (int _i0 = 0; _i0 < nMatchRecordNum; ++_i0)
		{
			astBestMatchRecord[_i0] = new TBestMatchRecord();
		}
	}
 	// Records past the count are not touched and keep whatever values they held before this call.
 	for (int i0 = 0;i0 < nMatchRecordNum;i0++)
	{
		ret = astBestMatchRecord[i0].unpack(ref srcBuf,cutVer);
		if( ret != 0)
			return ret;
	}
 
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

/// <summary>
/// Unlike unpack, load does not range-check nMatchRecordNum. It reads a fixed 32 records regardless
/// of the count, after disabling endian conversion on srcBuf.
/// </summary>
public TdrError.ErrorType load(ref TdrReadBuf srcBuf,UInt32 cutVer)
{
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
		
	
// load   nMatchRecordNum
		
 
ret = srcBuf.readInt16(ref  nMatchRecordNum );
if (ret  != TdrError.ErrorType.TDR_NO_ERROR)
	return ret; 
		

	// load astBestMatchRecord
	if (astBestMatchRecord.Length < 32)
	{
		// Guarantees 32 slots, because the loop below reads every slot even if an earlier unpack
		// left a shorter array.
		astBestMatchRecord = new TBestMatchRecord[32];
		for (int _i0 = 0; _i0 < 32; ++_i0)
		{
			astBestMatchRecord[_i0] = new TBestMatchRecord();
		}
	}		
 	for (int i0 = 0;i0 < 32;i0++)
	{
		ret = astBestMatchRecord[i0].load(ref srcBuf,cutVer);
		if( ret != 0)
			return ret;
	}
 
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
/// Prints the five fields before checking the count range, so their text is already in destBuf when
/// a bad count returns an error.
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
		
	ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMatchRecordNum]", "{0:d}", nMatchRecordNum);
	if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		return ret;
		
if (0 > nMatchRecordNum) 
{
return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}
if ( 32 < nMatchRecordNum )
{
 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}
	
 	for (int i0 = 0;i0 < nMatchRecordNum ; i0++)
	{
		// Null slots are skipped without output, so the printed indices can have gaps.
		if ( astBestMatchRecord[i0] != null)
		{
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astBestMatchRecord]", i0, true);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			
			// A negative indent is passed to nested records unchanged. Otherwise each record is
			// printed one level deeper; for example, indent 2 becomes 3.
			if (0 > indent) 
			{
				ret = astBestMatchRecord[i0].visualize(ref destBuf, indent,  separator );
			}
			else
			{
				ret = astBestMatchRecord[i0].visualize(ref destBuf, indent + 1,  separator);	
			}
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
		}
	}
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
