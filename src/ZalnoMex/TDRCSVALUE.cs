/*
 * Defines three records that turn their public fields into bytes and back through the TDR read and
 * write buffers, and that can also dump their fields as text. TGameRecords holds a count followed
 * by up to 60 TRecord entries. It calls each entry's pack, unpack, load and visualize in turn with
 * the same buffer object and cutVer, so one stream carries the count and then the records back to
 * back. Each array-taking overload wraps the array in a TdrWriteBuf, TdrReadBuf or TdrVisualBuf
 * and hands off to the overload that takes that wrapper. pack and unpack move only the counted
 * elements, while load reads every slot of the fixed arrays.
 */
using System;
namespace ZalnoMex
{
	using TInt64 = System.Int64;
	using TUint64 = System.UInt64;
	using TInt32 = System.Int32;
	using TUint32 = System.UInt32;
	using TInt16 = System.Int16;
	using TUint16 = System.UInt16;
	using TInt8 = System.SByte;
	using TUint8 = System.Byte;
	using TFloat = System.Single;
	using TDouble = System.Double;
	using TChar = System.Char;
	using tsf4g_tdr_csharp;
	using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;
	#region 类
	#region TTransBuffer类
	/// <summary>
	/// A length-prefixed byte buffer with a capacity of 128. pack writes the Int32 length and then
	/// that many bytes, and unpack reads them back in the same order.
	/// </summary>
	public class TTransBuffer : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// BASEVERSION and CURRVERSION bound the cutVer that every method of this type accepts.
		/// Both are 1.
		/// </summary>
		public static readonly TUint32 BASEVERSION = 1;	//metalib文件版本
		public static readonly TUint32 CURRVERSION = 1;	//metalib文件版本
		/// <summary>
		/// Number of valid bytes in szBuffer. pack, unpack and visualize reject a value below 0 or
		/// above 128.
		/// </summary>
		public TInt32 iBufferLen;
		public TInt8[] szBuffer;
		public TTransBuffer ()
		{
			// The capacity of 128 matches the bound checked on iBufferLen and the literal 128 in
			// load and getMaxNetSize, so all of these must change together.
			szBuffer = new TInt8[128];
		}
		public ErrorType construct()
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			return tdr_ret;
		}
		public ErrorType pack(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			// Rejects a null or empty array, or a size larger than the array, before wrapping it.
			// For example, size 200 on a 132-byte array returns the invalid-parameter error and
			// leaves usedSize untouched.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			ErrorType tdr_ret = pack(ref destBuf, cutVer);
			if (ErrorType.TDR_NO_ERROR == tdr_ret)
			{
				// buffer is reassigned from the write buffer, and usedSize is set, only on
				// success. On failure the caller's usedSize keeps whatever it held before.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return tdr_ret;
		}
		public ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				// A cutVer of 0, or one above CURRVERSION, is set to CURRVERSION. With both
				// constants at 1, every input ends up as 1 here, so the too-small check below is
				// not taken while the constants stay equal.
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib TTransBuffer版本 1
			//	CURRVERSION == cutVer，需要兼容metalib TTransBuffer版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The Int32 length goes first so that a reader knows how many bytes follow. This order
			// must match unpack and load.
			tdr_ret = destBuf.writeInt32(iBufferLen);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	check overflow
			if (this.iBufferLen < 0)
			{
				return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (this.iBufferLen > 128)
			{
				// 128 is the capacity bound, so a length of 129 returns the surpass-count error.
				return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			//	检查可变数组和引用字段的一致性
			if (this.szBuffer.Length < this.iBufferLen)
			{
				// Catches a szBuffer that was replaced by a shorter array. For example, a
				// 10-element array with iBufferLen 20 returns this conflict instead of indexing
				// past its end.
				return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Writes exactly iBufferLen bytes, so the packed size is 4 + iBufferLen: a length of 5
			// gives 9 bytes. Bytes past iBufferLen are not written.
			for (Int32 iCount = 0; iCount < this.iBufferLen; iCount++)
			{
				tdr_ret = destBuf.writeInt8(szBuffer[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::pack()
		public UInt32 getMaxNetSize()
		{
			// An upper bound on the packed size that does not depend on the current iBufferLen: 4
			// bytes of length plus 128 one-byte elements, which is 132.
			UInt32 MaxNetSize = 0;
			MaxNetSize += sizeof(TInt32);
			MaxNetSize += 128 * sizeof(TInt8);
			return MaxNetSize;
		}
		public ErrorType unpack(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = unpack(ref srcBuf, cutVer);
			// usedSize is set even when unpacking fails, showing how far the read got.
			usedSize = srcBuf.getUsedSize();
			return tdr_ret;
		}
		public ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib TTransBuffer版本 1
			//	CURRVERSION == cutVer，需要兼容metalib TTransBuffer版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The length is read straight into the field, so a value rejected by the checks below
			// remains in iBufferLen after the method returns.
			tdr_ret = srcBuf.readInt32(ref iBufferLen);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	check overflow
			if (this.iBufferLen < 0)
			{
				return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (this.iBufferLen > 128)
			{
				return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			//	检查可变数组和引用字段的一致性
			if (this.szBuffer.Length < this.iBufferLen)
			{
				// The array grows only when it is too short, and then to exactly iBufferLen. An
				// array that is already long enough is kept, so its bytes past the new length keep
				// their earlier contents.
				szBuffer = new TInt8[this.iBufferLen];
			}
			for (Int32 iCount = 0; iCount < this.iBufferLen; iCount++)
			{
				tdr_ret = srcBuf.readInt8(ref szBuffer[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::unpack()
		public ErrorType load(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return tdr_ret;
		}
		public ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
		{
			// load calls disableEndian on srcBuf before any read. That call, and reading the full
			// fixed-size array, are what set load apart from unpack.
			srcBuf.disableEndian();
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib TTransBuffer版本 1
			//	CURRVERSION == cutVer，需要兼容metalib TTransBuffer版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Unlike in unpack, the length read here is not range-checked and does not limit the
			// loop below.
			tdr_ret = srcBuf.readInt32(ref iBufferLen);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	检查可变数组和引用字段的一致性
			if (this.szBuffer.Length < 128)
			{
				// Makes sure all 128 slots exist before the fixed-size read.
				szBuffer = new TInt8[128];
			}
			// Always reads 128 bytes, so load consumes 4 + 128 = 132 bytes whatever iBufferLen
			// holds.
			for (Int32 iCount = 0; iCount < 128; iCount++)
			{
				tdr_ret = srcBuf.readInt8(ref szBuffer[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::load()
		public ErrorType visualize(ref String buffer, int indent, Char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			ErrorType tdr_ret = visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return tdr_ret;
		}
		public ErrorType visualize(ref TdrVisualBuf destBuf, int indent, Char separator)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			// The length is printed before the range checks run, so an out-of-range length ends
			// the output right after this line.
			tdr_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBufferLen]", "{0:d}", this.iBufferLen);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	check overflow
			if (this.iBufferLen < 0)
			{
				return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (this.iBufferLen > 128)
			{
				return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// printArray writes the array header with the element count, and the loop below then
			// writes the elements.
			tdr_ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szBuffer]", this.iBufferLen);
			if (tdr_ret != ErrorType.TDR_NO_ERROR)
			{
				return tdr_ret;
			}
			for (Int32 Index = 0; Index < this.iBufferLen; Index++)
			{
				// Writes each byte with the x2 format, one after another. The separator is written
				// once, after the last byte.
				tdr_ret = destBuf.sprintf("0x{0:x2}", this.szBuffer[Index]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			tdr_ret = destBuf.sprintf("{0}", separator);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			return tdr_ret;
		}//end of function::visualize()
		public ErrorType getSizeInfo(TUint8[] buffer, Int32 size, ref UInt32 sizeInfo)
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// Wraps the array and hands off to the overload below.
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = getSizeInfo(srcBuf, ref sizeInfo);
			return tdr_ret;
		}
		public ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
		{
			// Returns the not-set error for every input without reading srcBuf, so sizeInfo is
			// left as the caller passed it.
			return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}//end of class::TTransBuffer
	#endregion
	#region TRecord类
	/// <summary>
	/// A fixed record made of one Int16 and two four-element Int32 arrays, always moved in full.
	/// Its packed size is 2 + 16 + 16 = 34 bytes.
	/// </summary>
	public class TRecord : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly TUint32 BASEVERSION = 1;	//metalib文件版本
		public static readonly TUint32 CURRVERSION = 1;	//metalib文件版本
		public TInt16 nBanker;
		public TInt32[] Level;
		public TInt32[] Score;
		public TRecord ()
		{
			// Every loop in this class uses the literal 4, so Level and Score must keep at least
			// four elements each.
			Level = new TInt32[4];
			Score = new TInt32[4];
		}
		public ErrorType construct()
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			return tdr_ret;
		}
		public ErrorType pack(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			ErrorType tdr_ret = pack(ref destBuf, cutVer);
			if (ErrorType.TDR_NO_ERROR == tdr_ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return tdr_ret;
		}
		public ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				// Same rule as in TTransBuffer: 0 or anything above CURRVERSION becomes
				// CURRVERSION, which is 1.
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib TRecord版本 1
			//	CURRVERSION == cutVer，需要兼容metalib TRecord版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The wire order is nBanker, then Level, then Score, and it must match unpack and
			// load.
			tdr_ret = destBuf.writeInt16(nBanker);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			for (Int32 iCount = 0; iCount < 4; iCount++)
			{
				tdr_ret = destBuf.writeInt32(Level[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			for (Int32 iCount = 0; iCount < 4; iCount++)
			{
				tdr_ret = destBuf.writeInt32(Score[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::pack()
		public UInt32 getMaxNetSize()
		{
			// 2 + 4*4 + 4*4 = 34. TGameRecords.getMaxNetSize repeats this same sum for each
			// record.
			UInt32 MaxNetSize = 0;
			MaxNetSize += sizeof(TInt16);
			MaxNetSize += 4 * sizeof(TInt32);
			MaxNetSize += 4 * sizeof(TInt32);
			return MaxNetSize;
		}
		public ErrorType unpack(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = unpack(ref srcBuf, cutVer);
			// usedSize is filled in even on failure.
			usedSize = srcBuf.getUsedSize();
			return tdr_ret;
		}
		public ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib TRecord版本 1
			//	CURRVERSION == cutVer，需要兼容metalib TRecord版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The reads fill the existing arrays in place and nothing is allocated, so a Level or
			// Score array shorter than four elements would throw an index-out-of-range exception.
			tdr_ret = srcBuf.readInt16(ref nBanker);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			for (Int32 iCount = 0; iCount < 4; iCount++)
			{
				tdr_ret = srcBuf.readInt32(ref Level[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			for (Int32 iCount = 0; iCount < 4; iCount++)
			{
				tdr_ret = srcBuf.readInt32(ref Score[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::unpack()
		public ErrorType load(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return tdr_ret;
		}
		public ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
		{
			// Matches unpack apart from the disableEndian call. Since TRecord has no counted
			// arrays, it consumes the same 34 bytes either way.
			srcBuf.disableEndian();
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib TRecord版本 1
			//	CURRVERSION == cutVer，需要兼容metalib TRecord版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_ret = srcBuf.readInt16(ref nBanker);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			for (Int32 iCount = 0; iCount < 4; iCount++)
			{
				tdr_ret = srcBuf.readInt32(ref Level[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			for (Int32 iCount = 0; iCount < 4; iCount++)
			{
				tdr_ret = srcBuf.readInt32(ref Score[iCount]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::load()
		public ErrorType visualize(ref String buffer, int indent, Char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			ErrorType tdr_ret = visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return tdr_ret;
		}
		public ErrorType visualize(ref TdrVisualBuf destBuf, int indent, Char separator)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			// Prints nBanker, then each array as a printArray header followed by its four values
			// and a single separator.
			tdr_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBanker]", "{0:d}", this.nBanker);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			tdr_ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Level]", 4);
			if (tdr_ret != ErrorType.TDR_NO_ERROR)
			{
				return tdr_ret;
			}
			for (Int32 Index = 0; Index < 4; Index++)
			{
				tdr_ret = destBuf.sprintf("{0:d}", this.Level[Index]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			tdr_ret = destBuf.sprintf("{0}", separator);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			tdr_ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Score]", 4);
			if (tdr_ret != ErrorType.TDR_NO_ERROR)
			{
				return tdr_ret;
			}
			for (Int32 Index = 0; Index < 4; Index++)
			{
				tdr_ret = destBuf.sprintf("{0:d}", this.Score[Index]);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			tdr_ret = destBuf.sprintf("{0}", separator);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			return tdr_ret;
		}//end of function::visualize()
		public ErrorType getSizeInfo(TUint8[] buffer, Int32 size, ref UInt32 sizeInfo)
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// Wraps the array and hands off to the overload below.
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = getSizeInfo(srcBuf, ref sizeInfo);
			return tdr_ret;
		}
		public ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
		{
			// Returns the not-set error for every input and leaves sizeInfo unchanged.
			return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}//end of class::TRecord
	#endregion
	#region TGameRecords类
	/// <summary>
	/// A count-prefixed list of up to 60 TRecord entries. pack and unpack handle iRecordsNum
	/// entries, while load always handles all 60.
	/// </summary>
	public class TGameRecords : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly TUint32 BASEVERSION = 1;	//metalib文件版本
		public static readonly TUint32 CURRVERSION = 1;	//metalib文件版本
		/// <summary>
		/// Number of valid entries in astRecords. pack, unpack and visualize accept values from 0
		/// to 60.
		/// </summary>
		public TInt32 iRecordsNum;
		public TRecord[] astRecords;
		public TGameRecords ()
		{
			// Every slot gets a TRecord so that unpack and load can read into the entries without
			// creating them first.
			astRecords = new TRecord[60];
			for(int i= 0; i< 60; ++i)
			{
				astRecords[i] = new TRecord();
			}
		}
		public ErrorType construct()
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			return tdr_ret;
		}
		public ErrorType pack(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			ErrorType tdr_ret = pack(ref destBuf, cutVer);
			if (ErrorType.TDR_NO_ERROR == tdr_ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return tdr_ret;
		}
		public ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib GameRecords版本 1
			//	CURRVERSION == cutVer，需要兼容metalib GameRecords版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The count comes before the records, in the same order that unpack and load read
			// them.
			tdr_ret = destBuf.writeInt32(iRecordsNum);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	check overflow
			if (this.iRecordsNum < 0)
			{
				return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (this.iRecordsNum > 60)
			{
				// A count of 61 or more returns the surpass-count error.
				return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			//	检查可变数组和引用字段的一致性
			if (this.astRecords.Length < this.iRecordsNum)
			{
				// Catches an astRecords that was replaced by a shorter array before any entry is
				// indexed.
				return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (Int32 iCount = 0; iCount < this.iRecordsNum; iCount++)
			{
				// Every entry packs into the same destBuf with the same cutVer. For example, 3
				// records give 4 + 3*34 = 106 bytes.
				tdr_ret = astRecords[iCount].pack(ref destBuf, cutVer);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::pack()
		public UInt32 getMaxNetSize()
		{
			UInt32 MaxNetSize = 0;
			MaxNetSize += sizeof(TInt32);
			// 4 + 60 * 34 = 2044 bytes, the size of a full list.
			MaxNetSize += 60 * (sizeof(TInt16) + 4 * sizeof(TInt32) + 4 * sizeof(TInt32));
			return MaxNetSize;
		}
		public ErrorType unpack(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return tdr_ret;
		}
		public ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib GameRecords版本 1
			//	CURRVERSION == cutVer，需要兼容metalib GameRecords版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_ret = srcBuf.readInt32(ref iRecordsNum);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	check overflow
			if (this.iRecordsNum < 0)
			{
				return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (this.iRecordsNum > 60)
			{
				return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			//	检查可变数组和引用字段的一致性
			if (this.astRecords.Length < this.iRecordsNum)
			{
				// The array is replaced only when it is too short, sized to exactly iRecordsNum
				// and filled with new TRecord objects. Otherwise the existing entries are
				// overwritten in place, and entries past the count keep their earlier values.
				astRecords = new TRecord[this.iRecordsNum];
				for(int i= 0; i< this.iRecordsNum; ++i)
				{
					astRecords[i] = new TRecord();
				}
			}
			for (Int32 iCount = 0; iCount < this.iRecordsNum; iCount++)
			{
				// Each entry reads from the shared srcBuf, so the entries are decoded back to back
				// in stream order.
				tdr_ret = astRecords[iCount].unpack(ref srcBuf, cutVer);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::unpack()
		public ErrorType load(ref TUint8[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return tdr_ret;
		}
		public ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
		{
			// disableEndian is applied here, and each TRecord.load called below applies it again
			// to the same srcBuf.
			srcBuf.disableEndian();
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			//	cut ver 可用
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			//////////////////////////////////////////////////////////////////////////
			//	BASEVERSION == cutVer，需要兼容metalib GameRecords版本 1
			//	CURRVERSION == cutVer，需要兼容metalib GameRecords版本 1
			//	cutVer == others 错误
			//////////////////////////////////////////////////////////////////////////
			if (BASEVERSION > cutVer)
			{
				return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The count is not range-checked here and does not limit the loop below.
			tdr_ret = srcBuf.readInt32(ref iRecordsNum);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	检查可变数组和引用字段的一致性
			if (this.astRecords.Length < 60)
			{
				// Rebuilds the array at the full 60 entries when it is shorter, because the loop
				// below indexes every slot.
				astRecords = new TRecord[60];
				for(int i= 0; i< 60; ++i)
				{
					astRecords[i] = new TRecord();
				}
			}
			// Reads all 60 records, so load consumes 4 + 60*34 = 2044 bytes whatever iRecordsNum
			// holds.
			for (Int32 iCount = 0; iCount < 60; iCount++)
			{
				tdr_ret = astRecords[iCount].load(ref srcBuf, cutVer);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::load()
		public ErrorType visualize(ref String buffer, int indent, Char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			ErrorType tdr_ret = visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return tdr_ret;
		}
		public ErrorType visualize(ref TdrVisualBuf destBuf, int indent, Char separator)
		{
			ErrorType tdr_ret = ErrorType.TDR_NO_ERROR;
			tdr_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iRecordsNum]", "{0:d}", this.iRecordsNum);
			if (ErrorType.TDR_NO_ERROR != tdr_ret)
			{
				return tdr_ret;
			}
			//	check overflow
			if (this.iRecordsNum < 0)
			{
				return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (this.iRecordsNum > 60)
			{
				return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			for (Int32 Index = 0; Index < this.iRecordsNum; Index++)
			{
				// A null entry within the count produces no output and does not stop the dump.
				if (astRecords[Index] == null )
				{
				  continue;
				}
				// Writes a per-entry header carrying the index, followed by that entry's own
				// fields.
				tdr_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astRecords]", Index, true);
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}	
			  // A negative indent is passed on unchanged. Otherwise each nested entry is printed
			  // at indent + 1.
			  if (0 >indent)
			  {
				tdr_ret = astRecords[Index].visualize(ref destBuf, indent, separator);
			  }
			  else
			  {
				tdr_ret = astRecords[Index].visualize(ref destBuf, indent + 1, separator);
			  }
				if (ErrorType.TDR_NO_ERROR != tdr_ret)
				{
					return tdr_ret;
				}
			}
			return tdr_ret;
		}//end of function::visualize()
		public ErrorType getSizeInfo(TUint8[] buffer, Int32 size, ref UInt32 sizeInfo)
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// Wraps the array and hands off to the overload below.
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			ErrorType tdr_ret = getSizeInfo(srcBuf, ref sizeInfo);
			return tdr_ret;
		}
		public ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
		{
			// Returns the not-set error for every input without touching srcBuf or sizeInfo.
			return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}//end of class::TGameRecords
	#endregion
	#endregion

}//end of namespace
