using tsf4g_tdr_csharp;

namespace ZalnoMex
{
	/// <summary>
	/// A seat switched trust on or off (find-friend mode), then the TLV units.
	/// </summary>
	public class TCMD_NOTIFY_TRUST_SF : tsf4g_csharp_interface , IPackable, IUnpackable
	{
		/// <summary>
		/// All 16 slots are filled here so construct(), pack() and load() can index the full
		/// capacity without null checks.
		/// </summary>
		public TCMD_NOTIFY_TRUST_SF()
		{
			astTLVInfo = new TSOTLVUNIT[16];
			for (int i_astTLVInfo = 0; i_astTLVInfo < 16; i_astTLVInfo++)
				astTLVInfo[i_astTLVInfo] = new TSOTLVUNIT();
		}
		public int	iSeatID;
		public sbyte	chBTrust;
		public short	nTLVNum;
		public TSOTLVUNIT[]	astTLVInfo;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Resets the seat, the flag and the count, then every unit. The first unit that fails
		/// stops the loop.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			iSeatID = 0;
			chBTrust = 0;
			nTLVNum = 0;
			for (int i_astTLVInfo = 0; i_astTLVInfo < 16; i_astTLVInfo++)
			{
				iRet = astTLVInfo[i_astTLVInfo].construct();
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}

		/// <summary>
		/// On success, buffer is replaced by the write buffer's start and usedSize is set. On
		/// failure, both are left unchanged.
		/// </summary>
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

			// A cutVer of 0, or one above CURRVERSION, is treated as the current version, 1.
			if ((cutVer == 0) || (TCMD_NOTIFY_TRUST_SF.CURRVERSION < cutVer))
			{
				cutVer = TCMD_NOTIFY_TRUST_SF.CURRVERSION;
			}

			if (TCMD_NOTIFY_TRUST_SF.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The fields are written back to back: 4 bytes of seat, 1 byte of flag and 2 bytes of
			// count, so 7 bytes come before the units.
			iRet = destBuf.writeInt32(iSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt8(chBTrust);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The count is written before it is checked, so a rejected count still leaves its two
			// bytes in destBuf.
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
			if (astTLVInfo.Length < nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++)
			{
				iRet = astTLVInfo[i_astTLVInfo].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}

		public uint getMaxNetSize()
		{
			// 166727 is the 7 fixed bytes plus 166720, which is 16 × 10420 for the units. Keep it
			// in step with the layout.
			return 166727;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			// usedSize is set even when the read fails, so it reports how far the read got.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TCMD_NOTIFY_TRUST_SF.CURRVERSION < cutVer))
			{
				cutVer = TCMD_NOTIFY_TRUST_SF.CURRVERSION;
			}

			if (TCMD_NOTIFY_TRUST_SF.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt8(ref chBTrust);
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
			// The array only grows, and then to exactly nTLVNum; it never shrinks. Slots past the
			// count keep earlier contents.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++)
					astTLVInfo[i_astTLVInfo] = new TSOTLVUNIT();
			}
			for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++)
			{
				iRet = astTLVInfo[i_astTLVInfo].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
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

		/// <summary>
		/// Reads the fixed-size layout: all 16 units whatever nTLVNum holds, with no range check on
		/// the count. Byte-order conversion on srcBuf is switched off first and not restored here.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TCMD_NOTIFY_TRUST_SF.CURRVERSION < cutVer))
			{
				cutVer = TCMD_NOTIFY_TRUST_SF.CURRVERSION;
			}

			if (TCMD_NOTIFY_TRUST_SF.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt8(ref chBTrust);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int i_astTLVInfo = 0; i_astTLVInfo < 16; i_astTLVInfo++)
					astTLVInfo[i_astTLVInfo] = new TSOTLVUNIT();
			}
			for (int i_astTLVInfo = 0; i_astTLVInfo < 16; i_astTLVInfo++)
			{
				iRet = astTLVInfo[i_astTLVInfo].load(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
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

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSeatID]", "{0:d}", iSeatID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The flag is printed as two hex digits of the signed byte, so 1 shows as 0x01 and -1
			// as 0xff.
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBTrust]", "0x{0:x2}", chBTrust);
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
			// Null units are skipped without output. A negative indent is passed through
			// unchanged; otherwise each unit is printed one level deeper.
			for (int i_astTLVInfo = 0; i_astTLVInfo < nTLVNum; i_astTLVInfo++)
			{
				if (astTLVInfo[i_astTLVInfo] == null)
				{
					continue;
				}
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i_astTLVInfo, true);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				if (indent < 0)
				{
					iRet = astTLVInfo[i_astTLVInfo].visualize(ref destBuf, indent, separator);
				}
				else
				{
					iRet = astTLVInfo[i_astTLVInfo].visualize(ref destBuf, indent + 1, separator);
				}
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}

		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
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
