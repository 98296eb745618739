/*
 * Defines the message object for a new-round notification and turns it to and from bytes through
 * the tsf4g TDR buffer classes. pack writes each field in a fixed order to a TdrWriteBuf, and
 * unpack reads them back in the same order. Because neither side stores field names, those two
 * methods, and load, must keep identical order and widths. The variable-length arrays beneathcards
 * and astTLVInfo go over the wire with only the first iBeneathcardnum or nTLVNum entries, and each
 * count is checked against its capacity. load reads a fixed-size layout that always holds every
 * slot, and visualize renders the same fields as indented text.
 */
using System;

namespace ZalnoMex
{
    /// <summary>
    /// Implements the TDR pack and unpack interfaces, so callers can treat this message like any
    /// other packable record and nest it inside larger buffers through the ref-buffer overloads.
    /// </summary>
    public class TCMD_NOTIFY_NEW_ROUND: tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Count of meaningful entries in beneathcards. pack, unpack and visualize reject values
        /// below 0 or above 8, and only that many cards are written or read.
        /// </summary>
        public int iBeneathcardnum;
        /// <summary>
        /// Storage for up to 8 card values. Only the first iBeneathcardnum are sent by pack. unpack
        /// can enlarge it but never shrinks it, so entries past the count may hold stale values.
        /// </summary>
        public int[] beneathcards;
        public int iNMultyOfBeneathScore;
        public int iBankerTrumpNum;
        public int iOtherTrumpNum;
        public int iWhoisbanker;
        public int iBBeReachLever;
        /// <summary>
        /// Count of meaningful entries in astTLVInfo, sent as a 16-bit integer. The valid range is
        /// 0 to 16 in pack, unpack and visualize.
        /// </summary>
        public Int16 nTLVNum;
        /// <summary>
        /// Up to 16 nested TSOTLVUNIT records, of which only the first nTLVNum travel through pack
        /// and unpack.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;
        public int iGameScore;
        public int iScoreToBean;
        public int iScoreRangeStart;
        public int iScoreRangeEnd;
        /// <summary>
        /// This and the following int and Int16 arrays are fixed at four entries and are always
        /// transferred whole, whatever their contents, so every reader and writer assumes a length
        /// of at least 4.
        /// </summary>
        public int[] SettleReason;
        public int[] MatchScore;
        public int iMatchScoreRatio;
        public int iTicket;
        /// <summary>
        /// Int16 array, so each of its four entries takes two bytes on the wire, unlike the 32-bit
        /// arrays above.
        /// </summary>
        public Int16[] LifStar;
        public Int16[] ChuanGuanRoundCount;
        public Int16[] ChuanGuanResult;
        public TChuanGuanReward[] astChuanGuanReward;

        /// <summary>
        /// Allocates every array at its full capacity: 8 cards, 16 TLV units, and four of each
        /// per-slot array. It also fills the object arrays with fresh instances, so pack, unpack
        /// and visualize can index any slot without null checks.
        /// </summary>
        public TCMD_NOTIFY_NEW_ROUND()
        {
            beneathcards = new int[8];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; ++i) {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
            SettleReason = new int[4];
            MatchScore = new int[4];
            LifStar = new Int16[4];
            ChuanGuanRoundCount = new Int16[4];
            ChuanGuanResult = new Int16[4];
            astChuanGuanReward = new TChuanGuanReward[4];
            for (int i = 0; i < 4; ++i) {
                astChuanGuanReward[i] = new TChuanGuanReward();
            }
        }

        /// <summary>
        /// Both versions are 1. The cutVer handling in pack, unpack and load compares against these
        /// to pick the version used for nested records.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        /// <summary>
        /// Resets the scalar fields to zero and asks every one of the 16 TLV units and 4 reward
        /// records to reset itself. The plain int and Int16 arrays are left as they are. It returns
        /// the first non-success code from a nested construct and stops there, so later records are
        /// not reset.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            iBeneathcardnum = 0;

            iNMultyOfBeneathScore = 0;

            iBankerTrumpNum = 0;

            iOtherTrumpNum = 0;

            iWhoisbanker = 0;

            iBBeReachLever = 0;

            nTLVNum = 0;

            // Resets all 16 slots, not just the first nTLVNum, because the count itself was just
            // set to zero and any slot may be filled later.
            for (int i = 0; i< 16; ++i)
            {
                iRet = astTLVInfo[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iGameScore = 0;

            iScoreToBean = 0;

            iScoreRangeStart = 0;

            iScoreRangeEnd = 0;

            iMatchScoreRatio = 0;

            iTicket = 0;

            // All four reward records are reset, in line with pack and unpack, which always handle
            // all four.
            for (int i = 0; i< 4; ++i)
            {
                iRet = astChuanGuanReward[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            return iRet;

        }

        /// <summary>
        /// Convenience overload that wraps a raw byte array of the given size in a TdrWriteBuf,
        /// packs into it, and reports how many bytes were produced.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array, before any buffer
            // object is built. usedSize is left untouched in that case.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Only on success are buffer and usedSize updated from the writer. After a failure
                // the caller's usedSize keeps its old value, so it must not be read as a partial
                // length.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;

        }

        /// <summary>
        /// Core serializer. It writes fields in declaration order and returns at the first write or
        /// validation error, leaving the buffer partly written. That partial output is then not a
        /// valid message.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION. For example, cutVer 5
            // becomes 1 and cutVer 0 becomes 1. The result is passed on to the nested pack calls.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count goes out before it is validated. A rejected count therefore still leaves
            // its four bytes in the buffer, and the method then returns the error.
            iRet = destBuf.writeInt32(iBeneathcardnum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > iBeneathcardnum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < iBeneathcardnum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Guards against beneathcards being replaced by a shorter array. With count 6 and an
            // array of length 4, packing stops here instead of indexing past the end.
            if (beneathcards.Length < iBeneathcardnum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

            }
            // Writes only the counted cards. With iBeneathcardnum 3, this emits
            // beneathcards[0..2], which is 12 bytes, and skips the other five slots.
            for(int i = 0, count = iBeneathcardnum; i < count; ++i)
            {
                iRet = destBuf.writeInt32(beneathcards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.writeInt32(iNMultyOfBeneathScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iBankerTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iBBeReachLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Written as 16 bits to match the Int16 field. unpack and load read it back with
            // readInt16, so changing its type would shift every later field.
            iRet = destBuf.writeInt16(nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Same length guard as for the cards. astTLVInfo may have been reassigned to a shorter
            // array, and this keeps the loop below from indexing past its end.
            if (astTLVInfo.Length < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

            }
            // Each counted TLV unit serializes itself into the same writer with the same cutVer,
            // so its bytes sit inline between nTLVNum and iGameScore.
            for(int i = 0, count = nTLVNum; i < count; ++i)
            {
                iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.writeInt32(iGameScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iScoreToBean);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iScoreRangeStart);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iScoreRangeEnd);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Fixed-count loops always write exactly four entries. Each 32-bit array therefore
            // adds 16 bytes, with no count field before it.
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = destBuf.writeInt32(SettleReason[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = destBuf.writeInt32(MatchScore[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.writeInt32(iMatchScoreRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iTicket);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // These three Int16 arrays add 8 bytes each. Their position after iTicket must match
            // the read order in unpack and load.
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = destBuf.writeInt16(LifStar[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = destBuf.writeInt16(ChuanGuanRoundCount[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = destBuf.writeInt16(ChuanGuanResult[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            // The four reward records come last and pack themselves. Any change in their layout
            // changes the tail of this message.
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = astChuanGuanReward[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Returns a fixed byte bound for this message. None of the shown methods consult it; the
        /// pack and unpack paths check sizes only through the buffer objects.
        /// </summary>
        public UInt32 getMaxNetSize()
        {
            return 167066;
        }

        /// <summary>
        /// Convenience overload that wraps size bytes of the array in a TdrReadBuf and decodes this
        /// object from them.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpack fails, so it then shows how far reading got before
            // the error, not a complete message length.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Core deserializer. It mirrors pack field for field and overwrites this object's fields
        /// in place, so a failure part way through leaves earlier fields updated and later ones
        /// holding their old values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The card count is read and then range-checked before it is used as a loop bound, so
            // a corrupt negative or oversized count stops decoding before any card is read.
            iRet = srcBuf.readInt32(ref iBeneathcardnum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > iBeneathcardnum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < iBeneathcardnum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Grows the array only when it is shorter than the count; it never shrinks. An array
            // of length 8 stays 8 after reading a count of 2, and slots 2 to 7 keep whatever they
            // held.
            if (beneathcards.Length < iBeneathcardnum)
            {
                beneathcards = new int[iBeneathcardnum];
            }
            for(int i = 0, count = iBeneathcardnum; i < count; ++i)
            {
                iRet = srcBuf.readInt32(ref beneathcards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref iNMultyOfBeneathScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iBankerTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iBBeReachLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt16(ref nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // When astTLVInfo is too short, it is rebuilt at exactly nTLVNum entries, each a fresh
            // instance, so the unpack loop never hits a null slot. Previously held units are
            // dropped.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; ++i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Each nested unit reads its own bytes from the shared reader, which moves past them
            // in order.
            for(int i = 0, count = nTLVNum; i < count; ++i)
            {
                iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref iGameScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iScoreToBean);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iScoreRangeStart);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iScoreRangeEnd);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The fixed loops assume SettleReason and the other four-entry arrays still have at
            // least four elements, as the constructor sets. Unlike the counted arrays, they are
            // never reallocated here.
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt32(ref SettleReason[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt32(ref MatchScore[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref iMatchScoreRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iTicket);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt16(ref LifStar[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt16(ref ChuanGuanRoundCount[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt16(ref ChuanGuanResult[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            // Reward records decode in place into the existing instances, so the four reward slots
            // must hold objects before unpack is called.
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = astChuanGuanReward[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Convenience overload for load, with the same buffer checks and usedSize behaviour as the
        /// unpack wrapper.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads the fixed-size layout. Variable arrays take up their full capacity here, so the
        /// byte layout differs from pack and unpack output and must not be mixed with it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
        {
            // disableEndian is called on the reader before any field is read, so every read in
            // this method, including the nested load calls, runs with the reader in that mode.
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // No range check follows, unlike unpack. The count is stored as read and does not
            // limit how many cards are read below.
            iRet = srcBuf.readInt32(ref iBeneathcardnum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Ensures room for all eight slots, because this layout always carries eight card
            // values whatever iBeneathcardnum says.
            if (beneathcards.Length < 8)
            {
                beneathcards = new int[8];
            }
            // Always reads 8 cards, which is 32 bytes. With a count of 3, the five unused slots
            // are still consumed from the buffer and copied into the array.
            for(int i = 0, count = 8; i < count; ++i)
            {
                iRet = srcBuf.readInt32(ref beneathcards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref iNMultyOfBeneathScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iBankerTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iBBeReachLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // As with the card count, nTLVNum is stored without range checking and does not
            // control the loop below.
            iRet = srcBuf.readInt16(ref nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Rebuilds to 16 fresh units only when shorter, so all 16 nested loads have an object
            // to fill.
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; ++i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Each of the 16 slots uses the nested load, not unpack, so nested records are also
            // read in their fixed-size form.
            for(int i = 0, count = 16; i < count; ++i)
            {
                iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref iGameScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iScoreToBean);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iScoreRangeStart);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iScoreRangeEnd);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt32(ref SettleReason[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt32(ref MatchScore[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref iMatchScoreRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iTicket);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt16(ref LifStar[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt16(ref ChuanGuanRoundCount[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = srcBuf.readInt16(ref ChuanGuanResult[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            // The reward tail is also read through the nested load, keeping the whole object in
            // the fixed-size form.
            for(int i = 0, count = 4; i < count; ++i)
            {
                iRet = astChuanGuanReward[i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;

        }

        /// <summary>
        /// Renders the object into a fresh TdrVisualBuf and hands its text back through buffer.
        /// buffer is assigned even when an error cuts the text short.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }

        /// <summary>
        /// Writes each field as a labelled line through TdrBufUtil, in the same order as pack. It
        /// stops at the first formatting error, and for out-of-range counts it returns the same
        /// codes as pack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBeneathcardnum]", "{0:d}", iBeneathcardnum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Range checks sit between the count line and the array, so an invalid count is
            // printed first and then reported as an error.
            if (0 > iBeneathcardnum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < iBeneathcardnum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // printArray writes the label and the element count; the loop then appends each value
            // to the same line. With a count of 2, both values follow the header.
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[beneathcards]", iBeneathcardnum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int iIndex1 = 0, count = iBeneathcardnum; iIndex1 < count; ++iIndex1)
            {
                iRet = destBuf.sprintf("{0:d}", beneathcards[iIndex1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            // Ends the array line with the separator. The printArray and element calls do not add
            // it themselves.
            iRet = destBuf.sprintf("{0}",separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMultyOfBeneathScore]", "{0:d}", iNMultyOfBeneathScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBankerTrumpNum]", "{0:d}", iBankerTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOtherTrumpNum]", "{0:d}", iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisbanker]", "{0:d}", iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBBeReachLever]", "{0:d}", iBBeReachLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Prints only the counted TLV units. Each gets an indexed header line and then its own
            // nested fields.
            for(int iIndex1 = 0, count = nTLVNum; iIndex1 < count; ++iIndex1)
            {
                // Null slots are skipped silently instead of failing. This can only happen if a
                // caller replaced entries, since the constructor and unpack fill every slot.
                if (null != astTLVInfo[iIndex1])
                {
                    {
                        iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", iIndex1, true);
                        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                            return iRet;
                        }
                    }
                    // A negative indent is passed down unchanged, while a non-negative one grows
                    // by one for each nesting level. With indent 0, the units print at indent 1.
                    if (0 > indent)
                    {
                        iRet = astTLVInfo[iIndex1].visualize(ref destBuf,  indent, separator);
                    }
                    else
                    {
                        iRet = astTLVInfo[iIndex1].visualize(ref destBuf, indent+1, separator);
                    }
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iGameScore]", "{0:d}", iGameScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreToBean]", "{0:d}", iScoreToBean);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreRangeStart]", "{0:d}", iScoreRangeStart);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreRangeEnd]", "{0:d}", iScoreRangeEnd);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Fixed arrays print all four entries, with 4 passed as the count, matching the
            // always-four rule in pack.
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[SettleReason]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int iIndex1 = 0, count = 4; iIndex1 < count; ++iIndex1)
            {
                iRet = destBuf.sprintf("{0:d}", SettleReason[iIndex1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.sprintf("{0}",separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[MatchScore]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int iIndex1 = 0, count = 4; iIndex1 < count; ++iIndex1)
            {
                iRet = destBuf.sprintf("{0:d}", MatchScore[iIndex1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.sprintf("{0}",separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMatchScoreRatio]", "{0:d}", iMatchScoreRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTicket]", "{0:d}", iTicket);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[LifStar]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int iIndex1 = 0, count = 4; iIndex1 < count; ++iIndex1)
            {
                iRet = destBuf.sprintf("{0:d}", LifStar[iIndex1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.sprintf("{0}",separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[ChuanGuanRoundCount]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int iIndex1 = 0, count = 4; iIndex1 < count; ++iIndex1)
            {
                iRet = destBuf.sprintf("{0:d}", ChuanGuanRoundCount[iIndex1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.sprintf("{0}",separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[ChuanGuanResult]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            for(int iIndex1 = 0, count = 4; iIndex1 < count; ++iIndex1)
            {
                iRet = destBuf.sprintf("{0:d}", ChuanGuanResult[iIndex1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.sprintf("{0}",separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // All four reward slots are printed with the same header and indent rule as the TLV
            // units, again skipping nulls.
            for(int iIndex1 = 0, count = 4; iIndex1 < count; ++iIndex1)
            {
                if (null != astChuanGuanReward[iIndex1])
                {
                    {
                        iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astChuanGuanReward]", iIndex1, true);
                        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                            return iRet;
                        }
                    }
                    if (0 > indent)
                    {
                        iRet = astChuanGuanReward[iIndex1].visualize(ref destBuf,  indent, separator);
                    }
                    else
                    {
                        iRet = astChuanGuanReward[iIndex1].visualize(ref destBuf, indent+1, separator);
                    }
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// Checks that the buffer is non-empty and that size fits, wraps it in a reader, and
        /// forwards to the overload below, whose result it returns unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);

            return iRet;
        }

        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for any reader, without reading from it. sizeInfo
        /// is never assigned, so callers keep whatever value they passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref UInt32 sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

    }
}
