/*
 * Holds a card list of up to 32 shorts with its length, one further short, and up to 16 TSOTLVUNIT
 * entries with their count, and converts them to and from byte buffers and labeled text.
 * Byte-array overloads validate the buffer and pass it to buffer overloads. Those handle fields in
 * one fixed order: nCardLen, the cards, nLeftCardLen, nTLVNum, then the units. pack, unpack and
 * visualize use each count to limit how many array entries they touch, while load reads all 32
 * cards and all 16 units. Every step returns the first error it meets and skips the rest.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex
{
	[Serializable]
	public class TCMD_REQUEST_GIVE_CARD_SF : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Allocates the full 32-card array and all 16 units up front, so later calls can index
		/// them without allocating.
		/// </summary>
		public TCMD_REQUEST_GIVE_CARD_SF ()
		{
			CardList = new short[32];
			astTLVInfo = new TSOTLVUNIT[16];
			for (int i = 0;i < 16;++i)
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		/// <summary>
		/// Both bounds are 1, so every cutVer that passes the clamp in pack, unpack or load ends up
		/// as 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Resets the counts and calls construct on units 0 to 15, stopping at the first error; the
		/// values stored in CardList are left as they were.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			nCardLen = 0;
			nLeftCardLen = 0;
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
		/// buffer and usedSize change only when packing succeeds; a failure leaves both untouched
		/// even if destBuf already received bytes.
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
			// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION and then handed to
			// every unit's pack.
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			else if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt16(nCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// These checks come after nCardLen has been written, so a bad count returns an error
			// with its value already in destBuf.
			if (0 > nCardLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (32 < nCardLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (CardList.Length < nCardLen)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the counted cards are sent; with nCardLen 3, CardList[0] to CardList[2] are
			// written and the other 29 slots are not.
			for (int i = 0;i < nCardLen;++i)
			{
				iRet = destBuf.writeInt16(CardList[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}

			iRet = destBuf.writeInt16(nLeftCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = destBuf.writeInt16(nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// The unit count follows the same rule as the card count: written first, then checked
			// against 16 and the array length.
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
			return 166790;
		}
		
		/// <summary>
		/// usedSize is set whether or not unpacking succeeds, unlike the pack wrapper.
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
			iRet = srcBuf.readInt16(ref nCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			if (0 > nCardLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (32 < nCardLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Grows CardList to exactly nCardLen when it is too short; a 10-entry array with
			// nCardLen 20 becomes 20 entries, and a later load, which needs 32, must reallocate
			// again.
			if (CardList.Length < nCardLen)
			{
				CardList = new short[nCardLen];
			}
			// Slots past nCardLen are not cleared and keep their earlier contents.
			for (int i = 0;i < nCardLen;++i)
			{
				iRet = srcBuf.readInt16(ref CardList[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}

			iRet = srcBuf.readInt16(ref nLeftCardLen);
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
			// Like CardList, the unit array only grows, to exactly nTLVNum entries, and new slots
			// are filled before unpack is called on them.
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
		/// Unlike unpack, this calls disableEndian first, reads nCardLen and nTLVNum without range
		/// checks, and then reads all 32 card slots and all 16 unit slots, so the input must hold
		/// the full fixed layout.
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
			
			iRet = srcBuf.readInt16(ref nCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// Replaces a shorter array, such as one left by unpack, so that all 32 slots can be
			// read.
			if (CardList.Length < 32)
			{
				CardList = new short[32];
			}
			for (int i = 0;i < 32;++i)
			{
				iRet = srcBuf.readInt16(ref CardList[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}

			iRet = srcBuf.readInt16(ref nLeftCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = srcBuf.readInt16(ref nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// Puts back all 16 unit slots if unpack left a shorter array.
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

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nCardLen]", "{0:d}", nCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// nCardLen is checked only after its own line has been printed, so a bad count leaves
			// that line in destBuf when the error returns.
			if (0 > nCardLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (32 < nCardLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The card list is printed as an array header, then each of the first nCardLen values,
			// then a single separator after the last value.
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[CardList]", nCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
			for (int i = 0;i < nCardLen;++i)
			{
				iRet = destBuf.sprintf("{0:d}", CardList[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nLeftCardLen]", "{0:d}", nLeftCardLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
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
			// Null slots are skipped; every other entry gets an index line, then its fields one
			// indent deeper, unless indent is negative, in which case indent is passed unchanged.
			for (int i = 0;i < nTLVNum;++i)
			{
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
		/// TDR_ERR_HAVE_NOT_SET_SIZEINFO, so neither ever produces a size.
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




		public short nCardLen; 
		public short[] CardList; //长度: 32
		public short nLeftCardLen; 
		public short nTLVNum; 
		public TSOTLVUNIT[] astTLVInfo;  //长度: 16
	}
}
