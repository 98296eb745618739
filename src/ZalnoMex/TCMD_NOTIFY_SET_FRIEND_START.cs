/*
 * Serializes one message record to and from a byte buffer through the tsf4g_tdr_csharp read/write
 * buffers, and prints it as indented text. The record is made of three 16-bit header values, a
 * list of up to 16 shorts counted by nSetFriendCardLen, and up to 16 TLV units counted by nTLVNum.
 * The pack and unpack pairs move only the counted entries and range-check each count, while the
 * load pair reads every slot at full capacity. Every byte[] overload checks its arguments and
 * wraps them for the buffer overload, which returns the first non-success error code.
 */
namespace ZalnoMex
{
    using tsf4g_tdr_csharp;

    public class TCMD_NOTIFY_SET_FRIEND_START : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// All three header values are 16-bit and travel in declaration order in every method.
        /// </summary>
        public short nBanker;
        public short nSetFriendTotalSecond;
        /// <summary>
        /// Count of SetFriendCardList entries in use; pack, unpack and visualize require 0..16.
        /// </summary>
        public short nSetFriendCardLen;
        public short[] SetFriendCardList;
        /// <summary>
        /// Count of astTLVInfo entries in use, also limited to 0..16 by pack, unpack and visualize.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Both arrays start at full 16-slot capacity, with every TLV slot holding a unit, so later
        /// per-slot calls never meet a null.
        /// </summary>
        public TCMD_NOTIFY_SET_FRIEND_START()
        {
            this.SetFriendCardList = new short[0x10];
            this.astTLVInfo = new TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Resets the three headers and the TLV count to zero and constructs all 16 units in order,
        /// stopping at the first unit error. SetFriendCardList values are kept, but a zero count
        /// hides them from pack and visualize.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            this.nBanker = 0;
            this.nSetFriendTotalSecond = 0;
            this.nSetFriendCardLen = 0;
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
        /// Fails on an empty buffer or an oversized size; otherwise it defers to the overload
        /// below.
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
        /// The size info is never set: this always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves
        /// sizeInfo untouched.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        /// <summary>
        /// A fixed constant; nothing here derives it.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 0x28b68;
        }

        /// <summary>
        /// usedSize comes from the read buffer after the load, successful or not.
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
        /// Reads the whole fixed layout: three headers, all 16 list slots, the TLV count and all 16
        /// TLV units, without consulting or checking either count.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Endian handling is switched off on the read buffer here only; unpack leaves it as it
            // finds it.
            srcBuf.disableEndian();
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            // With both version constants equal to 1, every cutVer is clamped to 1 (0 becomes 1,
            // and 9 becomes 1 as well), so the too-small branch is never taken.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            type = srcBuf.readInt16(ref this.nBanker);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt16(ref this.nSetFriendTotalSecond);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt16(ref this.nSetFriendCardLen);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            // If the list was swapped for a shorter array, full capacity is restored before the
            // loop indexes all 16 slots.
            if (this.SetFriendCardList.Length < 0x10)
            {
                this.SetFriendCardList = new short[0x10];
            }
            for (int i = 0; i < 0x10; i++)
            {
                type = srcBuf.readInt16(ref this.SetFriendCardList[i]);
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
            // Same restoration for the TLV array, this time also refilling each slot with a new
            // unit so that load can call into it.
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
        /// Only a successful pack replaces buffer with the write buffer's begin pointer and sets
        /// usedSize; errors leave both untouched.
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
        /// Writes the three headers, then each variable array as its count followed by that many
        /// entries.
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
            addrNo = destBuf.writeInt16(this.nBanker);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
            addrNo = destBuf.writeInt16(this.nSetFriendTotalSecond);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
            addrNo = destBuf.writeInt16(this.nSetFriendCardLen);
            if (addrNo != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return addrNo;
            }
            // The count is validated only after it has been written, so an invalid count returns
            // an error with the headers and count already in destBuf.
            if (0 > this.nSetFriendCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nSetFriendCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // A list shorter than its count is an error here rather than something to resize.
            if (this.SetFriendCardList.Length < this.nSetFriendCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Example: nSetFriendCardLen = 5 and nTLVNum = 1 give three Int16 headers, five Int16
            // list values, an Int16 of 1, and then one packed TLV unit.
            for (int i = 0; i < this.nSetFriendCardLen; i++)
            {
                addrNo = destBuf.writeInt16(this.SetFriendCardList[i]);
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
        /// Like the load wrapper, this reports usedSize on both success and failure.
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
        /// Reads the headers, then validates each count before reading the entries it covers. A
        /// count outside its range is already stored in its field when the error comes back.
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
            type = srcBuf.readInt16(ref this.nBanker);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt16(ref this.nSetFriendTotalSecond);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            type = srcBuf.readInt16(ref this.nSetFriendCardLen);
            if (type != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return type;
            }
            if (0 > this.nSetFriendCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nSetFriendCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Reallocates to exactly nSetFriendCardLen only when the array is too short. For
            // example, a 4-element list with a count of 10 becomes a new short[10], and the old
            // values are gone.
            if (this.SetFriendCardList.Length < this.nSetFriendCardLen)
            {
                this.SetFriendCardList = new short[this.nSetFriendCardLen];
            }
            for (int i = 0; i < this.nSetFriendCardLen; i++)
            {
                type = srcBuf.readInt16(ref this.SetFriendCardList[i]);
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
            // A too-short TLV array is replaced by one sized to nTLVNum, and each slot is given a
            // new unit before unpacking into it.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int j = 0; j < this.nTLVNum; j++)
                {
                    this.astTLVInfo[j] = new TSOTLVUNIT();
                }
            }
            // Units beyond nTLVNum are not read and keep whatever they held before.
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
        /// Returns the rendered text even if rendering stopped on an error, together with that
        /// error.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType type = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return type;
        }

        /// <summary>
        /// Prints fields in wire order. Each count is checked after it is printed, so a bad count
        /// ends output just after that line.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType model = TdrError.ErrorType.TDR_NO_ERROR;
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBanker]", "{0:d}", new object[] { this.nBanker });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSetFriendTotalSecond]", "{0:d}", new object[] { this.nSetFriendTotalSecond });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            model = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSetFriendCardLen]", "{0:d}", new object[] { this.nSetFriendCardLen });
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            if (0 > this.nSetFriendCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nSetFriendCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // printArray emits the heading and length, the loop adds each list value, and the lone
            // separator afterwards closes the line.
            model = TdrBufUtil.printArray(ref destBuf, indent, separator, "[SetFriendCardList]", this.nSetFriendCardLen);
            if (model != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return model;
            }
            for (int i = 0; i < this.nSetFriendCardLen; i++)
            {
                model = destBuf.sprintf("{0:d}", new object[] { this.SetFriendCardList[i] });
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
            // Slots holding null are skipped, so the printed indices can skip numbers.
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
                    // Nested units inherit a negative indent as is; otherwise they go one level
                    // deeper, so indent 0 becomes 1.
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
