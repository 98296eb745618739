/*
 * Holds one game-state record (many scalars, fixed-capacity arrays of card values and nested
 * records) and converts it between objects, a binary stream and indented text. Each operation has
 * a byte-array entry point that wraps the array in a TdrWriteBuf or TdrReadBuf and hands it to a
 * buffer overload. That overload walks every field in declaration order and returns the first
 * error code it meets. pack and unpack follow the count fields, so only the used prefix of each
 * variable array is encoded. load reads every array at full capacity. visualize prints the fields
 * in the same order.
 */
using System;

namespace ZalnoMex
{
    /// <summary>
    /// All fields are public and are encoded in the order they are declared here. pack, unpack,
    /// load and visualize each list that order by hand, so adding, removing or moving a field means
    /// editing all four in step, or data written by one side is misread by the other.
    /// </summary>
    public class TCMD_NOTIFY_REPLAY_INFO : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Always exactly four bytes on the wire, whatever the values; pack, unpack and load all
        /// loop over a literal 4, not over the array's Length.
        /// </summary>
        public sbyte[] szM_bUserOffine;
        /// <summary>
        /// Nested record encoded right after the four bytes above. Each operation here calls the
        /// matching operation on it and passes the same cutVer and buffer, so its encoded length
        /// decides where every later field starts.
        /// </summary>
        public SJGameSetting stM_server_setting;
        public sbyte chBIsLimitLevel;
        public Int32 iNSeeScoreTime;
        public Int32 iNMinLever;
        public sbyte chBIsLimitSec;
        public Int32 iNgivecardtime;
        public sbyte chBIsTestRoom;
        public Int32 iNRequestExitLeft;
        public UInt32 dwGame_status;
        public sbyte[] szBOtherPlayerReady;
        /// <summary>
        /// Count of used entries in m_playercards. pack, unpack and visualize accept only 0 through
        /// 45 and encode only that many values. load ignores it and always reads 45.
        /// </summary>
        public Int32 iM_playercardslenth;
        public Int32[] m_playercards;
        /// <summary>
        /// Count of used entries in m_beneathcards, accepted only in the range 0 through 8. The
        /// check and the encoded element count follow the same rule as iM_playercardslenth.
        /// </summary>
        public Int32 iM_beneathcardslen;
        public Int32[] m_beneathcards;
        /// <summary>
        /// Count of used entries in m_scorecards, accepted only in the range 0 through 36; it sits
        /// on the wire directly before those values.
        /// </summary>
        public Int32 iScorecardslen;
        public Int32[] m_scorecards;
        /// <summary>
        /// Both this array and astCurRoundCards are fixed at four records, and every operation
        /// handles all four with no count field.
        /// </summary>
        public CardInfo[] astLastRoundCards;
        public CardInfo[] astCurRoundCards;
        /// <summary>
        /// Encoded before astM_CurCardType, but no loop here uses it as a bound. All ten OneType
        /// records are always packed, unpacked, loaded and printed, whatever its value.
        /// </summary>
        public Int32 iNNumofType;
        public OneType[] astM_CurCardType;
        public Int32 iTrumpNumber;
        public Int32 iOtherTrumpNum;
        public Int32 iTrumpshape;
        public Int32 iTrump;
        public Int32 iNOrderCardNum;
        public Int32 iNAntiRatio;
        public Int32 iNOnturnStatus;
        public sbyte[] szBShowQA;
        public Int32 iNTimeLeft;
        public sbyte chBHasAnti;
        public sbyte chBIsAntiBeneath;
        public Int32 iWhoisorder;
        public Int32 iWhoisonturn;
        public Int32 iWhoisbanker;
        public Int32 iWhoisfirst;
        public Int32 iNChargeMode;
        public Int32 iNHallOrIE;
        public Int32 iNTicketCost;
        /// <summary>
        /// Count of used TSOTLVUNIT records, 16-bit on the wire unlike the other counts. pack,
        /// unpack and visualize reject values below 0 or above 16. load reads all 16 regardless.
        /// </summary>
        public Int16 nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Allocates every array at its full capacity and fills each object array with fresh
        /// instances. The later loops can then index and call into elements without null checks.
        /// Scalars keep the language default of zero. construct is not called here.
        /// </summary>
        public TCMD_NOTIFY_REPLAY_INFO()
        {
            szM_bUserOffine = new sbyte[4];
            stM_server_setting = new SJGameSetting();
            szBOtherPlayerReady = new sbyte[4];
            m_playercards = new Int32[45];
            m_beneathcards = new Int32[8];
            m_scorecards = new Int32[36];
            // Each record array gets one new instance per slot. pack, unpack, load and construct
            // call methods on every slot up to the fixed count, so each slot must hold an object.
            astLastRoundCards = new CardInfo[4];
            for (int i = 0; i < 4; ++i)
            {
                astLastRoundCards[i] = new CardInfo();
            }
            astCurRoundCards = new CardInfo[4];
            for (int i = 0; i < 4; ++i)
            {
                astCurRoundCards[i] = new CardInfo();
            }
            astM_CurCardType = new OneType[10];
            for (int i = 0; i < 10; ++i)
            {
                astM_CurCardType[i] = new OneType();
            }
            szBShowQA = new sbyte[4];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; ++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Both versions are 1, so after the cutVer clamp in pack, unpack and load the value is
        /// always 1. The TDR_ERR_CUTVER_TOO_SMALL branch can therefore not fire with these
        /// constants. Raising CURRVERSION alone would let callers pass 2 through the clamp.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Resets the record to its zero state: scalars become 0 and each nested record runs its
        /// own construct. The fixed sbyte arrays and the three Int32 card arrays are left as they
        /// are. Because the three counts and nTLVNum become 0, a following pack writes none of
        /// those values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // The nested setting is reset first. If it fails, the method returns before any scalar
            // here is zeroed, so the object can be left partly reset.
            error = stM_server_setting.construct();
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            chBIsLimitLevel = 0;
            iNSeeScoreTime = 0;
            iNMinLever = 0;
            chBIsLimitSec = 0;
            iNgivecardtime = 0;
            chBIsTestRoom = 0;
            iNRequestExitLeft = 0;
            dwGame_status = 0;
            iM_playercardslenth = 0;
            iM_beneathcardslen = 0;
            iScorecardslen = 0;
            // Each nested construct result is checked in turn. The first failure ends the method,
            // and the slots after it and all later scalars keep their old values.
            for (int i = 0; i < 4; ++i)
            {
                error = astLastRoundCards[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            for (int i = 0; i < 4; ++i)
            {
                error = astCurRoundCards[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            iNNumofType = 0;
            for (int i = 0; i < 10; ++i)
            {
                error = astM_CurCardType[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            iTrumpNumber = 0;
            iOtherTrumpNum = 0;
            iTrumpshape = 0;
            iTrump = 0;
            iNOrderCardNum = 0;
            iNAntiRatio = 0;
            iNOnturnStatus = 0;
            iNTimeLeft = 0;
            chBHasAnti = 0;
            chBIsAntiBeneath = 0;
            iWhoisorder = 0;
            iWhoisonturn = 0;
            iWhoisbanker = 0;
            iWhoisfirst = 0;
            iNChargeMode = 0;
            iNHallOrIE = 0;
            iNTicketCost = 0;
            nTLVNum = 0;
            // All 16 TLV slots are reset, not just the first nTLVNum, because nTLVNum has already
            // been set to 0 above.
            for (int i = 0; i < 16; ++i)
            {
                error = astTLVInfo[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // Reaching here means every nested construct returned TDR_NO_ERROR, so this returns
            // TDR_NO_ERROR.
            return error;
        }

        /// <summary>
        /// Byte-array entry point for encoding. It checks the array, wraps the first size bytes in
        /// a TdrWriteBuf and delegates. Only on success does it copy back the buffer start and the
        /// count of bytes written. On any error, buffer and usedSize are left as the caller passed
        /// them.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array. For example, a
            // 100-byte array with size 200 returns TDR_ERR_INVALID_BUFFER_PARAMETER before
            // anything is written.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType error = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error)
            {
                // buffer is reassigned from the write buffer's begin pointer, so the caller sees
                // whatever array destBuf ends up using, and usedSize says how many of its bytes
                // hold the encoding.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return error;
        }

        /// <summary>
        /// Buffer-level encoder. It clamps cutVer, then writes each field in declaration order. For
        /// each variable array it writes the count, checks it, then writes exactly that many
        /// elements. Any write or nested pack error returns at once, and bytes already written stay
        /// in destBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION. For example, cutVer 0
            // becomes 1 and cutVer 7 becomes 1. The same cutVer is then passed to every nested
            // pack.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // szM_bUserOffine is written as four single bytes in index order, so the array must
            // hold at least four elements.
            for (int i = 0; i < 4; ++i)
            {
                error = destBuf.writeInt8(szM_bUserOffine[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // The nested record writes its own bytes into the same destBuf, which is passed by ref
            // so its position advances for the writes that follow.
            error = stM_server_setting.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt8(chBIsLimitLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNSeeScoreTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNMinLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt8(chBIsLimitSec);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNgivecardtime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt8(chBIsTestRoom);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNRequestExitLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeUInt32(dwGame_status);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = destBuf.writeInt8(szBOtherPlayerReady[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // The count is written before it is checked. A negative or too-large count therefore
            // returns an error with the count already in destBuf. The byte-array wrapper then
            // leaves the caller's buffer and usedSize unchanged.
            error = destBuf.writeInt32(iM_playercardslenth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // Three checks guard the card loop: the count must not be negative, must not exceed
            // the declared capacity of 45, and must not exceed the array's actual Length. For
            // example, a count of 46 gives TDR_ERR_REFER_SURPASS_COUNT.
            if (0 > iM_playercardslenth)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (45 < iM_playercardslenth)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // This test only matters when m_playercards has been replaced by a shorter array, for
            // instance by unpack growing it to an exact count. The constructor's 45-element array
            // always passes once the count is 45 or less.
            if (m_playercards.Length < iM_playercardslenth)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first iM_playercardslenth values are written. With a count of 3, entries 0,
            // 1 and 2 go out and the rest of the array is not encoded.
            for (int i = 0; i < iM_playercardslenth; ++i)
            {
                error = destBuf.writeInt32(m_playercards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // Same count-then-check-then-elements pattern as the player cards, with a capacity of
            // 8. A count of 0 writes the count alone and no elements.
            error = destBuf.writeInt32(iM_beneathcardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > iM_beneathcardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (8 < iM_beneathcardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (m_beneathcards.Length < iM_beneathcardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            for (int i = 0; i < iM_beneathcardslen; ++i)
            {
                error = destBuf.writeInt32(m_beneathcards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // Score cards use the same pattern with a capacity of 36. The bound checks must stay
            // in step with unpack and visualize, which test the same limits.
            error = destBuf.writeInt32(iScorecardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > iScorecardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (36 < iScorecardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (m_scorecards.Length < iScorecardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            for (int i = 0; i < iScorecardslen; ++i)
            {
                error = destBuf.writeInt32(m_scorecards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // Both four-slot record arrays are packed in full, all of astLastRoundCards first and
            // then all of astCurRoundCards. There is no count on the wire for them, so the reader
            // must also expect exactly four of each.
            for (int i = 0; i < 4; ++i)
            {
                error = astLastRoundCards[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            for (int i = 0; i < 4; ++i)
            {
                error = astCurRoundCards[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // iNNumofType is written as a plain value; the loop below still packs all ten
            // astM_CurCardType records.
            error = destBuf.writeInt32(iNNumofType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 10; ++i)
            {
                error = astM_CurCardType[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.writeInt32(iTrumpNumber);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iTrumpshape);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iTrump);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNOrderCardNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNAntiRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNOnturnStatus);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = destBuf.writeInt8(szBShowQA[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.writeInt32(iNTimeLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt8(chBHasAnti);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt8(chBIsAntiBeneath);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iWhoisorder);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iWhoisonturn);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iWhoisfirst);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNChargeMode);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNHallOrIE);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = destBuf.writeInt32(iNTicketCost);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // nTLVNum is the only count written as 16 bits. A reader that used a 32-bit read here
            // would shift every byte after it.
            error = destBuf.writeInt16(nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // The TLV count is checked against 0, the capacity 16 and astTLVInfo.Length, in the
            // same order as the card counts. For example, nTLVNum of 17 returns
            // TDR_ERR_REFER_SURPASS_COUNT after the count has been written.
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (astTLVInfo.Length < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first nTLVNum records are packed, each through its own pack with the shared
            // cutVer. Slots past the count are not touched.
            for (int i = 0; i < nTLVNum; ++i)
            {
                error = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }

            // Reaching here means every write succeeded, so this returns TDR_NO_ERROR.
            return error;
        }

        /// <summary>
        /// Returns a fixed constant and reads no field, so changing the layout or the capacities in
        /// this class does not change what it reports.
        /// </summary>
        public UInt32 getMaxNetSize()
        {
            return 167681;
        }

        /// <summary>
        /// Byte-array entry point for decoding. It checks the array, wraps the first size bytes in
        /// a TdrReadBuf and delegates. Unlike the pack wrapper, it sets usedSize even when decoding
        /// fails, so on error usedSize tells how far reading got.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType error = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Buffer-level decoder and the mirror of the buffer-level pack. It reads fields in the
        /// same order into this object, validates each count before reading elements, and grows an
        /// array only when it is too short for the count. Fields read before an error keep their
        /// new values, and later ones keep their old values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Same clamp as in pack: 0 or anything above CURRVERSION becomes CURRVERSION, and that
            // value is handed to every nested unpack.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Values are read by ref straight into the existing array slots, so szM_bUserOffine
            // must already hold four elements. The constructor provides them.
            for (int i = 0; i < 4; ++i)
            {
                error = srcBuf.readInt8(ref szM_bUserOffine[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // The nested setting decodes itself from the shared srcBuf, and its consumed bytes
            // move the read position for every field below.
            error = stM_server_setting.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsLimitLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNSeeScoreTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNMinLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsLimitSec);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNgivecardtime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsTestRoom);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNRequestExitLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readUInt32(ref dwGame_status);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = srcBuf.readInt8(ref szBOtherPlayerReady[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // The count is stored into the field before it is validated. If the range check fails,
            // iM_playercardslenth already holds the bad value while m_playercards is unchanged.
            error = srcBuf.readInt32(ref iM_playercardslenth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > iM_playercardslenth)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (45 < iM_playercardslenth)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The array is replaced only when it is shorter than the count, and the new one has
            // exactly count slots. Otherwise the old array is reused. For example, with 45 slots
            // and a count of 10, slots 10 through 44 keep values from earlier data.
            if (m_playercards.Length < iM_playercardslenth)
            {
                m_playercards = new Int32[iM_playercardslenth];
            }

            // Reads exactly the decoded count of values. A count of 0 reads nothing and leaves the
            // whole array as it was.
            for (int i = 0; i < iM_playercardslenth; ++i)
            {
                error = srcBuf.readInt32(ref m_playercards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iM_beneathcardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > iM_beneathcardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (8 < iM_beneathcardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Beneath cards follow the same grow-only rule with a capacity of 8. After a grow,
            // Length equals the count, so a later pack's Length check still passes for that count.
            if (m_beneathcards.Length < iM_beneathcardslen)
            {
                m_beneathcards = new Int32[iM_beneathcardslen];
            }

            for (int i = 0; i < iM_beneathcardslen; ++i)
            {
                error = srcBuf.readInt32(ref m_beneathcards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iScorecardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > iScorecardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (36 < iScorecardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Score cards: a too-short array is replaced by one of exactly iScorecardslen slots,
            // and a longer one is kept with its tail untouched.
            if (m_scorecards.Length < iScorecardslen)
            {
                m_scorecards = new Int32[iScorecardslen];
            }

            for (int i = 0; i < iScorecardslen; ++i)
            {
                error = srcBuf.readInt32(ref m_scorecards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // All four records of each fixed round array are decoded, matching pack's
            // unconditional four-and-four layout.
            for (int i = 0; i < 4; ++i)
            {
                error = astLastRoundCards[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            for (int i = 0; i < 4; ++i)
            {
                error = astCurRoundCards[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // iNNumofType is read as a plain value, and the loop after it still decodes all ten
            // astM_CurCardType records, as pack wrote them.
            error = srcBuf.readInt32(ref iNNumofType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 10; ++i)
            {
                error = astM_CurCardType[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iTrumpNumber);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iTrumpshape);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iTrump);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNOrderCardNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNAntiRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNOnturnStatus);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = srcBuf.readInt8(ref szBShowQA[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iNTimeLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBHasAnti);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsAntiBeneath);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisorder);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisonturn);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisfirst);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNChargeMode);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNHallOrIE);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNTicketCost);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // Read as 16 bits to match writeInt16 in pack, then validated against 0 and 16 before
            // any record is read.
            error = srcBuf.readInt16(ref nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // When the array is too short, it is replaced with exactly nTLVNum fresh TSOTLVUNIT
            // objects, so every slot the loop below uses is non-null. A longer array is reused,
            // and records past the count keep their earlier contents.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; ++i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }

            // Only nTLVNum records are decoded, each by its own unpack on the shared srcBuf.
            for (int i = 0; i < nTLVNum; ++i)
            {
                error = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }

            // Reaching here means every read succeeded, so this returns TDR_NO_ERROR.
            return error;
        }

        /// <summary>
        /// Byte-array entry point for load. Its checks and wrapping match the unpack wrapper, and
        /// it likewise reports usedSize even when load fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType error = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Reads the same field order as unpack, but every variable array is read at full capacity
        /// (45, 8, 36 and 16) whatever its count field says, and no count is range-checked. Input
        /// for load must therefore be laid out at fixed size, not as pack writes it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
        {
            // disableEndian is called on srcBuf before any read. The nested load calls below
            // receive this same srcBuf by ref, so they read with it in that state too.
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = srcBuf.readInt8(ref szM_bUserOffine[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = stM_server_setting.load(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsLimitLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNSeeScoreTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNMinLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsLimitSec);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNgivecardtime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsTestRoom);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNRequestExitLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readUInt32(ref dwGame_status);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = srcBuf.readInt8(ref szBOtherPlayerReady[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // The count is read and stored but does not decide how many values follow; a negative
            // or oversized count is kept as is.
            error = srcBuf.readInt32(ref iM_playercardslenth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // The array is grown to 45 when shorter, for example after unpack shrank it to an
            // exact count. The fixed 45-value read below needs every slot.
            if (m_playercards.Length < 45)
            {
                m_playercards = new Int32[45];
            }

            // Always reads 45 values. With iM_playercardslenth of 3, all 45 slots are still
            // overwritten from the stream.
            for (int i = 0; i < 45; ++i)
            {
                error = srcBuf.readInt32(ref m_playercards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // Beneath cards: the count is stored unchecked, the array is ensured to have 8 slots,
            // and exactly 8 values are read.
            error = srcBuf.readInt32(ref iM_beneathcardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (m_beneathcards.Length < 8)
            {
                m_beneathcards = new Int32[8];
            }

            for (int i = 0; i < 8; ++i)
            {
                error = srcBuf.readInt32(ref m_beneathcards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iScorecardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // Score cards: the array is ensured to have 36 slots and all 36 are read, independent
            // of iScorecardslen.
            if (m_scorecards.Length < 36)
            {
                m_scorecards = new Int32[36];
            }

            for (int i = 0; i < 36; ++i)
            {
                error = srcBuf.readInt32(ref m_scorecards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            // The nested records use load rather than unpack, so each one also reads its own
            // fields at fixed size from the shared srcBuf.
            for (int i = 0; i < 4; ++i)
            {
                error = astLastRoundCards[i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            for (int i = 0; i < 4; ++i)
            {
                error = astCurRoundCards[i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iNNumofType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 10; ++i)
            {
                error = astM_CurCardType[i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iTrumpNumber);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iTrumpshape);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iTrump);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNOrderCardNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNAntiRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNOnturnStatus);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = srcBuf.readInt8(ref szBShowQA[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = srcBuf.readInt32(ref iNTimeLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBHasAnti);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt8(ref chBIsAntiBeneath);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisorder);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisonturn);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iWhoisfirst);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNChargeMode);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNHallOrIE);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = srcBuf.readInt32(ref iNTicketCost);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // nTLVNum is read as 16 bits and stored without a range check. It has no effect on how
            // many TLV records load reads.
            error = srcBuf.readInt16(ref nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // A short TLV array is replaced with 16 fresh objects, not nTLVNum, because the loop
            // below always loads 16 records.
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; ++i)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }

            // All 16 TLV records are loaded, each through its own load, so the consumed bytes do
            // not depend on nTLVNum.
            for (int i = 0; i < 16; ++i)
            {
                error = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }

            return error;
        }

        /// <summary>
        /// Text entry point. It builds a fresh TdrVisualBuf, fills it through the buffer overload
        /// and copies its text to buffer. The copy happens even on error, so a failed call returns
        /// the text produced up to the failing field.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType error = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return error;
        }

        /// <summary>
        /// Writes one labelled entry per field, in the same order as pack. A nested record gets a
        /// header line and then its own visualize. The count checks are repeated here, so a count
        /// out of range stops output at that field with the same error pack would return.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Byte arrays print as a printArray header with the fixed count 4, then each element
            // as two hex digits with a 0x prefix. For example, a value of 5 prints as 0x05. A
            // trailing separator ends the group.
            error = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szM_bUserOffine]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = destBuf.sprintf("0x{0:x2}", szM_bUserOffine[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stM_server_setting]", true);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // Indent is passed one deeper to nested records, except when it is negative, in which
            // case it is passed unchanged. For example, indent 2 prints the nested setting at 3,
            // and indent -1 stays -1.
            if (0 > indent)
            {
                error = stM_server_setting.visualize(ref destBuf, indent, separator);
            }
            else
            {
                error = stM_server_setting.visualize(ref destBuf, indent + 1, separator);
            }
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // sbyte flags print in hex like the byte arrays, while Int32 and UInt32 fields use the
            // decimal {0:d} format.
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsLimitLevel]", "0x{0:x2}", chBIsLimitLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNSeeScoreTime]", "{0:d}", iNSeeScoreTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMinLever]", "{0:d}", iNMinLever);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsLimitSec]", "0x{0:x2}", chBIsLimitSec);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNgivecardtime]", "{0:d}", iNgivecardtime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsTestRoom]", "0x{0:x2}", chBIsTestRoom);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNRequestExitLeft]", "{0:d}", iNRequestExitLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwGame_status]", "{0:d}", dwGame_status);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szBOtherPlayerReady]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = destBuf.sprintf("0x{0:x2}", szBOtherPlayerReady[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_playercardslenth]", "{0:d}", iM_playercardslenth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // Same bounds as pack: below 0 gives TDR_ERR_MINUS_REFER_VALUE and above 45 gives
            // TDR_ERR_REFER_SURPASS_COUNT. The count itself has already been printed by then.
            if (0 > iM_playercardslenth)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (45 < iM_playercardslenth)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The array header carries the live count, and only that many values are printed in
            // decimal. For example, a count of 2 prints the header and then entries 0 and 1.
            error = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_playercards]", iM_playercardslenth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < iM_playercardslenth; ++i)
            {
                error = destBuf.sprintf("{0:d}", m_playercards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_beneathcardslen]", "{0:d}", iM_beneathcardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > iM_beneathcardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (8 < iM_beneathcardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Beneath cards print the same way, bounded by iM_beneathcardslen after its 0 to 8
            // check.
            error = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_beneathcards]", iM_beneathcardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < iM_beneathcardslen; ++i)
            {
                error = destBuf.sprintf("{0:d}", m_beneathcards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScorecardslen]", "{0:d}", iScorecardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            if (0 > iScorecardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (36 < iScorecardslen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Score cards print only the first iScorecardslen values, after the 0 to 36 check.
            error = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_scorecards]", iScorecardslen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < iScorecardslen; ++i)
            {
                error = destBuf.sprintf("{0:d}", m_scorecards[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // Every slot of the four-record arrays is visited. A null slot is skipped silently,
            // with no header and no error, so the printed index sequence can have gaps.
            for (int i = 0; i < 4; ++i)
            {
                if(astLastRoundCards[i] != null)
                {
                    error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astLastRoundCards]", i, true);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                    if (0 > indent)
                    {
                        error = astLastRoundCards[i].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        error = astLastRoundCards[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                }
            }
            for (int i = 0; i < 4; ++i)
            {
                if(astCurRoundCards[i] != null)
                {
                    error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astCurRoundCards]", i, true);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                    if (0 > indent)
                    {
                        error = astCurRoundCards[i].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        error = astCurRoundCards[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                }
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNNumofType]", "{0:d}", iNNumofType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // All ten astM_CurCardType slots are printed whatever iNNumofType holds, matching how
            // pack encodes them. Null slots are skipped.
            for (int i = 0; i < 10; ++i)
            {
                if(astM_CurCardType[i] != null)
                {
                    error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astM_CurCardType]", i, true);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                    if (0 > indent)
                    {
                        error = astM_CurCardType[i].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        error = astM_CurCardType[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                }
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrumpNumber]", "{0:d}", iTrumpNumber);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOtherTrumpNum]", "{0:d}", iOtherTrumpNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrumpshape]", "{0:d}", iTrumpshape);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrump]", "{0:d}", iTrump);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNOrderCardNum]", "{0:d}", iNOrderCardNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNAntiRatio]", "{0:d}", iNAntiRatio);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNOnturnStatus]", "{0:d}", iNOnturnStatus);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szBShowQA]", 4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            for (int i = 0; i < 4; ++i)
            {
                error = destBuf.sprintf("0x{0:x2}", szBShowQA[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                {
                    return error;
                }
            }
            error = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNTimeLeft]", "{0:d}", iNTimeLeft);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBHasAnti]", "0x{0:x2}", chBHasAnti);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsAntiBeneath]", "0x{0:x2}", chBIsAntiBeneath);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisorder]", "{0:d}", iWhoisorder);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisonturn]", "{0:d}", iWhoisonturn);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisbanker]", "{0:d}", iWhoisbanker);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisfirst]", "{0:d}", iWhoisfirst);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNChargeMode]", "{0:d}", iNChargeMode);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNHallOrIE]", "{0:d}", iNHallOrIE);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNTicketCost]", "{0:d}", iNTicketCost);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
            {
                return error;
            }
            // The TLV count gets the same 0 to 16 check as in pack, but no check against
            // astTLVInfo.Length is made before indexing.
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Only the first nTLVNum TLV records are printed, each with an index header and a
            // nested visualize at the adjusted indent.
            for (int i = 0; i < nTLVNum; ++i)
            {
                if(astTLVInfo[i] != null)
                {
                    error = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                    if (0 > indent)
                    {
                        error = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        error = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error)
                    {
                        return error;
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Checks the array length against size, wraps the bytes and delegates. The result is
        /// therefore either TDR_ERR_INVALID_BUFFER_PARAMETER from the check or whatever the buffer
        /// overload returns.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType error = getSizeInfo(srcBuf, ref sizeInfo);

            return error;
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and never assigns sizeInfo, so a caller's
        /// sizeInfo keeps the value it passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref UInt32 sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

    }
}
