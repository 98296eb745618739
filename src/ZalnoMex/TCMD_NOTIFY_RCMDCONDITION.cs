/*
 * Converts three 32-bit integers and a counted list of up to 16 TSOTLVUNIT entries to and from TDR
 * buffers, and renders them as text. pack and unpack handle the fields in one fixed order:
 * iBWinner, iNContinuousWinCnt, iNInterval, nTLVNum, then the first nTLVNum array entries. The two
 * must stay in step with each other and with whatever reads or writes the bytes on the other side.
 * load reads the same leading fields with endian conversion disabled, then reads 16 entries
 * whatever nTLVNum says. pack, unpack and load each have a byte-array overload that checks the
 * array, wraps it in a TdrWriteBuf or TdrReadBuf and delegates to the buffer overload, where
 * cutVer is clamped before any data is touched.
 */
namespace ZalnoMex
{
    public class TCMD_NOTIFY_RCMDCONDITION : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Lowest cutVer the buffer overloads accept after clamping. BASEVERSION and CURRVERSION
        /// are both 1, so clamping turns every cutVer into 1 and the TDR_ERR_CUTVER_TOO_SMALL
        /// branch cannot be reached unless one of them changes.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public int iBWinner;
        public int iNContinuousWinCnt;
        public int iNInterval;
        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, before building a write
        /// buffer limited to size. buffer and usedSize are assigned only when packing succeeds, so
        /// after an error usedSize still holds whatever the caller passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.pack(ref destBuf, cutVer);
            if (errorType == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Returns the writer's array and its byte count; with nTLVNum 0 that count is 4 +
                // 4 + 4 + 2 = 14 (three Int32 values and one Int16).
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return errorType;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means the current version, and anything above CURRVERSION is lowered
            // to it, so both 0 and 7 end up as 1.
            if ((cutVer == 0) || (ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.CURRVERSION < cutVer))
            {
                cutVer = ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.CURRVERSION;
            }
            if (ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = destBuf.writeInt32(this.iBWinner);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = destBuf.writeInt32(this.iNContinuousWinCnt);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = destBuf.writeInt32(this.iNInterval);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The count is written before the range checks below, so a failure there returns with
            // the leading fields already in destBuf.
            errorType = destBuf.writeInt16(this.nTLVNum);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // nTLVNum must lie in 0..16 and must not exceed the array length. Only the first
            // nTLVNum entries are packed, so nTLVNum 3 writes astTLVInfo[0], [1] and [2] and
            // ignores the other slots.
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < this.nTLVNum; i++)
            {
                errorType = this.astTLVInfo[i].pack(ref destBuf, cutVer);
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// Unlike pack, usedSize is set even when reading fails, reporting how many bytes the
        /// reader had consumed when it stopped.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return errorType;
        }

        /// <summary>
        /// Reads fields in exactly the order pack writes them. Each entry is unpacked in place into
        /// the existing TSOTLVUNIT objects.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.CURRVERSION < cutVer))
            {
                cutVer = ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.CURRVERSION;
            }
            if (ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = srcBuf.readInt32(ref this.iBWinner);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNContinuousWinCnt);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNInterval);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt16(ref this.nTLVNum);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is replaced only when it is shorter than nTLVNum. A longer array is
            // reused, so slots at or beyond nTLVNum keep whatever they held before this call.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new ZalnoMex.TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++)
                {
                    this.astTLVInfo[i] = new ZalnoMex.TSOTLVUNIT();
                }
            }
            for (int j = 0; j < this.nTLVNum; j++)
            {
                errorType = this.astTLVInfo[j].unpack(ref srcBuf, cutVer);
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return errorType;
        }

        /// <summary>
        /// load reads the same leading fields as unpack but treats the list as a fixed block of 16
        /// entries rather than a counted one.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // Turns endian conversion off on srcBuf before any field is read; the nested
            // TSOTLVUNIT loads read through the same srcBuf.
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.CURRVERSION < cutVer))
            {
                cutVer = ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.CURRVERSION;
            }
            if (ZalnoMex.TCMD_NOTIFY_RCMDCONDITION.BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = srcBuf.readInt32(ref this.iBWinner);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNContinuousWinCnt);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNInterval);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt16(ref this.nTLVNum);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // nTLVNum is not range-checked here. The code makes sure 16 slots exist and then loads
            // all 16, so the input must contain every entry even when nTLVNum is smaller.
            if (this.astTLVInfo.Length < 0x10)
            {
                this.astTLVInfo = new ZalnoMex.TSOTLVUNIT[0x10];
                for (int i = 0; i < 0x10; i++)
                {
                    this.astTLVInfo[i] = new ZalnoMex.TSOTLVUNIT();
                }
            }
            for (int j = 0; j < 0x10; j++)
            {
                errorType = this.astTLVInfo[j].load(ref srcBuf, cutVer);
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// Builds the text in a fresh TdrVisualBuf and copies it out even when an error stops the
        /// output partway, so buffer can end up with partial text.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return errorType;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBWinner]", "{0:d}", new object[] { this.iBWinner });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNContinuousWinCnt]", "{0:d}", new object[] { this.iNContinuousWinCnt });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNInterval]", "{0:d}", new object[] { this.iNInterval });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { this.nTLVNum });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The range checks run only after nTLVNum has been printed. After that, only indices
            // below nTLVNum are printed, and null slots are skipped instead of causing a failure.
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < this.nTLVNum; i++)
            {
                if (this.astTLVInfo[i] != null)
                {
                    errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                    if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    // A negative indent is passed to the child unchanged. Otherwise each nesting
                    // level adds one, so entries under indent 2 print at indent 3.
                    if (0 > indent)
                    {
                        errorType = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        errorType = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
            }
            return errorType;
        }

        /// <summary>
        /// Zeros the integers and nTLVNum and re-initialises all 16 array slots, whatever nTLVNum
        /// was. It needs astTLVInfo to hold at least 16 non-null entries, as the constructor
        /// provides.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            this.iBWinner = 0;
            this.iNContinuousWinCnt = 0;
            this.iNInterval = 0;
            this.nTLVNum = 0;
            for (int i = 0; i < 0x10; i++)
            {
                errorType = this.astTLVInfo[i].construct();
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// Returns a fixed constant that does not depend on the current field values.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 0x28B4E;
        }

        /// <summary>
        /// Validates the array and delegates, but the delegate never yields a size, so this returns
        /// either a buffer-parameter error or TDR_ERR_HAVE_NOT_SET_SIZEINFO.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (buffer.GetLength(0) == 0)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.getSizeInfo(srcBuf, ref sizeInfo);
            return errorType;
        }

        /// <summary>
        /// Always reports TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        /// <summary>
        /// Number of leading astTLVInfo entries that pack, unpack and visualize handle; they accept
        /// only 0 to 16.
        /// </summary>
        public short nTLVNum;
        public ZalnoMex.TSOTLVUNIT[] astTLVInfo;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Fills all 16 slots with fresh entries so that construct, load and pack can index them
        /// directly.
        /// </summary>
        public TCMD_NOTIFY_RCMDCONDITION()
        {
            this.astTLVInfo = new ZalnoMex.TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++)
            {
                this.astTLVInfo[i] = new ZalnoMex.TSOTLVUNIT();
            }
        }
    }
}
