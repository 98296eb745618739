/*
 * Serializes one message record to and from a byte buffer through the tsf4g_tdr_csharp read/write
 * buffers, and renders it as indented text. The record holds four 32-bit header values, a card
 * array of capacity 8 counted by iCardnum, and up to 16 TLV units counted by nTLVNum. The pack and
 * unpack pairs write and read only the counted entries, and they range-check each count. The load
 * pair reads every slot at full capacity instead. Each byte[] overload checks its arguments, wraps
 * them in a read or write buffer and hands off to the buffer overload, which stops at the first
 * non-success error code and returns it.
 */
namespace ZalnoMex
{
    using tsf4g_tdr_csharp;

    public class TCMD_NOTIFY_SET_BENEATH_SF : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Number of Card entries that pack, unpack and visualize touch; those three methods reject
        /// any value outside 0..8.
        /// </summary>
        public int iCardnum;
        public int[] Card;
        public int iNBankerchair;
        public int iNtimelong;
        public int iOrdererchair;
        /// <summary>
        /// Number of astTLVInfo entries in use; pack, unpack and visualize require 0..16 (0x10).
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Allocates full capacity up front and fills every TLV slot, so construct and load can
        /// call into each unit without null checks.
        /// </summary>
        public TCMD_NOTIFY_SET_BENEATH_SF()
        {
            this.Card = new int[8];
            this.astTLVInfo = new TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Zeroes the scalar fields and the two counts, then resets all 16 TLV units in index
        /// order, returning the first unit error. Card contents are left as they are; with iCardnum
        /// at 0, pack and visualize ignore them.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            this.iNBankerchair = 0;
            this.iOrdererchair = 0;
            this.iNtimelong = 0;
            this.iCardnum = 0;
            this.nTLVNum = 0;
            for (int i = 0; i < 0x10; i++)
            {
                type = this.astTLVInfo[i].construct();
                if (type != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return type;
                }
            }
            return type;
        }

        /// <summary>
        /// Rejects an empty buffer or a size larger than the array, then defers to the TdrReadBuf
        /// overload.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            return this.getSizeInfo(srcBuf, ref sizeInfo);
        }

        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on every call, and sizeInfo is never written.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        /// <summary>
        /// A fixed upper bound returned as is; nothing in this class computes it.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 0x28b72;
        }

        /// <summary>
        /// usedSize is copied from the read buffer whether or not the load succeeded, so on failure
        /// it reports how far reading got.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads a fixed-size layout: every Card slot and every TLV slot, whatever iCardnum and
        /// nTLVNum hold, with no range check on either count.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Turns off the read buffer's endian handling before any read. unpack does not make
            // this call and leaves the buffer's setting unchanged.
            srcBuf.disableEndian();
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            // Both version constants are 1, so any cutVer ends up as 1. For example, 0 becomes 1
            // and 7 becomes 1, which means the BASEVERSION test below cannot fail as written.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The wire order is iNBankerchair, iOrdererchair, iNtimelong, iCardnum, which is not
            // the declaration order; pack, unpack and visualize all use this same order.
            type = srcBuf.readInt32(ref this.iNBankerchair);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt32(ref this.iOrdererchair);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt32(ref this.iNtimelong);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt32(ref this.iCardnum);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            // Restores the full 8-slot capacity if Card was replaced by a shorter array, because
            // the loop below indexes all 8.
            if (this.Card.Length < 8)
            {
                this.Card = new int[8];
            }
            // All 8 values are read, even if iCardnum is smaller.
            for (int i = 0; i < 8; i++)
            {
                type = srcBuf.readInt32(ref this.Card[i]);
                if (type != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return type;
                }
            }
            type = srcBuf.readInt16(ref this.nTLVNum);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            // Rebuilds the TLV array with non-null units if it was shortened, since the loop below
            // calls load on all 16.
            if (this.astTLVInfo.Length < 0x10)
            {
                this.astTLVInfo = new TSOTLVUNIT[0x10];
                for (int j = 0; j < 0x10; j++)
                {
                    this.astTLVInfo[j] = new TSOTLVUNIT();
                }
            }
            for (int k = 0; k < 0x10; k++)
            {
                type = this.astTLVInfo[k].load(ref srcBuf, cutVer);
                if (type != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return type;
                }
            }
            return type;
        }

        /// <summary>
        /// On success, buffer is replaced by the write buffer's begin pointer and usedSize is set.
        /// On failure, neither reference argument is changed.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType type = this.pack(ref destBuf, cutVer);
            if (type == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return type;
        }

        /// <summary>
        /// Writes the header values, then only the counted entries of each variable array, each
        /// preceded by its count.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType addrNo = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            addrNo = destBuf.writeInt32(this.iNBankerchair);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
            addrNo = destBuf.writeInt32(this.iOrdererchair);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
            addrNo = destBuf.writeInt32(this.iNtimelong);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
            addrNo = destBuf.writeInt32(this.iCardnum);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
            // These checks run after the count has already gone into destBuf, so a rejected count
            // leaves the header values written in the buffer before the error is returned.
            if (0 > this.iCardnum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < this.iCardnum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // An array shorter than its count is reported as an error here, whereas unpack
            // reallocates instead.
            if (this.Card.Length < this.iCardnum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // For example, with iCardnum = 3 and nTLVNum = 0, pack writes four Int32 header
            // values, three Int32 cards and one Int16 zero, and no TLV units.
            for (int i = 0; i < this.iCardnum; i++)
            {
                addrNo = destBuf.writeInt32(this.Card[i]);
                if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return addrNo;
                }
            }
            addrNo = destBuf.writeInt16(this.nTLVNum);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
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
            // Each unit packs itself with the same clamped cutVer and continues in the same
            // destBuf.
            for (int j = 0; j < this.nTLVNum; j++)
            {
                addrNo = this.astTLVInfo[j].pack(ref destBuf, cutVer);
                if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return addrNo;
                }
            }
            return addrNo;
        }

        /// <summary>
        /// usedSize is set even when unpacking fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Validates each count before reading the entries it governs. A count outside its range
        /// returns an error before any entry is read, although the count itself is already stored
        /// in the field.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            type = srcBuf.readInt32(ref this.iNBankerchair);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt32(ref this.iOrdererchair);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt32(ref this.iNtimelong);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt32(ref this.iCardnum);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            if (0 > this.iCardnum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < this.iCardnum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Grows to exactly iCardnum entries only when the current array is too short. Example:
            // with a 2-element Card and iCardnum = 5, a new int[5] replaces it and the old values
            // are dropped. Arrays that are already long enough keep their trailing values.
            if (this.Card.Length < this.iCardnum)
            {
                this.Card = new int[this.iCardnum];
            }
            for (int i = 0; i < this.iCardnum; i++)
            {
                type = srcBuf.readInt32(ref this.Card[i]);
                if (type != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return type;
                }
            }
            type = srcBuf.readInt16(ref this.nTLVNum);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            if (0 > this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The replacement array is sized to nTLVNum, and every new slot gets a fresh unit
            // before unpacking into it.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int j = 0; j < this.nTLVNum; j++)
                {
                    this.astTLVInfo[j] = new TSOTLVUNIT();
                }
            }
            // Only the first nTLVNum units are read; any units after them keep their previous
            // contents.
            for (int k = 0; k < this.nTLVNum; k++)
            {
                type = this.astTLVInfo[k].unpack(ref srcBuf, cutVer);
                if (type != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return type;
                }
            }
            return type;
        }

        /// <summary>
        /// The text is copied out even if visualization failed part-way, so the caller gets
        /// whatever was printed before the error.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType type = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return type;
        }

        /// <summary>
        /// Prints each field in wire order. Count checks repeat those of pack, so an out-of-range
        /// count stops output right after that count is printed.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType model = TdrError.ErrorType.TDR_NO_ERROR;
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNBankerchair]", "{0:d}", new object[] { this.iNBankerchair });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOrdererchair]", "{0:d}", new object[] { this.iOrdererchair });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNtimelong]", "{0:d}", new object[] { this.iNtimelong });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCardnum]", "{0:d}", new object[] { this.iCardnum });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            if (0 > this.iCardnum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < this.iCardnum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // printArray writes the array heading with its length, the loop appends each card
            // value, and the separator that follows ends the array's line.
            model = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Card]", this.iCardnum);
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            for (int i = 0; i < this.iCardnum; i++)
            {
                model = destBuf.sprintf("{0:d}", new object[] { this.Card[i] });
                if (model != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return model;
                }
            }
            model = destBuf.sprintf("{0}", new object[] { separator });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { this.nTLVNum });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            if (0 > this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Null slots are skipped silently, so the printed indices can have gaps.
            int num2 = 0;
            while (num2 < this.nTLVNum)
            {
                if (this.astTLVInfo[num2] != null)
                {
                    model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", num2, true);
                    if (model != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return model;
                    }
                    // A negative indent is passed through unchanged to nested units. Otherwise
                    // each nested unit is printed one level deeper, for example indent 2 becomes
                    // 3.
                    if (0 > indent)
                    {
                        model = this.astTLVInfo[num2].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        model = this.astTLVInfo[num2].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (model != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return model;
                    }
                }
                num2++;
            }
            return model;
        }
    }
}
