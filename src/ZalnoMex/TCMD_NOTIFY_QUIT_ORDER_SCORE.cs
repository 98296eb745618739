/*
 * Serializes one notification message, made of four 16-bit fields, a 32-bit iRatio, a 16-bit count
 * and a counted array of TSOTLVUNIT entries, through the tsf4g TDR buffer types. The byte-array
 * overloads check the caller's array, wrap it in a read or write buffer and delegate to the buffer
 * overloads. Those overloads process the fields in declaration order and return at the first
 * error. pack and unpack touch only the first nTLVNum entries, while load always reads 16.
 * visualize prints each field, and construct restores the defaults, with iRatio reset to 1 rather
 * than 0.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_QUIT_ORDER_SCORE : tsf4g_csharp_interface , IPackable , IUnpackable
    {
        /// <summary>
        /// Creates 16 ready entries up front, so construct, load and pack can use the slots without
        /// allocating them.
        /// </summary>
        public TCMD_NOTIFY_QUIT_ORDER_SCORE ()
        {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; ++ i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Because both are 1, the clamping below hands every nested entry a cutVer of 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Sets the four seat and score shorts and the count to 0, but iRatio to 1. It then resets
        /// slots 0 to 15 and stops at the first entry that reports an error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            nCurSeatID = 0;
            nNextSeatID = 0;
            nBanker = 0;
            nScore = 0;
            iRatio = 1;
            nTLVNum = 0;
            for (int i = 0; i < 16; ++ i)
            {
                iRet = astTLVInfo[i].construct();
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Fails fast on a null or empty array, or when size exceeds the array length. size is
            // then the writable length given to TdrWriteBuf.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The out values change only on success. A failed pack leaves usedSize as the
                // caller passed it, even if some fields were already written.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Normalizes cutVer: 0 and any value above CURRVERSION both become 1, and that value
            // is passed down to every entry.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt16(nCurSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = destBuf.writeInt16(nNextSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = destBuf.writeInt16(nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = destBuf.writeInt16(nScore);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // The only 32-bit field. With nTLVNum 1 the output is four int16 values (8 bytes), one
            // int32 (4 bytes), the int16 count (2 bytes), then one packed entry.
            iRet = destBuf.writeInt32(iRatio);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // The count goes into the buffer before its range checks run, so a rejected count is
            // already written when pack returns the error.
            iRet = destBuf.writeInt16(nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // pack does not resize; an array shorter than nTLVNum yields
            // TDR_ERR_VAR_ARRAY_CONFLICT, for example Length 3 with nTLVNum 5.
            if (astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Writes only slots 0 to nTLVNum-1; any slots beyond the count are left out of the
            // output.
            for(int i = 0 ; i < nTLVNum; ++ i)
            {
                    iRet = astTLVInfo[i].pack(ref destBuf,cutVer);
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                        return iRet;
            }

            return iRet;
        }

        public uint getMaxNetSize()
        {
            // A constant, not derived from the fields or the count in this code.
            return 166734;
        }


        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // The used size is reported even when unpack failed partway.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16(ref nCurSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nNextSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nScore);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt32(ref iRatio);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Validation happens after all six scalars have been read, so a count outside 0 to 16
            // returns with those fields already replaced by the input values.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // A new array of exactly nTLVNum entries is made only if the current one is too short.
            // Slots past the count are not read and keep their earlier values.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; ++i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }

            for(int i = 0 ; i < nTLVNum; ++ i)
            {
                    iRet = astTLVInfo[i].unpack(ref srcBuf,cutVer);
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                        return iRet;
            }

            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Uses disableEndian on the reader, which unpack does not. It also skips the count range
        /// checks and reads a fixed 16 entries.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16(ref nCurSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nNextSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nScore);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt32(ref iRatio);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;


            // Reallocates to 16 slots if needed, because the loop below reads 16 entries
            // unconditionally.
            if(astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; ++ i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }

            for(int i = 0 ; i < 16; ++ i)
            {
                iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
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

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nCurSeatID]", "{0:d}", nCurSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nNextSeatID]", "{0:d}", nNextSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBanker]", "{0:d}", nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScore]", "{0:d}", nScore);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iRatio]", "{0:d}", iRatio);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Checked only after the six scalars have been printed, so an invalid count returns
            // with partial text already in destBuf.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for(int i = 0 ; i < nTLVNum; ++ i)
            {
                // A null slot is silently skipped, leaving a gap in the printed index sequence.
                if (null == astTLVInfo[i])
                {
                    continue;
                }
                iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;

                // A negative indent is handed to each entry as is; a non-negative one is raised by
                // one for the nested level.
                if (0 > indent)
                {
                    iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    iRet = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }
            return iRet;
        }


        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size,ref uint sizeInfo)
        {
            // Validates the length against size, then defers to the buffer overload, which decides
            // the result.
            if (buffer.GetLength(0)==0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf,ref uint sizeInfo)
        {
            
            // Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO unconditionally and leaves sizeInfo as passed.
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    	}
        public short nCurSeatID;	/*当前逃跑座位*/
        public short nNextSeatID;	/*下一个逃跑玩家*/
        public short nBanker;	/*当前庄座位*/
        public short nScore;	/*赢取的分数*/
        /// <summary>
        /// Unlike the other scalars it is int32 on the wire, and construct sets it to 1 instead of
        /// 0.
        /// </summary>
        public int iRatio;	/*赢的倍数*/
        /// <summary>
        /// Only 0 to 16 is accepted by pack, unpack and visualize; load reads it but does not check
        /// it.
        /// </summary>
        public short nTLVNum;	/*基类数目*/
        /// <summary>
        /// Starts with 16 entries. Only unpack replaces it, with an array sized to nTLVNum, and
        /// only when the current array is shorter.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;	/*基类信息*/ 
    }

}
