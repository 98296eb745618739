/*
 * Defines three record types that convert their fields to and from a byte stream through the tsf4g
 * TDR reader and writer buffers, and can render themselves as indented text. TCardPool holds up to
 * 500 TCardSet entries, each a fixed run of 108 unsigned 16-bit values. TCMD_NOTIFY_SETTLE_CONFIG
 * holds three 32-bit integers, a 16-bit count and up to 16 TSOTLVUNIT entries. Each type has pack,
 * unpack and load in two forms: a byte-array wrapper that checks the buffer and builds a
 * TdrWriteBuf or TdrReadBuf, and a buffer form that does the work and passes the same reader or
 * writer and version down to nested entries. pack and unpack handle only the counted entries,
 * while load reads every slot of a fixed-size array; every method returns a TdrError.ErrorType
 * where zero means success and stops at the first nonzero code.
 */
using ZalnoMex;
using tsf4g_tdr_csharp;


namespace ZalnoMex
{
   /// <summary>
   /// Holds three 32-bit values, a 16-bit count and a table of TSOTLVUNIT entries; nTLVNum says how
   /// many leading entries of astTLVInfo pack, unpack and visualize handle.
   /// </summary>
   public class TCMD_NOTIFY_SETTLE_CONFIG : tsf4g_csharp_interface, IPackable, IUnpackable
   {
        public int iTicket;
        public int iScoreToMoney;
        public int iMaxWinLose;
        /// <summary>
        /// Count of used entries at the start of astTLVInfo; pack, unpack and visualize return an
        /// error code for values below 0 or above 16.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Fills every slot up front, so pack, unpack and load can call into entries by index
        /// without first creating them.
        /// </summary>
        public TCMD_NOTIFY_SETTLE_CONFIG()
        {
            this.astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; i++)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Used to clamp cutVer: a cutVer of 0 or above CURRVERSION becomes CURRVERSION, and one
        /// still below BASEVERSION fails. With both at 1, every incoming cutVer ends up as 1, for
        /// example 0 becomes 1 and 5 becomes 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Zeroes the scalar fields, then calls construct on each of the 16 table entries in order;
        /// the first nonzero code is returned at once and later entries are left as they were.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            this.iTicket = 0;
            this.iScoreToMoney = 0;
            this.iMaxWinLose = 0;
            this.nTLVNum = 0;
            for (int i = 0; i < 16; i++)
            {
                iRet = this.astTLVInfo[i].construct();
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty buffer, or a size larger than the array, then writes through a
        /// TdrWriteBuf limited to size bytes. buffer and usedSize are assigned only when packing
        /// succeeds, so on failure the caller's values stay as they were.
        /// </summary>
        public TdrError.ErrorType pack(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (0 == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes iTicket, iScoreToMoney and iMaxWinLose as 32-bit values, then nTLVNum as 16-bit,
        /// then exactly nTLVNum entries, so the output length depends on the count. For nTLVNum = 3
        /// the fixed part takes 4 + 4 + 4 + 2 = 14 bytes, followed by the packed bytes of entries 0
        /// to 2.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeInt32(this.iTicket);
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(this.iScoreToMoney);
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(this.iMaxWinLose);
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16(this.nTLVNum);
            if (0 != iRet)
            {
                return iRet;
            }
            // These range checks run after the count has been written, so on these errors destBuf
            // already holds the 14 fixed bytes and the byte-array wrapper leaves buffer and
            // usedSize unchanged.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // With the constructor's 16 entries this only fails when astTLVInfo has been assigned,
            // from outside, an array shorter than nTLVNum.
            if (nTLVNum > astTLVInfo.Length)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first nTLVNum entries are written, each with the clamped cutVer; entries
            // past the count are ignored whatever they hold.
            for (int i = 0; i < nTLVNum; i++)
            {
                 iRet = this.astTLVInfo[i].pack(ref destBuf, cutVer);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        /// <summary>
        /// Returns a fixed upper bound on the packed size as a constant; nothing here computes it
        /// from the fields.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166734;
        }
        /// <summary>
        /// Unlike the pack wrapper, usedSize is assigned whether or not the read succeeds, so after
        /// a failure it reflects the reader's position at the point where reading stopped.
        /// </summary>
        public TdrError.ErrorType unpack(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads the fields in the same order and widths that pack writes them, then checks nTLVNum
        /// and reads that many entries.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32(ref this.iTicket);
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref this.iScoreToMoney);
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref this.iMaxWinLose);
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (0 != iRet)
            {
                return iRet;
            }
            // When the count is out of range, the three 32-bit fields and nTLVNum have already
            // been overwritten from the stream while astTLVInfo keeps its old content.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the table with exactly nTLVNum fresh entries only when it is too short;
            // otherwise existing entries are reused, and those at index nTLVNum and above keep
            // their earlier values. Example: unpacking a count of 5 into the 16-entry table leaves
            // entries 5 to 15 untouched.
            if (nTLVNum > astTLVInfo.Length)
            {
                this.astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int i = 0; i < nTLVNum; i++)
            {
                iRet = this.astTLVInfo[i].unpack(ref srcBuf, cutVer);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        /// <summary>
        /// Same buffer checks and usedSize handling as the unpack wrapper, but drives load instead.
        /// </summary>
        public TdrError.ErrorType load(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads the three 32-bit fields and the 16-bit count as unpack does, but calls
        /// disableEndian on the reader first, which unpack does not. It then reads all 16 table
        /// slots whatever nTLVNum holds, so the layout it expects has a fixed number of entries.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32(ref this.iTicket);
            if (0 != iRet)
            {
                return  iRet;
            }
            iRet = srcBuf.readInt32(ref this.iScoreToMoney);
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref this.iMaxWinLose);
            if (0 != iRet)
            {
                return iRet;
            }
            // nTLVNum is stored as read and not range-checked here; it has no effect on how many
            // entries follow.
            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (0 != iRet)
            {
                return iRet;
            }
            // Ensures 16 slots exist before the fixed 16-entry loop; an array longer than 16 is
            // kept, and its extra slots are not read.
            if (16 > astTLVInfo.Length)
            {
                this.astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int i = 0; i < 16; i++)
            {
                iRet = this.astTLVInfo[i].load(ref srcBuf, cutVer);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints each scalar as a labelled decimal line, then each used table entry under an
        /// [astTLVInfo] header carrying its index.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTicket]", "{0:d}", new object[] { this.iTicket });
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreToMoney]", "{0:d}", new object[] { this.iScoreToMoney });
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMaxWinLose]", "{0:d}", new object[] { this.iMaxWinLose });
            if (0 != iRet)
            {
                return iRet;
            }
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { this.nTLVNum });
            if (0 != iRet)
            {
                return iRet;
            }
            // Same range checks as pack; the four scalar lines are already in destBuf when these
            // fail.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < nTLVNum; i++)
            {
                // A null slot among the first nTLVNum is skipped without output, so the printed
                // indices can have gaps.
                if (this.astTLVInfo[i] == null)
                {
                    continue;
                }
                iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (0 != iRet)
                {
                    return iRet;
                }
                // A negative indent is passed through unchanged, while a non-negative one grows by
                // one for the nested entry; for example indent 2 renders each entry at indent 3.
                if (0 > indent)
                {
                    iRet = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    iRet = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (0 != iRet)
                {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// Checks the buffer length and wraps it in a reader, then returns whatever the reader form
        /// returns.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }
        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading, so neither overload ever assigns
        /// sizeInfo.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }


   }

   /// <summary>
   /// A fixed run of 108 unsigned 16-bit values with no count field; pack, unpack, load and
   /// visualize each cover all 108 slots.
   /// </summary>
   public class TCardSet : tsf4g_csharp_interface, IPackable, IUnpackable
   {
        /// <summary>
        /// Allocated with 108 slots by the constructor; the methods index 0 to 107 directly, so any
        /// replacement array must keep at least 108 entries.
        /// </summary>
        public ushort[] Card;

        public TCardSet()
        {
            this.Card = new ushort[108];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Reports success without changing anything; Card keeps whatever values it already holds
        /// rather than being zeroed.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Same buffer checks and success-only assignment of buffer and usedSize as the other pack
        /// wrappers.
        /// </summary>
        public TdrError.ErrorType pack(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet =  this.pack(ref destBuf, cutVer);
            if (0 == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes the 108 values in index order; a failure partway leaves the earlier values
        /// already in destBuf.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            for (int i = 0; i < 108; i++)
            {
                iRet = destBuf.writeUInt16(this.Card[i]);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        /// <summary>
        /// Equals the full packed size, since the layout has no variable part: 108 values of 2
        /// bytes each give 216.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 216;
        }
        public TdrError.ErrorType unpack(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads exactly 108 values into Card in place; after a read failure the earlier slots hold
        /// new values and the later ones keep their old ones.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            for (int i = 0; i < 108; i++)
            {
                iRet = srcBuf.readUInt16(ref this.Card[i]);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        public TdrError.ErrorType load(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Same reads as unpack apart from the disableEndian call on the reader; this type has no
        /// count that the two could treat differently.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            for (int i = 0; i < 108; i++)
            {
                iRet = srcBuf.readUInt16(ref this.Card[i]);
                    if (0 != iRet)
                    {
                            return iRet;
                    }
            }
            return iRet;
        }
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints an [Card] array header carrying the length 108, then appends each value with the
        /// {0:d} format, and ends with one separator character.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Card]", 108L);
            if (0 != iRet)
            {
                return iRet;
            }
            for (int i = 0; i < 108; i++)
            {
                iRet = destBuf.sprintf("{0:d}", new object[] { this.Card[i] });
                if (0 != iRet)
                {
                    return iRet;
                }
            }
            iRet = destBuf.sprintf("{0}", new object[] { separator });
            if (0 != iRet)
            {
                return iRet;
            }
            return iRet;
        }
        /// <summary>
        /// Delegates to the reader form, which does not read and returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

   }

   /// <summary>
   /// A counted list of TCardSet entries, where iPoolSize gives how many of the leading slots in
   /// astCardPool are in use.
   /// </summary>
   public class TCardPool : tsf4g_csharp_interface, IPackable, IUnpackable
   {
        /// <summary>
        /// pack, unpack and visualize accept 0 to 500 here; load stores it without checking.
        /// </summary>
        public int iPoolSize;
        public TCardSet[] astCardPool;

        /// <summary>
        /// Allocates all 500 TCardSet entries up front, each with its own 108-value array, so any
        /// count up to 500 can be packed or unpacked without further allocation.
        /// </summary>
        public TCardPool()
        {
            this.astCardPool = new TCardSet[500];
            for (int i = 0; i < 500; i++)
            {
                this.astCardPool[i] = new TCardSet();
            }
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Reports success without touching iPoolSize or the entries.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType pack(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (0 == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes iPoolSize as a 32-bit value followed by that many TCardSet entries of 216 bytes
        /// each; for iPoolSize = 3 that is 4 + 3 × 216 = 652 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeInt32(this.iPoolSize);
            if (0 != iRet)
            {
                return iRet;
            }
            // As in the settle config type, the range checks come after the count is already in
            // destBuf.
            if (0 > iPoolSize)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (500 < iPoolSize)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (iPoolSize > astCardPool.Length)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < iPoolSize; i++)
            {
                iRet = this.astCardPool[i].pack(ref destBuf, cutVer);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        /// <summary>
        /// The largest pack output: 4 bytes for iPoolSize plus 500 full entries of 216 bytes, 4 +
        /// 108000 = 108004.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 108004;
        }
        public TdrError.ErrorType unpack(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads and checks iPoolSize, then reads that many entries in place; slots at index
        /// iPoolSize and above keep their old values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32(ref this.iPoolSize);
            if (0 != iRet)
            {
                return iRet;
            }
            if (0 > iPoolSize)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (500 < iPoolSize)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Growth only happens when astCardPool has been assigned, from outside, fewer entries
            // than iPoolSize, since the constructor gives 500 and counts above 500 are rejected.
            if (iPoolSize > astCardPool.Length)
            {
                this.astCardPool = new TCardSet[iPoolSize];
                for (int i = 0; i < iPoolSize; i++)
                {
                    this.astCardPool[i] = new TCardSet();
                }
            }
            for (int i = 0; i < iPoolSize; i++)
            {
                iRet = this.astCardPool[i].unpack(ref srcBuf, cutVer);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        public TdrError.ErrorType load(  ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads iPoolSize unchecked, then loads all 500 slots in turn regardless of the count, so
        /// the stream must hold 500 full entries, 500 × 216 = 108000 bytes after the 4-byte count.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32(ref this.iPoolSize);
            if (0 != iRet)
            {
                return iRet;
            }
            // Restores a 500-slot table when the current one is shorter, so the fixed loop below
            // can reach every slot.
            if (500 > astCardPool.Length)
            {
                this.astCardPool = new TCardSet[500];
                for (int i = 0; i < 500; i++)
                {
                    this.astCardPool[i] = new TCardSet();
                }
            }
            for (int i = 0; i < 500; i++)
            {
                iRet = this.astCardPool[i].load(ref srcBuf, cutVer);
                    if (0 != iRet)
                    {
                        return iRet;
                    }
            }
            return iRet;
        }
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints iPoolSize, checks its range, then prints each non-null used entry under an
        /// [astCardPool] index header, one indent deeper unless indent is negative.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iPoolSize]", "{0:d}", new object[] { this.iPoolSize });
            if (0 != iRet)
            {
                return iRet;
            }
            if (0 > iPoolSize)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (500 < iPoolSize)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < iPoolSize; i++)
            {
                if (this.astCardPool[i] == null)
                {
                    continue;
                }
                iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astCardPool]", i, true);
                if (0 != iRet)
                {
                    return iRet;
                }
                if (0 > indent)
                {
                    iRet = this.astCardPool[i].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    iRet = this.astCardPool[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (0 != iRet)
                {
                    return iRet;
                }
            }
            return iRet;
        }
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }
        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading, leaving sizeInfo unassigned.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
   }
}
