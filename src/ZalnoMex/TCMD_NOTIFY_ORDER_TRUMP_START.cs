/*
 * Serializes one notification message, made of three 16-bit fields and a counted array of
 * TSOTLVUNIT entries, through the tsf4g TDR buffer types. The byte-array overloads of pack, unpack
 * and load check the array, wrap it in a TdrWriteBuf or TdrReadBuf and hand off to the buffer
 * overloads. Those overloads write or read the fields in declaration order and stop at the first
 * error code that is not TDR_NO_ERROR. pack and unpack handle only the first nTLVNum entries. load
 * switches the reader with disableEndian and reads all 16 slots. visualize prints the same fields
 * as text, and construct resets the scalars and the first 16 entries.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_ORDER_TRUMP_START : tsf4g_csharp_interface , IPackable , IUnpackable
    {
        /// <summary>
        /// Fills all 16 slots with fresh entries, because construct and load index slots 0 to 15
        /// directly, and pack needs the array to hold at least nTLVNum entries.
        /// </summary>
        public TCMD_NOTIFY_ORDER_TRUMP_START ()
        {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; ++ i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Both versions are 1, so after the clamping in pack, unpack and load, every nested entry
        /// receives cutVer 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Zeroes the three scalars, then resets entries 0 to 15 in order. It returns the first
        /// failing entry's code and leaves the later entries untouched.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            nBanker = 0;
            nOrderTrumpTotalSecond = 0;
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
            // Rejects a null or empty array and a size larger than the array. size, not the array
            // length, is what TdrWriteBuf is given as the writable length.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // buffer and usedSize are replaced only on success. On any failure the caller's
                // usedSize keeps its old value, even if some bytes were already written.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above CURRVERSION, is clamped: 0 becomes 1 and 3 becomes 1.
            // The clamped value is what each entry's pack receives.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt16(nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = destBuf.writeInt16(nOrderTrumpTotalSecond);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // The count is written before it is range-checked, so a failing check below returns
            // with the count already in the output.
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

            // pack never grows the array; an array shorter than nTLVNum is an error. For example,
            // Length 4 with nTLVNum 6 returns TDR_ERR_VAR_ARRAY_CONFLICT.
            if (astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only entries 0 to nTLVNum-1 are written. With nTLVNum 2 the output is three int16
            // values followed by two packed entries.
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
            // A fixed constant. Nothing here computes it from the fields, so it does not follow
            // nTLVNum or the entries' contents.
            return 166726;
        }


        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set whether unpack succeeded or not, so after an error it still reports
            // the reader's used size.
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

            iRet = srcBuf.readInt16(ref nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nOrderTrumpTotalSecond);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // The count read from the input is checked before any entry is read. A negative count
            // or one above 16 ends the call with the three scalars already overwritten.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The array is replaced only when it is shorter than the count. Because only the first
            // nTLVNum slots are read, slots at index nTLVNum and above keep their earlier
            // contents.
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

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Unlike unpack, load calls disableEndian on the reader, does not range-check nTLVNum,
            // and reads all 16 entries whatever the count says.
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

            iRet = srcBuf.readInt16(ref nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nOrderTrumpTotalSecond);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;


            // Guarantees 16 slots, since the loop below always indexes 0 to 15.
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

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBanker]", "{0:d}", nBanker);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderTrumpTotalSecond]", "{0:d}", nOrderTrumpTotalSecond);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // These are the same range checks as in pack, but they run after the three scalars
            // have been printed, so an out-of-range count leaves partial text in destBuf.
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
                // Null slots are skipped without output, so the printed indices can have gaps.
                if (null == astTLVInfo[i])
                {
                    continue;
                }
                iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;

                // A negative indent is passed to the nested entries unchanged; otherwise each
                // nesting level adds one.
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
            // Checks the array length against size and then calls the buffer overload, so whenever
            // validation passes the result is that overload's code.
            if (buffer.GetLength(0)==0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf,ref uint sizeInfo)
        {
            
            // Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo.
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    	}
        public short nBanker;	/*地主*/
        /// <summary>
        /// Stored as int16 between nBanker and nTLVNum in every serialized form.
        /// </summary>
        public short nOrderTrumpTotalSecond;
        /// <summary>
        /// Decides how many astTLVInfo entries pack and unpack process. pack, unpack and visualize
        /// accept only 0 to 16.
        /// </summary>
        public short nTLVNum;	/*基类数目*/
        /// <summary>
        /// Holds 16 entries after construction. unpack swaps in a new array of exactly nTLVNum
        /// entries only when the current one is shorter than that count.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;	/*基类信息*/ 
    }

}
