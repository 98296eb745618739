/*
 * Converts a message of one 32-bit iNChair value, a 16-bit count and up to 16 TSOTLVUNIT entries
 * to and from TDR byte buffers, and can also print it as indented text. Array-based entry points
 * check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf and delegate to buffer-based overloads
 * that write or read iNChair, then the count, then the entries. pack and unpack move only the
 * first nTLVNum entries and reject counts outside 0..16. load turns off endian conversion and
 * always reads 16 entries without checking the count.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex
{

public class TCMD_REQUEST_PLAYERITEM : tsf4g_csharp_interface, IPackable, IUnpackable
{
   /// <summary>
   /// Read and written as a 32-bit integer before the count; construct resets it to 0.
   /// </summary>
   public int iNChair;
   /// <summary>
   /// Number of leading astTLVInfo entries used by pack, unpack and visualize; valid range 0..16.
   /// </summary>
   public Int16 nTLVNum;
   public TSOTLVUNIT[] astTLVInfo;
   public TCMD_REQUEST_PLAYERITEM()
   {
      
      // Starts with 16 non-null entries so construct and load can call into every slot.
      astTLVInfo = new TSOTLVUNIT[16];
      for( int i = 0 ; i < 16 ; i++ )
      {
         astTLVInfo[i] = new TSOTLVUNIT();
      }
   } 

   public TdrError.ErrorType construct()
   {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      iNChair = 0;
      nTLVNum = 0;
      // Resets every slot, not just the first nTLVNum, stopping at the first entry that fails.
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
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
	   if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
	   {
	      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	   }
	  
	   // buffer and usedSize are assigned only if the buffer-based pack returns TDR_NO_ERROR.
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
       
       // After clamping, cutVer is always 1 here: 0 and any value above 1 both map to CURRVERSION.
       if(0 == cutVer || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }
 
       if(BASEVERSION > cutVer)
       {
          return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }
     
      iRet = destBuf.writeInt32( iNChair);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
           return iRet;
      }
      // The count is emitted before validation, so a rejected count still leaves its bytes in
      // destBuf.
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
      // Fails instead of growing the array, so a caller-supplied array shorter than nTLVNum is
      // reported as a conflict.
      if(astTLVInfo.Length < nTLVNum)
      {
          return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
      }
      // Entries beyond nTLVNum are never packed, so the output length depends on the count.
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
   /// A constant bound, not derived from this object's state.
   /// </summary>
   public UInt32 getMaxNetSize() 
   {
      return 166726;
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
	   // Assigned whatever the outcome, giving the bytes consumed up to the point of failure.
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
     
      iRet = srcBuf.readInt32(ref iNChair);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
           return iRet;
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
      // Grows the array only when it is too short, allocating exactly nTLVNum fresh entries; a
      // longer existing array keeps its extra slots untouched.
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
       // Endian conversion is turned off on srcBuf before any field is read.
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
     
      iRet = srcBuf.readInt32(ref iNChair);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      iRet = srcBuf.readInt16(ref nTLVNum);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      // load does not validate nTLVNum; it only makes sure 16 slots exist for the fixed-count read
      // below.
      if(astTLVInfo.Length < 16)
      {
         astTLVInfo = new TSOTLVUNIT[16];
         for( int i = 0 ; i < 16 ; i++ )
         {
            astTLVInfo[i] = new TSOTLVUNIT();
         }
      }
      // Always reads 16 entries through their load methods, independent of nTLVNum.
      for(int i = 0 ; i < 16; i++ )
      {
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
      // Prints iNChair first, matching the wire order used by pack and unpack.
      iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator,  "[iNChair]", "{0:d}", iNChair);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator,  "[nTLVNum]", "{0:d}", nTLVNum);
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
         return iRet;
      }
      // These checks run after the count is printed, so on error the text ends with the count
      // line.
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
         // A null slot produces no output and does not stop the loop.
         if(astTLVInfo[i] == null)
         {
            continue;
         }
         iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
         if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
         {
            return iRet;
         }
         // Nested entries get indent+1 unless indent is negative, in which case it is passed
         // through unchanged.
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
	   // No null test is made, so callers must pass a non-null array.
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
      // Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without touching srcBuf or sizeInfo.
      return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
   #endregion

}
}
