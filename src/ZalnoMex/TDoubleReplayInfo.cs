using tsf4g_tdr_csharp;

namespace ZalnoMex
{
	/// <summary>
	/// Doubling state sent on reconnect (TLV type 10006): timers, the lowest doubling bet, the public ratio, each seat's ratio, whether it doubled and its super-double cards, and the skip reason.
	/// </summary>
	public class TDoubleReplayInfo : tsf4g_csharp_interface , IPackable, IUnpackable
	{
		/// <summary>
		/// Each per-seat array starts with 4 entries. pack indexes 0..3 without a length check, so
		/// a shorter replacement array makes pack throw.
		/// </summary>
		public TDoubleReplayInfo()
		{
			DoubleRatio = new int[4];
			szHasDoubled = new sbyte[4];
			SuperDoubleCardNumber = new int[4];
		}
		public int	iDoubleTimer;
		public int	iDoubleFinishWaitSecond;
		public int	iMinDoubleDoner;
		public int	iPublicRatio;
		public int[]	DoubleRatio;
		public sbyte[]	szHasDoubled;
		public int[]	SuperDoubleCardNumber;
		public int	iSkipReason;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Resets the scalars only. The three per-seat arrays keep their current contents.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iDoubleTimer = 0;
			iDoubleFinishWaitSecond = 0;
			iMinDoubleDoner = 0;
			iPublicRatio = 0;
			iSkipReason = 0;

			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TDoubleReplayInfo.CURRVERSION < cutVer))
			{
				cutVer = TDoubleReplayInfo.CURRVERSION;
			}

			if (TDoubleReplayInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Wire order is the four int32 scalars, then DoubleRatio, then szHasDoubled, then
			// SuperDoubleCardNumber, then iSkipReason. unpack and load read in the same order.
			iRet = destBuf.writeInt32(iDoubleTimer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(iDoubleFinishWaitSecond);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(iMinDoubleDoner);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(iPublicRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i_DoubleRatio = 0; i_DoubleRatio < 4; i_DoubleRatio++)
			{
				iRet = destBuf.writeInt32(DoubleRatio[i_DoubleRatio]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			for (int i_szHasDoubled = 0; i_szHasDoubled < 4; i_szHasDoubled++)
			{
				// szHasDoubled entries are one byte each, not int32.
				iRet = destBuf.writeInt8(szHasDoubled[i_szHasDoubled]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			for (int i_SuperDoubleCardNumber = 0; i_SuperDoubleCardNumber < 4; i_SuperDoubleCardNumber++)
			{
				iRet = destBuf.writeInt32(SuperDoubleCardNumber[i_SuperDoubleCardNumber]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.writeInt32(iSkipReason);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		public uint getMaxNetSize()
		{
			// Worked out as: 4 scalars × 4 bytes + DoubleRatio 4×4 + szHasDoubled 4×1 +
			// SuperDoubleCardNumber 4×4 + iSkipReason 4. That is 16 + 16 + 4 + 16 + 4 = 56.
			return 56;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			// Set even when unpack fails, showing how far reading got.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TDoubleReplayInfo.CURRVERSION < cutVer))
			{
				cutVer = TDoubleReplayInfo.CURRVERSION;
			}

			if (TDoubleReplayInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iDoubleTimer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iDoubleFinishWaitSecond);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iMinDoubleDoner);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iPublicRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Replaced only if shorter than 4. A longer array is kept and only its first 4 entries
			// are read.
			if (DoubleRatio.Length < 4)
			{
				DoubleRatio = new int[4];
			}
			for (int i_DoubleRatio = 0; i_DoubleRatio < 4; i_DoubleRatio++)
			{
				iRet = srcBuf.readInt32(ref DoubleRatio[i_DoubleRatio]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (szHasDoubled.Length < 4)
			{
				szHasDoubled = new sbyte[4];
			}
			for (int i_szHasDoubled = 0; i_szHasDoubled < 4; i_szHasDoubled++)
			{
				iRet = srcBuf.readInt8(ref szHasDoubled[i_szHasDoubled]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (SuperDoubleCardNumber.Length < 4)
			{
				SuperDoubleCardNumber = new int[4];
			}
			for (int i_SuperDoubleCardNumber = 0; i_SuperDoubleCardNumber < 4; i_SuperDoubleCardNumber++)
			{
				iRet = srcBuf.readInt32(ref SuperDoubleCardNumber[i_SuperDoubleCardNumber]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = srcBuf.readInt32(ref iSkipReason);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			// Disables endian conversion on the caller's srcBuf, and the setting stays after
			// return. The field order matches unpack.
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TDoubleReplayInfo.CURRVERSION < cutVer))
			{
				cutVer = TDoubleReplayInfo.CURRVERSION;
			}

			if (TDoubleReplayInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iDoubleTimer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iDoubleFinishWaitSecond);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iMinDoubleDoner);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iPublicRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (DoubleRatio.Length < 4)
			{
				DoubleRatio = new int[4];
			}
			for (int i_DoubleRatio = 0; i_DoubleRatio < 4; i_DoubleRatio++)
			{
				iRet = srcBuf.readInt32(ref DoubleRatio[i_DoubleRatio]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (szHasDoubled.Length < 4)
			{
				szHasDoubled = new sbyte[4];
			}
			for (int i_szHasDoubled = 0; i_szHasDoubled < 4; i_szHasDoubled++)
			{
				iRet = srcBuf.readInt8(ref szHasDoubled[i_szHasDoubled]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (SuperDoubleCardNumber.Length < 4)
			{
				SuperDoubleCardNumber = new int[4];
			}
			for (int i_SuperDoubleCardNumber = 0; i_SuperDoubleCardNumber < 4; i_SuperDoubleCardNumber++)
			{
				iRet = srcBuf.readInt32(ref SuperDoubleCardNumber[i_SuperDoubleCardNumber]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = srcBuf.readInt32(ref iSkipReason);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iDoubleTimer]", "{0:d}", iDoubleTimer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iDoubleFinishWaitSecond]", "{0:d}", iDoubleFinishWaitSecond);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMinDoubleDoner]", "{0:d}", iMinDoubleDoner);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iPublicRatio]", "{0:d}", iPublicRatio);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Each array prints as a header from printArray, then its 4 values on the same line,
			// then the separator.
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[DoubleRatio]", 4);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i_DoubleRatio = 0; i_DoubleRatio < 4; i_DoubleRatio++)
			{
				iRet = destBuf.sprintf(" {0:d}", DoubleRatio[i_DoubleRatio]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szHasDoubled]", 4);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i_szHasDoubled = 0; i_szHasDoubled < 4; i_szHasDoubled++)
			{
				// Each byte prints as two hex digits; an sbyte of -1 prints as 0xff.
				iRet = destBuf.sprintf(" 0x{0:x2}", szHasDoubled[i_szHasDoubled]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[SuperDoubleCardNumber]", 4);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i_SuperDoubleCardNumber = 0; i_SuperDoubleCardNumber < 4; i_SuperDoubleCardNumber++)
			{
				iRet = destBuf.sprintf(" {0:d}", SuperDoubleCardNumber[i_SuperDoubleCardNumber]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSkipReason]", "{0:d}", iSkipReason);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			// buffer must be non-null; this overload does not check for null.
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			return getSizeInfo(srcBuf, ref sizeInfo);
		}

		/// <summary>
		/// This type has no size-info field, so this always fails.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
