/*
 * Stores five 32-bit settings and up to 16 TSOTLVUNIT entries, and turns them into bytes and back
 * through the TDR buffer classes. Each byte-array entry point (pack, unpack, load, getSizeInfo)
 * checks the array, wraps it in a TdrWriteBuf or TdrReadBuf, and passes it to the overload that
 * takes that buffer. The same order is kept both ways: the five ints, then the 16-bit count
 * nTLVNum, then the entries, each of which packs or reads itself through the shared buffer. Before
 * any byte moves, cutVer is clamped to CURRVERSION and rejected if it is below BASEVERSION.
 */
namespace ZalnoMex
{
	public class TCMD_NOTIFY_SETTLE_CONFIG_SF : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iTicket;
		public int iScoreToMoney;
		public int iMaxWinLose;
		public int iDoubleScoreReward;
		public int iQuadScoreReward;
		/// <summary>
		/// Number of meaningful entries in astTLVInfo. pack, unpack and visualize return an error
		/// code for values outside 0 through 16.
		/// </summary>
		public short nTLVNum;
		/// <summary>
		/// The constructor gives this a capacity of 16. unpack may replace it with an array of
		/// exactly nTLVNum elements, and load may replace it with one of 16.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;
		/// <summary>
		/// Both bounds are 1. A cutVer of 0 or above 1 is turned into 1, so every accepted call
		/// runs at version 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1u;
		public static readonly uint CURRVERSION = 1u;
		/// <summary>
		/// Fills all 16 slots so that construct, pack and load find an object in every slot they
		/// index.
		/// </summary>
		public TCMD_NOTIFY_SETTLE_CONFIG_SF()
		{
			this.astTLVInfo = new TSOTLVUNIT[16];
			for (int i = 0; i < 16; i++)
			{
				this.astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		/// <summary>
		/// Zeroes the scalars and resets all 16 entries, not only the first nTLVNum. On the first
		/// entry whose construct fails, it returns that code and leaves later entries as they were.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			this.iTicket = 0;
			this.iScoreToMoney = 0;
			this.iMaxWinLose = 0;
			this.iDoubleScoreReward = 0;
			this.iQuadScoreReward = 0;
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
		/// Rejects a null or empty array, or a size larger than the array, before writing. buffer
		/// is reassigned from the write buffer and usedSize is set only on success; on failure both
		/// keep the caller's values.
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
			// A cutVer of 0 means "use the current version". A cutVer newer than CURRVERSION is
			// also lowered to it: for example, 5 becomes 1 and then passes the BASEVERSION check.
			if (cutVer == 0u || TCMD_NOTIFY_SETTLE_CONFIG_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_NOTIFY_SETTLE_CONFIG_SF.CURRVERSION;
			}
			if (TCMD_NOTIFY_SETTLE_CONFIG_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Writes the five ints in declaration order and returns at the first failed write.
			// unpack and load read them back in this exact order.
			result = destBuf.writeInt32(this.iTicket);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = destBuf.writeInt32(this.iScoreToMoney);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = destBuf.writeInt32(this.iMaxWinLose);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = destBuf.writeInt32(this.iDoubleScoreReward);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = destBuf.writeInt32(this.iQuadScoreReward);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			// The count comes before the entries so that a reader knows how many TSOTLVUNIT
			// records follow.
			result = destBuf.writeInt16(this.nTLVNum);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			// A count below 0 or above 16 returns an error. The array must also hold at least
			// nTLVNum elements: for example, nTLVNum 3 with a 2-element array gives
			// TDR_ERR_VAR_ARRAY_CONFLICT.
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
			// Only the first nTLVNum slots are written. For example, nTLVNum 2 writes slots 0 and
			// 1 and skips slots 2 through 15.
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
		/// Returns a fixed constant rather than computing a size from the current field values.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166742u;
		}
		/// <summary>
		/// Unlike pack, this sets usedSize even when reading fails, so the caller sees how much the
		/// read buffer consumed before it stopped.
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
			if (cutVer == 0u || TCMD_NOTIFY_SETTLE_CONFIG_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_NOTIFY_SETTLE_CONFIG_SF.CURRVERSION;
			}
			if (TCMD_NOTIFY_SETTLE_CONFIG_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads the fields in the order pack writes them, straight into this object through
			// ref. Fields read before a failure keep their new values.
			result = srcBuf.readInt32(ref this.iTicket);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iScoreToMoney);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iMaxWinLose);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iDoubleScoreReward);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iQuadScoreReward);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt16(ref this.nTLVNum);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			// Same 0 to 16 bounds as pack. The scalars and nTLVNum are already overwritten when
			// one of these checks fails.
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// A too-short array is replaced by one sized exactly nTLVNum: for example, a 0-length
			// array and a count of 4 gives a new 4-element array. A longer array is reused, and
			// slots past nTLVNum keep their earlier contents.
			if (this.astTLVInfo.Length < nTLVNum)
			{
				this.astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i = 0; i < nTLVNum; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			// Each entry continues reading from where the previous one stopped in the same srcBuf.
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
		/// <summary>
		/// Same argument checks and usedSize reporting as the unpack wrapper, but the inner call is
		/// load.
		/// </summary>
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
			// Calls disableEndian on the read buffer before any field is read, which unpack does
			// not do. The scalar order then matches unpack.
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType result = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0u || TCMD_NOTIFY_SETTLE_CONFIG_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_NOTIFY_SETTLE_CONFIG_SF.CURRVERSION;
			}
			if (TCMD_NOTIFY_SETTLE_CONFIG_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			result = srcBuf.readInt32(ref this.iTicket);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iScoreToMoney);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iMaxWinLose);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iDoubleScoreReward);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt32(ref this.iQuadScoreReward);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = srcBuf.readInt16(ref this.nTLVNum);
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			// load has no count range check. It grows the array to 16 if needed and reads all 16
			// entries whatever nTLVNum holds, so the input must contain every slot.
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
		/// Builds text in a fresh TdrVisualBuf and returns its text even when a step fails, so
		/// buffer can hold partial output alongside an error code.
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
			// Each scalar is printed as a labeled decimal. The first failing print stops the
			// method and returns that code.
			result = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTicket]", "{0:d}", new object[]
			{
				this.iTicket
			});
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreToMoney]", "{0:d}", new object[]
			{
				this.iScoreToMoney
			});
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMaxWinLose]", "{0:d}", new object[]
			{
				this.iMaxWinLose
			});
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iDoubleScoreReward]", "{0:d}", new object[]
			{
				this.iDoubleScoreReward
			});
			if (result != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return result;
			}
			result = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iQuadScoreReward]", "{0:d}", new object[]
			{
				this.iQuadScoreReward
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
			// Same count bounds as pack, checked only after nTLVNum itself has been printed.
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Each non-null entry gets an indexed header, then its own visualize call. That call
			// is one level deeper when indent is 0 or more, and is passed a negative indent
			// unchanged.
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
		/// Checks size against the array length, then delegates to the overload below.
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
		/// <summary>
		/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo, so the wrapper
		/// above returns either that code or a buffer-parameter error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
