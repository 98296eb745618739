/*
 * Holds three 16-bit values, a unit count and up to 16 TSOTLVUNIT entries, and converts them to
 * and from byte buffers and labeled text. Each byte-array overload checks the buffer, wraps it in
 * a TdrWriteBuf or TdrReadBuf and passes it to the buffer overload. The buffer overloads handle
 * fields in one fixed order: nBanker, nPlayCardTotalSecond, nTrustTotalSecond, nTLVNum, then the
 * units. pack, unpack and visualize touch only the first nTLVNum units, while load reads all 16
 * slots whatever the count. Each step stops at the first result other than TDR_NO_ERROR and
 * returns it.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex
{
	[Serializable]
	public class TCMD_NOTIFY_GIVE_CARD_SF_START : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Fills all 16 slots so construct, pack, unpack and load can call into every entry without
		/// meeting null; these instances are reused across calls.
		/// </summary>
		public TCMD_NOTIFY_GIVE_CARD_SF_START ()
		{
			astTLVInfo = new TSOTLVUNIT[16];
			for (int i = 0;i < 16;++i)
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		/// <summary>
		/// Both bounds are 1, so the clamp in pack, unpack and load turns every accepted cutVer
		/// into 1; for example, 0 and 5 both become 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Resets the four scalars and calls construct on units 0 to 15, returning at the first
		/// failing unit; because it indexes 16 entries, astTLVInfo must still hold at least 16.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			nBanker = 0;
			nPlayCardTotalSecond = 0;
			nTrustTotalSecond = 0;
			nTLVNum = 0;
			for (int i = 0;i < 16;++i)
			{
				iRet = astTLVInfo[i].construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}
			return iRet;
		}
		/// <summary>
		/// On success, buffer is replaced with the write buffer's start and usedSize is set; on
		/// failure both keep their old values, even if some bytes were already written.
		/// </summary>
		public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf  destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above CURRVERSION selects the current layout; the resulting value
			// is passed on to each unit's pack.
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			else if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt16(nBanker);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = destBuf.writeInt16(nPlayCardTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = destBuf.writeInt16(nTrustTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = destBuf.writeInt16(nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// These checks run after nTLVNum has been written, so a count below 0, above 16 or
			// above the array length fails with the header already in destBuf.
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astTLVInfo.Length < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the counted units are written; with nTLVNum 3, entries 0 to 2 are packed and
			// entries 3 to 15 are skipped.
			for (int i = 0;i < nTLVNum;++i)
			{
				iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}

			return iRet;
		}
		
		/// <summary>
		/// Returns a fixed bound without looking at the current field values.
		/// </summary>
		public uint getMaxNetSize ()
		{
			return 166728;
		}
		
		/// <summary>
		/// Unlike pack, this sets usedSize even when unpacking fails, so the caller can see how far
		/// reading got.
		/// </summary>
		public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			else if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt16(ref nBanker);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = srcBuf.readInt16(ref nPlayCardTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = srcBuf.readInt16(ref nTrustTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = srcBuf.readInt16(ref nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array only grows, and then to exactly nTLVNum entries; a longer array is reused,
			// so slots beyond the count keep values from earlier calls.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i = 0;i < nTLVNum;++i)
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i = 0;i < nTLVNum;++i)
			{
				iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}

			return iRet;
		}
		
		public TdrError.ErrorType load (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		/// <summary>
		/// Reads the same header as unpack, but first calls disableEndian on the buffer and does
		/// not range-check nTLVNum; it then reads all 16 unit slots through each unit's load, so
		/// the input must carry a full 16-entry block.
		/// </summary>
		public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			else if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readInt16(ref nBanker);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = srcBuf.readInt16(ref nPlayCardTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = srcBuf.readInt16(ref nTrustTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = srcBuf.readInt16(ref nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// Puts back the 16 fixed slots if unpack left a shorter array, so the loop below can
			// index all of them.
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int i = 0;i < 16;++i)
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i = 0;i < 16;++i)
			{
				iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}

			return iRet;
		}
		
		public TdrError.ErrorType visualize (ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return iRet;
		}
		public TdrError.ErrorType visualize (ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBanker]", "{0:d}", nBanker);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nPlayCardTotalSecond]", "{0:d}", nPlayCardTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTrustTotalSecond]", "{0:d}", nTrustTotalSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// Same bounds as pack; an out-of-range count stops output after the four scalar lines
			// are already in destBuf.
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			for (int i = 0;i < nTLVNum;++i)
			{
				// Null slots are skipped with no output; every other entry gets an index line,
				// then its own fields one indent deeper, unless indent is negative, in which case
				// indent is passed unchanged.
				if (null == astTLVInfo[i])
				{
					continue;
				}
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
				if (0 > indent)
				{
					iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					iRet = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
				}
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}

			return iRet;
		}
		
		/// <summary>
		/// Only this overload checks the buffer; the reader overload always returns
		/// TDR_ERR_HAVE_NOT_SET_SIZEINFO, so neither overload ever yields a size.
		/// </summary>
		public TdrError.ErrorType getSizeInfo (byte[] buffer, int size, ref uint sizeInfo)
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
			return iRet;
		}
		public TdrError.ErrorType getSizeInfo (TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}




		public short nBanker; 
		public short nPlayCardTotalSecond; 
		public short nTrustTotalSecond; 
		public short nTLVNum; 
		public TSOTLVUNIT[] astTLVInfo;  //长度: 16
	}
}
