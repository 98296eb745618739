/*
 * Defines two message types that move their fields to and from a byte stream through the
 * tsf4g_tdr_csharp buffers. Each type holds a count, nTLVNum, and a pool of 16 TSOTLVUNIT entries.
 * The byte[] overloads of pack, unpack and load check the array, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and hand off to the buffer overloads. Those overloads write or read the fields in
 * declaration order and then step into each unit. pack and unpack treat nTLVNum as the number of
 * units that follow, limited to 0..16, while load reads all 16 units whatever the count says;
 * visualize renders the same fields as text.
 */
namespace ZalnoMex
{
    using tsf4g_tdr_csharp;
    using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;

    /// <summary>
    /// Message with two int fields and up to 16 TSOTLVUNIT entries, where nTLVNum says how many of
    /// astTLVInfo's leading entries take part in pack, unpack and visualize.
    /// </summary>
    public class TCMD_NOTIFY_CHAT : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iNChair;
        public int iNSentenceID;
        public short nTLVNum;
        /// <summary>
        /// Pool of units that the constructor fills with 16 instances; pack and unpack use only the
        /// first nTLVNum of them, but load reads into all 16.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;

        public TCMD_NOTIFY_CHAT()
        {
            // Preallocating every slot lets construct and load call into each entry directly,
            // without creating units first.
            astTLVInfo = new TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Both versions are 1, so the cutVer clamping in pack, unpack and load turns any requested
        /// version into 1; for example, cutVer 0 or 7 both become 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Zeroes the scalar fields and asks each of the 16 units to construct itself, returning
        /// the first unit error it meets; the unit objects themselves stay in place.
        /// </summary>
        public ErrorType construct()
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            this.iNChair = 0;
            this.iNSentenceID = 0;
            this.nTLVNum = 0;
            for (int i = 0; i < 0x10; i++)
            {
                tDR_NO_ERROR = this.astTLVInfo[i].construct();
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }

        /// <summary>
        /// Packs into the caller's array through a TdrWriteBuf limited to size bytes, and copies
        /// back the buffer reference and usedSize only on success, so a failed pack leaves usedSize
        /// as the caller passed it.
        /// </summary>
        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or zero-length array is rejected before any buffer is built.
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // size may be smaller than the array but never larger.
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            ErrorType type = this.pack(ref destBuf, cutVer);
            if (type == ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return type;
        }

        /// <summary>
        /// Writes iNChair, iNSentenceID and nTLVNum in that order, then the first nTLVNum units,
        /// returning the first write error at once, so a failure can leave a partial message in
        /// destBuf.
        /// </summary>
        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means the current version, and anything above CURRVERSION is lowered
            // to it.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = destBuf.writeInt32(this.iNChair);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = destBuf.writeInt32(this.iNSentenceID);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = destBuf.writeInt16(this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            // The count is range-checked only after it has been written: nTLVNum -1 returns
            // TDR_ERR_MINUS_REFER_VALUE and 17 returns TDR_ERR_REFER_SURPASS_COUNT, both with the
            // header fields already in destBuf.
            if (0 > this.nTLVNum)
            {
                return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Because astTLVInfo is public and can be replaced, this catches a shorter array; for
            // example, length 2 with nTLVNum 3 returns TDR_ERR_VAR_ARRAY_CONFLICT instead of
            // indexing past the end.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // With nTLVNum 3, units 0 to 2 are packed and slots 3 to 15 are left out of the
            // stream.
            for (int i = 0; i < this.nTLVNum; i++)
            {
                tDR_NO_ERROR = this.astTLVInfo[i].pack(ref destBuf, cutVer);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }

        /// <summary>
        /// Returns a fixed constant, not a figure computed from nTLVNum or any other current field
        /// value.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 0x28BCA;
        }

        /// <summary>
        /// Unlike the byte[] pack, this sets usedSize from srcBuf whether or not unpack succeeded.
        /// </summary>
        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            ErrorType type = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads the fields in the order pack writes them, then reads nTLVNum units into the front
        /// of astTLVInfo; entries past the count keep whatever they held before.
        /// </summary>
        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iNChair);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iNSentenceID);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = srcBuf.readInt16(ref this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            // The count read from the stream must fall in 0..16, so a bad count fails before any
            // unit is read.
            if (0 > this.nTLVNum)
            {
                return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // An array shorter than the count is replaced by a new one holding exactly nTLVNum
            // fresh units, discarding the old entries; an array of sufficient length is reused as
            // is.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int j = 0; j < this.nTLVNum; j++)
            {
                tDR_NO_ERROR = this.astTLVInfo[j].unpack(ref srcBuf, cutVer);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }
        /// <summary>
        /// Same wrapping as the byte[] unpack but drives load, and usedSize is likewise set on
        /// failure too.
        /// </summary>
        public ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads the header like unpack, but nTLVNum is neither range-checked nor used as the loop
        /// bound here, so all 16 units are read.
        /// </summary>
        public ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // srcBuf is passed by ref, so disableEndian changes the caller's read buffer before
            // any field is read, and that setting stays in place after the call returns.
            srcBuf.disableEndian();
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iNChair);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iNSentenceID);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = srcBuf.readInt16(ref this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            // A shorter array is replaced with 16 fresh units so the fixed loop below can index
            // every slot; a longer one is kept and only its first 16 entries are read.
            if (this.astTLVInfo.Length < 0x10)
            {
                this.astTLVInfo = new TSOTLVUNIT[0x10];
                for (int i = 0; i < 0x10; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int j = 0; j < 0x10; j++)
            {
                tDR_NO_ERROR = this.astTLVInfo[j].load(ref srcBuf, cutVer);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }
        /// <summary>
        /// Renders into a fresh TdrVisualBuf and returns its text through buffer even when
        /// rendering stopped on an error.
        /// </summary>
        public ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            ErrorType type = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return type;
        }

        /// <summary>
        /// Prints each scalar through printVariable, then for each of the first nTLVNum non-null
        /// units prints an indexed [astTLVInfo] line followed by the unit's own rendering.
        /// </summary>
        public ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            tDR_NO_ERROR = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNChair]", "{0:d}", this.iNChair);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNSentenceID]", "{0:d}", this.iNSentenceID);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            // The same 0..16 range rules as pack apply here, and they return after the scalar
            // lines are already in destBuf.
            if (0 > this.nTLVNum)
            {
                return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < this.nTLVNum; i++)
            {
                if (this.astTLVInfo[i] != null)
                {
                    tDR_NO_ERROR = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                    if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                    {
                        return tDR_NO_ERROR;
                    }
                    // A non-negative indent nests each unit one level deeper, while a negative
                    // indent is passed through unchanged, so nested output gets no extra
                    // indentation.
                    tDR_NO_ERROR = ((indent >= 0) ? this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator) : this.astTLVInfo[i].visualize(ref destBuf, indent, separator));
                    if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                    {
                        return tDR_NO_ERROR;
                    }
                }
            }
            return tDR_NO_ERROR;
        }

        /// <summary>
        /// Checks length and size like the other byte[] entry points, then returns whatever the
        /// overload below returns.
        /// </summary>
        public ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (buffer.GetLength(0) == 0)
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            return this.getSizeInfo(srcBuf, ref sizeInfo);
        }

        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on every call and never assigns sizeInfo.
        /// </summary>
        public ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }

    /// <summary>
    /// Message made of 12 reserved ints, a count and the same pool of up to 16 TSOTLVUNIT entries,
    /// handled with the same pack, unpack, load and visualize pattern as TCMD_NOTIFY_CHAT.
    /// </summary>
    public class TCMD_REQUEST_SCENE_TABLE : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Must keep at least 12 entries, since every method indexes positions 0 to 11 without
        /// checking the array's length.
        /// </summary>
        public int[] nReserved;
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        public TCMD_REQUEST_SCENE_TABLE()
        {
            this.nReserved = new int[12];
            this.astTLVInfo = new TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Zeroes nTLVNum and constructs each of the 16 units, returning the first unit error;
        /// nReserved is not touched, so its values survive a construct call.
        /// </summary>
        public ErrorType construct()
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            this.nTLVNum = 0;
            for (int i = 0; i < 0x10; i++)
            {
                tDR_NO_ERROR = this.astTLVInfo[i].construct();
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }

        /// <summary>
        /// Same contract as TCMD_NOTIFY_CHAT.pack: buffer and usedSize are updated only when
        /// packing succeeds.
        /// </summary>
        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            ErrorType type = this.pack(ref destBuf, cutVer);
            if (type == ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return type;
        }

        /// <summary>
        /// Writes all 12 nReserved values, then nTLVNum, then the first nTLVNum units, with the
        /// count checks running after the count is already written.
        /// </summary>
        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            for (int i = 0; i < 12; i++)
            {
                tDR_NO_ERROR = destBuf.writeInt32(this.nReserved[i]);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            tDR_NO_ERROR = destBuf.writeInt16(this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            if (0 > this.nTLVNum)
            {
                return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Catches a replaced astTLVInfo that is shorter than the count before any unit is
            // indexed.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int j = 0; j < this.nTLVNum; j++)
            {
                tDR_NO_ERROR = this.astTLVInfo[j].pack(ref destBuf, cutVer);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }

        /// <summary>
        /// Fixed constant, not derived from the current field values.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 0x28BF2;
        }

        /// <summary>
        /// usedSize is assigned from srcBuf after the call regardless of the result.
        /// </summary>
        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            ErrorType type = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads 12 ints into the existing nReserved array, then the count and that many units,
        /// under the same 0..16 check and grow-on-short rule as TCMD_NOTIFY_CHAT.unpack.
        /// </summary>
        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            for (int i = 0; i < 12; i++)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.nReserved[i]);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            tDR_NO_ERROR = srcBuf.readInt16(ref this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            if (0 > this.nTLVNum)
            {
                return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // For example, an array of length 4 with nTLVNum 10 is replaced by 10 new units before
            // reading.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int j = 0; j < this.nTLVNum; j++)
                {
                    this.astTLVInfo[j] = new TSOTLVUNIT();
                }
            }
            for (int k = 0; k < this.nTLVNum; k++)
            {
                tDR_NO_ERROR = this.astTLVInfo[k].unpack(ref srcBuf, cutVer);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }
        public ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Mirrors TCMD_NOTIFY_CHAT.load: it turns endian handling off on the caller's srcBuf,
        /// reads the 12 reserved ints and the unchecked count, then all 16 units.
        /// </summary>
        public ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            for (int i = 0; i < 12; i++)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.nReserved[i]);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            tDR_NO_ERROR = srcBuf.readInt16(ref this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            if (this.astTLVInfo.Length < 0x10)
            {
                this.astTLVInfo = new TSOTLVUNIT[0x10];
                for (int j = 0; j < 0x10; j++)
                {
                    this.astTLVInfo[j] = new TSOTLVUNIT();
                }
            }
            // The loop bound is 16, not nTLVNum, so load consumes 16 unit records after the count
            // whatever its value.
            for (int k = 0; k < 0x10; k++)
            {
                tDR_NO_ERROR = this.astTLVInfo[k].load(ref srcBuf, cutVer);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }
        public ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            ErrorType type = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return type;
        }

        /// <summary>
        /// Prints nReserved as a printArray header with its 12 values and a separator, then the
        /// count and the live units as in TCMD_NOTIFY_CHAT.visualize.
        /// </summary>
        public ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            ErrorType tDR_NO_ERROR = ErrorType.TDR_NO_ERROR;
            tDR_NO_ERROR = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 12);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            // Values are appended back to back with "{0:d}" and nothing between them; the one
            // separator written after the loop ends the array entry.
            for (int i = 0; i < 12; i++)
            {
                tDR_NO_ERROR = destBuf.sprintf("{0:d}", this.nReserved[i]);
                if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            tDR_NO_ERROR = destBuf.sprintf("{0}", separator);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            tDR_NO_ERROR = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
            if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
            {
                return tDR_NO_ERROR;
            }
            // Returns on a count outside 0..16 after the reserved values and count line are
            // already in destBuf.
            if (0 > this.nTLVNum)
            {
                return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int j = 0; j < this.nTLVNum; j++)
            {
                if (this.astTLVInfo[j] != null)
                {
                    tDR_NO_ERROR = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", j, true);
                    if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                    {
                        return tDR_NO_ERROR;
                    }
                    // A non-negative indent nests units one level deeper, and a negative one is
                    // passed through as is.
                    tDR_NO_ERROR = ((indent >= 0) ? this.astTLVInfo[j].visualize(ref destBuf, indent + 1, separator) : this.astTLVInfo[j].visualize(ref destBuf, indent, separator));
                    if (tDR_NO_ERROR != ErrorType.TDR_NO_ERROR)
                    {
                        return tDR_NO_ERROR;
                    }
                }
            }
            return tDR_NO_ERROR;
        }

        /// <summary>
        /// Validates length and size, then defers to the overload below, whose result it returns
        /// unchanged.
        /// </summary>
        public ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (buffer.GetLength(0) == 0)
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            return this.getSizeInfo(srcBuf, ref sizeInfo);
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo as passed.
        /// </summary>
        public ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
