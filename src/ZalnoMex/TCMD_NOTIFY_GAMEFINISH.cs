/*
 * Serializes a game-finish notification to and from TDR buffers and renders it as text. The
 * message is one integer, a fixed block of 12 integers and up to 16 nested TSOTLVUNIT records.
 * pack and unpack handle the 12-integer block as a fixed run, and the records as a 16-bit count
 * checked against 0..16 followed by that many records. load reads the fixed block and then always
 * all 16 records. Byte-array overloads validate the buffer, wrap it in a read or write buffer, and
 * delegate to the buffer overload, which stops at the first error code.
 */
using tsf4g_tdr_csharp;
using ZalnoMex;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_GAMEFINISH : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Allocates the 12-slot block and 16 constructed TLV units up front. Every serialization
        /// method indexes all 12 block slots, so nReserved must keep at least that length.
        /// </summary>
        public TCMD_NOTIFY_GAMEFINISH ()
        {
            nReserved = new int[12];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i=0; i<16; ++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        public int iNReason;
        /// <summary>
        /// A fixed-size block with no count field: pack, unpack and load always handle exactly 12
        /// values.
        /// </summary>
        public int[] nReserved;
        /// <summary>
        /// Number of used astTLVInfo entries, in the range 0..16.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Both versions equal 1, so the normalized cutVer is always 1 and the too-small branch is
        /// not taken.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Resets iNReason and nTLVNum and constructs each of the 16 units, stopping at the first
        /// failure. The nReserved values are left as they are.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iNReason = 0;
            nTLVNum = 0;
            for (int i=0;i<16;++i)
            {
                iRet = astTLVInfo[i].construct();
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Fails early on a null or empty buffer or a size beyond the array length. usedSize and
        /// buffer are updated only on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer,size);
            iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above CURRVERSION, is treated as the current version and
            // passed on to each nested unit.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(iNReason);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Writes all 12 block values unconditionally. With the reason and the count, an empty
            // record list packs to 4 + 12*4 + 2 = 54 bytes.
            for(int i=0; i<12; ++i)
            {
                {
                    iRet = destBuf.writeInt32(nReserved[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            // The count goes into the output before its range is checked, so a failing check
            // leaves it already written in destBuf.
            iRet = destBuf.writeInt16(nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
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

            // Only the first nTLVNum units are packed; later preallocated units are not written.
            for(int i=0; i<nTLVNum; ++i)
            {
                {
                    iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Returns a fixed upper bound that does not depend on nTLVNum.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166774;
        }

        /// <summary>
        /// usedSize reflects the bytes read even when unpack fails partway.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iNReason);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Reads straight into the existing nReserved array, which is never reallocated here,
            // so it must hold at least 12 slots.
            for(int i=0; i<12; ++i)
            {
                {
                    iRet = srcBuf.readInt32(ref nReserved[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            iRet = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Reallocates to exactly nTLVNum fresh units only when the array is shorter; otherwise
            // units are reused and overwritten in place.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i=0; i<nTLVNum; ++i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }

            for(int i=0; i<nTLVNum; ++i)
            {
                {
                    iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Runs before any read, so its effect on srcBuf covers every read here and the nested
            // unit loads that share srcBuf.
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iNReason);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            for (int i=0; i<12; ++i)
            {
                iRet = srcBuf.readInt32(ref nReserved[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // nTLVNum is stored without range checks and does not limit the loop below. Exactly 16
            // units are loaded after the 4 + 48 + 2 = 54 fixed bytes.
            iRet = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i=0; i<16; ++i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }

            for (int i=0; i<16; ++i)
            {
                {
                    iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Returns the formatted text even when an error stops formatting partway.
        /// </summary>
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
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNReason]", "{0:d}",iNReason);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 12);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The block values follow the printArray output, and one separator closes the block
            // after the last value.
            for (int i = 0; i < 12; ++i)
            {
                {
                    iRet = destBuf.sprintf("{0:d}",nReserved[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            iRet = destBuf.sprintf("{0}",separator);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}",nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count has already been printed when this range check runs, so an invalid count
            // still appears in the output.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Null units are skipped. The others are labeled with their index and printed one
            // indent level deeper, or at the same indent when it is negative.
            for(int i=0; i<nTLVNum; ++i)
            {
                if(null == astTLVInfo[i])
                {
                    continue;
                }
                iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]",i,true);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
                if (0 > indent)
                {
                    iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    iRet = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
                }
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Checks only length and size, then delegates to an overload that returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading, so sizeInfo is never set.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
