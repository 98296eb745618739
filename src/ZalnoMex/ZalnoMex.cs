/*
 * Defines three fixed-layout records that serialize themselves through the tsf4g_tdr_csharp buffer
 * types. For each operation a record has two overloads. One takes a byte array, checks it against
 * size, wraps it in a TdrWriteBuf or TdrReadBuf and delegates to the other, which works on that
 * buffer object. pack and unpack move fields in declaration order, and the two records that hold a
 * TSOTLVUNIT array move only the first nTLVNum entries, after checking that the count lies in 0 to
 * 16. load calls disableEndian on the buffer and, for those two records, reads all 16 entries
 * whatever the count. visualize renders the fields as text, and getSizeInfo always reports
 * TDR_ERR_HAVE_NOT_SET_SIZEINFO once the array check passes.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    /// <summary>
    /// Flat record of four signed bytes and one 16-bit count, with no nested entries. pack,
    /// readFields and visualize all handle the same five fields in the same order, so the byte
    /// order on the wire follows the order of the field list here.
    /// </summary>
    public class OneType : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public sbyte chTypeName;
        public sbyte chNStartPos;
        public sbyte chNEndPos;
        public sbyte chTypeLen;
        public short nTLVNum;

        /// <summary>
        /// BASEVERSION and CURRVERSION bound the cutVer that every pack, unpack and load overload
        /// accepts. Both are 1, so version 1 is the only layout these methods produce or read.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public OneType()
        {
        }

        /// <summary>
        /// Returns success without touching any field, so the fields keep the values they already
        /// hold.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        /// <summary>
        /// Byte-array entry point. It rejects a null or empty array and a size larger than the
        /// array, then packs through a TdrWriteBuf limited to size bytes. buffer and usedSize are
        /// written back only on success, so after a failure usedSize keeps the caller's earlier
        /// value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // buffer is a ref parameter, so the caller's reference is replaced by the array
                // that getBeginPtr returns.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            // A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION: 0 becomes 1 and
            // 5 becomes 1. The lower-bound check that follows then rejects anything below
            // BASEVERSION.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each write returns at the first error, so the fields written before a failing write
            // stay in destBuf.
            TdrError.ErrorType ret = destBuf.writeInt8(chTypeName);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeInt8(chNStartPos);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeInt8(chNEndPos);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeInt8(chTypeLen);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // nTLVNum is written last, as two bytes, so the packed form is 1+1+1+1+2 = 6 bytes,
            // which matches getMaxNetSize.
            return destBuf.writeInt16(nTLVNum);
        }

        /// <summary>
        /// Fixed size: four 1-byte fields plus one 2-byte field give 6.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 6;
        }

        /// <summary>
        /// Reads through a TdrReadBuf limited to size bytes. usedSize is set whether or not unpack
        /// succeeds, so after an error it shows how far reading got before the failing read.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // unpack and load share readFields because this record has no variable part. The two
            // differ only in that load calls disableEndian first.
            return readFields(ref srcBuf);
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // disableEndian is called before the version check, so it takes effect on srcBuf even
            // when this method returns TDR_ERR_CUTVER_TOO_SMALL.
            srcBuf.disableEndian();
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            return readFields(ref srcBuf);
        }

        /// <summary>
        /// Reads the fields in the order pack writes them, and each read fills its field directly.
        /// An error part way through therefore leaves the earlier fields updated and the later ones
        /// unchanged.
        /// </summary>
        private TdrError.ErrorType readFields(ref TdrReadBuf srcBuf)
        {
            TdrError.ErrorType ret = srcBuf.readInt8(ref chTypeName);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt8(ref chNStartPos);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt8(ref chNEndPos);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt8(ref chTypeLen);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return srcBuf.readInt16(ref nTLVNum);
        }

        /// <summary>
        /// Builds a fresh TdrVisualBuf and copies its text into buffer even when rendering fails,
        /// so a partial rendering is returned together with the error.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            // The four byte fields print as two-digit hex and nTLVNum prints as decimal. Rendering
            // stops at the first printVariable error.
            TdrError.ErrorType ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chTypeName]", "0x{0:x2}", new object[] { chTypeName });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNStartPos]", "0x{0:x2}", new object[] { chNStartPos });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNEndPos]", "0x{0:x2}", new object[] { chNEndPos });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chTypeLen]", "0x{0:x2}", new object[] { chTypeLen });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { nTLVNum });
        }

        /// <summary>
        /// After the array-length check, this delegates to the TdrReadBuf overload, which never
        /// computes a size. The result is therefore TDR_ERR_HAVE_NOT_SET_SIZEINFO, with sizeInfo
        /// left as passed.
        /// </summary>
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
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or setting sizeInfo.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }

    /// <summary>
    /// Record of one signed byte, a count and up to 16 TSOTLVUNIT entries. nTLVNum says how many
    /// entries pack and unpack move.
    /// </summary>
    public class TCMD_DEFAULT : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public sbyte chDefaultValue;
        public short nTLVNum;
        /// <summary>
        /// The constructor gives this array 16 entries. pack and unpack use only indices 0 to
        /// nTLVNum-1, while load fills all 16.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TCMD_DEFAULT()
        {
            // All 16 slots are created up front, so construct, pack and load can index any slot
            // below 16.
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Sets the two scalar fields to 0 and calls construct on each of the 16 entries, returning
        /// the first entry error. Because it indexes all 16 slots, astTLVInfo must still hold 16
        /// non-null entries.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            chDefaultValue = 0;
            nTLVNum = 0;
            for (int i = 0; i < 16; i++)
            {
                ret = astTLVInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The write buffer is limited to size bytes, not to the full array length.
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            TdrError.ErrorType ret = destBuf.writeInt8(chDefaultValue);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The count is written before it is range-checked. An out-of-range nTLVNum therefore
            // returns an error after 3 bytes are already in destBuf.
            ret = destBuf.writeInt16(nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // nTLVNum must lie in 0 to 16 and must not exceed the array length. For example,
            // nTLVNum 3 packs entries 0, 1 and 2 and leaves slots 3 to 15 out of the output.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Can fail only if astTLVInfo has been replaced by an array shorter than nTLVNum.
            if (astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < nTLVNum; i++)
            {
                // Each nested entry receives the cutVer after it has been normalized above.
                ret = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public uint getMaxNetSize()
        {
            // Fixed constant rather than a computed value. It is 27 less than
            // TCMD_REQUEST_BASE_INFO's 166750, which is the difference between that record's 28
            // bytes ahead of nTLVNum (seven ints) and this record's single byte.
            return 166723;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            // As in the other wrappers, usedSize reports the bytes consumed even when unpack
            // fails.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            TdrError.ErrorType ret = srcBuf.readInt8(ref chDefaultValue);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The same 0 to 16 range check as in pack is applied right after the count is read,
            // before any entry is read.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Grows the array only when it holds fewer than nTLVNum slots, which the 16-slot
            // constructor rules out unless the array was replaced. The new array has exactly
            // nTLVNum fresh entries.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Reads exactly nTLVNum entries. Slots beyond that keep whatever they held before, so
            // after a smaller count arrives the higher slots still carry older data.
            for (int i = 0; i < nTLVNum; i++)
            {
                ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Unlike unpack, load does not range-check nTLVNum and reads all 16 entries whatever
            // the count. The layout it expects is therefore fixed-length rather than sized by
            // nTLVNum.
            srcBuf.disableEndian();
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            TdrError.ErrorType ret = srcBuf.readInt8(ref chDefaultValue);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Makes sure 16 slots exist before the fixed 16-entry loop, replacing any shorter
            // array with 16 fresh entries.
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int i = 0; i < 16; i++)
            {
                // Each entry's load gets the same srcBuf, on which disableEndian has already been
                // called.
                ret = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            // Prints the byte field as hex and nTLVNum as decimal, then range-checks the count
            // before walking the entries. An out-of-range count therefore still appears in the
            // output before the error is returned.
            TdrError.ErrorType ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chDefaultValue]", "0x{0:x2}", new object[] { chDefaultValue });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { nTLVNum });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Null slots are skipped. Each non-null entry gets an indexed header line and then
            // renders itself one level deeper.
            for (int i = 0; i < nTLVNum; i++)
            {
                if (astTLVInfo[i] == null)
                {
                    continue;
                }
                ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                // A negative indent is kept as it is, while 0 or more goes one level deeper:
                // indent 0 gives 1, and indent -1 gives -1.
                int childIndent = (0 > indent) ? indent : indent + 1;
                ret = astTLVInfo[i].visualize(ref destBuf, childIndent, separator);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            // Same contract as OneType.getSizeInfo: after the array check the result is always
            // TDR_ERR_HAVE_NOT_SET_SIZEINFO.
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            return getSizeInfo(srcBuf, ref sizeInfo);
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }

    /// <summary>
    /// Record of an int, six reserved ints, a count and up to 16 TSOTLVUNIT entries. It follows the
    /// same count rules as TCMD_DEFAULT, with the seven ints placed ahead of nTLVNum.
    /// </summary>
    public class TCMD_REQUEST_BASE_INFO : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iUnVer;
        /// <summary>
        /// Pack, unpack, load and visualize all loop over a fixed count of 6, not over the array
        /// length, so this array must keep at least six elements.
        /// </summary>
        public int[] nReserved;
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TCMD_REQUEST_BASE_INFO()
        {
            // The constructor gives nReserved six zeroed ints and astTLVInfo 16 fresh entries.
            nReserved = new int[6];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Zeroes iUnVer and nTLVNum and constructs all 16 entries, stopping at the first entry
        /// error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            iUnVer = 0;
            nTLVNum = 0;
            for (int i = 0; i < 16; i++)
            {
                ret = astTLVInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The header is 4 bytes for iUnVer and 24 for the six nReserved ints, followed by 2
            // for nTLVNum. All of it is written before nTLVNum is range-checked.
            TdrError.ErrorType ret = destBuf.writeInt32(iUnVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            for (int i = 0; i < 6; i++)
            {
                ret = destBuf.writeInt32(nReserved[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            ret = destBuf.writeInt16(nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Same 0 to 16 and array-length checks as in TCMD_DEFAULT.pack. For example, nTLVNum
            // 16 packs every slot, and 17 returns TDR_ERR_REFER_SURPASS_COUNT after 30 bytes have
            // been written.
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
            for (int i = 0; i < nTLVNum; i++)
            {
                ret = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public uint getMaxNetSize()
        {
            return 166750;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads the fields in the order pack writes them, filling nReserved in place without
            // reallocating it.
            TdrError.ErrorType ret = srcBuf.readInt32(ref iUnVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            for (int i = 0; i < 6; i++)
            {
                ret = srcBuf.readInt32(ref nReserved[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The count is checked right after it is read and before any entry is read, so an
            // out-of-range value leaves astTLVInfo untouched.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Reallocates to exactly nTLVNum entries, and only if the current array is shorter.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int i = 0; i < nTLVNum; i++)
            {
                ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // disableEndian runs first. Then, as in TCMD_DEFAULT.load, all 16 entries are read
            // regardless of nTLVNum.
            srcBuf.disableEndian();
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            TdrError.ErrorType ret = srcBuf.readInt32(ref iUnVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            for (int i = 0; i < 6; i++)
            {
                ret = srcBuf.readInt32(ref nReserved[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // A shorter array is replaced by 16 fresh entries, so the fixed 16-entry loop below
            // can index every slot.
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int i = 0; i < 16; i++)
            {
                ret = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            // iUnVer prints as decimal. nReserved prints as an array header from printArray,
            // followed by the six values written through sprintf.
            TdrError.ErrorType ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iUnVer]", "{0:d}", new object[] { iUnVer });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 6L);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            for (int i = 0; i < 6; i++)
            {
                ret = destBuf.sprintf("{0:d}", new object[] { nReserved[i] });
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // One separator closes the whole nReserved line, rather than one per value.
            ret = destBuf.sprintf("{0}", new object[] { separator });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { nTLVNum });
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The range check runs after nTLVNum has been printed, as in TCMD_DEFAULT.visualize,
            // so a bad count shows in the text before the error.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < nTLVNum; i++)
            {
                if (astTLVInfo[i] == null)
                {
                    continue;
                }
                ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                // Same indent rule as TCMD_DEFAULT: a negative indent stays as it is, otherwise
                // the child goes one level deeper.
                int childIndent = (0 > indent) ? indent : indent + 1;
                ret = astTLVInfo[i].visualize(ref destBuf, childIndent, separator);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            // Same contract as the other getSizeInfo overloads: after the array check the result
            // is always TDR_ERR_HAVE_NOT_SET_SIZEINFO.
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            return getSizeInfo(srcBuf, ref sizeInfo);
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
