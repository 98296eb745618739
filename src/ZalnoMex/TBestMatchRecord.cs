/*
 * Serializes one match record: five scalar fields followed by a counted list of up to 10 reward
 * items, each encoded by that item's own pack, unpack, load and visualize calls. pack and unpack
 * handle the scalars in a fixed order, with iItemNum written or read just before the items. Both
 * stop at the first error that the buffer or an item reports. load reads the same scalars but then
 * reads all 10 item slots, whatever iItemNum holds. The byte-array overloads wrap the array in a
 * buffer object and delegate to the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;
namespace ZalnoMex
{
	public class TBestMatchRecord : IPackable, IUnpackable , tsf4g_csharp_interface
	{
		/// <summary>
		/// Fills all 10 slots with fresh items, so the methods below can index up to the capacity
		/// without meeting null entries.
		/// </summary>
		public TBestMatchRecord ()
		{
			astRewardItem = new TRewardItem[10];
			for ( int i=0; i<10; ++i) 
			{
				astRewardItem[i] = new TRewardItem();
			}
		}
		/// <summary>
		/// Both versions are 1, so normalization in pack, unpack and load turns any cutVer,
		/// including 0 or 7, into 1, and the too-small check cannot fire.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iMatchID;
		public int iMatchType;
		public long llTime;
		public int iCount;
		public int iResult;
		/// <summary>
		/// Number of leading astRewardItem entries that pack, unpack and visualize treat as live;
		/// they require it to be 0 to 10.
		/// </summary>
		public int iItemNum;
		public TRewardItem[] astRewardItem;
		/// <summary>
		/// Returns success without resetting any field.
		/// </summary>
		public TdrError.ErrorType construct() 
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}
		/// <summary>
		/// Wraps the array in a writer limited to size bytes; this method assigns buffer and
		/// usedSize only when packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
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

			// A cutVer of 0, or one above CURRVERSION, means the current version; for example 7
			// becomes 1.
			if (cutVer == 0 || cutVer > CURRVERSION )
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeInt32(iMatchID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iMatchType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt64(llTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iResult);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iItemNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count is range-checked only after it has been written, so a bad count returns
			// with the scalar fields already in destBuf.
			if (0 > iItemNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < iItemNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// pack rejects an array shorter than the count, while unpack grows the array in the
			// same case.
			if (astRewardItem.Length < iItemNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first iItemNum items are encoded; with iItemNum 0 the record ends right
			// after the count.
			for (int i0=0; i0< iItemNum; ++i0)
			{
				ret = astRewardItem[i0].pack(ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Fixed upper bound on the packed size, returned without being computed.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 148;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer); 
			// usedSize is set even when unpacking fails, so it then shows how far reading got.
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

			ret = srcBuf.readInt32(ref iMatchID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iMatchType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			
			ret = srcBuf.readInt64(ref llTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iResult);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iItemNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// A count outside 0 to 10 is rejected before any item is read; the fields already read
			// stay set.
			if (0 > iItemNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < iItemNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Replaces the array only when it is shorter than the count; for example, 3 slots with
			// iItemNum 5 gives a new array of 5 fresh items. Otherwise the existing item objects
			// are reused, and slots past the count keep their old contents.
			if (astRewardItem.Length < iItemNum)
			{
				astRewardItem = new TRewardItem[iItemNum];
				for (int i0=0; i0<iItemNum; ++i0)
				{
					astRewardItem[i0] = new TRewardItem();
				}
			}
			for (int i0=0; i0< iItemNum; ++i0)
			{
				ret = astRewardItem[i0].unpack(ref srcBuf, cutVer);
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
			// Turns off the reader's endian handling before any field is read; unpack makes no
			// such call.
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

			ret = srcBuf.readInt32(ref iMatchID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iMatchType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt64(ref llTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iResult);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iItemNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// load does not range-check iItemNum; it only makes sure 10 slots exist, because all
			// 10 are read.
			if ( astRewardItem.Length < 10 )
			{
				astRewardItem = new TRewardItem[10];
				for (int i=0; i<10; ++i)
				{
					astRewardItem[i] = new TRewardItem();
				}
			}
			// Reads every slot, so the input must hold 10 items even when iItemNum is smaller.
			for (int i0=0; i0< 10; ++i0)
			{
				ret = astRewardItem[i0].load(ref srcBuf, cutVer);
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

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMatchID]", "{0:d}", iMatchID );
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMatchType]", "{0:d}", iMatchType );
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[llTime]", "{0:d}", llTime );
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCount]", "{0:d}", iCount );
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iResult]", "{0:d}", iResult );
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iItemNum]", "{0:d}", iItemNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count is printed before it is validated, so an out-of-range value still appears
			// in the text before the error returns.
			if (0 > iItemNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < iItemNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Null slots are skipped without a header, so the printed indices can have gaps.
			for (int i0=0; i0<iItemNum; ++i0)
			{
				if (astRewardItem[i0] == null)
				{
					continue;
				}
				// Prints a header carrying the slot index. The item's fields get one extra indent
				// level, unless indent is negative, in which case it is passed on unchanged.
				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astRewardItem]", i0, true);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				else if (0 > indent)
				{
					ret = astRewardItem[i0].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = astRewardItem[i0].visualize(ref destBuf, indent + 1, separator );
				}
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Delegates to the TdrReadBuf overload, which returns TDR_ERR_HAVE_NOT_SET_SIZEINFO
		/// without writing sizeInfo.
		/// </summary>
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
		/// Returns an error without reading srcBuf or setting sizeInfo.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf ,ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}

	}
}
