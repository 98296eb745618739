using tsf4g_tdr_csharp;

namespace ZalnoMex
{
	/// <summary>
	/// The id of the hand, a NUL-terminated string (TLV type 10008).
	/// </summary>
	public class TRoundID : tsf4g_csharp_interface , IPackable, IUnpackable
	{
		/// <summary>
		/// 32 bytes is both the array size and the fixed wire size. The id is sent in full, with
		/// the NUL and any bytes after it.
		/// </summary>
		public TRoundID()
		{
			szRoundID = new byte[32];
		}
		public byte[]	szRoundID;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// There is nothing to reset, so szRoundID keeps its current bytes.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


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

			if ((cutVer == 0) || (TRoundID.CURRVERSION < cutVer))
			{
				cutVer = TRoundID.CURRVERSION;
			}

			if (TRoundID.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// All 32 bytes are written wherever the terminating NUL sits. szRoundID must hold at
			// least 32 bytes, as nothing here checks its length.
			for (int i_szRoundID = 0; i_szRoundID < 32; i_szRoundID++)
			{
				iRet = destBuf.writeUInt8(szRoundID[i_szRoundID]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}

		/// <summary>
		/// Fixed size: pack, unpack and load each move exactly 32 bytes on success.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 32;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TRoundID.CURRVERSION < cutVer))
			{
				cutVer = TRoundID.CURRVERSION;
			}

			if (TRoundID.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// This only grows a shorter array. A longer one is kept, and bytes past index 31 are
			// left as they were.
			if (szRoundID.Length < 32)
			{
				szRoundID = new byte[32];
			}
			for (int i_szRoundID = 0; i_szRoundID < 32; i_szRoundID++)
			{
				iRet = srcBuf.readUInt8(ref szRoundID[i_szRoundID]);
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
		/// This reads the same 32 single bytes as unpack. Byte-by-byte reads are untouched by byte
		/// order, so both give the same szRoundID from the same input.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (TRoundID.CURRVERSION < cutVer))
			{
				cutVer = TRoundID.CURRVERSION;
			}

			if (TRoundID.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			if (szRoundID.Length < 32)
			{
				szRoundID = new byte[32];
			}
			for (int i_szRoundID = 0; i_szRoundID < 32; i_szRoundID++)
			{
				iRet = srcBuf.readUInt8(ref szRoundID[i_szRoundID]);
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

			// The dump always lists all 32 bytes, including those after the NUL, as 32 items of "
			// 0xNN", 5 characters each, 160 in all.
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szRoundID]", 32);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i_szRoundID = 0; i_szRoundID < 32; i_szRoundID++)
			{
				iRet = destBuf.sprintf(" 0x{0:x2}", szRoundID[i_szRoundID]);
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
