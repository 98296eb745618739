/*
 * Serializes a notification message to and from TDR buffers and renders it as text. The message
 * holds a variable-length card list, three integer values and up to 16 nested TSOTLVUNIT records.
 * pack and unpack write or read each count followed by exactly that many entries, checking the
 * count against its fixed bound (39 cards, 16 records) before touching the array. load instead
 * reads a fixed layout of all 39 card slots and all 16 records, whatever the counts say. Each
 * byte-array overload validates the buffer, wraps it in a TdrWriteBuf or TdrReadBuf, and delegates
 * to the buffer overload, which stops at the first non-success error code and returns it.
 */
using tsf4g_tdr_csharp;
using ZalnoMex;

namespace ZalnoMex
{
    /// <summary>
    /// The counts iM_cardlenth and nTLVNum are the live sizes, while m_cards and astTLVInfo are
    /// only capacity, so a caller must set each count together with the array contents before pack
    /// or visualize.
    /// </summary>
    public class TCMD_NOTIFY_FIRSTSENDCARDS : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Preallocates full capacity, 39 card slots and 16 constructed TLV units, so pack, load
        /// and construct can index every slot they use without null checks.
        /// </summary>
        public TCMD_NOTIFY_FIRSTSENDCARDS ()
        {
            m_cards = new int[39];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i=0; i<16; ++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Number of valid entries at the front of m_cards; pack, unpack and visualize accept only
        /// 0..39.
        /// </summary>
        public int iM_cardlenth;
        public int[] m_cards;
        public int iNBankerTrumpNum;
        public int iNOtherTrumpNum;
        public int iNWhoIsBanker;
        /// <summary>
        /// Count of used astTLVInfo entries, serialized as a 16-bit value; valid range 0..16.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Both versions are 1, so after the cutVer normalization in pack, unpack and load every
        /// call runs with cutVer 1 and the too-small branch is not taken.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Zeroes the scalar fields and both counts, then resets each of the 16 TLV units in order,
        /// returning the first unit's failure at once. m_cards entries keep their values, but with
        /// iM_cardlenth 0 pack writes none of them.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iM_cardlenth = 0;
            iNBankerTrumpNum = 0;
            iNOtherTrumpNum = 0;
            iNWhoIsBanker = 0;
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
        /// Rejects a null or empty buffer, or a size larger than the array, before wrapping it.
        /// buffer and usedSize are updated only when packing succeeds, so on failure usedSize keeps
        /// its old value.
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
            // A cutVer of 0 or above CURRVERSION means "current", so for example 0 or 5 both
            // become 1. The normalized value is passed unchanged to each nested TLV unit.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is written before it is validated, so if a later check fails destBuf
            // already holds these bytes; the byte-array overload then reports no usedSize.
            iRet = destBuf.writeInt32(iM_cardlenth);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The checks run in this order: negative, then above the fixed bound 39, then above
            // the current array length, and each has its own error code.
            if (0 > iM_cardlenth)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (39 < iM_cardlenth)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (m_cards.Length < iM_cardlenth)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Example: iM_cardlenth 3 and nTLVNum 0 give 4 + 3*4 + 4 + 4 + 4 + 2 = 30 bytes,
            // counting 4 bytes per Int32 and 2 per Int16.
            for(int i=0; i<iM_cardlenth; ++i)
            {
                {
                    iRet = destBuf.writeInt32(m_cards[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            iRet = destBuf.writeInt32(iNBankerTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iNOtherTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iNWhoIsBanker);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // nTLVNum is written as a short and validated only after writing, mirroring the card
            // count above.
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

            // Only the first nTLVNum units are packed; the rest of the 16 preallocated units are
            // not written.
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
        /// Returns a fixed upper bound on the packed size that does not depend on the current
        /// counts.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166894;
        }

        /// <summary>
        /// usedSize is set even when unpacking fails, reporting how far srcBuf got before the
        /// error.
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

            // The count is read and range-checked before any card is read, so a value outside
            // 0..39 stops decoding with m_cards untouched, although iM_cardlenth already holds the
            // bad value.
            iRet = srcBuf.readInt32(ref iM_cardlenth);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (0 > iM_cardlenth)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (39 < iM_cardlenth)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Grows the array to exactly the count only when it is too short. Otherwise the array
            // is reused, and slots beyond the count keep values from earlier use.
            if (m_cards.Length < iM_cardlenth)
            {
                m_cards = new int[iM_cardlenth];
            }

            for(int i=0; i<iM_cardlenth; ++i)
            {
                {
                    iRet = srcBuf.readInt32(ref m_cards[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            iRet = srcBuf.readInt32(ref iNBankerTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNOtherTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNWhoIsBanker);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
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

            // Replaces the array with exactly nTLVNum fresh units only when it is shorter;
            // otherwise the existing units are reused and overwritten in place by their own
            // unpack.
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

        /// <summary>
        /// Uses the same buffer validation as the unpack wrapper, and usedSize reports bytes
        /// consumed even on failure.
        /// </summary>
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
            // Called before the first read, so its effect on srcBuf covers every read in this
            // method and the nested TLV loads that share srcBuf.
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

            // load follows the fixed layout: the count is stored but not range-checked, and
            // exactly 39 cards follow regardless of its value.
            iRet = srcBuf.readInt32(ref iM_cardlenth);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Ensures room for all 39 slots, since the loop below fills every one of them.
            if (m_cards.Length < 39)
            {
                m_cards = new int[39];
            }

            for (int i=0; i<39; ++i)
            {
                iRet = srcBuf.readInt32(ref m_cards[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = srcBuf.readInt32(ref iNBankerTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNOtherTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNWhoIsBanker);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Like the card count, nTLVNum is read but does not limit the loop, and all 16 units
            // are loaded. The fixed fields before the first unit take 4 + 39*4 + 4 + 4 + 4 + 2 =
            // 174 bytes.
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
        /// Formats into a fresh TdrVisualBuf and copies its text into buffer even when formatting
        /// fails, so partial output is returned along with the error.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();

            return iRet;
        }

        /// <summary>
        /// Prints the fields in wire order. Each count is range-checked after it is printed, so an
        /// out-of-range count appears in the text before the error is returned.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_cardlenth]", "{0:d}",iM_cardlenth);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (0 > iM_cardlenth)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (39 < iM_cardlenth)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The card list is the printArray output, then each card prefixed with a space, then
            // one separator. For example, cards 5 and 7 append " 5 7" and then the separator.
            iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_cards]", iM_cardlenth);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            for (int i = 0; i < iM_cardlenth; ++i)
            {
                {
                    iRet = destBuf.sprintf(" {0:d}",m_cards[i]);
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

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNBankerTrumpNum]", "{0:d}",iNBankerTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNOtherTrumpNum]", "{0:d}",iNOtherTrumpNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNWhoIsBanker]", "{0:d}",iNWhoIsBanker);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}",nTLVNum);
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

            // Null entries are skipped. Each remaining unit is labeled with its index and indented
            // one level deeper, unless indent is negative, in which case the negative value is
            // passed through unchanged.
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
        /// Checks only that the buffer is non-empty and large enough, then calls the read overload.
        /// That overload returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading, so sizeInfo is
        /// never written and this method never reports success.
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
