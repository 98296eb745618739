/*
 * Holds a flat record of integer, byte and card-array fields plus a nested setting object and up
 * to 16 TLV units, and moves it between memory, byte buffers and readable text. construct resets
 * it; pack writes the fields in one fixed order through a TdrWriteBuf, and unpack reads them back
 * in that same order, with three count fields (iM_beneathcardslen, iScorecardslen, nTLVNum)
 * deciding how many elements of their arrays travel. load reads the same fields with endian
 * conversion turned off and every array at its full declared length, so its input layout differs
 * from unpack's. visualize prints each field with its name, and the byte[] and string overloads
 * only wrap a buffer object around the matching core method. Every step returns a TdrError code
 * and stops at the first error, so a failed call may leave the object or the buffer partly filled.
 */
namespace ZalnoMex
{
using tsf4g_tdr_csharp;

    /// <summary>
    /// The order of reads and writes inside pack, unpack and load is the byte layout itself, so
    /// reordering, adding or retyping a field changes what the other side must send or accept.
    /// </summary>
    public class TCMD_NOTIFY_WATCHER_INFO : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Written and read as an unsigned 32-bit value, first in every layout, and printed in
        /// decimal by visualize.
        /// </summary>
        public uint dwGame_status;
        /// <summary>
        /// Created here so construct, pack, unpack, load and visualize can call into it without a
        /// null check; its bytes come second, right after dwGame_status.
        /// </summary>
        public SJGameSetting stM_GameSetting = new SJGameSetting();
        /// <summary>
        /// Four signed bytes that are always written and read in full; visualize prints them as
        /// two-digit hex.
        /// </summary>
        public sbyte[] szM_bPlayerOffLine = new sbyte[4];
        /// <summary>
        /// Sent as a plain Int32; nothing in this class ties it to m_playercards, which is always
        /// moved as all 45 elements whatever this holds.
        /// </summary>
        public int iM_curcardlenth;
        /// <summary>
        /// Fixed at 45 (0x2d) elements; pack, unpack and load all move every one of them, 180 bytes
        /// at 4 bytes per Int32.
        /// </summary>
        public int[] m_playercards = new int[0x2d];
        /// <summary>
        /// Element count for m_beneathcards; pack, unpack and visualize reject values below 0 or
        /// above 8, while load stores it with no range check.
        /// </summary>
        public int iM_beneathcardslen;
        /// <summary>
        /// Sized 8, the largest accepted iM_beneathcardslen; unpack replaces it with an array of
        /// exactly the count if a caller has put in a shorter one, and load always reads all 8.
        /// </summary>
        public int[] m_beneathcards = new int[8];
        public int iTrumpNumber;
        public int iOtherTrumpNum;
        public int iWhoisorder;
        public int iWhoisonturn;
        public int iWhoisbanker;
        public int iTrumpshape;
        public int iOrdervalue;
        public int iOrderCardsNum;
        public int iNAntiRatio;
        /// <summary>
        /// A single signed byte in the layout, shown as hex by visualize.
        /// </summary>
        public sbyte chBIsAntiBeneath;
        /// <summary>
        /// Four bytes always moved whole, like szM_bPlayerOffLine.
        /// </summary>
        public sbyte[] szBShowQA = new sbyte[4];
        /// <summary>
        /// Count for m_scorecards, valid from 0 to 36 (0x24) in pack, unpack and visualize; load
        /// does not check it.
        /// </summary>
        public int iScorecardslen;
        /// <summary>
        /// Sized 36 to match the largest accepted iScorecardslen; only the first iScorecardslen
        /// elements are packed or unpacked, while load reads all 36.
        /// </summary>
        public int[] m_scorecards = new int[0x24];
        public int iNGiveCardTime;
        public sbyte chBAllowWatch;
        public int iNChargeMode;
        public int iNHallOrIE;
        public int iNTicketCost;
        public int iBIsTestRoom;
        /// <summary>
        /// Signed 16-bit count of astTLVInfo entries in use, 0 to 16; a negative value makes pack,
        /// unpack and visualize return TDR_ERR_MINUS_REFER_VALUE.
        /// </summary>
        public short nTLVNum;
        /// <summary>
        /// Sixteen slots filled by the constructor; pack, unpack and visualize use the first
        /// nTLVNum, load always uses all 16.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo = new TSOTLVUNIT[0x10];
        /// <summary>
        /// Both versions are 1, so any cutVer passed in ends up as 1 after the normalising step at
        /// the top of pack, unpack and load.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// The array initialiser only creates null references, so every slot gets a new TSOTLVUNIT
        /// here; construct, pack, unpack and load call methods on the elements without checking for
        /// null.
        /// </summary>
        public TCMD_NOTIFY_WATCHER_INFO()
        {
            for (int i = 0; i < 0x10; i++)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Resets scalar fields to zero and delegates to the nested setting and to all 16 TLV
        /// units, returning the first non-success code from them; the byte and int arrays are not
        /// touched, so their previous contents remain.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType nIs = TdrError.ErrorType.TDR_NO_ERROR;
            this.dwGame_status = 0;
            // A failure in the nested setting ends the reset here, leaving every field after
            // dwGame_status at its previous value.
            nIs = this.stM_GameSetting.construct();
            if (nIs != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIs;
            }
            this.iM_curcardlenth = 0;
            this.iM_beneathcardslen = 0;
            this.iTrumpNumber = 0;
            this.iOtherTrumpNum = 0;
            this.iWhoisorder = 0;
            this.iWhoisonturn = 0;
            this.iWhoisbanker = 0;
            this.iTrumpshape = 0;
            this.iOrdervalue = 0;
            this.iOrderCardsNum = 0;
            this.iNAntiRatio = 0;
            this.chBIsAntiBeneath = 0;
            this.iScorecardslen = 0;
            this.iNGiveCardTime = 0;
            this.chBAllowWatch = 0;
            this.iNChargeMode = 0;
            this.iNHallOrIE = 0;
            this.iNTicketCost = 0;
            this.iBIsTestRoom = 0;
            this.nTLVNum = 0;
            // Walks all 16 slots, not just nTLVNum (which was just set to 0); each slot must be
            // non-null, as the constructor arranges.
            for (int i = 0; i < 0x10; i++)
            {
                nIs = this.astTLVInfo[i].construct();
                if (nIs != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIs;
                }
            }
            return nIs;
        }

        /// <summary>
        /// Rejects a null or empty buffer, or a size larger than the array, before writing
        /// anything. On success buffer is reassigned to whatever getBeginPtr returns and usedSize
        /// gets the number of bytes written; on failure usedSize keeps the caller's value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // The write object works over the caller's array and is limited to size bytes.
            TdrWriteBuf buf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType sKm = this.pack(ref buf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == sKm)
            {
                buffer = buf.getBeginPtr();
                usedSize = buf.getUsedSize();
            }
            return sKm;
        }

        /// <summary>
        /// Writes every field in declaration order, checking each result and returning on the first
        /// failure, so bytes written before a failure stay in destBuf. Counting 4 bytes per Int32,
        /// 2 per Int16 and 1 per Int8, the fields outside stM_GameSetting and astTLVInfo take 264
        /// bytes plus 4 per beneath card and 4 per score card; with 8 and 36 cards that is 264 + 32
        /// + 144 = 440 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType nIDv = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION means the current version: for example 0 and 5
            // both become 1, and 1 stays 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            // This guard returns an error only when BASEVERSION is above the normalised cutVer;
            // with both constants at 1 it passes.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            nIDv = destBuf.writeUInt32(this.dwGame_status);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // The nested setting writes itself with the same cutVer, so its bytes sit between
            // dwGame_status and the offline flags.
            nIDv = this.stM_GameSetting.pack(ref destBuf, cutVer);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Each flag is written as one byte straight from the array, so the array must keep at
            // least 4 elements or the indexing throws.
            for (int i = 0; i < 4; i++)
            {
                nIDv = destBuf.writeInt8(this.szM_bPlayerOffLine[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = destBuf.writeInt32(this.iM_curcardlenth);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Always writes all 45 entries; iM_curcardlenth does not shorten this loop.
            for (int j = 0; j < 45; j++)
            {
                nIDv = destBuf.writeInt32(this.m_playercards[j]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            // The count is written before it is validated, so an out-of-range value still leaves
            // its 4 bytes in destBuf when the error is returned.
            nIDv = destBuf.writeInt32(this.iM_beneathcardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Three checks keep the loop below in range: the count must be 0..8 and the array must
            // hold at least that many; for example a count of 9 returns
            // TDR_ERR_REFER_SURPASS_COUNT, and a count of 5 with a 3-element array returns
            // TDR_ERR_VAR_ARRAY_CONFLICT.
            if (0 > this.iM_beneathcardslen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < this.iM_beneathcardslen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.m_beneathcards.Length < this.iM_beneathcardslen)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first iM_beneathcardslen values go out; with a count of 0 nothing follows
            // the count itself before iTrumpNumber.
            for (int k = 0; k < this.iM_beneathcardslen; k++)
            {
                nIDv = destBuf.writeInt32(this.m_beneathcards[k]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            // Nine Int32 fields follow in this exact order, then single bytes; unpack and load
            // read them back in the same order.
            nIDv = destBuf.writeInt32(this.iTrumpNumber);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iOtherTrumpNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iWhoisorder);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iWhoisonturn);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iWhoisbanker);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iTrumpshape);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iOrdervalue);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iOrderCardsNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iNAntiRatio);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // This byte sits between the nine Int32 fields and the four szBShowQA bytes.
            nIDv = destBuf.writeInt8(this.chBIsAntiBeneath);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int m = 0; m < 4; m++)
            {
                nIDv = destBuf.writeInt8(this.szBShowQA[m]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            // Same write-then-validate pattern as the beneath-card count, with an upper bound of
            // 36.
            nIDv = destBuf.writeInt32(this.iScorecardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            if (0 > this.iScorecardslen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x24 < this.iScorecardslen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.m_scorecards.Length < this.iScorecardslen)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int n = 0; n < this.iScorecardslen; n++)
            {
                nIDv = destBuf.writeInt32(this.m_scorecards[n]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = destBuf.writeInt32(this.iNGiveCardTime);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Another single byte, placed between two Int32 fields.
            nIDv = destBuf.writeInt8(this.chBAllowWatch);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iNChargeMode);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iNHallOrIE);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iNTicketCost);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = destBuf.writeInt32(this.iBIsTestRoom);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // The TLV count goes out as Int16, the only 16-bit field in this record.
            nIDv = destBuf.writeInt16(this.nTLVNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Bounds the TLV loop to 0..16 and to the array length; a count of 0 ends the output
            // right after this count.
            if (0 > this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Each used TLV unit packs itself in index order with the same cutVer.
            for (int nI = 0; nI < this.nTLVNum; nI++)
            {
                nIDv = this.astTLVInfo[nI].pack(ref destBuf, cutVer);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            return nIDv;
        }

        /// <summary>
        /// Returns a fixed constant rather than summing the current fields, so it stays the same
        /// whatever the counts are.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 0x28d06;
        }

        /// <summary>
        /// Same buffer checks as pack; usedSize is set from the read object whether or not
        /// unpacking succeeded, so after a failure it shows how far reading got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf buf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType sKm = this.unpack(ref buf, cutVer);
            usedSize = buf.getUsedSize();
            return sKm;
        }

        /// <summary>
        /// Reads fields in the order pack writes them, storing each straight into this object, so a
        /// failure midway leaves earlier fields with new values and later ones with old values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType nIDv = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Read first, matching pack's first write.
            nIDv = srcBuf.readUInt32(ref this.dwGame_status);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // The nested setting reads its own bytes with the same cutVer before the offline
            // flags.
            nIDv = this.stM_GameSetting.unpack(ref srcBuf, cutVer);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 4; i++)
            {
                nIDv = srcBuf.readInt8(ref this.szM_bPlayerOffLine[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = srcBuf.readInt32(ref this.iM_curcardlenth);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Reads all 45 cards into the existing array, which is never reallocated here and so
            // must still hold at least 45 elements.
            for (int j = 0; j < 45; j++)
            {
                nIDv = srcBuf.readInt32(ref this.m_playercards[j]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            // The count is stored in the field before it is checked, so a rejected count stays in
            // iM_beneathcardslen after the error.
            nIDv = srcBuf.readInt32(ref this.iM_beneathcardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            if (0 > this.iM_beneathcardslen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < this.iM_beneathcardslen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Where pack fails on a short array, unpack replaces it with one of exactly the
            // count's length; in a longer array, entries past the count keep their previous
            // values.
            if (this.m_beneathcards.Length < this.iM_beneathcardslen)
            {
                this.m_beneathcards = new int[this.iM_beneathcardslen];
            }
            for (int k = 0; k < this.iM_beneathcardslen; k++)
            {
                nIDv = srcBuf.readInt32(ref this.m_beneathcards[k]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = srcBuf.readInt32(ref this.iTrumpNumber);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iOtherTrumpNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iWhoisorder);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iWhoisonturn);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iWhoisbanker);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iTrumpshape);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iOrdervalue);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iOrderCardsNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNAntiRatio);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt8(ref this.chBIsAntiBeneath);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 4; i++)
            {
                nIDv = srcBuf.readInt8(ref this.szBShowQA[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            // Read into the field before validation, like the beneath-card count.
            nIDv = srcBuf.readInt32(ref this.iScorecardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            if (0 > this.iScorecardslen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x24 < this.iScorecardslen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Same growth rule as the beneath cards: a short array becomes exactly iScorecardslen
            // long, and extra entries in a longer one are left as they were.
            if (this.m_scorecards.Length < this.iScorecardslen)
            {
                this.m_scorecards = new int[this.iScorecardslen];
            }
            for (int l = 0; l < this.iScorecardslen; l++)
            {
                nIDv = srcBuf.readInt32(ref this.m_scorecards[l]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = srcBuf.readInt32(ref this.iNGiveCardTime);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt8(ref this.chBAllowWatch);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNChargeMode);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNHallOrIE);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNTicketCost);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iBIsTestRoom);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Read as Int16, matching pack.
            nIDv = srcBuf.readInt16(ref this.nTLVNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            if (0 > this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // When the array is shorter than the count, a new array of exactly nTLVNum slots is
            // made and filled with fresh units, so the loop below never meets a null element.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Each used slot unpacks itself in index order; slots past nTLVNum keep whatever they
            // held.
            for (int i = 0; i < this.nTLVNum; i++)
            {
                nIDv = this.astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            return nIDv;
        }

        /// <summary>
        /// Same wrapper as the byte[] unpack but calls load; usedSize is again set even when
        /// loading fails.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf buf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType sKm = this.load(ref buf, cutVer);
            usedSize = buf.getUsedSize();
            return sKm;
        }

        /// <summary>
        /// Reads the same fields as unpack, with endian conversion turned off on srcBuf and every
        /// array at its full declared size: 45 player cards, 8 beneath cards, 36 score cards and 16
        /// TLV units. The count fields are read but neither validated nor used to size the loops,
        /// so the input must carry the full-length layout.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Nothing in this method turns it back on, so the setting stays on srcBuf after
            // return.
            srcBuf.disableEndian();
            TdrError.ErrorType nIDv = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            nIDv = srcBuf.readUInt32(ref this.dwGame_status);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // The nested setting is loaded, not unpacked, so its bytes follow the same full-length
            // layout as this method.
            nIDv = this.stM_GameSetting.load(ref srcBuf, cutVer);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 4; i++)
            {
                nIDv = srcBuf.readInt8(ref this.szM_bPlayerOffLine[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = srcBuf.readInt32(ref this.iM_curcardlenth);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 45; i++)
            {
                nIDv = srcBuf.readInt32(ref this.m_playercards[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            // Stored as read, even if negative or above 8; load never uses it to decide how many
            // cards to read.
            nIDv = srcBuf.readInt32(ref this.iM_beneathcardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Makes sure the array has room for all 8 entries the next loop reads, which can be
            // needed after unpack left a shorter array.
            if (this.m_beneathcards.Length < 8)
            {
                this.m_beneathcards = new int[8];
            }
            for (int i = 0; i < 8; i++)
            {
                nIDv = srcBuf.readInt32(ref this.m_beneathcards[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = srcBuf.readInt32(ref this.iTrumpNumber);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iOtherTrumpNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iWhoisorder);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iWhoisonturn);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iWhoisbanker);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iTrumpshape);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iOrdervalue);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iOrderCardsNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNAntiRatio);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt8(ref this.chBIsAntiBeneath);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 4; i++)
            {
                nIDv = srcBuf.readInt8(ref this.szBShowQA[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            // Stored as read, without the 0..36 check that unpack applies.
            nIDv = srcBuf.readInt32(ref this.iScorecardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Guarantees 36 slots, since the loop below reads all of them regardless of
            // iScorecardslen.
            if (this.m_scorecards.Length < 0x24)
            {
                this.m_scorecards = new int[0x24];
            }
            for (int i = 0; i < 0x24; i++)
            {
                nIDv = srcBuf.readInt32(ref this.m_scorecards[i]);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = srcBuf.readInt32(ref this.iNGiveCardTime);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt8(ref this.chBAllowWatch);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNChargeMode);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNHallOrIE);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iNTicketCost);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = srcBuf.readInt32(ref this.iBIsTestRoom);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Stored as read; load ignores it when choosing how many TLV units to read.
            nIDv = srcBuf.readInt16(ref this.nTLVNum);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Rebuilds all 16 slots with fresh units if the array is shorter, which can happen
            // after unpack sized it to a small nTLVNum.
            if (this.astTLVInfo.Length < 0x10)
            {
                this.astTLVInfo = new TSOTLVUNIT[0x10];
                for (int i = 0; i < 0x10; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Loads every one of the 16 slots, so the input must hold 16 complete TLV units
            // whatever nTLVNum says.
            for (int i = 0; i < 0x10; i++)
            {
                nIDv = this.astTLVInfo[i].load(ref srcBuf, cutVer);
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            return nIDv;
        }

        /// <summary>
        /// Builds the text in a fresh visual buffer and returns what was written, including partial
        /// text if a step failed.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf buf = new TdrVisualBuf();
            TdrError.ErrorType sKm = this.visualize(ref buf, indent, separator);
            buffer = buf.getVisualBuf();
            return sKm;
        }

        /// <summary>
        /// Prints each field as a labelled entry in declaration order; fixed arrays print their
        /// full length and variable ones only the counted elements, each array closed by one
        /// separator.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType nIDv = TdrError.ErrorType.TDR_NO_ERROR;
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwGame_status]", "{0:d}", new object[] { this.dwGame_status });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Prints the label for the nested setting before the setting adds its own fields.
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stM_GameSetting]", true);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // A negative indent is passed to the nested object unchanged, while zero or more is
            // raised by one so its fields print one level deeper.
            if (0 > indent)
            {
                nIDv = this.stM_GameSetting.visualize(ref destBuf, indent, separator);
            }
            else
            {
                nIDv = this.stM_GameSetting.visualize(ref destBuf, indent + 1, separator);
            }
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // printArray writes the label and element count, the loop appends each element as hex,
            // and the separator after the loop closes the array.
            nIDv = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szM_bPlayerOffLine]", 4L);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 4; i++)
            {
                nIDv = destBuf.sprintf("0x{0:x2}", new object[] { this.szM_bPlayerOffLine[i] });
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = destBuf.sprintf("{0}", new object[] { separator });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_curcardlenth]", "{0:d}", new object[] { this.iM_curcardlenth });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_playercards]", 0x2dL);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 0x2d; i++)
            {
                nIDv = destBuf.sprintf("{0:d}", new object[] { this.m_playercards[i] });
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = destBuf.sprintf("{0}", new object[] { separator });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_beneathcardslen]", "{0:d}", new object[] { this.iM_beneathcardslen });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // The count is printed before its range is checked, so a count outside 0..8 leaves its
            // line in the output and the array is skipped; unlike pack, the array's length is not
            // compared with the count here.
            if (0 > this.iM_beneathcardslen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < this.iM_beneathcardslen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array header carries the count, not the array's length.
            nIDv = TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_beneathcards]", this.iM_beneathcardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < this.iM_beneathcardslen; i++)
            {
                nIDv = destBuf.sprintf("{0:d}", new object[] { this.m_beneathcards[i] });
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = destBuf.sprintf("{0}", new object[] { separator });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrumpNumber]", "{0:d}", new object[] { this.iTrumpNumber });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOtherTrumpNum]", "{0:d}", new object[] { this.iOtherTrumpNum });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisorder]", "{0:d}", new object[] { this.iWhoisorder });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisonturn]", "{0:d}", new object[] { this.iWhoisonturn });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisbanker]", "{0:d}", new object[] { this.iWhoisbanker });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrumpshape]", "{0:d}", new object[] { this.iTrumpshape });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOrdervalue]", "{0:d}", new object[] { this.iOrdervalue });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOrderCardsNum]", "{0:d}", new object[] { this.iOrderCardsNum });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNAntiRatio]", "{0:d}", new object[] { this.iNAntiRatio });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsAntiBeneath]", "0x{0:x2}", new object[] { this.chBIsAntiBeneath });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szBShowQA]", 4L);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < 4; i++)
            {
                nIDv = destBuf.sprintf("0x{0:x2}", new object[] { this.szBShowQA[i] });
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = destBuf.sprintf("{0}", new object[] { separator });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScorecardslen]", "{0:d}", new object[] { this.iScorecardslen });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            // Same 0..36 bounds as pack; an out-of-range count stops printing before the score
            // cards.
            if (0 > this.iScorecardslen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x24 < this.iScorecardslen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            nIDv = TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_scorecards]", this.iScorecardslen);
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            for (int i = 0; i < this.iScorecardslen; i++)
            {
                nIDv = destBuf.sprintf("{0:d}", new object[] { this.m_scorecards[i] });
                if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return nIDv;
                }
            }
            nIDv = destBuf.sprintf("{0}", new object[] { separator });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNGiveCardTime]", "{0:d}", new object[] { this.iNGiveCardTime });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBAllowWatch]", "0x{0:x2}", new object[] { this.chBAllowWatch });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNChargeMode]", "{0:d}", new object[] { this.iNChargeMode });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNHallOrIE]", "{0:d}", new object[] { this.iNHallOrIE });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNTicketCost]", "{0:d}", new object[] { this.iNTicketCost });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBIsTestRoom]", "{0:d}", new object[] { this.iBIsTestRoom });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { this.nTLVNum });
            if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nIDv;
            }
            if (0 > this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Prints only the first nTLVNum units; a null slot is skipped without an error.
            for (int i = 0; i < this.nTLVNum; i++)
            {
                if (this.astTLVInfo[i] != null)
                {
                    // The label includes the index i so entries can be told apart in the output.
                    nIDv = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                    if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return nIDv;
                    }
                    if (0 > indent)
                    {
                        nIDv = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        nIDv = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (nIDv != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return nIDv;
                    }
                }
            }
            return nIDv;
        }

        /// <summary>
        /// Checks the buffer length and size, then defers to the TdrReadBuf overload, so whenever
        /// those checks pass the result is that overload's code.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType sKm = this.getSizeInfo(srcBuf, ref sizeInfo);
            return sKm;
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or changing
        /// sizeInfo.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
