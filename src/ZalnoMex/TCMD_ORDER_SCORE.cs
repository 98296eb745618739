/*
 * Two message types are converted between in-memory fields and the byte layout of the tsf4g TDR
 * library, and can also be rendered as text. Each message holds a signed 16-bit count `nTLVNum`
 * and an array `astTLVInfo` of `TSOTLVUNIT` entries. The second message adds five scalar fields in
 * front of that count. `pack` and `unpack` walk the same field order and process only the first
 * `nTLVNum` entries, and both reject counts outside 0..16. `load` turns off endian handling on the
 * read buffer and reads all 16 entries, whatever the count says. Every method returns the first
 * non-success `TdrError` code it meets and stops there.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
	/// <summary>
	/// Carries a count and up to 16 `TSOTLVUNIT` entries, with no other fields.
	/// </summary>
	public class TCMD_REQUEST_QUIT_ORDER_SCORE : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// The array always starts with 16 non-null entries, because `construct` and `load` index
		/// all 16 and `pack` indexes up to 16 without null checks.
		/// </summary>
		public TCMD_REQUEST_QUIT_ORDER_SCORE ()
		{
			{
				int i;
				astTLVInfo = new TSOTLVUNIT [16];
				for (i = 0; i < 16; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
		}

		/// <summary>
		/// A requested cut version is clamped into the range these two values allow before any
		/// field is read or written.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Number of leading `astTLVInfo` entries that `pack`, `unpack` and `visualize` process,
		/// valid from 0 to 16; entries past it are still kept in the array.
		/// </summary>
		public Int16	nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;

		/// <summary>
		/// Resets the count to 0 and calls `construct` on each of the 16 preallocated entries, so
		/// it needs an array of at least 16 non-null elements.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			nTLVNum = 0;
			{
				int i;
				for (i = 0; i < 16; i++) {
					iRet = astTLVInfo[i].construct();
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// Wraps a raw byte array in a `TdrWriteBuf` limited to `size` bytes. `size` must not
		/// exceed the array length, and null or empty arrays are refused before any write happens.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// `buffer` and `usedSize` are updated only on success; on failure the caller's
				// `usedSize` keeps its old value.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// A `cutVer` of 0 means "current", and anything newer than `CURRVERSION` is lowered to
			// it. For example, 0 becomes 1, 7 becomes 1 and 1 stays 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The count goes out before it is range-checked. A negative or over-16 count therefore
			// returns an error after its two bytes are already in the buffer.
			iRet = destBuf.writeInt16(nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Guards against an array that has been replaced with one shorter than the count, so
			// the loop below cannot index past its end.
			if (astTLVInfo.Length < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			{
				for (int i = 0; i < nTLVNum; i++) {
					iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// Returns a fixed upper bound on the packed size rather than computing one from the
		/// current count.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166722;
		}

		/// <summary>
		/// Unlike `pack`, this reports `usedSize` even when decoding fails, so callers can see how
		/// far the read got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The count read from the wire is stored into the field before validation, so a
			// rejected value stays in `nTLVNum` after the error return.
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array is reallocated only when it is shorter than the count, for example after a
			// previous reallocation made it smaller. The new array then holds exactly `nTLVNum`
			// fresh entries.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				{
				    int i;
				    for (i = 0; i < nTLVNum; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				    }
				}
			}
			{
				// Only the first `nTLVNum` entries are overwritten. Any entries past the count
				// keep whatever values they held before the call.
				for (int i = 0; i < nTLVNum; i++) {
					iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// Same buffer checks and `usedSize` reporting as the `unpack` wrapper, but it routes to
		/// `load`.
		/// </summary>
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null ||buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads with endian conversion disabled on the source buffer, which stays disabled after
		/// return. The count is read but not range-checked, and all 16 entries are then loaded in
		/// sequence.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Restores the full 16-entry array if it was shrunk, since the loop below indexes all
			// 16.
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				{
				    int i;
				    for (i = 0; i < 16; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				    }
				}
			}
			{
				for (int i = 0; i < 16; i++) {
					iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// Renders into a fresh `TdrVisualBuf` and hands back its text, even when rendering stopped
		/// early with an error.
		/// </summary>
		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf vbuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = visualize(ref vbuf, indent, separator);
			buffer = vbuf.getVisualBuf();
			return iRet;
		}

		/// <summary>
		/// Prints the count, then each in-range entry under an `[astTLVInfo]` index line. An
		/// out-of-range count stops output with an error after the count itself has been printed.
		/// </summary>
		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			{
				for (int i = 0; i < nTLVNum; i++) {
					// Null entries are skipped silently; their index line is not printed.
					if (astTLVInfo[i] == null) {
						continue;
					}
					iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
					// A negative indent is passed through unchanged to nested entries. Otherwise
					// nested entries are indented one level deeper, so indent 2 becomes 3.
					if (0 > indent)
					{
						iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
					}
					else
					{
						iRet = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
					}
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// Rejects an empty array or a `size` past its end, then defers to the overload below.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
			return ret;
		}

		/// <summary>
		/// Returns `TDR_ERR_HAVE_NOT_SET_SIZEINFO` for every input, so no size prefix can be
		/// extracted from this message type.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
	/// <summary>
	/// Same count-and-entries layout as the class above, preceded by four 16-bit values and one
	/// 32-bit value.
	/// </summary>
	public class TCMD_NOTIFY_ORDER_SCORE : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public TCMD_NOTIFY_ORDER_SCORE ()
		{
			{
				int i;
				astTLVInfo = new TSOTLVUNIT [16];
				for (i = 0; i < 16; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Wire order is `nCurSeatID`, `nNextSeatID`, `nBanker`, `nScore`, `iRatio`, then `nTLVNum`
		/// and the entries. `pack`, `unpack`, `load` and `visualize` all follow this order, so a
		/// field change must be made in all four.
		/// </summary>
		public Int16	nCurSeatID;
		public Int16	nNextSeatID;
		public Int16	nBanker;
		public Int16	nScore;
		public Int32	iRatio;
		public Int16	nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;

		/// <summary>
		/// Unlike the other scalars, `iRatio` resets to 1 rather than 0.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			nCurSeatID = 0;
			nNextSeatID = 0;
			nBanker = 0;
			nScore = 0;
			iRatio = 1;
			nTLVNum = 0;
			{
				int i;
				for (i = 0; i < 16; i++) {
					iRet = astTLVInfo[i].construct();
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}

		/// <summary>
		/// Writes the five scalar fields before the count; a failure on any write returns at once,
		/// leaving the earlier fields in the buffer.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt16(nCurSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt16(nNextSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt16(nBanker);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt16(nScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// `iRatio` is the only 32-bit field, so it takes four bytes where the others take two.
			iRet = destBuf.writeInt32(iRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// As in the first class, the count is written before its 0..16 check.
			iRet = destBuf.writeInt16(nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Detects an array shorter than the count before any entry is packed.
			if (astTLVInfo.Length < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			{
				for (int i = 0; i < nTLVNum; i++) {
					iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// A constant bound, like the first class's, not derived from the current field values.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166734;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads the scalars in the same order `pack` wrote them; a short buffer fails at the first
		/// field that cannot be read, keeping fields read so far.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt16(ref nCurSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nNextSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nBanker);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Reallocates to exactly `nTLVNum` entries only when the current array is too short
			// for the count.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				{
				    int i;
				    for (i = 0; i < nTLVNum; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				    }
				}
			}
			{
				for (int i = 0; i < nTLVNum; i++) {
					iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null ||buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Endian conversion is disabled first, so every scalar below is read without byte
		/// swapping.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt16(ref nCurSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nNextSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nBanker);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Guarantees 16 entries, because the loop below loads all 16 regardless of `nTLVNum`.
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				{
				    int i;
				    for (i = 0; i < 16; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				    }
				}
			}
			{
				for (int i = 0; i < 16; i++) {
					iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
						return iRet;
					}
				}
			}
			return iRet;
		}

		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf vbuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = visualize(ref vbuf, indent, separator);
			buffer = vbuf.getVisualBuf();
			return iRet;
		}

		/// <summary>
		/// Prints each scalar with a `{0:d}` format, then the count, then the in-range entries.
		/// </summary>
		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nCurSeatID]", "{0:d}", nCurSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nNextSeatID]", "{0:d}", nNextSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBanker]", "{0:d}", nBanker);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScore]", "{0:d}", nScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iRatio]", "{0:d}", iRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			{
				// Entries past the count are never printed, even if they hold data.
				for (int i = 0; i < nTLVNum; i++) {
					if (astTLVInfo[i] == null) {
						continue;
					}
					iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
					// Same indent rule as the first class: negative values pass through, others
					// grow by one.
					if (0 > indent)
					{
						iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
					}
					else
					{
						iRet = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
					}
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// Validates the array bounds before wrapping it in a read buffer.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
			return ret;
		}

		/// <summary>
		/// Always reports that size information is not set, whatever the buffer contains.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
