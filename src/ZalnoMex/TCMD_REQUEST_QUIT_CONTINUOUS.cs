/*
 * Converts a message holding nSeatID and a count-prefixed list of up to 16 TSOTLVUNIT records to
 * and from TDR buffers. pack and unpack write and read nSeatID, nTLVNum and then only the first
 * nTLVNum records, rejecting counts outside 0..16. load reads nSeatID and nTLVNum and then all 16
 * records whatever the count, so the two read paths expect different layouts. The byte[] overloads
 * wrap a caller array and delegate to the buffer overloads, and visualize prints the same fields
 * as text, with each record rendering itself.
 */
using tsf4g_tdr_csharp; 
 
namespace ZalnoMex
{
	public class TCMD_REQUEST_QUIT_CONTINUOUS : tsf4g_csharp_interface , IPackable, IUnpackable 
	{ 
		/// <summary>
		/// All 16 record slots are filled up front, so load and pack can index them directly.
		/// </summary>
		public TCMD_REQUEST_QUIT_CONTINUOUS() 
		{ 
			astTLVInfo = new TSOTLVUNIT[16];
			for (int i_astTLVInfo = 0; i_astTLVInfo < 16 ; i_astTLVInfo++) 
				astTLVInfo[i_astTLVInfo] = new TSOTLVUNIT();
		} 
		public short	nSeatID;
		/// <summary>
		/// Number of astTLVInfo records in use; pack, unpack and visualize require 0..16.
		/// </summary>
		public short	nTLVNum;
		public TSOTLVUNIT[] 	astTLVInfo;
		/// <summary>
		/// With both versions set to 1, the cutVer clamping leaves every call working at version 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Zeroes nSeatID and nTLVNum and constructs every record in order, returning the first
		/// error a record reports.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			nSeatID = 0;
			nTLVNum = 0;
			for (int i_astTLVInfo = 0; i_astTLVInfo < 16 ; i_astTLVInfo++) 
			{
				iRet = astTLVInfo[i_astTLVInfo].construct();
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
				    return iRet;
				}
			}

			return iRet;
		}
			
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0)==0||size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);

			// On failure, neither buffer nor usedSize is changed.
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr() ;
				usedSize = destBuf.getUsedSize();
			}
				
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// Zero, or any value above 1, becomes 1: for example, cutVer 3 packs as version 1, and
			// that value is forwarded to each record.
			if ((cutVer == 0) || (TCMD_REQUEST_QUIT_CONTINUOUS.CURRVERSION < cutVer))
			{
				cutVer = TCMD_REQUEST_QUIT_CONTINUOUS.CURRVERSION;
			}

			if (TCMD_REQUEST_QUIT_CONTINUOUS.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt16(nSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// nTLVNum is written before its range check, so an out-of-range count is already in
			// destBuf when the error returns.
			iRet = destBuf.writeInt16(nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if( 0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;		
			}
			if( 16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;		
			}
				
			// Covers astTLVInfo having been swapped for an array shorter than nTLVNum, returning
			// an error instead of indexing past the end.
			if (astTLVInfo.Length < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++) 
			{
				iRet = astTLVInfo[i_astTLVInfo].pack(ref destBuf,cutVer);			
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}

		public uint getMaxNetSize()
		{
			// Constant bound, independent of the current field values.
			return 166724;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize reports how far reading got, even if unpack failed.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TCMD_REQUEST_QUIT_CONTINUOUS.CURRVERSION < cutVer))
			{
				cutVer = TCMD_REQUEST_QUIT_CONTINUOUS.CURRVERSION;
			}

			if (TCMD_REQUEST_QUIT_CONTINUOUS.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt16(ref nSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt16(ref nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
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

	
			// Grows only when the existing array is too small, and then to exactly nTLVNum fresh
			// records; a larger array is reused, and slots beyond nTLVNum keep stale data.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++) 
				astTLVInfo[i_astTLVInfo] = new TSOTLVUNIT();
			}
	
			for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++) 
			{
				iRet = astTLVInfo[i_astTLVInfo].unpack(ref srcBuf, cutVer);			
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			// Only load switches endian handling off on srcBuf; unpack leaves it as is.
			srcBuf.disableEndian() ;

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TCMD_REQUEST_QUIT_CONTINUOUS.CURRVERSION < cutVer))
			{
				cutVer = TCMD_REQUEST_QUIT_CONTINUOUS.CURRVERSION;
			}

			if (TCMD_REQUEST_QUIT_CONTINUOUS.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt16(ref nSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// Unlike in unpack, the count is neither validated nor used: the loop below always
			// reads 16 records, so nTLVNum 2 still consumes all 16.
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

	
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int i_astTLVInfo = 0; i_astTLVInfo < 16; i_astTLVInfo++) 
				astTLVInfo[i_astTLVInfo] = new TSOTLVUNIT();
			}
	
			for (int i_astTLVInfo = 0; i_astTLVInfo < 16; i_astTLVInfo++) 
			{
				iRet = astTLVInfo[i_astTLVInfo].load(ref srcBuf, cutVer);			
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}
		
		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf dstBuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = visualize(ref dstBuf, indent, separator);
			// The text is returned even when rendering ends with an error.
			buffer = dstBuf.getVisualBuf();
			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSeatID]", "{0:d}", nSeatID );
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum );
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The count is checked only after printing, so an invalid count still appears in the
			// output.
			if( 0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;		
			}
			if( 16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;		
			}
				
			for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++) 
			{
				// A null slot is skipped without output but still uses up one of the nTLVNum
				// indices.
				if (astTLVInfo[i_astTLVInfo] == null)
				{
					continue;
				}
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i_astTLVInfo, true);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				// A negative indent is kept as is; otherwise each record is indented one level
				// more.
				if (indent < 0)
				{
					iRet = astTLVInfo[i_astTLVInfo].visualize(ref destBuf, indent, separator);
				}				
				else
				{
					iRet = astTLVInfo[i_astTLVInfo].visualize(ref destBuf,indent+1, separator);
				}
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}
		/// <summary>
		/// After checking the byte range, this delegates to the overload below, which always
		/// returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo untouched.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if ( buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);

			return iRet;
		}
		   
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;		
		}
	}
}
