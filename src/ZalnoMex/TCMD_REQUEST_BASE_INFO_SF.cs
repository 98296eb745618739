/*
 * Converts a fixed-layout record to and from byte buffers through TDR read and write buffers, and
 * renders it as text. The record holds a version integer, six reserved integers, a count and up to
 * 16 TLV units. Each byte-array overload of pack, unpack and load checks the array, wraps it in a
 * buffer and delegates to the buffer overload. The buffer overloads normalise the cut version,
 * then write or read the fields in a set order and return on the first error. pack and unpack move
 * only the first nTLVNum units, while load always reads all 16 slots with endian conversion
 * disabled.
 */
using System;
using tsf4g_tdr_csharp;


namespace ZalnoMex
{
	public class TCMD_REQUEST_BASE_INFO_SF : tsf4g_csharp_interface , IPackable, IUnpackable
	{
		/// <summary>
		/// Allocates both arrays at full capacity and fills every TLV slot, so later calls can
		/// index any of the 16 units without a null check.
		/// </summary>
		public TCMD_REQUEST_BASE_INFO_SF ()
		{
			nReserved = new  Int32[6];
			astTLVInfo = new  TSOTLVUNIT[16];
			for( int i=0; i < 16; i++ ) { astTLVInfo[i] = new TSOTLVUNIT(); }
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		public Int32 iUnVer;
		public Int32[] nReserved;
		public Int16 nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;
		/// <summary>
		/// Resets iUnVer and nTLVNum to zero and calls construct on each of the 16 units, stopping
		/// at the first failure; nReserved keeps its current values.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iUnVer = 0;
			nTLVNum = 0;
			for( int i=0; i < 16; i++ )
			{
				iRet = astTLVInfo[i].construct();
				if( iRet != 0 )
					 return iRet;
			}
			return iRet;
		}
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array; buffer and usedSize are
		/// replaced only when packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack( ref  byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if ( buffer == null || buffer.GetLength(0)==0|| size > buffer.GetLength(0) ) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
			if (TdrError.ErrorType.TDR_NO_ERROR  == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		public TdrError.ErrorType pack( ref  TdrWriteBuf destBuf, uint cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or above CURRVERSION becomes CURRVERSION; for example, 5 becomes 1,
			// and since BASEVERSION is also 1 the check below cannot fail with these constants.
			if( cutVer == 0 || CURRVERSION < cutVer ) 
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt32(iUnVer);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				 return iRet;
			for( int i=0; i < 6; i++ )
			{
				iRet = destBuf.writeInt32(nReserved[i]);
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
					 return iRet;
			}
			// The count is written before it is range-checked, so a failing check returns after
			// the earlier fields are already in the buffer.
			iRet = destBuf.writeInt16(nTLVNum);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				 return iRet;
			    // nTLVNum must lie in 0..16 and fit the array; for example, a count of 3 packs
			    // only astTLVInfo[0] to astTLVInfo[2].
			    if( 0 > nTLVNum)
			    {
				   return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			    }
			    if( 16 < nTLVNum)
			    {
				   return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			    }
			    if( astTLVInfo.Length < nTLVNum)
			    {
				   return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			    }
			for( int i=0; i < nTLVNum; i++ )
			{
				iRet = astTLVInfo[i].pack( ref destBuf,cutVer);
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}
			return iRet;
		}
		public uint getMaxNetSize()
		{
			// Returns a fixed constant and does not look at the current field values.
			return 166750;
		}
		public TdrError.ErrorType unpack( ref  byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if ( buffer == null || buffer.GetLength(0)==0|| size > buffer.GetLength(0) ) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer,size);
			TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
			// usedSize is set even when unpacking fails, so it reports how many bytes were
			// consumed before the error.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack( ref  TdrReadBuf srcBuf, uint cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer ) 
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iUnVer );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				 return iRet;
			for( int i=0; i < 6; i++ )
			{
				iRet = srcBuf.readInt32(ref nReserved[i] );
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
					 return iRet;
			}
			iRet = srcBuf.readInt16(ref nTLVNum );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				 return iRet;
			    if( 0 > nTLVNum)
			    {
				   return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			    }
			    if( 16 < nTLVNum)
			    {
				   return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			    }
			// The array grows when it is shorter than the count but never shrinks, so slots beyond
			// nTLVNum keep whatever they held before.
			if( astTLVInfo.Length < nTLVNum ){
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for( int i=0; i < nTLVNum; i++ ) { astTLVInfo[i] = new TSOTLVUNIT(); }
			}
			for( int i=0; i < nTLVNum; i++ )
			{
				iRet = astTLVInfo[i].unpack( ref srcBuf,cutVer);
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}
			return iRet;
		}
		public TdrError.ErrorType load( ref  byte[] buffer, int size, ref int usedSize, uint cutVer  )
		{
			if ( buffer == null || buffer.GetLength(0)==0|| size > buffer.GetLength(0) ) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer,size);
			TdrError.ErrorType iRet = load( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load( ref  TdrReadBuf srcBuf, uint cutVer  )
		{
			// Unlike unpack, load does not range-check nTLVNum and reads all 16 units whatever the
			// count, so the record it expects always has the same size.
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer ) 
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iUnVer );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				 return iRet;
			for( int i=0; i < 6; i++ )
			{
				iRet = srcBuf.readInt32(ref nReserved[i] );
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
					 return iRet;
			}
			iRet = srcBuf.readInt16(ref nTLVNum );
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				 return iRet;
			// Restores full capacity when astTLVInfo was replaced by a shorter array, because the
			// loop below indexes all 16 slots.
			if( astTLVInfo.Length < 16 ){
				astTLVInfo = new TSOTLVUNIT[16];
				for( int i=0; i < 16; i++ ) { astTLVInfo[i] = new TSOTLVUNIT(); }
			}
			for( int i=0; i < 16; i++ )
			{
				iRet = astTLVInfo[i].load( ref srcBuf,cutVer);
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}
			return iRet;
		}
		public TdrError.ErrorType visualize( ref string buffer, int indent, char separator )
		{
			TdrVisualBuf visualBuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = visualize( ref visualBuf, indent, separator);
			buffer = visualBuf.getVisualBuf();
			return iRet;
		}
		public TdrError.ErrorType visualize( ref TdrVisualBuf destBuf, int indent, char separator )
		{
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
		iRet = TdrBufUtil.printVariable( ref destBuf, indent,separator,"[iUnVer]", "{0:d}", iUnVer);
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Prints the array label; the six values follow, and after them a single separator ends
		// the line.
		iRet = TdrBufUtil.printArray( ref destBuf,indent,separator, "[nReserved]", 6);
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	
		for( int i=0; i < 6; i++ )
		{
							{
				iRet = destBuf.sprintf( "{0:d}",nReserved[i]);
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
					 return	iRet;
			}
		}
					{
		iRet = destBuf.sprintf("{0}",separator);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
				 return iRet;
		}
		iRet = TdrBufUtil.printVariable( ref destBuf, indent,separator,"[nTLVNum]", "{0:d}", nTLVNum);
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	
		    // The count limits are checked only after the count has been printed, so an
		    // out-of-range value still appears in the output before the error is returned.
		    if( 0 > nTLVNum)
		    {
			   return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		    }
		    if( 16 < nTLVNum)
		    {
			   return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		    }
	
		for( int i=0; i < nTLVNum; i++ )
		{
			// Null slots are skipped without output, so a unit that was replaced with null does
			// not stop the listing.
			if( null != astTLVInfo[i] )
			{
				iRet = TdrBufUtil.printVariable( ref destBuf, indent,separator, "[astTLVInfo]", i,true);
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
				// A negative indent is passed on unchanged; otherwise each nested unit is indented
				// one level deeper than this record.
				if( 0 > indent )
				{
					iRet = astTLVInfo[i].visualize(ref destBuf, indent , separator);
				}
				else
				{
					iRet = astTLVInfo[i].visualize(ref destBuf, indent+1 , separator);
				}
				if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;		
			}
		}
		return iRet;
		
		}

		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			// Checks only the length of the array, not whether it is null, before wrapping it in a
			// read buffer.
			if ( buffer.GetLength(0)==0|| size > buffer.GetLength(0) ) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer,size);
			TdrError.ErrorType iRet = getSizeInfo( srcBuf, ref sizeInfo);
			return iRet;

		}

		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading the buffer, so sizeInfo is
			// never set.
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}	

}
