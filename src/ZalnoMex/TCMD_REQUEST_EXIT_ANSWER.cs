/*
 * Serializes and deserializes an exit reply through the tsf4g TDR buffers; the reply holds a
 * result code and up to 16 TSOTLVUNIT entries. Byte-array wrappers check the array, build a read,
 * write or visual buffer, and delegate to overloads on that buffer, which the nested TSOTLVUNIT
 * calls share. pack and unpack move the result, the count and just the first nTLVNum entries,
 * while load reads the result, the count and all 16 entries. Each method returns the first
 * non-success error code.
 */
namespace ZalnoMex
{
	public class TCMD_REQUEST_EXIT_ANSWER : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// The result code comes first in both layouts as 4 bytes.
		/// </summary>
		public int iIResult;
		
		public short nTLVNum;
		
		/// <summary>
		/// The constructor fills all 16 slots; unpack enlarges the array only when it holds fewer
		/// entries than the count being read.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;
		
		public TCMD_REQUEST_EXIT_ANSWER()
		{
			this.astTLVInfo = new TSOTLVUNIT[16];
			for (int i = 0; i < 16; i++)
			{
				this.astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		
		public static readonly uint BASEVERSION = 1u;
		
		public static readonly uint CURRVERSION = 1u;
		
		/// <summary>
		/// Zeroes both scalars and reconstructs all 16 entries, returning at the first failure.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			this.iIResult = 0;
			this.nTLVNum = 0;
			for (int i = 0; i < 16; i++)
			{
				errorType = this.astTLVInfo[i].construct();
				if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return errorType;
				}
			}
			return errorType;
		}
		
		/// <summary>
		/// buffer and usedSize change only when packing succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.pack(ref destBuf, cutVer);
			if (errorType == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return errorType;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above CURRVERSION is treated as CURRVERSION; since both constants
			// are 1, the BASEVERSION check always passes.
			if (cutVer == 0u || TCMD_REQUEST_EXIT_ANSWER.CURRVERSION < cutVer)
			{
				cutVer = TCMD_REQUEST_EXIT_ANSWER.CURRVERSION;
			}
			if (TCMD_REQUEST_EXIT_ANSWER.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// There is no length prefix: a 4-byte result, a 2-byte count, then the entries, so
			// with nTLVNum = 2 the header takes 6 bytes before two packed entries.
			errorType = destBuf.writeInt32(this.iIResult);
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
			errorType = destBuf.writeInt16(this.nTLVNum);
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
			// The range checks run after the count has been written; a count above the array
			// length returns an error instead of indexing past the end of the array.
			if (0 > this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < nTLVNum; i++)
			{
				errorType = this.astTLVInfo[i].pack(ref destBuf, cutVer);
				if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return errorType;
				}
			}
			return errorType;
		}
		
		/// <summary>
		/// Returns a fixed bound that does not depend on the current nTLVNum.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166726u;
		}
		
		/// <summary>
		/// usedSize reports how far reading got whether or not unpack succeeded.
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
			tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0u || TCMD_REQUEST_EXIT_ANSWER.CURRVERSION < cutVer)
			{
				cutVer = TCMD_REQUEST_EXIT_ANSWER.CURRVERSION;
			}
			if (TCMD_REQUEST_EXIT_ANSWER.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			errorType = srcBuf.readInt32(ref this.iIResult);
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
			errorType = srcBuf.readInt16(ref this.nTLVNum);
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
			// Counts outside 0 to 16 fail. A too-short array is replaced by exactly nTLVNum fresh
			// entries, and entries beyond the count are left untouched by this read.
			if (0 > this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				this.astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i = 0; i < nTLVNum; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i = 0; i < nTLVNum; i++)
			{
				errorType = this.astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return errorType;
				}
			}
			return errorType;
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
		
		/// <summary>
		/// disableEndian is called on srcBuf first. Unlike unpack, the count is stored unchecked
		/// and all 16 slots are loaded, with a 16-entry array restored if the current one is
		/// shorter.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0u || TCMD_REQUEST_EXIT_ANSWER.CURRVERSION < cutVer)
			{
				cutVer = TCMD_REQUEST_EXIT_ANSWER.CURRVERSION;
			}
			if (TCMD_REQUEST_EXIT_ANSWER.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			errorType = srcBuf.readInt32(ref this.iIResult);
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
			errorType = srcBuf.readInt16(ref this.nTLVNum);
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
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
				errorType = this.astTLVInfo[i].load(ref srcBuf, cutVer);
				if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return errorType;
				}
			}
			return errorType;
		}
		
		/// <summary>
		/// The text is returned even when printing stops early on an error.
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
			tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iIResult]", "{0:d}", new object[]
			{
				this.iIResult
			});
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
			errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[]
			{
				this.nTLVNum
			});
			if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return errorType;
			}
			// Entries print only after the count passes its range check. Each non-null entry among
			// the first nTLVNum gets an index header, then its fields, indented one more level
			// unless indent is negative.
			if (0 > this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			for (int i = 0; i < nTLVNum; i++)
			{
				if (this.astTLVInfo[i] != null)
				{
					errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
					if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
					{
						return errorType;
					}
					if (0 > indent)
					{
						errorType = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
					}
					else
					{
						errorType = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
					}
					if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
					{
						return errorType;
					}
				}
			}
			return errorType;
		}
		
		/// <summary>
		/// After the length checks, the overload below always answers TDR_ERR_HAVE_NOT_SET_SIZEINFO
		/// without setting sizeInfo.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf tdrReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			return this.getSizeInfo(tdrReadBuf, ref sizeInfo);
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
