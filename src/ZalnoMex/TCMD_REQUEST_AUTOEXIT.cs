/*
 * Converts a message of twelve reserved 32-bit integers, a 16-bit count and a pool of 16
 * TSOTLVUNIT entries to and from byte buffers with the TDR library, and can also print it as text.
 * The byte-array overloads of pack, unpack and load wrap the array in a TdrWriteBuf or TdrReadBuf
 * and hand it to the buffer overloads. Those overloads clamp cutVer and then write or read the
 * fields in declaration order, returning the first error code that is not TDR_NO_ERROR. pack and
 * unpack handle only the first nTLVNum entries. load turns off endian conversion and always reads
 * all 16 entries.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex
{

public class TCMD_REQUEST_AUTOEXIT : tsf4g_csharp_interface, IPackable, IUnpackable
{
   /// <summary>
   /// Holds 12 values, and every loop indexes 0..11 directly, so an array shorter than 12 assigned
   /// from outside would throw IndexOutOfRangeException.
   /// </summary>
   public int[] nReserved;
   /// <summary>
   /// Count of leading astTLVInfo entries that pack and unpack process; they accept only 0..16. For
   /// example, 3 means entries 0, 1 and 2 go on the wire.
   /// </summary>
   public Int16 nTLVNum;
   public TSOTLVUNIT[] astTLVInfo;
   public TCMD_REQUEST_AUTOEXIT()
   {
      
      nReserved = new int[12];
      // Filled with 16 instances up front so that construct, load and the entry loops never meet a
      // null slot.
      astTLVInfo = new TSOTLVUNIT[16];
      for( int i = 0 ; i < 16 ; i++ )
      {
         astTLVInfo[i] = new TSOTLVUNIT();
      }
   } 

   public TdrError.ErrorType construct()
   {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      // Resets only the count and the entries; nReserved keeps whatever values it already had.
      nTLVNum = 0;
      for( int i = 0 ; i < 16 ; i++ )
      {
         iRet = astTLVInfo[i].construct();
         if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
         {
            return iRet;
         }
      }
      return iRet;
   }
   public static readonly uint BASEVERSION = 1;
   public static readonly uint CURRVERSION = 1;
	#region generic pack 
    /// <summary>
    /// Rejects a null or empty buffer, or a size larger than the array; buffer and usedSize are
    /// updated only when packing succeeds.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
	   if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
	   {
	      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	   }
	  
	   TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
       TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
	   if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
	   {
	   	   buffer = destBuf.getBeginPtr();
	       usedSize = destBuf.getUsedSize();
	   }
	   return iRet;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
	   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
       
       // A cutVer of 0 or one above CURRVERSION means "current": with both constants at 1, an
       // input of 0 or 5 becomes 1.
       if(0 == cutVer || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }
 
       if(BASEVERSION > cutVer)
       {
          return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }
     
      for(int i = 0 ; i < 12 ; i++ )
      {
         iRet = destBuf.writeInt32( nReserved[i]);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
           return iRet;
         }
      }
      // The count is written before it is range-checked, so when the checks below fail its two
      // bytes are already in destBuf.
      iRet = destBuf.writeInt16( nTLVNum);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
           return iRet;
      }
      if(0 > nTLVNum)
      {
          return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }

      if(16 < nTLVNum)
      {
         return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // Protects the loop below from indexing past an astTLVInfo array that was replaced by a
      // shorter one.
      if(astTLVInfo.Length < nTLVNum)
      {
          return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
      }
      // Only entries 0..nTLVNum-1 are serialized; the remaining slots are not written at all.
      for(int i = 0 ; i < nTLVNum; i++ )
      {
         iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
           return iRet;
         }
      }
      return iRet;
   }
   
   /// <summary>
   /// Returns a fixed bound, not one computed from the current field values.
   /// </summary>
   public UInt32 getMaxNetSize() 
   {
      return 166770;
   }
   #endregion

	#region generic unpack 
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
	   if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
	   {
	      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	   }
	  
	   TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	   TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
	   // usedSize is set even on failure, so it reports how many bytes were read before the error.
	   usedSize = srcBuf.getUsedSize();
	   return iRet;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
	   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
 
       if(0 == cutVer || CURRVERSION < cutVer)
       {
          cutVer = CURRVERSION;
       }
 
       if(BASEVERSION > cutVer)
      {
          return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
     
      for(int i = 0 ; i < 12 ; i++ )
      {
         iRet = srcBuf.readInt32(ref nReserved[i]);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
           return iRet;
         }
      }
      iRet = srcBuf.readInt16(ref nTLVNum);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
           return iRet;
      }
      if(0 > nTLVNum)
      {
          return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }

      if(16 < nTLVNum)
      {
         return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // Existing entries are reused and overwritten in place; the array is replaced only when it
      // is too short. For example, length 4 and count 6 give a new array of 6 fresh entries.
      if(astTLVInfo.Length < nTLVNum)
      {
         astTLVInfo = new TSOTLVUNIT[nTLVNum];
         for( int i = 0 ; i < nTLVNum ; i++ )
         {
            astTLVInfo[i] = new TSOTLVUNIT();
         }
      }
      for(int i = 0 ; i < nTLVNum; i++ )
      {
         iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
           return iRet;
         }
      }
      return iRet;
	}
	
	public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer ) 
	{
	   if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
	   {
	      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	   }
	   TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	   TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
       usedSize = srcBuf.getUsedSize();
       return iRet;
	}
	
	public TdrError.ErrorType load( ref TdrReadBuf srcBuf, UInt32 cutVer ) 
	{
       // Unlike unpack, load reads with endian conversion turned off on srcBuf.
       srcBuf.disableEndian();
	   TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
 
       if(0 == cutVer || CURRVERSION < cutVer)
       {
          cutVer = CURRVERSION;
       }
 
       if(BASEVERSION > cutVer)
       {
          return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }
     
      for(int i = 0 ; i < 12 ; i++ )
      {
         iRet = srcBuf.readInt32(ref nReserved[i]);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
            return iRet;
         }
      }
      iRet = srcBuf.readInt16(ref nTLVNum);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      // load does not range-check nTLVNum or size the array by it; it makes sure 16 slots exist
      // because it always reads 16.
      if(astTLVInfo.Length < 16)
      {
         astTLVInfo = new TSOTLVUNIT[16];
         for( int i = 0 ; i < 16 ; i++ )
         {
            astTLVInfo[i] = new TSOTLVUNIT();
         }
      }
      for(int i = 0 ; i < 16; i++ )
      {
         // Calls each entry's load, not unpack, so this fixed-size layout carries all 16 entries
         // whatever the count.
         iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
            return iRet;
         }
      }
      return iRet;
	}
   #endregion

   #region generic visualize function
	public TdrError.ErrorType visualize( ref string buffer, int indent, char separator)
	{
	   TdrVisualBuf destBuf = new TdrVisualBuf();
	   TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
	   buffer = destBuf.getVisualBuf();
	   return iRet;
	}
	public TdrError.ErrorType visualize( ref TdrVisualBuf destBuf, int indent, char separator)
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      // printArray emits only the label for 12 elements; the loop below prints the values
      // themselves.
      iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 12);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      for(int i = 0 ; i < 12 ; i++ )
      {
          iRet = destBuf.sprintf("{0:d}", nReserved[i]);
          if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
          {
            return iRet;
          }
      }
      // Closes the reserved-array line with the separator after the last value.
      iRet = destBuf.sprintf("{0}", separator);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator,  "[nTLVNum]", "{0:d}", nTLVNum);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      // The count has already been printed, so a range error leaves output that shows the count
      // but no entries.
      if(0 > nTLVNum)
      {
         return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }

      if(16 < nTLVNum)
      {
         return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      for(int i = 0; i < nTLVNum; i++ )
      {
         // Null slots are skipped silently and printed with no placeholder.
         if(astTLVInfo[i] == null)
         {
            continue;
         }
         iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
            return iRet;
         }
         // A negative indent is passed on unchanged; otherwise each entry is nested one level
         // deeper.
         if( 0 > indent)
         {
            iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
         }
         else
         {
            iRet = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
         }
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
            return iRet;
         }
      }
      return iRet;
   }
	#endregion

   #region getSizeInfo
	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
	{
	   // Unlike the other overloads this one has no null test, so buffer must be non-null.
	   if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
	   {
	      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	   }
	  
	   TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	   TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
	   return iRet;
	}
	
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
      // Reads nothing, leaves sizeInfo unchanged and always reports that no size info is defined.
      return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
   #endregion

}
}
