/*
 * Converts one message between its fields and TDR buffers. pack writes iCardnum, that many m_cards
 * values, iNRemainCardNum, nTLVNum and that many TSOTLVUNIT records. unpack reads the same
 * sequence back and rejects counts outside 0..39 and 0..16. load reads a fixed layout instead: it
 * always takes all 39 m_cards slots and all 16 records, whatever the counts say, so it expects a
 * different layout from the one pack writes. The byte[] overloads wrap a caller array and delegate
 * to the TdrWriteBuf/TdrReadBuf overloads, and visualize renders the same fields as text, with
 * each nested record rendering itself.
 */
using tsf4g_tdr_csharp; 
 
namespace ZalnoMex
{
	public class TCMD_REQUEST_GIVE_CARDS : tsf4g_csharp_interface , IPackable, IUnpackable 
	{ 
		/// <summary>
		/// Preallocates m_cards at its full 39-slot capacity and fills all 16 astTLVInfo slots with
		/// instances, so pack and load can index any slot up to those limits directly.
		/// </summary>
		public TCMD_REQUEST_GIVE_CARDS() 
		{ 
			m_cards = new int[39]; 
			astTLVInfo = new TSOTLVUNIT[16];
			for (int i_astTLVInfo = 0; i_astTLVInfo < 16 ; i_astTLVInfo++) 
				astTLVInfo[i_astTLVInfo] = new TSOTLVUNIT();
		} 
		/// <summary>
		/// Number of m_cards entries that pack, unpack and visualize use; those methods require
		/// 0..39.
		/// </summary>
		public int 	iCardnum;
		public int[] 	m_cards;
		public int 	iNRemainCardNum;
		/// <summary>
		/// Number of astTLVInfo records that pack, unpack and visualize use; those methods require
		/// 0..16.
		/// </summary>
		public short	nTLVNum;
		public TSOTLVUNIT[] 	astTLVInfo;
		/// <summary>
		/// Both versions are 1, so after the cutVer clamping in pack, unpack and load the working
		/// version is always 1, and the too-small branch is never taken.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Resets the scalar fields and each of the 16 records but leaves the m_cards contents as
		/// they are; it stops at the first record whose construct fails and returns that error.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			iCardnum = 0;
			iNRemainCardNum = 0;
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
			// A size larger than the array is refused before any write buffer is built over it.
			if(buffer == null || buffer.GetLength(0)==0||size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);

			// buffer and usedSize are replaced only on success; on error the caller's usedSize
			// keeps its previous value.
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

			// cutVer 0, or anything above CURRVERSION, falls back to CURRVERSION: for example,
			// cutVer 0 or 7 becomes 1. The same value is then passed down to each TSOTLVUNIT.
			if ((cutVer == 0) || (TCMD_REQUEST_GIVE_CARDS.CURRVERSION < cutVer))
			{
				cutVer = TCMD_REQUEST_GIVE_CARDS.CURRVERSION;
			}

			if (TCMD_REQUEST_GIVE_CARDS.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count goes into destBuf before its range check, so an out-of-range count returns
			// an error after it has been written.
			iRet = destBuf.writeInt32(iCardnum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if( 0 > iCardnum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;		
			}
			if( 39 < iCardnum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;		
			}
				
			// Covers m_cards having been replaced by a shorter array: with iCardnum 5 and a
			// 3-element array, the result is TDR_ERR_VAR_ARRAY_CONFLICT rather than an index
			// exception.
			if (m_cards.Length < iCardnum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i_m_cards = 0; i_m_cards < iCardnum; i_m_cards++) 
			{
				iRet = destBuf.writeInt32(m_cards[i_m_cards]);			
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.writeInt32(iNRemainCardNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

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
				
			if (astTLVInfo.Length < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first nTLVNum records are written; the rest of astTLVInfo is ignored.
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

		/// <summary>
		/// Fixed upper bound reported to callers; it is not computed from the current field values.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166886;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is set even when unpack fails, reporting how far reading got before the
			// error.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TCMD_REQUEST_GIVE_CARDS.CURRVERSION < cutVer))
			{
				cutVer = TCMD_REQUEST_GIVE_CARDS.CURRVERSION;
			}

			if (TCMD_REQUEST_GIVE_CARDS.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iCardnum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if(0 > iCardnum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(39 < iCardnum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;		
			}

	
			// The array only grows, never shrinks. With the 39-slot default it is reused, and
			// slots past iCardnum keep whatever they held before.
			if (m_cards.Length < iCardnum)
			{
				m_cards = new int[iCardnum];
			}
	
			for (int i_m_cards = 0; i_m_cards < iCardnum; i_m_cards++) 
			{
				iRet = srcBuf.readInt32(ref m_cards[i_m_cards]);			
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = srcBuf.readInt32(ref iNRemainCardNum);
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

	
			// A replacement array is sized to exactly nTLVNum and filled with new instances, so
			// every record read below has a target; an existing larger array is reused as is.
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
			// load calls disableEndian on srcBuf before reading, which unpack does not do.
			srcBuf.disableEndian() ;

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TCMD_REQUEST_GIVE_CARDS.CURRVERSION < cutVer))
			{
				cutVer = TCMD_REQUEST_GIVE_CARDS.CURRVERSION;
			}

			if (TCMD_REQUEST_GIVE_CARDS.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iCardnum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

	
			// iCardnum is neither range-checked nor used here: load always reads 39 values. For
			// example, iCardnum 3 still consumes 39 entries.
			if (m_cards.Length < 39)
			{
				m_cards = new int[39];
			}
	
			for (int i_m_cards = 0; i_m_cards < 39; i_m_cards++) 
			{
				iRet = srcBuf.readInt32(ref m_cards[i_m_cards]);			
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = srcBuf.readInt32(ref iNRemainCardNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// nTLVNum is read but not checked; the loop below reads all 16 records regardless of
			// it.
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
			// buffer receives the text even when visualize stops early with an error.
			buffer = dstBuf.getVisualBuf();
			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCardnum]", "{0:d}", iCardnum );
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Counts are range-checked only after being printed, so the output of an out-of-range
			// count already contains its line when the error returns.
			if( 0 > iCardnum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;		
			}
			if( 39 < iCardnum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;		
			}
				
			// Prints an array header carrying iCardnum, then each value in turn; a separator
			// closes the list.
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_cards]", iCardnum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i_m_cards = 0; i_m_cards < iCardnum; i_m_cards++) 
			{
				iRet = destBuf.sprintf("{0:d}", m_cards[i_m_cards]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);		
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNRemainCardNum]", "{0:d}", iNRemainCardNum );
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum );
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
				
			for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++) 
			{
				// A null slot is skipped without output, but its index still counts toward
				// nTLVNum.
				if (astTLVInfo[i_astTLVInfo] == null)
				{
					continue;
				}
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i_astTLVInfo, true);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				// A negative indent is passed through unchanged; otherwise nested records are
				// printed one level deeper.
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
		/// Checks the byte range, then delegates to the TdrReadBuf overload, which always returns
		/// TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo untouched.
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
