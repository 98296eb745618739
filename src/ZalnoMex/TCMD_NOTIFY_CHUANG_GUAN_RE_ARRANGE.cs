/*
 * Serializes a message made of a seconds value and a counted list of up to 16 TLV units, each unit
 * encoded by its own methods. pack and unpack handle iArrangeSecond, then the 16-bit count
 * nTLVNum, then only that many units, and stop at the first error. load reads the same header but
 * then reads all 16 unit slots. construct resets the fields and every slot, and visualize prints
 * the message as indented text.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex
{
	public class TCMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE : IPackable, IUnpackable , tsf4g_csharp_interface
	{
		/// <summary>
		/// Creates all 16 slots up front, because construct and load index every one of them.
		/// </summary>
		public TCMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE ()
		{
			astTLVInfo = new TSOTLVUNIT[16];
			for ( int i=0; i<16; ++i) 
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iArrangeSecond;
		/// <summary>
		/// 16-bit count of the live astTLVInfo entries; pack, unpack and visualize require it to be
		/// 0 to 16.
		/// </summary>
		public Int16 nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;
		public TdrError.ErrorType construct() 
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			iArrangeSecond = 0; 
			nTLVNum = 0; 
			// Resets each of the 16 slots in order and returns at the first slot that reports an
			// error, so later slots are left unreset. It expects the array to still have 16
			// entries.
			for (int i0=0; i0< 16; ++i0)
			{
				ret = astTLVInfo[i0].construct();
				if (ret != 0)
				{
					return ret;
				}
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			// As in the record type above, buffer and usedSize are assigned only when packing
			// succeeds.
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || cutVer > CURRVERSION )
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeInt32(iArrangeSecond);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt16(nTLVNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count is checked after it has been written; for example, nTLVNum -1 is written
			// first and then rejected.
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// An array shorter than nTLVNum is an error here, while unpack replaces such an array.
			if (astTLVInfo.Length < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i0=0; i0< nTLVNum; ++i0)
			{
				ret = astTLVInfo[i0].pack(ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Fixed upper bound on the packed size, returned as it is.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166726;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer); 
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) 
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iArrangeSecond);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			
			ret = srcBuf.readInt16(ref nTLVNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Only a shorter array is replaced, by exactly nTLVNum fresh units; for example, 2
			// slots with a count of 4 gives 4 new units. Otherwise units are reused in place.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i0=0; i0<nTLVNum; ++i0)
				{
					astTLVInfo[i0] = new TSOTLVUNIT();
				}
			}
			for (int i0=0; i0< nTLVNum; ++i0)
			{
				ret = astTLVInfo[i0].unpack(ref srcBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
		{
			// Disables the reader's endian handling before any read; pack and unpack make no such
			// call.
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iArrangeSecond);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt16(ref nTLVNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// nTLVNum is not range-checked here; the array is restored to 16 slots because all 16
			// are read below, whatever the count says.
			if ( astTLVInfo.Length < 16 )
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int i=0; i<16; ++i)
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i0=0; i0< 16; ++i0)
			{
				ret = astTLVInfo[i0].load(ref srcBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator) 
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			TdrError.ErrorType ret = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return ret;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator) 
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iArrangeSecond]", "{0:d}", iArrangeSecond );
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count is printed before it is validated, so an out-of-range count appears in the
			// text before the error is returned.
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Only the first nTLVNum slots are printed, and null slots are skipped without a
			// header.
			for (int i0=0; i0<nTLVNum; ++i0)
			{
				if (astTLVInfo[i0] == null)
				{
					continue;
				}
				// The header carries the slot index; nested unit fields get one extra indent level
				// unless indent is negative, in which case it is passed on unchanged.
				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i0, true);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				else if (0 > indent)
				{
					ret = astTLVInfo[i0].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = astTLVInfo[i0].visualize(ref destBuf, indent + 1, separator );
				}
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		public TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer , size);
			TdrError.ErrorType ret = this.getSizeInfo(srcBuf ,ref sizeInfo);

			return ret;
		}

		/// <summary>
		/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo untouched; the byte-array
		/// overload above just delegates here.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf ,ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}

	}
}
