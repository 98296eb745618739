/*
 * Holds one settle-result message as public fields and converts it between the object and bytes in
 * a fixed field order, using the tsf4g TDR read and write buffers. The byte-array overloads of
 * pack, unpack and load check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to
 * the buffer overloads. Those overloads process twelve scalars, then five four-element arrays,
 * then nTLVNum, then TSOTLVUNIT entries. load reads the same leading layout, but it calls
 * disableEndian first and always reads sixteen TLV entries, whatever nTLVNum holds. construct
 * resets defaults, visualize renders the fields as text, and getSizeInfo only reports that no size
 * information is set.
 */
namespace ZalnoMex
{
	/// <summary>
	/// The order of the read and write calls in pack, unpack and load defines the byte layout, not
	/// the order of these declarations, so any new field must be added to all three in the same
	/// position.
	/// </summary>
	public class TCMD_NOTIFY_SETTLE_RESULT_SF : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public short nBanker;
		/// <summary>
		/// construct sets this to -1, while nBanker and most other scalars get 0.
		/// </summary>
		public short nFriend;
		/// <summary>
		/// This is the only 32-bit field among the leading scalars, so it takes four bytes between
		/// two 16-bit fields in the packed layout.
		/// </summary>
		public int iScoreToMoney;
		public short nWinner;				// 真正赢家
		public short nBankerLoseDouble;			// 庄家输分双倍
		public short nLoseDoubleConfigScore;		// 摇骰子本底分
		public short nFullScore;			// 倍分
		public short nNonBankerScore;			// 闲家变化得分
		public short nOrderScore;			// 落地得分
		public short nScoreRatio;			//倍分数
		/// <summary>
		/// construct sets this and nScoreZeroRatio to 1, not 0.
		/// </summary>
		public short nOrderScoreRatio;			// 记底倍数
		public short nScoreZeroRatio;			// 空本倍数
		/// <summary>
		/// pack, unpack, load and visualize always index exactly four elements, so this array must
		/// keep at least four entries, and any extra entries are ignored.
		/// </summary>
		public short[] LoseDoubleRatio = new short[4];			//楼(砸)的倍分数2*nPoundsPlayerCount
		/// <summary>
		/// This array and the next three ints arrays are each handled as four consecutive 32-bit
		/// values, in declaration order, after the four LoseDoubleRatio shorts.
		/// </summary>
		public int[] DonerChange = new int[4];			// 牌局得分
		public int[] DonerSettleReason = new int[4];			// 牌局得分原因
		public int[] MatchScore = new int[4];			// 比赛分
		public int[] MatchScoreSettleReason = new int[4];			// 比赛分结算原因
		/// <summary>
		/// This is the count of leading astTLVInfo entries that pack and unpack process. Those
		/// methods and visualize return an error when it is below 0 or above 16, while load reads
		/// it without checking.
		/// </summary>
		public short nTLVNum;
		/// <summary>
		/// The constructor fills this with 16 entries. unpack replaces it only when it is shorter
		/// than nTLVNum, and load only when it is shorter than 16.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;

		/// <summary>
		/// Each of pack, unpack and load forces a cutVer of 0, or one above CURRVERSION, to
		/// CURRVERSION, and rejects a value below BASEVERSION. With both set to 1, a cutVer of 0 or
		/// 7 becomes 1 and is accepted.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;


		/// <summary>
		/// Pre-creating all 16 entries lets construct, pack, unpack and load index them without
		/// null checks. Scalars and arrays keep C# default zeros until construct is called, so
		/// nFriend is 0 after new, not -1.
		/// </summary>
		public TCMD_NOTIFY_SETTLE_RESULT_SF()
		{
			astTLVInfo = new TSOTLVUNIT[16];
			for (int i = 0; i < 16; i++)
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}

		/// <summary>
		/// Resets the scalars and nTLVNum, then constructs each of the 16 TLV entries in turn and
		/// returns the first error. It does not reset the five arrays, and it needs astTLVInfo to
		/// hold at least 16 entries.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			nBanker = 0;
			nFriend = -1;
			iScoreToMoney = 0;
			nWinner = 0;
			nBankerLoseDouble = 0;
			nLoseDoubleConfigScore = 0;
			nFullScore = 0;
			nNonBankerScore = 0;
			nOrderScore = 0;
			nScoreRatio = 0;
			nOrderScoreRatio = 1;
			nScoreZeroRatio = 1;
			nTLVNum = 0;
			// This loop covers all 16 slots regardless of nTLVNum.
			for (int i = 0; i < 16; i++)
			{
				ret = astTLVInfo[i].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			return ret;
		}

		/// <summary>
		/// size is the writable length and must not exceed buffer's length; a null or empty buffer
		/// is rejected before any write. buffer and usedSize are updated only on success, so on
		/// failure usedSize keeps the caller's value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			// The returned error comes from the buffer overload; on failure, bytes written before
			// the failing field stay in the array.
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}

		/// <summary>
		/// Writes each field in turn and returns at the first failed write, leaving destBuf holding
		/// only the fields written before it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// For example, cutVer 0 or cutVer 5 both become CURRVERSION here before the base check
			// runs.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// signed short
			ret = destBuf.writeInt16(nBanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nFriend);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed int
			ret = destBuf.writeInt32(iScoreToMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nWinner);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nBankerLoseDouble);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nLoseDoubleConfigScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nFullScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nNonBankerScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nOrderScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nOrderScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = destBuf.writeInt16(nScoreZeroRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Each array is written as one block of four values, so all four LoseDoubleRatio
			// shorts come before the first DonerChange int.
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed short
				ret = destBuf.writeInt16(LoseDoubleRatio[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = destBuf.writeInt32(DonerChange[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = destBuf.writeInt32(DonerSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = destBuf.writeInt32(MatchScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = destBuf.writeInt32(MatchScoreSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// signed short
			ret = destBuf.writeInt16(nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// This conflict arises only if astTLVInfo was replaced by a shorter array, for example
			// 4 entries with nTLVNum set to 6.
			if (astTLVInfo.Length < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first nTLVNum entries are written; with nTLVNum 3, entries 3 to 15 add
			// nothing to the output.
			for (int i = 0; i < nTLVNum; i++)
			{
				//不需要校验范围性
				// struct
				ret = astTLVInfo[i].pack(ref destBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns a fixed constant; it is not computed from the current field values.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 166820;
		}


		/// <summary>
		/// Applies the same buffer checks as pack. usedSize is set from srcBuf even when the inner
		/// unpack fails, so it then counts the bytes consumed up to the failing field.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads fields in the same order pack writes them. On failure, fields read so far hold new
		/// values and the rest keep their old ones.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// signed short
			ret = srcBuf.readInt16(ref nBanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nFriend);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed int
			ret = srcBuf.readInt32(ref iScoreToMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nWinner);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nBankerLoseDouble);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nLoseDoubleConfigScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nFullScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nNonBankerScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nOrderScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nOrderScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nScoreZeroRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed short
				ret = srcBuf.readInt16(ref LoseDoubleRatio[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref DonerChange[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref DonerSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref MatchScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref MatchScoreSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// signed short
			ret = srcBuf.readInt16(ref nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Here the check runs after nTLVNum has already been overwritten, so on error the
			// object keeps the out-of-range count.
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// After the range checks nTLVNum is at most 16, so with the constructor's 16 entries
			// this branch runs only if the array was replaced by a shorter one. The new array then
			// has exactly nTLVNum fresh entries.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int k = 0; k < nTLVNum; k++)
				{
					astTLVInfo[k] = new TSOTLVUNIT();
				}
			}

			// Entries beyond nTLVNum are not read and keep whatever they held before.
			for (int i = 0; i < nTLVNum; i++)
			{
				//不需要校验范围性
				// struct
				ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			return ret;
		}


		/// <summary>
		/// Mirrors unpack's wrapper: same buffer checks, and usedSize reflects the bytes consumed
		/// even when load fails.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads the same scalar and array layout as unpack, but calls disableEndian on srcBuf
		/// before the first read and treats the TLV part differently.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// signed short
			ret = srcBuf.readInt16(ref nBanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nFriend);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed int
			ret = srcBuf.readInt32(ref iScoreToMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nWinner);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nBankerLoseDouble);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nLoseDoubleConfigScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nFullScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nNonBankerScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nOrderScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nOrderScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// signed short
			ret = srcBuf.readInt16(ref nScoreZeroRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed short
				ret = srcBuf.readInt16(ref LoseDoubleRatio[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref DonerChange[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref DonerSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref MatchScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				// signed int
				ret = srcBuf.readInt32(ref MatchScoreSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// signed short
			ret = srcBuf.readInt16(ref nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			//不需要校验范围性
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int k = 0; k < 16; k++)
				{
					astTLVInfo[k] = new TSOTLVUNIT();
				}
			}
			for (int k = 0; k < 16; k++)
			{
				// Each entry's load reads from the same srcBuf, so entry k starts where entry k-1
				// ended, and the first failure stops the loop.
				ret = astTLVInfo[k].load(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			return ret;
		}


		/// <summary>
		/// Builds into a fresh TdrVisualBuf and assigns its text to buffer even when an error is
		/// returned, so buffer can hold partial output.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
		        tsf4g_tdr_csharp.TdrError.ErrorType ret = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return ret;
		}

		/// <summary>
		/// Prints each scalar with printVariable. Each array gets a printArray header, its four
		/// values, and then the separator; TLV entries follow, each with an indexed header.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBanker]", "{0:d}", nBanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nFriend]", "{0:d}", nFriend);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreToMoney]", "{0:d}", iScoreToMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nWinner]", "{0:d}", nWinner);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBankerLoseDouble]", "{0:d}", nBankerLoseDouble);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nLoseDoubleConfigScore]", "{0:d}", nLoseDoubleConfigScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nFullScore]", "{0:d}", nFullScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nNonBankerScore]", "{0:d}", nNonBankerScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScore]", "{0:d}", nOrderScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreRatio]", "{0:d}", nScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScoreRatio]", "{0:d}", nOrderScoreRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreZeroRatio]", "{0:d}", nScoreZeroRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[LoseDoubleRatio]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				ret = destBuf.sprintf("{0:d}", LoseDoubleRatio[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Writing the separator after the four values closes that array's line before the next
			// field is printed.
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[DonerChange]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				ret = destBuf.sprintf("{0:d}", DonerChange[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[DonerSettleReason]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				ret = destBuf.sprintf("{0:d}", DonerSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[MatchScore]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				ret = destBuf.sprintf("{0:d}", MatchScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[MatchScoreSettleReason]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				//不需要校验范围性
				ret = destBuf.sprintf("{0:d}", MatchScoreSettleReason[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// These are the same range checks as pack, but they run after nTLVNum has been
			// printed, so the output already shows the bad count.
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			for (int i = 0; i < nTLVNum; i++)
			{
				// A null entry is skipped without a header, so the printed indices can have gaps.
				if (null == astTLVInfo[i])
				{
					continue;
				}
				
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// A negative indent is passed on unchanged; otherwise it is raised by one, so each
				// entry prints one level deeper than its header.
				if (0 > indent)
				{
					ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			

			return ret;
		}


		/// <summary>
		/// Checks the buffer length against size, wraps it, and returns the result of the buffer
		/// overload. sizeInfo is changed only if that overload sets it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.getSizeInfo(srcBuf, ref sizeInfo);
			return ret;
		}


		/// <summary>
		/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf, and leaves sizeInfo
		/// unchanged.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
		
	}
}
