/*
 * Serializes a round display notification: 4 int counts, 116 int card values, a count and up to 16
 * TSOTLVUNIT entries. The two int arrays are fixed width in every layout, so only the TLV tail
 * varies. load reads all 16 units after calling disableEndian, while pack and unpack carry only
 * the first nTLVNum units. The byte-array overloads check the buffer and wrap it in a reader or
 * writer before delegating, and visualize prints both arrays as value lists followed by the units.
 * Each method returns at the first non-success TdrError code, keeping any values already read.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex {
    public class TCMD_NOTIFY_SHOW_CURROUND : tsf4g_csharp_interface, IPackable, IUnpackable {
        /// <summary>
        /// Must hold at least 4 elements: load, pack, unpack and visualize index slots 0 to 3
        /// without checking length, and none of them reallocates it.
        /// </summary>
        public int[] nCount;
        /// <summary>
        /// Must hold at least 116 (0x74) elements for the same reason. Together the two arrays make
        /// 120 int32 values, 480 bytes, at the start of every layout.
        /// </summary>
        public int[] cards;
        /// <summary>
        /// Number of astTLVInfo entries that pack, unpack and visualize process. It must be 0 to 16
        /// or those methods return an error.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;
        /// <summary>
        /// Preallocates both int arrays and all 16 units, since load and construct touch every
        /// slot.
        /// </summary>
        public TCMD_NOTIFY_SHOW_CURROUND() {
            this.nCount = new int[4];
            this.cards = new int[0x74];
            this.astTLVInfo = new TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++) {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Clears only nTLVNum and reconstructs each of the 16 units, stopping at the first
        /// failure. nCount and cards keep their current values.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType noError = TdrError.ErrorType.TDR_NO_ERROR;
            this.nTLVNum = 0;
            for (int i = 0; i < 0x10; i++) {
                noError = this.astTLVInfo[i].construct();
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            return noError;
        }

        /// <summary>
        /// Only the buffer check has an effect. The overload called always returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unset.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf buf = new TdrReadBuf(ref buffer, size);
            return this.getSizeInfo(buf, ref sizeInfo);
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo) {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        public uint getMaxNetSize() {
            return 167202;
        }

        /// <summary>
        /// usedSize is assigned even if loading fails, showing how many bytes were consumed before
        /// the error.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((buffer == null) || ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType error = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            // Only load calls this. Its layout also always includes all 16 units, so it cannot
            // read what pack writes when nTLVNum is below 16.
            srcBuf.disableEndian();
            TdrError.ErrorType noError = TdrError.ErrorType.TDR_NO_ERROR;
            // cutVer 0 or anything above CURRVERSION becomes 1. With both constants at 1 the
            // BASEVERSION check cannot fail as things stand.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = 1;
            }
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Values are read into the existing arrays in place; there is no count on the wire for
            // either array.
            for (int i = 0; i < 4; i++) {
                noError = srcBuf.readInt32(ref this.nCount[i]);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            for (int j = 0; j < 0x74; j++) {
                noError = srcBuf.readInt32(ref this.cards[j]);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            noError = srcBuf.readInt16(ref this.nTLVNum);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            // Restores a full 16-slot array if a caller replaced astTLVInfo with a shorter one,
            // because the loop below loads every slot.
            if (this.astTLVInfo.Length < 0x10) {
                this.astTLVInfo = new TSOTLVUNIT[0x10];
                for (int k = 0; k < 0x10; k++) {
                    this.astTLVInfo[k] = new TSOTLVUNIT();
                }
            }
            // All 16 units are read regardless of nTLVNum.
            for (int m = 0; m < 0x10; m++) {
                noError = this.astTLVInfo[m].load(ref srcBuf, cutVer);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            return noError;
        }

        /// <summary>
        /// The caller's buffer and usedSize change only on success; on failure both keep their old
        /// values.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((buffer == null) || ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType error = this.pack(ref destBuf, cutVer);
            if (error == TdrError.ErrorType.TDR_NO_ERROR) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return error;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = 1;
            }
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Both arrays are written in full, 4 then 116 values, with no length prefix, so unpack
            // must see the same fixed counts.
            for (int i = 0; i < 4; i++) {
                error = destBuf.writeInt32(this.nCount[i]);
                if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                    return error;
                }
            }
            for (int j = 0; j < 0x74; j++) {
                error = destBuf.writeInt32(this.cards[j]);
                if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                    return error;
                }
            }
            error = destBuf.writeInt16(this.nTLVNum);
            if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
            // The range checks run after the count is already written, so a bad nTLVNum leaves the
            // count in destBuf with no units after it.
            if (this.nTLVNum < 0) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // A count above the array's length is refused here instead of indexing past the end
            // below.
            if (this.astTLVInfo.Length < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first nTLVNum units are emitted.
            for (int k = 0; k < this.nTLVNum; k++) {
                error = this.astTLVInfo[k].pack(ref destBuf, cutVer);
                if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                    return error;
                }
            }
            return error;
        }

        /// <summary>
        /// usedSize is assigned even on failure.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((buffer == null) || ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType error = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType noError = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = 1;
            }
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Mirrors pack: 4 then 116 int32 values with no prefix, read into the existing arrays.
            for (int i = 0; i < 4; i++) {
                noError = srcBuf.readInt32(ref this.nCount[i]);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            for (int j = 0; j < 0x74; j++) {
                noError = srcBuf.readInt32(ref this.cards[j]);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            noError = srcBuf.readInt16(ref this.nTLVNum);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            // The same 0 to 16 bounds as pack are enforced before any unit is read.
            if (this.nTLVNum < 0) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Grows the array to exactly nTLVNum slots when it is too short. A longer array keeps
            // its spare units as they were.
            if (this.astTLVInfo.Length < this.nTLVNum) {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int k = 0; k < this.nTLVNum; k++) {
                    this.astTLVInfo[k] = new TSOTLVUNIT();
                }
            }
            // Reads exactly nTLVNum units, matching pack.
            for (int m = 0; m < this.nTLVNum; m++) {
                noError = this.astTLVInfo[m].unpack(ref srcBuf, cutVer);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            return noError;
        }

        /// <summary>
        /// The text is returned even if rendering stops on an error, so it may be partial.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType noError = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return noError;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator) {
            TdrError.ErrorType noError = TdrError.ErrorType.TDR_NO_ERROR;
            // printArray writes the [nCount] label with the element count 4. The values then
            // follow one sprintf each, and a final separator closes the list.
            noError = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nCount]", 4L);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            for (int i = 0; i < 4; i++) {
                noError = destBuf.sprintf("{0:d}", new object[] { this.nCount[i] });
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            noError = destBuf.sprintf("{0}", new object[] { separator });
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            // The same pattern for cards, with 116 matching the 0x74 loop bound below. Changing
            // one without the other would mislabel the output.
            noError = TdrBufUtil.printArray(ref destBuf, indent, separator, "[cards]", 116L);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            for (int j = 0; j < 0x74; j++) {
                noError = destBuf.sprintf("{0:d}", new object[] { this.cards[j] });
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            noError = destBuf.sprintf("{0}", new object[] { separator });
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            noError = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { this.nTLVNum });
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            // Range check matching pack and unpack. The arrays and count are already printed when
            // it fails.
            if (this.nTLVNum < 0) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int k = 0; k < this.nTLVNum; k++) {
                // Null entries, possible since astTLVInfo is public, are skipped entirely.
                if (this.astTLVInfo[k] == null) {
                    continue;
                }
                noError = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", k, true);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
                // A negative indent is kept as is; otherwise each unit prints one level deeper
                // than its index line.
                if (indent < 0) {
                    noError = this.astTLVInfo[k].visualize(ref destBuf, indent, separator);
                } else {
                    noError = this.astTLVInfo[k].visualize(ref destBuf, indent + 1, separator);
                }
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            return noError;
        }

        /// <summary>
        /// Both at 1, so every cutVer normalizes to 1 and the BASEVERSION check is currently never
        /// triggered.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
    }
}
