/*
 * Serializes a replay record made of one Int32, six Int16 values, two nested CrossStatus records,
 * and two counted lists of up to five ints each. The byte-array entry points validate their
 * arguments and delegate to the TdrWriteBuf/TdrReadBuf overloads. Those overloads walk the fields
 * in one fixed order and pass the same buffer and clamped cutVer to the nested records, so the
 * records' bytes land inline. pack and unpack treat each list as a count followed by that many
 * ints, while load reads five ints per list whatever the count. The constructor must run first,
 * because every other method dereferences the nested records and arrays it allocates.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
	public class TCrossReplayInfo:tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iRatio;
		public short nGiveCardSecond;
		public short nReceiveCardSecond;
		public short nSkipReason;
		public short nPlayerStatus;
		public short nQuitPlayerNum;
		public short nMatchPlayerNum;
		/// <summary>
		/// The two nested records are streamed back to back with AC first. Reordering them changes
		/// the wire layout.
		/// </summary>
		public CrossStatus stACCrossStatus;
		public CrossStatus stBDCrossStatus;
		public int iGivedCardNum;
		/// <summary>
		/// Only the first iGivedCardNum entries of GivedCards, and the first iReceivedCardNum
		/// entries of ReceivedCards, are written by pack and printed by visualize.
		/// </summary>
		public int[] GivedCards;
		public int iReceivedCardNum;
		public int[] ReceivedCards;

		/// <summary>
		/// Allocates five-slot arrays to match the count limit of 5 checked in pack, unpack and
		/// visualize.
		/// </summary>
		public TCrossReplayInfo ()
		{
			this.stACCrossStatus = new CrossStatus ();
			this.stBDCrossStatus = new CrossStatus ();
			this.GivedCards = new int[5];
			this.ReceivedCards = new int[5];
		}
		public static readonly uint BASEVERSION = 1;

		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Resets the scalars and both nested records but leaves the card array contents as they
		/// were. Only the counts drop to 0, which is enough for pack to emit empty lists. If a
		/// nested construct fails, the method returns before the counts are zeroed.
		/// </summary>
		public TdrError.ErrorType construct ()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			this.iRatio = 1;
			this.nGiveCardSecond = 0;
			this.nReceiveCardSecond = 0;
            this.nSkipReason = 0;
            this.nPlayerStatus = 0;
            this.nQuitPlayerNum = 0;
            this.nMatchPlayerNum = 0;
			ret = stACCrossStatus.construct ();
			if (ret != 0)
				return ret;
			ret = stBDCrossStatus.construct ();
			if (ret != 0)
				return ret;
			this.iGivedCardNum = 0;
			this.iReceivedCardNum = 0;
			return ret;
		}

		/// <summary>
		/// buffer and usedSize are written back only when packing succeeds.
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
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = destBuf.writeInt32 (this.iRatio);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

            ret = destBuf.writeInt16(this.nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = destBuf.writeInt16(this.nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = destBuf.writeInt16(this.nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = destBuf.writeInt16(this.nPlayerStatus);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = destBuf.writeInt16(this.nQuitPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = destBuf.writeInt16(this.nMatchPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

			// The nested records get the already clamped cutVer and append their 6 bytes each
			// directly after nMatchPlayerNum.
			ret = stACCrossStatus.pack (ref destBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = stBDCrossStatus.pack (ref destBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// The count is written before it is checked, so a rejected count is already in the
			// buffer when the error returns. A count must be 0 to 5 and no larger than the array;
			// for example, 3 writes the count and then GivedCards[0..2], 4 + 12 = 16 bytes.
			ret = destBuf.writeInt32 (this.iGivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if (0 > iGivedCardNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (5 < iGivedCardNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if (this.GivedCards.Length < iGivedCardNum)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i1 = 0; i1 < iGivedCardNum; ++i1) {
				ret = destBuf.writeInt32 (this.GivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			// The same write-then-check rule applies to the received list, which starts right
			// after the last given card.
			ret = destBuf.writeInt32 (this.iReceivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if (0 > iReceivedCardNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (5 < iReceivedCardNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if (this.ReceivedCards.Length < iReceivedCardNum)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i1 = 0; i1 < iReceivedCardNum; ++i1) {
				ret = destBuf.writeInt32 (this.ReceivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			return ret;
		}

		public uint getMaxNetSize ()
		{
			// The largest pack output has both lists full: 4 + 6×2 + 2×6 + 2×(4 + 5×4) = 76. With
			// both lists empty, pack writes 4 + 12 + 12 + 4 + 4 = 36 bytes.
			return 76;
		}

		/// <summary>
		/// usedSize is set even on failure and reports how far the read got.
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

		public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = srcBuf.readInt32 (ref this.iRatio);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

            ret = srcBuf.readInt16(ref this.nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nPlayerStatus);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nQuitPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nMatchPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

			ret = stACCrossStatus.unpack (ref srcBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = stBDCrossStatus.unpack (ref srcBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = srcBuf.readInt32 (ref this.iGivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// A count outside 0 to 5 is rejected before any element is read, but the bad count
			// stays stored in iGivedCardNum.
			if (0 > iGivedCardNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (5 < iGivedCardNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// The array grows only when it is shorter than the count and never shrinks, so slots
			// past the count keep older values. With the constructor's length of 5, this grows
			// only if a shorter array was assigned.
			if (GivedCards.Length < iGivedCardNum)
				GivedCards = new int[iGivedCardNum];
			for (int i1 = 0; i1 < iGivedCardNum; ++i1) {
				ret = srcBuf.readInt32 (ref this.GivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			// Same handling as the given list. The received count comes directly after the last
			// given element, so a wrong given count shifts every later read.
			ret = srcBuf.readInt32 (ref this.iReceivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if (0 > iReceivedCardNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (5 < iReceivedCardNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if (ReceivedCards.Length < iReceivedCardNum)
				ReceivedCards = new int[iReceivedCardNum];
			for (int i1 = 0; i1 < iReceivedCardNum; ++i1) {
				ret = srcBuf.readInt32 (ref this.ReceivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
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
			// Switches the buffer's endian handling off, then reads a fixed layout. The fields up
			// to the counts match unpack; the lists differ, as handled below.
			srcBuf.disableEndian ();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = srcBuf.readInt32 (ref this.iRatio);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

            ret = srcBuf.readInt16(ref this.nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nPlayerStatus);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nQuitPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = srcBuf.readInt16(ref this.nMatchPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

			ret = stACCrossStatus.load (ref srcBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = stBDCrossStatus.load (ref srcBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// The count is neither range-checked nor used to size the read. Five ints are always
			// consumed, so a count of 2 still takes 4 + 20 bytes, and the whole layout is a fixed
			// 76 bytes.
			ret = srcBuf.readInt32 (ref this.iGivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// The array is resized to at least 5 so all five reads fit, whatever the stored count.
			if (GivedCards.Length < 5)
				GivedCards = new int[5];
			for (int i1 = 0; i1 < 5; ++i1) {
				ret = srcBuf.readInt32 (ref this.GivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			ret = srcBuf.readInt32 (ref this.iReceivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if (ReceivedCards.Length < 5)
				ReceivedCards = new int[5];
			for (int i1 = 0; i1 < 5; ++i1) {
				ret = srcBuf.readInt32 (ref this.ReceivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			return ret;
		}

		public TdrError.ErrorType visualize (ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf ();
			TdrError.ErrorType ret = visualize (ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf ();
			return ret;
		}

		/// <summary>
		/// Prints the fields in wire order, one labelled entry each, and stops at the first error
		/// from the text buffer.
		/// </summary>
		public TdrError.ErrorType visualize (ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			ret = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[iRatio]", "{0:d}", this.iRatio);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nGiveCardSecond]", "{0:d}", this.nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nReceiveCardSecond]", "{0:d}", this.nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSkipReason]", "{0:d}", this.nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nPlayerStatus]", "{0:d}", this.nPlayerStatus);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nQuitPlayerNum]", "{0:d}", this.nQuitPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMatchPlayerNum]", "{0:d}", this.nMatchPlayerNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;

			// The boolean form prints only the nested record's label. The record's own fields
			// follow one level deeper, unless indent is negative, in which case it is passed on
			// unchanged.
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stACCrossStatus]", true);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if (0 > indent)
				ret = stACCrossStatus.visualize(ref destBuf, indent, separator);
			else
				ret = stACCrossStatus.visualize(ref destBuf, indent + 1, separator);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[stBDCrossStatus]", true);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if (0 > indent)
				ret = stBDCrossStatus.visualize(ref destBuf, indent, separator);
			else
				ret = stBDCrossStatus.visualize(ref destBuf, indent + 1, separator);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[iGivedCardNum]", "{0:d}", this.iGivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// The count is printed first and then range-checked like in pack, so an invalid count
			// still appears in the text before the error returns.
			if (0 > iGivedCardNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (5 < iGivedCardNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// printArray writes the label and count, each element is appended with a leading
			// space, and the separator ends the entry; for example, count 2 with cards 7 and 9
			// appends " 7 9" and then the separator.
			ret = TdrBufUtil.printArray (ref destBuf, indent, separator, "[GivedCards]", iGivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			for (int i1 = 0; i1 < iGivedCardNum; ++i1) {
				ret = destBuf.sprintf (" {0:d}", this.GivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			ret = destBuf.sprintf ("{0}", separator);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[iReceivedCardNum]", "{0:d}", this.iReceivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if (0 > iReceivedCardNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (5 < iReceivedCardNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Same pattern for the received list, which is the last entry printed.
			ret = TdrBufUtil.printArray (ref destBuf, indent, separator, "[ReceivedCards]", iReceivedCardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			for (int i1 = 0; i1 < iReceivedCardNum; ++i1) {
				ret = destBuf.sprintf (" {0:d}", this.ReceivedCards [i1]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			ret = destBuf.sprintf ("{0}", separator);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			return ret;
		}

		/// <summary>
		/// With valid arguments, both overloads return TDR_ERR_HAVE_NOT_SET_SIZEINFO, because no
		/// size field is defined for this record.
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
