using tsf4g_tdr_csharp;

namespace ZalnoMex
{
	/// <summary>
	/// A player of a friend room: uin, nick and avatar URL, each text with its byte length.
	/// </summary>
	public class TPrivateRoomPlayerInfo : tsf4g_csharp_interface , IPackable, IUnpackable
	{
		/// <summary>
		/// Both arrays are created at their wire maxima, 64 and 256 bytes, so pack's capacity
		/// checks pass for any in-range length unless a caller puts a shorter array in their place.
		/// </summary>
		public TPrivateRoomPlayerInfo()
		{
			szNick = new byte[64];
			szAlblum = new byte[256];
		}
		public uint	dwUin;
		/// <summary>
		/// Count of meaningful bytes in szNick. Pack, unpack and visualize accept 0 to 64 and
		/// reject anything else.
		/// </summary>
		public short	nNickLen;
		public byte[]	szNick;
		/// <summary>
		/// Count of meaningful bytes in szAlblum. The accepted range is 0 to 256.
		/// </summary>
		public short	nAlblumLen;
		public byte[]	szAlblum;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Resets the scalars only, so szNick and szAlblum keep their contents. After this, pack
		/// writes 8 bytes: 4 for dwUin and 2 for each zero length.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			dwUin = 0;
			nNickLen = 0;
			nAlblumLen = 0;

			return iRet;
		}

		/// <summary>
		/// buffer and usedSize are updated only when packing succeeds. On failure usedSize keeps
		/// the caller's value.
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

			// A cutVer of 0 or above CURRVERSION means the current version. With BASEVERSION and
			// CURRVERSION both 1, cutVer is 1 after this, and the check below never fires.
			if ((cutVer == 0) || (TPrivateRoomPlayerInfo.CURRVERSION < cutVer))
			{
				cutVer = TPrivateRoomPlayerInfo.CURRVERSION;
			}

			if (TPrivateRoomPlayerInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt32(dwUin);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The length prefix is written before its range is checked, so a rejected length has
			// already had its two bytes written to destBuf.
			iRet = destBuf.writeInt16(nNickLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nNickLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (64 < nNickLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// This fires only when szNick was replaced by a shorter array. The constructor's 64
			// bytes always suffice here.
			if (szNick.Length < nNickLen)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i_szNick = 0; i_szNick < nNickLen; i_szNick++)
			{
				iRet = destBuf.writeUInt8(szNick[i_szNick]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.writeInt16(nAlblumLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nAlblumLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (256 < nAlblumLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (szAlblum.Length < nAlblumLen)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i_szAlblum = 0; i_szAlblum < nAlblumLen; i_szAlblum++)
			{
				iRet = destBuf.writeUInt8(szAlblum[i_szAlblum]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}

		/// <summary>
		/// Largest packed form is 4 (dwUin) + 2 + 64 (nick) + 2 + 256 (album) = 328 bytes. A 5-byte
		/// nick with an empty album packs to 4 + 2 + 5 + 2 + 0 = 13.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 328;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			// Unlike pack, usedSize is set even on failure, to the bytes read before the error.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TPrivateRoomPlayerInfo.CURRVERSION < cutVer))
			{
				cutVer = TPrivateRoomPlayerInfo.CURRVERSION;
			}

			if (TPrivateRoomPlayerInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt32(ref dwUin);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nNickLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nNickLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (64 < nNickLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array only ever grows. Bytes after nNickLen keep whatever an earlier read or the
			// caller left there.
			if (szNick.Length < nNickLen)
			{
				szNick = new byte[nNickLen];
			}
			for (int i_szNick = 0; i_szNick < nNickLen; i_szNick++)
			{
				iRet = srcBuf.readUInt8(ref szNick[i_szNick]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = srcBuf.readInt16(ref nAlblumLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nAlblumLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (256 < nAlblumLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (szAlblum.Length < nAlblumLen)
			{
				szAlblum = new byte[nAlblumLen];
			}
			for (int i_szAlblum = 0; i_szAlblum < nAlblumLen; i_szAlblum++)
			{
				iRet = srcBuf.readUInt8(ref szAlblum[i_szAlblum]);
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
		/// Fixed-size layout: both arrays are read in full, 64 and 256 bytes, whatever the length
		/// fields say, so a successful load always consumes 328 bytes. The lengths are not
		/// range-checked here. A value outside 0..64 or 0..256 comes back as is and makes a later
		/// pack or visualize fail.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			// Only the load path calls this. unpack reads the same multi-byte fields without it.
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TPrivateRoomPlayerInfo.CURRVERSION < cutVer))
			{
				cutVer = TPrivateRoomPlayerInfo.CURRVERSION;
			}

			if (TPrivateRoomPlayerInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt32(ref dwUin);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref nNickLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (szNick.Length < 64)
			{
				szNick = new byte[64];
			}
			for (int i_szNick = 0; i_szNick < 64; i_szNick++)
			{
				iRet = srcBuf.readUInt8(ref szNick[i_szNick]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = srcBuf.readInt16(ref nAlblumLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (szAlblum.Length < 256)
			{
				szAlblum = new byte[256];
			}
			for (int i_szAlblum = 0; i_szAlblum < 256; i_szAlblum++)
			{
				iRet = srcBuf.readUInt8(ref szAlblum[i_szAlblum]);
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

			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwUin]", "{0:d}", dwUin);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nNickLen]", "{0:d}", nNickLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The length line is already in destBuf when an out-of-range length stops the dump.
			if (0 > nNickLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (64 < nNickLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szNick]", nNickLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Only the first nNickLen bytes are shown, each as " 0x" plus two hex digits, so a
			// 3-byte nick adds 15 characters.
			for (int i_szNick = 0; i_szNick < nNickLen; i_szNick++)
			{
				iRet = destBuf.sprintf(" 0x{0:x2}", szNick[i_szNick]);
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
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nAlblumLen]", "{0:d}", nAlblumLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > nAlblumLen)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (256 < nAlblumLen)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szAlblum]", nAlblumLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i_szAlblum = 0; i_szAlblum < nAlblumLen; i_szAlblum++)
			{
				iRet = destBuf.sprintf(" 0x{0:x2}", szAlblum[i_szAlblum]);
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
