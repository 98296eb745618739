/*
 * Serializes a fixed set of round values (scalars plus five four-slot arrays) to and from the TDR
 * binary buffers of tsf4g_tdr_csharp, and renders them as text. pack writes the fields in a fixed
 * order to a TdrWriteBuf. unpack and load read them back in that same order from a TdrReadBuf;
 * load first turns off the buffer's endian handling. The byte[] overloads check the buffer, wrap
 * it and delegate to the buffer overloads. All of them share one version clamp and stop at the
 * first error the buffer reports, so the wire layout lives in three copies of the same field
 * sequence that must change together.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex {
    public class TSmallRoundRecord : tsf4g_csharp_interface, IPackable, IUnpackable {
        /// <summary>
        /// Both versions are 1, so after the clamp in pack, unpack and load any cutVer becomes 1,
        /// and no field is written or read conditionally on version.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Fields are public and read or written in place through ref by unpack and load, so a
        /// failed read can leave them partly overwritten: the ones before the failing field hold
        /// new values and the rest keep old ones.
        /// </summary>
        public uint dwOwnerUin = new uint();
        public sbyte chCurRoundBanker = new sbyte();
        public sbyte chNextRoundBanker = new sbyte();
        public sbyte chNextRoundBankerTrump = new sbyte();
        public sbyte chNextRoundNonBankerTrump = new sbyte();
        public short nScoreRangeStart = new short();
        public short nScoreRangeEnd = new short();
        public short nPublicRatio = new short();
        public int iScoreToBean = new int();
        public uint dwEndTime = new uint();
        public short nBeneathScore = new short();
        public short nBeneathRatio = new short();
        public short nScoreRatio = new short();
        /// <summary>
        /// The four arrays below and szAccountType are walked with fixed bounds 0..3 in every
        /// method, so each must keep at least four elements; a shorter array assigned from outside
        /// makes pack, unpack, load or visualize throw IndexOutOfRangeException, and elements past
        /// index 3 are ignored.
        /// </summary>
        public short[] PlayerRatio = new short[4];
        public int[] Score = new int[4];
        public int[] Reason = new int[4];
        public uint[] Uin = new uint[4];
        public sbyte[] szAccountType = new sbyte[4];
        /// <summary>
        /// Does nothing but report success; the field initializers already leave every scalar at
        /// zero and every array as four zeros.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Rejects a null or empty buffer, or a size larger than the array, before anything is
        /// written. A size below the array length is accepted and caps how far TdrWriteBuf may
        /// write.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            // Only on success are buffer and usedSize replaced; on any error both ref arguments
            // keep the values the caller passed in.
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
                // buffer is reassigned from the write buffer's begin pointer rather than assumed
                // to be the same array, so callers should use the returned reference.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        /// <summary>
        /// Writes each field once, in declaration order, and returns the first non-success code
        /// from the write buffer. Bytes already written before a failure stay in the buffer, and
        /// the used size is not rolled back.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means "current", and anything newer than this type knows is clamped
            // down. For example, cutVer 0 or 7 becomes 1, and cutVer 1 stays 1.
            if ((cutVer == 0) || (cutVer > TSmallRoundRecord.CURRVERSION)) {
                cutVer = TSmallRoundRecord.CURRVERSION;
            }
            // Guards versions older than BASEVERSION; with both constants at 1, the clamp above
            // always leaves cutVer at 1 before this test.
            if (cutVer < TSmallRoundRecord.BASEVERSION) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Byte order on the wire is set by this sequence: 4-byte owner id, four 1-byte values,
            // three 2-byte values, a 4-byte and a 4-byte value, three more 2-byte values, then the
            // arrays. unpack and load must read in exactly this order.
            ret = destBuf.writeUInt32(this.dwOwnerUin);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt8(this.chCurRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt8(this.chNextRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt8(this.chNextRoundBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt8(this.chNextRoundNonBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt16(this.nScoreRangeStart);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt16(this.nScoreRangeEnd);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt16(this.nPublicRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt32(this.iScoreToBean);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeUInt32(this.dwEndTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt16(this.nBeneathScore);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt16(this.nBeneathRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = destBuf.writeInt16(this.nScoreRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            // Arrays are written as flat runs with no count prefix, four elements each, because
            // their length is fixed at four on both sides.
            for (int i = 0; i < 4; i++) {
                ret = destBuf.writeInt16(this.PlayerRatio[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = destBuf.writeInt32(this.Score[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = destBuf.writeInt32(this.Reason[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = destBuf.writeUInt32(this.Uin[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            // The last four bytes of the record; after this loop 88 bytes have been written on
            // success.
            for (int i = 0; i < 4; i++) {
                ret = destBuf.writeInt8(this.szAccountType[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            return ret;
        }
        /// <summary>
        /// Fixed upper bound of the packed size, summed from the layout: 4 + 4×1 + 3×2 + 4 + 4 +
        /// 3×2 = 28 for the scalars, plus 4×2 + 4×4 + 4×4 + 4×4 + 4×1 = 60 for the arrays, giving
        /// 88. It must be updated if a field is added or resized.
        /// </summary>
        public uint getMaxNetSize() {
            return 88;
        }
        /// <summary>
        /// Same buffer checks as pack. The parsed values go straight into this object's fields
        /// rather than into a new instance.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpack fails, so after an error it reports how far the
            // reader got, not a full record.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        /// <summary>
        /// Mirror of pack: reads fields in the same order and widths, after the same version clamp.
        /// It stops at the first read error, such as too few bytes, and leaves later fields
        /// untouched.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > TSmallRoundRecord.CURRVERSION)) {
                cutVer = TSmallRoundRecord.CURRVERSION;
            }
            if (cutVer < TSmallRoundRecord.BASEVERSION) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Each read goes through ref directly into the field. With fewer than 88 bytes
            // available, the fields read before the short read are already updated when the error
            // returns.
            ret = srcBuf.readUInt32(ref this.dwOwnerUin);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chCurRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chNextRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chNextRoundBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chNextRoundNonBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nScoreRangeStart);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nScoreRangeEnd);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nPublicRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt32(ref this.iScoreToBean);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwEndTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nBeneathScore);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nBeneathRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nScoreRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            // Array elements are read through ref into the existing arrays, so those arrays must
            // already exist with four slots; unpack does not allocate them.
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt16(ref this.PlayerRatio[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt32(ref this.Score[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt32(ref this.Reason[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readUInt32(ref this.Uin[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt8(ref this.szAccountType[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same checks and wrapping as the byte[] unpack; the only difference lies in the buffer
        /// overload it calls.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
            // As with unpack, usedSize is written whether or not load succeeded.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        /// <summary>
        /// Reads the same 88-byte layout as unpack, but switches off the read buffer's endian
        /// handling first, so a byte stream made by pack and one meant for load are not
        /// interchangeable unless the library's two modes agree.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            // Called on the caller's TdrReadBuf and not restored afterwards, so a buffer reused
            // after load keeps endian handling disabled.
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > TSmallRoundRecord.CURRVERSION)) {
                cutVer = TSmallRoundRecord.CURRVERSION;
            }
            if (cutVer < TSmallRoundRecord.BASEVERSION) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readUInt32(ref this.dwOwnerUin);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chCurRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chNextRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chNextRoundBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chNextRoundNonBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nScoreRangeStart);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nScoreRangeEnd);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nPublicRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt32(ref this.iScoreToBean);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwEndTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nBeneathScore);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nBeneathRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nScoreRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt16(ref this.PlayerRatio[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt32(ref this.Score[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt32(ref this.Reason[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readUInt32(ref this.Uin[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            for (int i = 0; i < 4; i++) {
                ret = srcBuf.readInt8(ref this.szAccountType[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds the text in a fresh TdrVisualBuf and hands back its content. buffer is assigned
        /// even when rendering stopped early, so on error it holds the partial text.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType ret = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }
        /// <summary>
        /// Emits one labelled entry per field in the same order as the wire layout, and returns the
        /// first failing code from the formatter.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Unsigned and signed integers use decimal "{0:d}". The 1-byte fields below use
            // "0x{0:x2}", so they show as two hex digits.
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwOwnerUin]", "{0:d}", this.dwOwnerUin);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            // For sbyte, .NET hex formatting uses the value's own width, so a value of -1 prints
            // as 0xff rather than a sign.
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chCurRoundBanker]", "0x{0:x2}", this.chCurRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNextRoundBanker]", "0x{0:x2}", this.chNextRoundBanker);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNextRoundBankerTrump]", "0x{0:x2}", this.chNextRoundBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNextRoundNonBankerTrump]", "0x{0:x2}", this.chNextRoundNonBankerTrump);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreRangeStart]", "{0:d}", this.nScoreRangeStart);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreRangeEnd]", "{0:d}", this.nScoreRangeEnd);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nPublicRatio]", "{0:d}", this.nPublicRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreToBean]", "{0:d}", this.iScoreToBean);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwEndTime]", "{0:d}", this.dwEndTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBeneathScore]", "{0:d}", this.nBeneathScore);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBeneathRatio]", "{0:d}", this.nBeneathRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreRatio]", "{0:d}", this.nScoreRatio);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            // Each array is printed as a header from printArray carrying the label and the count
            // 4, followed by the four elements written straight after it with sprintf.
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[PlayerRatio]", 4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            for (int i = 0; i < 4; i++) {
                ret = destBuf.sprintf("{0:d}", this.PlayerRatio[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            // One separator closes each array's element run; the scalar entries get theirs from
            // printVariable.
            ret = destBuf.sprintf("{0}", separator);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Score]", 4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            for (int i = 0; i < 4; i++) {
                ret = destBuf.sprintf("{0:d}", this.Score[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            ret = destBuf.sprintf("{0}", separator);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Reason]", 4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            for (int i = 0; i < 4; i++) {
                ret = destBuf.sprintf("{0:d}", this.Reason[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            ret = destBuf.sprintf("{0}", separator);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Uin]", 4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            for (int i = 0; i < 4; i++) {
                ret = destBuf.sprintf("{0:d}", this.Uin[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            ret = destBuf.sprintf("{0}", separator);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szAccountType]", 4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            for (int i = 0; i < 4; i++) {
                // szAccountType elements use the same two-digit hex format as the 1-byte scalars,
                // rather than decimal like the other arrays.
                ret = destBuf.sprintf("0x{0:x2}", this.szAccountType[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            ret = destBuf.sprintf("{0}", separator);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Returns the buffer-parameter error for a null, empty or too-short buffer before reaching
        /// the size lookup. Otherwise the result is whatever the TdrReadBuf overload returns.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.getSizeInfo(srcBuf, ref sizeInfo);
            return ret;
        }
        /// <summary>
        /// No size field is declared for this type, so this always returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged; callers needing the length
        /// can use the fixed 88 from getMaxNetSize.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo) {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
