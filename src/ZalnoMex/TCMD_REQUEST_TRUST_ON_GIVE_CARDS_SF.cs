/*
 * Stores twelve reserved 32-bit integers and up to 16 TSOTLVUNIT entries, and converts them to and
 * from bytes through the TDR buffer classes. pack and unpack handle the 12 reserved ints, then the
 * 16-bit count nTLVNum, then that many entries. load reads the same ints and count but then always
 * reads 16 entries. Every byte-array overload wraps the array in a buffer object and delegates,
 * after clamping cutVer to CURRVERSION and rejecting anything below BASEVERSION.
 */
namespace ZalnoMex
{
	public class TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// pack, unpack and load each move exactly 12 values here, so this array must keep at least
		/// 12 elements.
		/// </summary>
		public int[] nReserved;
		public short nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;
		/// <summary>
		/// Both bounds are 1, so any cutVer of 0 or greater than 1 ends up as version 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1u;
		public static readonly uint CURRVERSION = 1u;
		public TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF()
		{
			// Both arrays are created at full size so that the fixed-count loops find every slot
			// filled.
			this.nReserved = new int[12];
			this.astTLVInfo = new TSOTLVUNIT[16];
			for (int i = 0; i < 16; i++)
			{
				this.astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		/// <summary>
		/// Resets nTLVNum and all 16 entries but leaves the nReserved values as they are.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			this.nTLVNum = 0;
			for (int i = 0; i < 16; i++)
			{
				result = this.astTLVInfo[i].construct();
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			return result;
		}
		/// <summary>
		/// Writes nothing for a null or empty array or an oversized size. buffer and usedSize are
		/// updated only when packing succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType result = this.pack(ref destBuf, cutVer);
			if (result == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return result;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0u || TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.CURRVERSION;
			}
			if (TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// All 12 reserved ints are written whatever their values, and they always come before
			// the count.
			for (int i = 0; i < 12; i++)
			{
				result = destBuf.writeInt32(this.nReserved[i]);
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			// The count precedes the entries so that a reader knows how many records follow.
			result = destBuf.writeInt16(this.nTLVNum);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			// Rejects a count below 0 or above 16, or one larger than the array. For example, a
			// count of 17 gives TDR_ERR_REFER_SURPASS_COUNT.
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astTLVInfo.Length < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only slots 0 through nTLVNum-1 are written; the rest of the array is ignored.
			for (int i = 0; i < nTLVNum; i++)
			{
				result = this.astTLVInfo[i].pack(ref destBuf, cutVer);
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			return result;
		}
		/// <summary>
		/// Returns a fixed constant; it does not depend on the field values.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166770u;
		}
		/// <summary>
		/// usedSize is set even when unpacking fails, reporting how much the read buffer consumed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType result = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return result;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0u || TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.CURRVERSION;
			}
			if (TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Fills nReserved in place through ref, in the same order pack wrote it.
			for (int i = 0; i < 12; i++)
			{
				result = srcBuf.readInt32(ref this.nReserved[i]);
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			result = srcBuf.readInt16(ref this.nTLVNum);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// A shorter array is swapped for one of exactly nTLVNum elements. For example, a count
			// of 5 with a 3-element array gives a new 5-element array and drops the old entries.
			if (this.astTLVInfo.Length < nTLVNum)
			{
				this.astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i = 0; i < nTLVNum; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			// Each entry reads on from where the previous one stopped in the shared srcBuf.
			for (int i = 0; i < nTLVNum; i++)
			{
				result = this.astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			return result;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType result = this.load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return result;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			// Calls disableEndian before reading, which unpack does not do. The reserved ints and
			// count are read in the same order.
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0u || TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.CURRVERSION;
			}
			if (TCMD_REQUEST_TRUST_ON_GIVE_CARDS_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			for (int i = 0; i < 12; i++)
			{
				result = srcBuf.readInt32(ref this.nReserved[i]);
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			result = srcBuf.readInt16(ref this.nTLVNum);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			// No count check here: the array is grown to 16 if needed, and all 16 entries are read
			// whatever nTLVNum says.
			if (this.astTLVInfo.Length < 16)
			{
				this.astTLVInfo = new TSOTLVUNIT[16];
				for (int i = 0; i < 16; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i = 0; i < 16; i++)
			{
				result = this.astTLVInfo[i].load(ref srcBuf, cutVer);
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			return result;
		}
		/// <summary>
		/// Returns whatever text was built even if a step failed, so buffer may be partial.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType result = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return result;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// printArray gets the label and the length 12. The values are then appended with
			// sprintf with no separator between them, and a single separator follows the last one.
			result = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 12L);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			for (int i = 0; i < 12; i++)
			{
				result = destBuf.sprintf("{0:d}", new object[]
				{
					this.nReserved[i]
				});
				if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return result;
				}
			}
			result = destBuf.sprintf("{0}", new object[]
			{
				separator
			});
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[]
			{
				this.nTLVNum
			});
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			// Same count bounds as pack, checked after the count itself has been printed.
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Each non-null entry prints an indexed header and then nests one indent level deeper,
			// unless indent is negative.
			for (int i = 0; i < nTLVNum; i++)
			{
				if (this.astTLVInfo[i] != null)
				{
					result = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
					if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
					{
						return result;
					}
					result = ((0 <= indent) ? this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator) : this.astTLVInfo[i].visualize(ref destBuf, indent, separator));
					if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
					{
						return result;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Checks size against the array, then delegates. The overload below always returns
		/// TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType result = this.getSizeInfo(srcBuf, ref sizeInfo);
			return result;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
