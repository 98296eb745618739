/*
 * Holds a 32-bit count, a fixed array of 116 32-bit card values and up to 16 TLV units, and
 * converts them to and from a byte stream with the tsf4g TDR buffer classes, or to indented text.
 * The byte[] overloads check and wrap the array, then pass it to buffer overloads that handle the
 * fields in declaration order and return the first non-success code. All 116 Cards entries are
 * always written and read, whatever iCount holds. pack and unpack handle as many TLV units as
 * nTLVNum says, while load reads all 16.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_SHOW_LASTROUND : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iCount;						/* Count */ 
        /// <summary>
        /// Fixed at 116 entries. pack, unpack, load and visualize all loop over exactly 116, so a
        /// shorter array assigned here would make them index past its end.
        /// </summary>
        public int[] Cards = new int[116];						/* Cards */ 
        public short nTLVNum;						/* TLVNum */ 
        /// <summary>
        /// Sized to the 16-unit limit that the count checks enforce.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo = new TSOTLVUNIT[16];	/* TLV, 成员个数由TLVNum描述 */ 
        public TCMD_NOTIFY_SHOW_LASTROUND()
        {
            for (int i = 0; i < 16; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        } 

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Sets iCount and nTLVNum to zero and constructs the 16 TLV units, stopping at the first
		/// failure. Cards keeps its current values.
		/// </summary>
		public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iCount = 0;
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
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            // The output parameters change only on success.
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
            if (0 == cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Layout is a 4-byte iCount, then 116 four-byte card values (464 bytes), then a 2-byte
            // count. That makes 470 bytes before the first TLV unit.
            iRet = destBuf.writeInt32(this.iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // iCount does not limit this loop. Even with iCount 5, all 116 values are written.
            for (int i=0; i<116; i++) 
            {
                iRet = destBuf.writeInt32(this.Cards[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            iRet = destBuf.writeInt16(this.nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // The range checks run after the count is written, so a failure leaves a partial
            // message in the buffer.
            if (0 > this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

            if (16 < this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

            if (this.astTLVInfo.Length < this.nTLVNum)
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

            for (int i = 0; i < this.nTLVNum; i++)
            {
                iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// A fixed constant, independent of the current field values.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 167190;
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
            // usedSize is set even on failure.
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

            iRet = srcBuf.readInt32(ref this.iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // Matches the pack loop, reading exactly 116 values before the TLV count.
            for (int i=0; i<116; i++) 
            {
                iRet = srcBuf.readInt32(ref this.Cards[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            if (0 > this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

            if (16 < this.nTLVNum) 
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

            // Reallocates to exactly nTLVNum units only if the current array is shorter. Otherwise
            // the existing units are reused, and those past the count keep their old contents.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++)
                    this.astTLVInfo[i] = new TSOTLVUNIT();
            }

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
		/// Differs from unpack in three ways: it calls disableEndian first, skips the nTLVNum range
		/// check, and always loads all 16 TLV units. It therefore expects a fixed-size layout.
		/// </summary>
		public TdrError.ErrorType load ( 
			ref TdrReadBuf srcBuf,
			uint cutVer
		)
        {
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

            iRet = srcBuf.readInt32(ref this.iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            for (int i=0; i<116; i++) 
            {
                iRet = srcBuf.readInt32(ref this.Cards[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                    return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                return iRet;

            // Makes sure there are 16 slots for the fixed-count loop below.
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

               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCount]", "{0:d}", iCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
		// Prints the [Cards] label with the length 116, then each value with a leading space, then
		// the separator.
		iPrint = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[Cards]", 116);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
			return iPrint;

		for (int i=0; i<116; i++)
		{
                iPrint = destBuf.sprintf(" {0:d}", this.Cards[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
				return iPrint;
		}

                iPrint = destBuf.sprintf("{0}", separator);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
			return iPrint;

               iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;
	if (0 > this.nTLVNum) 
		return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

	if ( 16 < this.nTLVNum) 
		return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

	// Null slots are skipped. A negative indent is passed on unchanged; otherwise each nested unit
	// goes one level deeper.
	for (int i=0; i<this.nTLVNum; i++)
	{
		if (null == this.astTLVInfo[i])
			continue;

                iPrint = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
		if (TdrError.ErrorType.TDR_NO_ERROR != iPrint) 
                    return iPrint;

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
		/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without changing sizeInfo.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
	}
}
