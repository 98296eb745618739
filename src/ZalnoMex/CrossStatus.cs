/*
 * Holds three 16-bit values and converts them to and from TDR byte buffers, indented text, and
 * defaults. Each byte-array entry point checks its arguments, wraps the array in a TdrWriteBuf or
 * TdrReadBuf, and delegates to the overload that takes that buffer, which lets an enclosing record
 * stream this one inline. The wire form is nStage, nTimer, nSeatID in that order, two bytes each,
 * and pack, unpack and load must keep that order in step.
 */
using tsf4g_tdr_csharp;


namespace ZalnoMex
{
	public class CrossStatus:tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public short nStage;
		public short nTimer;
		public short nSeatID;

		public CrossStatus ()
		{
		}
		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so the clamping in pack, unpack and load always
		/// leaves cutVer at 1 and the too-small branch does not fire while they stay equal.
		/// </summary>
		public static readonly uint BASEVERSION = 1;

		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// nSeatID is reset to -1 rather than 0, so an instance fresh from the constructor (all
		/// zeros) differs from one that has been through construct.
		/// </summary>
		public TdrError.ErrorType construct ()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			nStage = 0;
			nTimer = 0;
			nSeatID = -1;
			return ret;
		}

		/// <summary>
		/// buffer and usedSize are written back only on success. A size larger than the array, an
		/// empty array or null is rejected before any buffer is made.
		/// </summary>
		public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
			TdrError.ErrorType ret = pack (ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
				buffer = destBuf.getBeginPtr ();
				usedSize = destBuf.getUsedSize ();
			}
			return ret;
		}

		public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or one above CURRVERSION is replaced by CURRVERSION; for example,
			// cutVer 7 becomes 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeInt16(this.nStage);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

            ret = destBuf.writeInt16(this.nTimer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

            ret = destBuf.writeInt16(this.nSeatID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

			return ret;
		}

		public uint getMaxNetSize ()
		{
			// Three Int16 fields at two bytes each gives 3 × 2 = 6.
			return 6;
		}

		/// <summary>
		/// Unlike pack, usedSize is set even when unpacking fails, giving the bytes consumed before
		/// the error.
		/// </summary>
		public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = unpack (ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize ();
			return ret;
		}

		/// <summary>
		/// Reads in the order pack writes. A failed read returns at once, leaving later fields with
		/// their previous values.
		/// </summary>
		public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = srcBuf.readInt16 (ref this.nStage);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = srcBuf.readInt16 (ref this.nTimer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = srcBuf.readInt16 (ref this.nSeatID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			return ret;
		}

		public TdrError.ErrorType load (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = load (ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize ();
			return ret;
		}

		public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
		{
			// This is the only difference from unpack: the source buffer's endian handling is
			// switched off before the same three reads.
			srcBuf.disableEndian ();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = srcBuf.readInt16 (ref this.nStage);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = srcBuf.readInt16 (ref this.nTimer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = srcBuf.readInt16 (ref this.nSeatID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			return ret;
		}

		public TdrError.ErrorType visualize (ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf ();
			TdrError.ErrorType ret = visualize (ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf ();
			return ret;
		}

		public TdrError.ErrorType visualize (ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			ret = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nStage]", "{0:d}", this.nStage);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nTimer]", "{0:d}", this.nTimer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nSeatID]", "{0:d}", this.nSeatID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

			return ret;
		}

		/// <summary>
		/// With valid arguments both overloads return TDR_ERR_HAVE_NOT_SET_SIZEINFO, because this
		/// record carries no size field.
		/// </summary>
		public TdrError.ErrorType getSizeInfo (byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength (0) == 0 || size > buffer.GetLength (0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrReadBuf hostBuff = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = this.getSizeInfo (hostBuff, ref sizeInfo);
			return ret;
		}

		public TdrError.ErrorType getSizeInfo (TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
