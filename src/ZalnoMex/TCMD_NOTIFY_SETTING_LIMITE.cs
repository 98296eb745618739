/*
 * Holds one-byte flags and 32-bit setting values plus up to 16 TLV units, and converts them to and
 * from a byte stream with the tsf4g TDR buffer classes, or to text. The byte[] overloads of pack,
 * unpack and load check the array, wrap it in a TdrWriteBuf or TdrReadBuf, and pass it to the
 * buffer overloads. Those overloads write or read the fields one at a time in declaration order
 * and stop at the first error code. pack and unpack use a variable layout in which nTLVNum gives
 * the number of TLV units that follow. load always reads all 16 units.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_SETTING_LIMITE : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public sbyte chBIsLimitLevel;						/* IsLimitLevel */ 
        public int iNSeeScoreTime;						/* QiPaiTime */ 
        public int iNMinLever;						/* MinLevel */ 
        public sbyte chBIsLimitSec;						/* IsLimitTime */ 
        public int iNgivecardtime;						/* give card time */ 
        public sbyte chBIsTestRoom;						/* istestroom */ 
        public int iNMaxChip;						/* Maxnumchip */ 
        public int iNChargeMode;						/* Chargemode */ 
        public int iNHallOrIE;						/* isHallOrIE */ 
        public int iNTicketCost;						/* costpriceticketroom */ 
        public short nTLVNum;						/* TLVNum */ 
        /// <summary>
        /// Sized to 16, the upper limit every count check puts on nTLVNum. pack writes and unpack
        /// reads only the first nTLVNum entries, while load fills all 16.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo = new TSOTLVUNIT[16];	/* TLV, 成员个数由TLVNum描述 */ 
        /// <summary>
        /// Fills every slot so that construct, pack, unpack and load can call astTLVInfo[i] without
        /// null checks.
        /// </summary>
        public TCMD_NOTIFY_SETTING_LIMITE()
        {
            for (int i = 0; i < 16; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        } 

		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so the cutVer normalisation in pack, unpack and
		/// load turns any input into 1. For example, 0 becomes 1, 5 becomes 1 and 1 stays 1, so the
		/// too-small check cannot fire.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Sets all scalars and nTLVNum to zero, then calls construct on each of the 16 TLV units.
		/// It returns the first non-success code, which leaves the later units untouched.
		/// </summary>
		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            chBIsLimitLevel = 0;
            iNSeeScoreTime = 0;
            iNMinLever = 0;
            chBIsLimitSec = 0;
            iNgivecardtime = 0;
            chBIsTestRoom = 0;
            iNMaxChip = 0;
            iNChargeMode = 0;
            iNHallOrIE = 0;
            iNTicketCost = 0;
            nTLVNum = 0;

            for (int i=0; i<16; i++)
            {
                iRet = astTLVInfo[i].construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            return iRet;
        }

		public TdrError.ErrorType pack ( 
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		)
        {
            // Rejects a null or empty array, and a size larger than the array, so TdrWriteBuf is
            // never given more room than exists.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            // buffer and usedSize change only on success. After a failure usedSize keeps the
            // caller's value, even though some bytes may already have been written.
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

		public TdrError.ErrorType pack ( 
			ref TdrWriteBuf destBuf,
			uint cutVer
		)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 selects the current version, and any value newer than CURRVERSION is
            // clamped down to it.
            if (0 == cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // This write order is the wire layout and must match unpack and load exactly. The
            // scalars take 1+4+4+1+4+1+4+4+4+4 = 31 bytes, and the 2-byte count brings the header
            // to 33 bytes before any TLV unit.
            iRet = destBuf.writeInt8(this.chBIsLimitLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt32(this.iNSeeScoreTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt32(this.iNMinLever);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt8(this.chBIsLimitSec);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt32(this.iNgivecardtime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt8(this.chBIsTestRoom);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt32(this.iNMaxChip);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt32(this.iNChargeMode);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt32(this.iNHallOrIE);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt32(this.iNTicketCost);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = destBuf.writeInt16(this.nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // The count is range-checked only after it has been written. A bad nTLVNum such as 17
            // therefore returns an error with the header already in the buffer.
            if (0 > this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

            if (16 < this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

            // Catches a caller who has replaced the public astTLVInfo with a shorter array. With
            // nTLVNum 3 and a 2-element array, this returns TDR_ERR_VAR_ARRAY_CONFLICT before any
            // unit is packed.
            if (this.astTLVInfo.Length < this.nTLVNum)
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

            // Only the first nTLVNum units are written, so a count of 0 writes nothing after the
            // header.
            for (int i = 0; i < this.nTLVNum; i++)
            {
                iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Returns a fixed constant rather than measuring the current field values.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166753;
        }


		public TdrError.ErrorType unpack ( 
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            // Unlike pack, usedSize is set even when unpacking fails, so it shows how far the read
            // got.
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

		public TdrError.ErrorType unpack ( 
			ref TdrReadBuf srcBuf,
			uint cutVer
		)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads in the same order that pack writes. Any mismatch would shift every later
            // field.
            iRet = srcBuf.readInt8(ref this.chBIsLimitLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNSeeScoreTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNMinLever);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt8(ref this.chBIsLimitSec);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNgivecardtime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt8(ref this.chBIsTestRoom);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNMaxChip);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNChargeMode);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNHallOrIE);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNTicketCost);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // A negative count or one above 16 from the stream is refused before any TLV unit is
            // read, so a corrupt count cannot drive the loop past the array.
            if (0 > this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

            if (16 < this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

            // Reallocation happens only when the current array is shorter than the count. The new
            // array then holds exactly nTLVNum fresh units, and the old contents are dropped.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++)
                    this.astTLVInfo[i] = new TSOTLVUNIT();
            }

            // Units past nTLVNum are not touched and keep whatever values they had before this
            // call.
            for (int i = 0; i < this.nTLVNum; i++)
            {
                iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            return iRet;
        }

		public TdrError.ErrorType load ( 
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer
		)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

		/// <summary>
		/// Reads the same scalar fields as unpack, but first calls disableEndian on the buffer. It
		/// then always reads all 16 TLV units whatever nTLVNum says, so the input must be a fixed
		/// 16-unit image, not the count-driven layout that pack produces.
		/// </summary>
		public TdrError.ErrorType load ( 
			ref TdrReadBuf srcBuf,
			uint cutVer
		)
        {
            // Called before the first field is read, so it applies to the whole read, nested TLV
            // loads included.
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt8(ref this.chBIsLimitLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNSeeScoreTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNMinLever);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt8(ref this.chBIsLimitSec);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNgivecardtime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt8(ref this.chBIsTestRoom);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNMaxChip);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNChargeMode);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNHallOrIE);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            iRet = srcBuf.readInt32(ref this.iNTicketCost);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // nTLVNum is read but not range-checked here, because the loop below ignores it.
            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // Makes sure there are at least 16 slots, since the loop below reads a fixed 16 units.
            if (this.astTLVInfo.Length < 16)
            {
                this.astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; i++)
                    this.astTLVInfo[i] = new TSOTLVUNIT();
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Renders into a new TdrVisualBuf and copies its text into buffer even if rendering
        /// stopped on an error, so the string may be partial.
        /// </summary>
        public TdrError.ErrorType visualize ( 
            ref string buffer,
            int indent,
            char separator
            )
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();

            TdrError.ErrorType ret = this.visualize (ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();

            return ret;
        }

		public TdrError.ErrorType visualize ( 
			ref TdrVisualBuf destBuf,
			int indent,
			char separator
		)
	{
		TdrError.ErrorType iPrint = TdrError.ErrorType.TDR_NO_ERROR;

               // Flag bytes print as two hex digits (1 as 0x01), while the 32-bit and 16-bit
               // values print in decimal.
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsLimitLevel]", "0x{0:x2}", chBIsLimitLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNSeeScoreTime]", "{0:d}", iNSeeScoreTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMinLever]", "{0:d}", iNMinLever);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsLimitSec]", "0x{0:x2}", chBIsLimitSec);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNgivecardtime]", "{0:d}", iNgivecardtime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsTestRoom]", "0x{0:x2}", chBIsTestRoom);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMaxChip]", "{0:d}", iNMaxChip);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNChargeMode]", "{0:d}", iNChargeMode);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNHallOrIE]", "{0:d}", iNHallOrIE);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNTicketCost]", "{0:d}", iNTicketCost);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
	// Uses the same count limits as pack, so an out-of-range nTLVNum ends the output after the
	// scalar lines.
	if (0 > this.nTLVNum) 
		return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

	if ( 16 < this.nTLVNum) 
		return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

	for (int i=0; i<this.nTLVNum; i++)
	{
		// Null slots are skipped, and their index does not appear in the output.
		if (null == this.astTLVInfo[i])
			continue;

                iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;

                // A negative indent is passed on unchanged. Otherwise nested units go one level
                // deeper, so 2 becomes 3.
                if (0 > indent)
                {
                    iPrint = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    iPrint = this.astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
                }

		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
			return iPrint;

	}

		return iPrint;
	}

		/// <summary>
		/// Checks only the array length and size before wrapping the array. The result comes
		/// entirely from the overload below.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = this.getSizeInfo(srcBuf, ref sizeInfo);

            return ret;
        }
		/// <summary>
		/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged, so callers
		/// cannot get a message length from this type.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
	}
}
