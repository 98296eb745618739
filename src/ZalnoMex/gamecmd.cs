/*
 * Defines two message records that the TDR runtime turns into bytes and back, each holding a
 * zero-terminated text buffer, a count and up to 16 TSOTLVUNIT entries, with
 * TCMD_NOTIFY_SHOW_MESSAGE also carrying an Int32 id. The pack and unpack pairs use a compact
 * layout: a 4-byte length, the string bytes ending in one zero byte, the scalar fields, then only
 * the first nTLVNum units. The load methods read a fixed-width layout instead: the whole text
 * field, the scalars and all 16 units, with no length prefix. Each byte-array overload wraps the
 * buffer in a TdrWriteBuf or TdrReadBuf and delegates to the buffer overload, so nested records
 * can share one buffer and cursor. Every step returns the first non-success TdrError code and
 * stops there.
 */
using System;

namespace ZalnoMex {
    /// <summary>
    /// Record with a LENGTH_szBufMsg-byte text field, a message id and a list of TLV units whose
    /// used length is nTLVNum; the fields are public and are read and written directly by the
    /// methods below, so callers fill them before pack and read them after unpack or load.
    /// </summary>
    public class TCMD_NOTIFY_SHOW_MESSAGE : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable {
        /// <summary>
        /// Allocates the full 128-byte buffer and all 16 units up front, so construct and load can
        /// index every slot and pack can index up to nTLVNum without null checks.
        /// </summary>
        public TCMD_NOTIFY_SHOW_MESSAGE ()  {
            szBufMsg = new byte [128] ;
            astTLVInfo = new TSOTLVUNIT [16] ;
            for (int i = 0;i < 16;i++) {
                astTLVInfo[i] = new TSOTLVUNIT () ;
            }
        }

        /// <summary>
        /// Resets the scalars to zero and every unit to its own defaults, leaving szBufMsg
        /// untouched; it indexes 16 entries, so astTLVInfo must still hold at least 16, as the
        /// constructor and load leave it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            iMsgID = 0;
            nTLVNum = 0;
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
        /// Serializes into the first size bytes of buffer; buffer and usedSize are assigned only on
        /// success, so after an error usedSize keeps whatever the caller passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);

            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Writes the compact layout at the buffer's current position, so several records can be
        /// packed back to back into one TdrWriteBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means current and larger values are clamped down; with both constants
            // at 1, every cutVer becomes 1 here and is handed unchanged to each unit.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The string length is not known until its bytes are written, so four bytes are
            // reserved at begin1 and filled in afterwards.
            int begin1 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            int begin2 = destBuf.getUsedSize();            
            // cstrlen counts bytes before the first zero; at most 127 are allowed so the text plus
            // its terminator fits the 128-byte field that unpack and load also expect.
            int strlen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBufMsg);
            if (strlen >= 128) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString(szBufMsg, strlen);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // The terminator is written separately because writeCString is given only the counted
            // bytes; unpack rejects a string whose last byte is not zero.
            ret = destBuf.writeUInt8(0);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // The prefix counts text plus terminator: for "hi", cstrlen is 2, three bytes follow
            // begin2, and 3 is back-filled into the slot reserved at begin1.
            int dataLen = destBuf.getUsedSize() - begin2;
            ret = destBuf.writeUInt32((UInt32)dataLen, begin1);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = destBuf.writeInt32(iMsgID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = destBuf.writeInt16(nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // The count is checked against the 0..16 bound and the actual array length before any
            // unit is written; unpack applies the same 0..16 bound.
            if (0 > nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (astTLVInfo.Length < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first nTLVNum units go out; entries past that are ignored.
            for (int i = 0; i < nTLVNum; i++) {
                ret = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Upper bound on the packed size, returned as a fixed constant.
        /// </summary>
        public uint getMaxNetSize() {
            return 166858;
        }

        /// <summary>
        /// Decodes from the first size bytes; usedSize is set from the reader whether or not
        /// decoding succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads the compact layout written by pack, overwriting the public fields in place; on
        /// error, fields already read keep their new values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            UInt32 ccusedsize = 0;
            ret = srcBuf.readUInt32(ref ccusedsize);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // The declared length must fit in what remains of the input, so an oversized prefix
            // fails here before anything is allocated or read.
            if (ccusedsize > srcBuf.getLeftSize()) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            
            int strlen = (int)ccusedsize;
            // The buffer is only ever grown, and only up to LENGTH_szBufMsg: a shorter existing
            // array is replaced by one exactly strlen long, a longer one is reused, and a prefix
            // of 129 or more fails.
            if (strlen > szBufMsg.GetLength(0)) {
                if (strlen <= LENGTH_szBufMsg) {
                    szBufMsg = new byte[strlen];
                } else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A zero prefix leaves no room for the terminator and is rejected.
            if (1 > strlen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            // readCString takes the array by ref, so it goes through a local and is assigned back
            // to the field afterward.
            byte[] tmp_szBufMsg = szBufMsg;           
            ret = srcBuf.readCString(ref tmp_szBufMsg, strlen);
            szBufMsg = tmp_szBufMsg;
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // These two checks together require exactly one zero, at the end. With prefix 3, bytes
            // 'h','i',0 give cstrlen 2 plus 1, equal to 3, and pass; bytes 'h',0,0 end in zero but
            // give 1 plus 1, which differs from 3.
            if (szBufMsg[strlen-1] != 0x0) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int real_strlen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBufMsg) + 1;
            if (strlen != real_strlen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readInt32(ref iMsgID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // Same 0..16 bound as pack, checked before any unit is touched.
            if (0 > nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The array is replaced only when shorter than nTLVNum, with exactly nTLVNum fresh
            // units; a longer array is kept and entries beyond nTLVNum keep their earlier
            // contents.
            if (astTLVInfo.Length < nTLVNum) {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int j = 0; j < nTLVNum; j++) {
                    astTLVInfo[j] = new TSOTLVUNIT() ;
                }
            }

            for (int i = 0; i < nTLVNum; i++) {
                ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Same wrapping as unpack, but for the fixed-width layout; usedSize is set even on
        /// failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads the fixed-width layout: the full text field, iMsgID, nTLVNum, then all 16 units
        /// whatever nTLVNum says, so every record occupies the same number of bytes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            // disableEndian is called on the shared reader before any field is read, so every read
            // below, including those made by the units, runs with that setting.
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // All 128 bytes are read as one block whether or not they contain a zero, with no
            // terminator or length check afterward; a smaller array is replaced by one of
            // LENGTH_szBufMsg bytes first.
            int strlen = 128;
            if (szBufMsg.GetLength(0) < strlen) {
                szBufMsg = new byte[LENGTH_szBufMsg];
            }

            ret = srcBuf.readCString(ref szBufMsg, strlen);            
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iMsgID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // nTLVNum is stored as read with no range check here; pack, unpack and visualize are
            // the methods that check it.
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // Ensures 16 units exist before all of them are read.
            if (astTLVInfo.Length < 16) {
                astTLVInfo = new TSOTLVUNIT[16];

                for (int i = 0; i < 16; i++) {
                    astTLVInfo[i] = new TSOTLVUNIT() ;
                }
            }

            for (int i = 0; i < 16; i++) {
                ret = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Renders the record to text through a fresh TdrVisualBuf; buffer is assigned even when an
        /// error cut the output short.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);

            buffer = destBuf.getVisualBuf();
            return ret;
        }

        /// <summary>
        /// Prints each field with its bracketed name, then one header line per used unit followed
        /// by that unit's own fields.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator) {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            ret = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szBufMsg]", szBufMsg);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMsgID]", "{0:d}", iMsgID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // Same 0..16 bound as pack; the count has already been printed when this check fails.
            if (0 > nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for (int i = 0; i < nTLVNum; i++) {
                // Null slots are skipped, so the output may list fewer units than nTLVNum.
                if (astTLVInfo[i] == null) {
                    continue;
                }
                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

                // Nested units go one indent level deeper; a negative indent is passed through
                // unchanged rather than incremented.
                if (0 > indent) {
                    ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else {
                    ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Checks the buffer arguments, then returns whatever the reader overload returns.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
            return ret;
        }

        /// <summary>
        /// Always reports TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        /// <summary>
        /// Oldest and newest accepted version; pack, unpack and load clamp cutVer into this range
        /// or fail.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Zero-terminated bytes: pack writes up to the first zero, unpack may grow the array, load
        /// reads it as a fixed 128-byte block.
        /// </summary>
        public byte[] szBufMsg;
        public Int32 iMsgID;
        /// <summary>
        /// Number of used entries in astTLVInfo; pack, unpack and visualize require it to be within
        /// 0..16.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;
        /// <summary>
        /// Limit unpack enforces on the string prefix and the array size load allocates.
        /// </summary>
        public static readonly uint LENGTH_szBufMsg = 128;
    }

    /// <summary>
    /// Same scheme as TCMD_NOTIFY_SHOW_MESSAGE but without a message id and with a 98-byte text
    /// field, so its compact layout is length prefix, text, nTLVNum, then units.
    /// </summary>
    public class TCMD_REQUEST_EXIT : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable {
        /// <summary>
        /// Allocates the 98-byte buffer and 16 units, which construct and load index directly.
        /// </summary>
        public TCMD_REQUEST_EXIT ()  {
            szBufMsg = new byte [98] ;
            astTLVInfo = new TSOTLVUNIT [16] ;
            for (int i = 0;i < 16;i++) {
                astTLVInfo[i] = new TSOTLVUNIT () ;
            }
        }

        /// <summary>
        /// Zeroes only nTLVNum and resets every unit to its defaults; szBufMsg is left as it is.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            nTLVNum = 0;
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
        /// Only on success are buffer and usedSize assigned; on failure both keep their incoming
        /// values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);

            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Writes prefix, text and terminator, nTLVNum, then the first nTLVNum units, at the
        /// current write position.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            int begin1 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            int begin2 = destBuf.getUsedSize();            
            // Up to 97 bytes before the first zero are allowed; with the terminator that fills at
            // most the 98-byte field.
            int strlen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBufMsg);
            if (strlen >= 98) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString(szBufMsg, strlen);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = destBuf.writeUInt8(0);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // An empty string gives cstrlen 0, writes only the zero byte, and stores 1 in the
            // prefix.
            int dataLen = destBuf.getUsedSize() - begin2;
            ret = destBuf.writeUInt32((UInt32)dataLen, begin1);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // nTLVNum follows the text directly; there is no id field between them.
            ret = destBuf.writeInt16(nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            if (0 > nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // If astTLVInfo holds fewer than nTLVNum entries, packing fails instead of indexing
            // past the array.
            if (astTLVInfo.Length < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            for (int i = 0; i < nTLVNum; i++) {
                ret = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            return ret;
        }

        public uint getMaxNetSize() {
            return 166824;
        }

        /// <summary>
        /// usedSize reports how far the reader advanced, whether or not decoding succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Mirrors pack; fields are overwritten as they are read, so a failure leaves a partly
        /// updated record.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            UInt32 ccusedsize = 0;
            ret = srcBuf.readUInt32(ref ccusedsize);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            if (ccusedsize > srcBuf.getLeftSize()) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            
            // A prefix up to 98 is accepted; the array grows only if shorter than the prefix and
            // never shrinks.
            int strlen = (int)ccusedsize;
            if (strlen > szBufMsg.GetLength(0)) {
                if (strlen <= LENGTH_szBufMsg) {
                    szBufMsg = new byte[strlen];
                } else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A prefix of 0 cannot hold the terminator and is rejected.
            if (1 > strlen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            byte[] tmp_szBufMsg = szBufMsg;           
            ret = srcBuf.readCString(ref tmp_szBufMsg, strlen);
            szBufMsg = tmp_szBufMsg;
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // Rejects missing or early terminators: prefix 4 with 'a','b','c',0 passes, while
            // 'a',0,'c',0 fails because cstrlen plus 1 is 2.
            if (szBufMsg[strlen-1] != 0x0) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int real_strlen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBufMsg) + 1;
            if (strlen != real_strlen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            if (0 > nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Replaced only when too short for nTLVNum; surplus entries in a longer array keep
            // older contents.
            if (astTLVInfo.Length < nTLVNum) {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int j = 0; j < nTLVNum; j++) {
                    astTLVInfo[j] = new TSOTLVUNIT() ;
                }
            }

            for (int i = 0; i < nTLVNum; i++) {
                ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Fixed-width read: 98 text bytes, nTLVNum, then all 16 units regardless of nTLVNum, after
        /// turning off endian handling on the reader.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The text is read as a full 98-byte block with no terminator or length validation.
            int strlen = 98;
            if (szBufMsg.GetLength(0) < strlen) {
                szBufMsg = new byte[LENGTH_szBufMsg];
            }

            ret = srcBuf.readCString(ref szBufMsg, strlen);            
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            if (astTLVInfo.Length < 16) {
                astTLVInfo = new TSOTLVUNIT[16];

                for (int i = 0; i < 16; i++) {
                    astTLVInfo[i] = new TSOTLVUNIT() ;
                }
            }

            // All 16 units are loaded because the fixed layout always stores 16.
            for (int i = 0; i < 16; i++) {
                ret = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);

            buffer = destBuf.getVisualBuf();
            return ret;
        }

        /// <summary>
        /// Prints szBufMsg and nTLVNum, checks the count against 0..16, then each non-null used
        /// unit one indent level deeper unless indent is negative.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator) {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            ret = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szBufMsg]", szBufMsg);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            if (0 > nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for (int i = 0; i < nTLVNum; i++) {
                if (astTLVInfo[i] == null) {
                    continue;
                }
                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

                if (0 > indent) {
                    ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else {
                    ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Validates the buffer arguments, then defers to the reader overload.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
            return ret;
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        /// <summary>
        /// Both are 1, so every cutVer passed to this record's methods ends up treated as 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public byte[] szBufMsg;
        /// <summary>
        /// Count of used units; pack, unpack and visualize require 0..16.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;
        /// <summary>
        /// Limit for the unpacked string prefix and the array size load allocates.
        /// </summary>
        public static readonly uint LENGTH_szBufMsg = 98;
    }
}
