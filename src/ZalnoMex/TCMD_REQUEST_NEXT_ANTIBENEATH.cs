/*
 * Serializes a request record through the tsf4g TDR buffers: a signed byte flag, a 16-bit count,
 * then up to 16 TSOTLVUNIT entries. Each byte[] overload of pack, unpack, load and getSizeInfo
 * checks the buffer, wraps it in a TdrWriteBuf or TdrReadBuf, and hands off to the overload that
 * takes that wrapper. pack and unpack carry only the first nTLVNum entries and reject counts
 * outside 0..16, while load reads all 16 entries whatever the count says. Each unit is serialized
 * by calling the same-named method on it with the shared buffer, so its bytes follow the count in
 * order. visualize renders the same fields as indented text.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
   /// <summary>
   /// tdr class type of TCMD_REQUEST_NEXT_ANTIBENEATH with namespace.
   /// </summary>
   public class TCMD_REQUEST_NEXT_ANTIBENEATH : tsf4g_csharp_interface                                                                                                               
   {
      /// <summary>
      /// Fills all 16 slots with fresh units so construct and load can call into every element
      /// without null checks.
      /// </summary>
      public TCMD_REQUEST_NEXT_ANTIBENEATH()
      {
         this.astTLVInfo = new TSOTLVUNIT[16];
         for (int i=0; i < 16 ; ++i ) 
         { 
            this.astTLVInfo[i] = new TSOTLVUNIT();
         }
      }

      /// <summary>
      /// Both versions are 1, so after the clamping in pack, unpack and load, every cutVer ends as
      /// 1; for example, 0 becomes 1 and 7 becomes 1.
      /// </summary>
      public static readonly uint BASEVERSION = 1;
      public static readonly uint CURRVERSION = 1;
      public sbyte chBAnti;
      /// <summary>
      /// Number of leading astTLVInfo entries that pack, unpack and visualize use; those methods
      /// accept only 0 through 16.
      /// </summary>
      public short nTLVNum;
      public TSOTLVUNIT[] astTLVInfo;
      /// <summary>
      /// Zeroes both scalars and calls construct on all 16 slots, returning the first error; it
      /// relies on astTLVInfo still holding at least 16 non-null units, as the constructor leaves
      /// it.
      /// </summary>
      public TdrError.ErrorType construct()
      {
         TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
         chBAnti = 0;
         nTLVNum = 0;
         for (int i = 0; i < 16; ++i)
         {
            nRet = astTLVInfo[i].construct();
            if (TdrError.ErrorType.TDR_NO_ERROR != nRet)
            {
               return nRet;
            }
         }
         return nRet;
      }

      /// <summary>
      /// size is the writable length and may not exceed buffer's length. On success, buffer is
      /// replaced by the write buffer's start and usedSize gets the bytes written; on failure,
      /// usedSize is left as it was.
      /// </summary>
      public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }
   
         TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
   
         TdrError.ErrorType nRet = this.pack( ref destBuf, cutVer);
   
         if (TdrError.ErrorType.TDR_NO_ERROR == nRet)
         {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
   
         return nRet;
      }
   
      public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
      {
         TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
         // A cutVer of 0 means the current version, and any newer value is clamped down to it.
         if ( 0 == cutVer || CURRVERSION < cutVer)
         {
            cutVer = CURRVERSION;
         }
   
         if( BASEVERSION > cutVer )
         {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
   
         // Wire order is chBAnti (1 byte), nTLVNum (2 bytes), then the units; unpack reads them in
         // the same order.
         nRet = destBuf.writeInt8( this.chBAnti );
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet )
         {
            return nRet;
         }
         nRet = destBuf.writeInt16( this.nTLVNum );
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet )
         {
            return nRet;
         }
         // The count is checked only after it has been written, so a failing range check returns
         // with the 3 header bytes already in destBuf.
         if (0 > this.nTLVNum)
         {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
         }
         if (16 < this.nTLVNum)
         {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }

         // Guards against an astTLVInfo that was replaced by a shorter array: with nTLVNum 5 and a
         // 3-element array, this returns before indexing past the end.
         if ( astTLVInfo.Length < this.nTLVNum )
         {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
         }
         // Only the counted units go out; with nTLVNum 2, slots 0 and 1 are packed and slots 2..15
         // are skipped.
         for ( int i=0; i<this.nTLVNum; ++i )
         {
            nRet = astTLVInfo[i].pack(ref destBuf, cutVer);
            if ( TdrError.ErrorType.TDR_NO_ERROR != nRet ) 
            {
               return nRet ;
            }
         }
         return nRet;
      }
   
      /// <summary>
      /// Returns a fixed figure as this record's maximum packed size.
      /// </summary>
      public uint getMaxNetSize()
      {
         return 166723;
      }
      
      /// <summary>
      /// usedSize is set even when unpacking fails, so it tells how far the read got.
      /// </summary>
      public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
         if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
   
         TdrError.ErrorType nRet = this.unpack( ref srcBuf, cutVer);
   
         usedSize = srcBuf.getUsedSize();
   
         return nRet;
      }
   
      public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
      {
         TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
         if ( 0 == cutVer || CURRVERSION < cutVer)
         {
            cutVer = CURRVERSION;
         }
   
         if( BASEVERSION > cutVer )
         {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
   
         nRet = srcBuf.readInt8( ref this.chBAnti );
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet )
         {
            return nRet;
         }
         nRet = srcBuf.readInt16( ref this.nTLVNum );
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet )
         {
            return nRet;
         }
         if (0 > this.nTLVNum)
         {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
         }
         if (16 < this.nTLVNum)
         {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }

         // The array grows to exactly nTLVNum slots when it is too short. When it is long enough
         // it is kept, and slots past the count keep whatever they held before.
         if ( astTLVInfo.Length < this.nTLVNum )
         {
            astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
            for (int i = 0; i < this.nTLVNum; ++i )
            { 
               astTLVInfo[i] = new TSOTLVUNIT();
            }
         }
         for ( int i=0; i<this.nTLVNum; ++i )
         {
            nRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
            if ( TdrError.ErrorType.TDR_NO_ERROR != nRet ) 
            {
               return nRet ;
            }
         }
         return nRet;
      }
   
      /// <summary>
      /// Same wrapper shape as unpack: usedSize is reported even on failure.
      /// </summary>
      public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
      {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
           return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType nRet = this.load(ref srcBuf, cutVer);

         usedSize = srcBuf.getUsedSize();

         return nRet;
      }
   
      public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
      {
         // Runs first so every read below, chBAnti and nTLVNum included, uses the buffer with
         // endian handling disabled.
         srcBuf.disableEndian();
         TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

         if (0 == cutVer || CURRVERSION < cutVer)
         {
            cutVer = CURRVERSION;
         }
   
         if( BASEVERSION > cutVer )
         {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
         }
   
         nRet = srcBuf.readInt8( ref this.chBAnti );
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet )
         {
            return nRet;
         }
         nRet = srcBuf.readInt16( ref this.nTLVNum );
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet )
         {
            return nRet;
         }
         // load uses a fixed layout of 16 units: the array is grown to 16 if needed and all 16 are
         // read regardless of nTLVNum, which load does not range-check.
         if ( astTLVInfo.Length < 16 )
         {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; ++i )
            { 
               astTLVInfo[i] = new TSOTLVUNIT();
            }
         }
         for ( int i=0; i<16; ++i )
         {
            nRet = astTLVInfo[i].load(ref srcBuf, cutVer);
            if ( TdrError.ErrorType.TDR_NO_ERROR != nRet ) 
            {
               return nRet ;
            }
         }
         return nRet;
      }
   
      /// <summary>
      /// Renders into a new TdrVisualBuf; buffer receives the text produced so far even when an
      /// error is returned.
      /// </summary>
      public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
      {
        TdrVisualBuf destBuf = new TdrVisualBuf();

        TdrError.ErrorType nRet = this.visualize(ref destBuf, indent, separator);
      
        buffer = destBuf.getVisualBuf();
      
        return nRet;
      }
      
      public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
      {
         TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;
         // chBAnti is printed as two hex digits; for example, -1 prints as 0xff.
         nRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBAnti]", "0x{0:x2}", this.chBAnti);
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet)
         {
            return nRet;
         }
         nRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
         if(TdrError.ErrorType.TDR_NO_ERROR != nRet)
         {
            return nRet;
         }

         // The count is checked after it has been printed, so an out-of-range value still shows in
         // the output before the error returns.
         if (0 > this.nTLVNum)
         {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
         }
         if (16 < this.nTLVNum)
         {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
         }

         for (int i = 0; i < this.nTLVNum; ++i)
         {
            // Null slots are skipped without any output.
            if (null != astTLVInfo[i])
            {
               nRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
               if (TdrError.ErrorType.TDR_NO_ERROR != nRet )
               {
                  return nRet;
               }
               // A negative indent is passed down unchanged; otherwise each nested unit is
               // indented one level deeper.
               if (0 > indent)
               {
                  nRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
               }
               else
               {
                  nRet = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
               }
               if (TdrError.ErrorType.TDR_NO_ERROR != nRet )
               {
                  return nRet;
               }
            }
         }
         return nRet;
      }
   
      /// <summary>
      /// Delegates to the overload below, which always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO, so
      /// sizeInfo is never written.
      /// </summary>
      public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
      {
         if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }
   
         TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
   
         TdrError.ErrorType nRet = this.getSizeInfo( srcBuf, ref sizeInfo );
   
         return nRet;
      }
   
      /// <summary>
      /// Returns the not-set error without reading srcBuf or touching sizeInfo.
      /// </summary>
      public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
      {
         return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
      }
   }
}
