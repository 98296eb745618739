/*
 * Serializes a force-quit notification: a nul-terminated message of at most 200 bytes, a 32-bit
 * reason code, a count and up to 16 TSOTLVUNIT entries. There are two layouts. load reads a
 * fixed-width layout with the whole 200-byte string and all 16 units. pack and unpack use a 4-byte
 * length prefix before the string and carry only the first nTLVNum units. Each byte-array overload
 * checks the buffer, wraps it in a TdrReadBuf or TdrWriteBuf and hands off to the buffer overload,
 * and visualize renders the same fields as indented text. Every step stops at the first
 * non-success TdrError code; fields already read keep their new values.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex {
    public class TCMD_NOTIFY_FORCEQUIT : tsf4g_csharp_interface, IPackable, IUnpackable {
        /// <summary>
        /// Nul-terminated message bytes. pack accepts at most 199 characters plus the terminator,
        /// and unpack may replace the array with a larger one of up to LENGTH_szBufMsg bytes.
        /// </summary>
        public byte[] szBufMsg;
        public int iReason;
        /// <summary>
        /// Number of astTLVInfo entries that pack, unpack and visualize process. Those methods
        /// reject values outside 0 to 16 with an error.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;
        /// <summary>
        /// Allocates the full 200 bytes and all 16 units up front, because load and construct index
        /// every one of the 16 slots without checking.
        /// </summary>
        public TCMD_NOTIFY_FORCEQUIT() {
            this.szBufMsg = new byte[200];
            this.astTLVInfo = new TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++) {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Resets iReason and nTLVNum to zero and reconstructs all 16 units, returning at the first
        /// unit that fails. szBufMsg keeps whatever bytes it already held.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType noError = TdrError.ErrorType.TDR_NO_ERROR;
            this.iReason = 0;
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
        /// The byte-array check is the only work done here. The overload it calls always returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo.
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
            return 166930;
        }

        /// <summary>
        /// usedSize is set even when loading fails, so it then reports how far the reader got
        /// before the error.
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
            // Only the load path calls this; unpack never does. load also expects the fixed-width
            // layout, so data written by pack must be read back with unpack.
            srcBuf.disableEndian();
            TdrError.ErrorType noError = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION becomes 1. With both version constants at 1,
            // every call continues with cutVer 1, so the BASEVERSION check below only matters if
            // BASEVERSION is raised.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = 1;
            }
            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            int num = 200;
            // szBufMsg is public and may have been swapped for a shorter array. The read below
            // needs room for all 200 bytes.
            if (this.szBufMsg.GetLength(0) < num) {
                this.szBufMsg = new byte[LENGTH_szBufMsg];
            }
            // Reads a fixed 200-byte field regardless of where the terminator sits.
            noError = srcBuf.readCString(ref this.szBufMsg, num);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            noError = srcBuf.readInt32(ref this.iReason);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            noError = srcBuf.readInt16(ref this.nTLVNum);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            if (this.astTLVInfo.Length < 0x10) {
                this.astTLVInfo = new TSOTLVUNIT[0x10];
                for (int i = 0; i < 0x10; i++) {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Unlike unpack, all 16 units are read whatever value nTLVNum holds.
            for (int j = 0; j < 0x10; j++) {
                noError = this.astTLVInfo[j].load(ref srcBuf, cutVer);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            return noError;
        }

        /// <summary>
        /// On success the caller's buffer reference is replaced by the write buffer's start and
        /// usedSize is set. On failure neither is updated.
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
            // Remembers where the 4-byte length prefix goes and reserves it now. The prefix is
            // patched once the string's size is known.
            int usedSize = destBuf.getUsedSize();
            error = destBuf.reserve(4);
            if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
            int num3 = destBuf.getUsedSize();
            int num4 = TdrTypeUtil.cstrlen(this.szBufMsg);
            // A length of 200 or more leaves no room for the terminator within the 200-byte field.
            if (num4 >= 200) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            error = destBuf.writeCString(this.szBufMsg, num4);
            if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
            // writeCString is given only the character count, so the terminating zero is written
            // separately and counted in the prefix.
            error = destBuf.writeUInt8(0);
            if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
            // Prefix = characters plus terminator. For "abc", num4 is 3, one zero byte follows, so
            // num5 is 4 and the value 4 is written back at the reserved offset.
            int num5 = destBuf.getUsedSize() - num3;
            error = destBuf.writeUInt32((uint)num5, usedSize);
            if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
            error = destBuf.writeInt32(this.iReason);
            if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
            error = destBuf.writeInt16(this.nTLVNum);
            if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
            // The count is range-checked only after it has been written. On these errors the count
            // already sits in destBuf, with no units after it.
            if (this.nTLVNum < 0) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.astTLVInfo.Length < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first nTLVNum entries are written. The remaining slots up to 16 are not
            // emitted.
            for (int i = 0; i < this.nTLVNum; i++) {
                error = this.astTLVInfo[i].pack(ref destBuf, cutVer);
                if (error != TdrError.ErrorType.TDR_NO_ERROR) {
                    return error;
                }
            }
            return error;
        }

        /// <summary>
        /// As with load, usedSize is assigned even after a failure.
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
            uint num = 0;
            // The 4-byte length prefix written by pack, counting the terminator.
            noError = srcBuf.readUInt32(ref num);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            // Rejects a prefix that claims more bytes than remain, before any allocation.
            if (num > srcBuf.getLeftSize()) {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // Grows szBufMsg to exactly num bytes when needed, but never beyond LENGTH_szBufMsg. A
            // smaller num reuses the existing array and leaves its tail bytes as they were.
            if (num > this.szBufMsg.GetLength(0)) {
                if (num > LENGTH_szBufMsg) {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                this.szBufMsg = new byte[num];
            }
            // A prefix of 0 is refused here, since even an empty string needs its terminator byte.
            if (1L > num) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            noError = srcBuf.readCString(ref this.szBufMsg, (int)num);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            // The last byte counted by the prefix must be the terminator.
            if (this.szBufMsg[(int)num - 1] != 0) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Rejects embedded zeros. For prefix 4 with bytes 'a',0,'c',0, cstrlen gives 1, so
            // num2 is 2, which is not 4, and TDR_ERR_STR_LEN_CONFLICT is returned.
            int num2 = TdrTypeUtil.cstrlen(this.szBufMsg) + 1;
            if (num != num2) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            noError = srcBuf.readInt32(ref this.iReason);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            noError = srcBuf.readInt16(ref this.nTLVNum);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            if (this.nTLVNum < 0) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is only ever grown, to exactly nTLVNum slots. A longer existing array
            // keeps its extra units untouched.
            if (this.astTLVInfo.Length < this.nTLVNum) {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++) {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Reads exactly nTLVNum units, matching what pack wrote.
            for (int j = 0; j < this.nTLVNum; j++) {
                noError = this.astTLVInfo[j].unpack(ref srcBuf, cutVer);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            return noError;
        }

        /// <summary>
        /// The collected text is handed back even when rendering fails partway, so buffer may hold
        /// a partial dump.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType noError = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return noError;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator) {
            TdrError.ErrorType noError = TdrError.ErrorType.TDR_NO_ERROR;
            noError = TdrBufUtil.printString(ref destBuf, indent, separator, "[szBufMsg]", this.szBufMsg);
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            noError = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iReason]", "{0:d}", new object[] { this.iReason });
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            noError = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { this.nTLVNum });
            if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                return noError;
            }
            // Same 0 to 16 bounds as pack and unpack. The fields above are already printed when
            // this check fails.
            if (this.nTLVNum < 0) {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum) {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < this.nTLVNum; i++) {
                // Null slots, which are possible because astTLVInfo is public, are skipped without
                // an index line.
                if (this.astTLVInfo[i] == null) {
                    continue;
                }
                noError = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
                // A negative indent is passed through unchanged rather than deepened; otherwise
                // each unit nests one level deeper than its index line.
                if (indent < 0) {
                    noError = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
                } else {
                    noError = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (noError != TdrError.ErrorType.TDR_NO_ERROR) {
                    return noError;
                }
            }
            return noError;
        }

        /// <summary>
        /// Both versions at 1 mean cutVer always normalizes to 1 in load, pack and unpack.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szBufMsg = 200;
    }
}
