/*
 * Converts two game notification messages between their fields and a byte buffer through the
 * tsf4g_tdr_csharp read and write buffers, and renders them as text. Each class has three
 * encodings: pack and unpack handle only the counted leading elements of each array, load reads
 * every fixed array slot after calling disableEndian, and visualize prints labelled values. The
 * byte[] overloads check the buffer, wrap it, then delegate to the buffer overloads. Fields are
 * handled in declaration order, and each method returns the first non-success code. Instances can
 * be reused, and unpack grows an array only when it is too short for the count read.
 */
using System;
using System.Net.Sockets;


namespace ZalnoMex
{
    /// <summary>
    /// Message made of four Int16 values followed by a counted list of TSOTLVUNIT entries; the five
    /// scalars come before the list in every encoding.
    /// </summary>
    public class TCMD_NOTIFY_FRIEND_APPEAR_SF : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Fills all 16 slots with new TSOTLVUNIT objects, so construct, pack and load can index
        /// any slot below 16 without a null test.
        /// </summary>
        public TCMD_NOTIFY_FRIEND_APPEAR_SF() {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int m_i=0; m_i<16; ++m_i) {
                astTLVInfo[m_i] = new TSOTLVUNIT();
            }
        }
        /// <summary>
        /// BASEVERSION and CURRVERSION are both 1, so the clamp at the top of pack, unpack and load
        /// turns every cutVer into 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
      
        public Int16 nFriendSeatID;
        public Int16 nCard;
        public Int16 nNonBankerTotalScore;
        public Int16 nBankLose;
        /// <summary>
        /// Number of leading astTLVInfo slots that pack, unpack and visualize process; those
        /// methods reject values below 0 or above 16.
        /// </summary>
        public Int16 nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;
      
        /// <summary>
        /// Zeroes the scalar fields and calls construct on each of the 16 slots in order. It
        /// returns the first non-success code and leaves the later slots untouched.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            nFriendSeatID = 0;
            nCard = 0;
            nNonBankerTotalScore = 0;
            nBankLose = 0;
            nTLVNum = 0;
            for (int m_i=0; m_i<16; ++m_i) {
                iRet = astTLVInfo[m_i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty buffer or a size larger than the array, then wraps the first
        /// size bytes in a TdrWriteBuf. buffer and usedSize are updated only when packing succeeds,
        /// so after a failed pack usedSize still holds what the caller passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }

        /// <summary>
        /// Writes the fields in declaration order and stops at the first write error, so the byte
        /// order here must match unpack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION; for example, 0 and 7
            // both become 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt16(this.nFriendSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nCard);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nNonBankerTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            // nTLVNum is written before it is range-checked, so an out-of-range count returns an
            // error with the five scalars already in destBuf.
            iRet = destBuf.writeInt16(this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            if (0 > this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The count must also fit the actual array, whose length is 16 unless a caller has
            // assigned a different array.
            if (this.astTLVInfo.Length < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first nTLVNum units are written. For example, nTLVNum 3 gives five Int16
            // values followed by three packed units, and slots 3 to 15 are ignored.
            for (int m_i=0; m_i<this.nTLVNum; ++m_i) {
                iRet = this.astTLVInfo[m_i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Returns a fixed constant that does not depend on nTLVNum or any other field value.
        /// </summary>
        public uint getMaxNetSize()
        {
            uint iMacroSize = 0;
            iMacroSize += 166730;
            return iMacroSize;
        }

        /// <summary>
        /// Checks the buffer the same way pack does, but sets usedSize from the read buffer even
        /// when unpacking fails, so it reports how far reading got.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads in the order pack writes, so the two methods must change together.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16(ref this.nFriendSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nCard);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nNonBankerTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            // The count read from the buffer is validated before it is used to size or index the
            // array.
            if (0 > this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Replaces the array with exactly nTLVNum new units only when the current array is too
            // short. Otherwise the existing objects are reused, and slots past nTLVNum keep
            // whatever they held before.
            if (this.astTLVInfo.Length < this.nTLVNum) {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int m_i=0; m_i<this.nTLVNum; ++m_i) {
                    this.astTLVInfo[m_i] = new TSOTLVUNIT();
                }
            }
            // Each unit reads its own bytes from srcBuf in turn, so a failing unit stops the units
            // after it.
            for (int m_i=0; m_i<this.nTLVNum; ++m_i) {
                iRet = this.astTLVInfo[m_i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Wrapper with the same buffer checks and usedSize reporting as the byte[] unpack, but it
        /// calls load.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Fixed-layout reader. Unlike unpack, it calls disableEndian on srcBuf first and reads all
        /// 16 unit slots whatever nTLVNum holds, so the input must contain every slot.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // Changes the state of srcBuf for the rest of this read, including the nested unit
            // loads below.
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16(ref this.nFriendSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nCard);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nNonBankerTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            // nTLVNum is stored as read, without the range checks unpack applies, and it does not
            // control the loop below.
            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            // Makes sure 16 slots exist before the fixed-count loop indexes them, reusing the
            // existing objects when the array is long enough.
            if (this.astTLVInfo.Length < 16) {
                this.astTLVInfo = new TSOTLVUNIT[16];
                for (int m_i=0; m_i<16; ++m_i) {
                    this.astTLVInfo[m_i] = new TSOTLVUNIT();
                }
            }
            for (int m_i=0; m_i<16; ++m_i) {
                iRet = this.astTLVInfo[m_i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Renders into a new TdrVisualBuf and returns its text through buffer even when an error
        /// stops the rendering partway.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }

        /// <summary>
        /// Prints each scalar with a bracketed label, then the list entries. The count checks match
        /// pack, so an out-of-range count returns an error after the scalars are already printed.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nFriendSeatID]", "{0:d}", this.nFriendSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nCard]", "{0:d}", this.nCard);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nNonBankerTotalScore]", "{0:d}", this.nNonBankerTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBankLose]", "{0:d}", this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            if (0 > this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Null slots are skipped without output, so their index does not appear in the text.
            for(int m_i=0; m_i<this.nTLVNum; ++m_i) {
                if (null == this.astTLVInfo[m_i]) {
                    continue;
                }

                // Prints an index header for slot m_i before the unit renders its own fields under
                // it.
                iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", m_i, true);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }

                // A negative indent is passed on unchanged. Otherwise nested units go one level
                // deeper; for example, indent 2 makes each unit render at 3.
                if (0 > indent) {
                    iRet = this.astTLVInfo[m_i].visualize(ref destBuf, indent, separator);
                }
                else {
                    iRet = this.astTLVInfo[m_i].visualize(ref destBuf, indent + 1 , separator);
                }
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Rejects an empty buffer or a size larger than the array, wraps the first size bytes in a
        /// TdrReadBuf, and delegates.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged, so callers
        /// cannot use it to learn a message length.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;

            return iRet;
        }
    }


    /// <summary>
    /// Message made of four Int16 values, a counted CardList of up to 32 Int16 values, and a
    /// counted list of up to 16 TSOTLVUNIT entries; in pack and unpack each count comes right
    /// before its array.
    /// </summary>
    public class TCMD_NOTIFY_ADD_SCORE_SF : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Sizes CardList at 32 and fills all 16 unit slots, matching the fixed sizes that load
        /// reads.
        /// </summary>
        public TCMD_NOTIFY_ADD_SCORE_SF() {
            CardList = new Int16[32];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int m_i=0; m_i<16; ++m_i) {
                astTLVInfo[m_i] = new TSOTLVUNIT();
            }
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
      
        public Int16 nSeatID;
        public Int16 nTotalScore;
        public Int16 nAddScore;
        public Int16 nBankLose;
        /// <summary>
        /// Number of leading CardList values that pack, unpack and visualize handle; they reject
        /// values below 0 or above 32.
        /// </summary>
        public Int16 nCardLen;
        public Int16[] CardList;
        /// <summary>
        /// Number of leading astTLVInfo slots processed by pack, unpack and visualize, allowed from
        /// 0 to 16.
        /// </summary>
        public Int16 nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;
      
        /// <summary>
        /// Zeroes the scalars and both counts and constructs each of the 16 units, stopping at the
        /// first error; the values in CardList are not touched.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            nSeatID = 0;
            nTotalScore = 0;
            nAddScore = 0;
            nBankLose = 0;
            nCardLen = 0;
            nTLVNum = 0;
            for (int m_i=0; m_i<16; ++m_i) {
                iRet = astTLVInfo[m_i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Same wrapper contract as the first class: buffer and usedSize change only when packing
        /// succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }

        /// <summary>
        /// Write order is the four scalars, nCardLen, the counted CardList values, nTLVNum, then
        /// the counted units.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt16(this.nSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nAddScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nCardLen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            // The count is checked only after it has been written, so a bad count returns an error
            // with its bytes already in destBuf.
            if (0 > this.nCardLen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (32 < this.nCardLen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.CardList.Length < this.nCardLen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // For example, nCardLen 4 writes CardList[0] to CardList[3] as four Int16 values and
            // nothing for the other 28 slots.
            for (int m_i=0; m_i<this.nCardLen; ++m_i) {
                iRet = destBuf.writeInt16(this.CardList[m_i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            // The second count follows the card values directly, so a reader must consume exactly
            // nCardLen values before reading it.
            iRet = destBuf.writeInt16(this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            if (0 > this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (this.astTLVInfo.Length < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int m_i=0; m_i<this.nTLVNum; ++m_i) {
                iRet = this.astTLVInfo[m_i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Returns a fixed constant that does not depend on either count or any field value.
        /// </summary>
        public uint getMaxNetSize()
        {
            uint iMacroSize = 0;
            iMacroSize += 166796;
            return iMacroSize;
        }

        /// <summary>
        /// usedSize is set from the read buffer even when unpacking fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Mirrors pack field by field; both counts are range-checked before they size or index
        /// their arrays.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16(ref this.nSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nAddScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nCardLen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            if (0 > this.nCardLen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (32 < this.nCardLen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Replaces CardList with an array of exactly nCardLen only when the current one is too
            // short. A reused array keeps old values past nCardLen; for example, a 32-long array
            // with nCardLen 5 has only its first five entries overwritten.
            if (this.CardList.Length < this.nCardLen) {
                this.CardList = new Int16[this.nCardLen];
            }
            for (int m_i=0; m_i<this.nCardLen; ++m_i) {
                iRet = srcBuf.readInt16(ref this.CardList[m_i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            if (0 > this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Replaces the unit array with exactly nTLVNum new units only when it is too short;
            // otherwise the existing objects are reused in place.
            if (this.astTLVInfo.Length < this.nTLVNum) {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int m_i=0; m_i<this.nTLVNum; ++m_i) {
                    this.astTLVInfo[m_i] = new TSOTLVUNIT();
                }
            }
            for (int m_i=0; m_i<this.nTLVNum; ++m_i) {
                iRet = this.astTLVInfo[m_i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Fixed-layout reader: after disableEndian it reads all 32 CardList values and all 16
        /// units, whatever counts the buffer holds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16(ref this.nSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nAddScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            // nCardLen is stored without range checks and does not limit the card loop below.
            iRet = srcBuf.readInt16(ref this.nCardLen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            // Makes sure CardList has 32 entries before the fixed loop writes into them by
            // reference.
            if (this.CardList.Length < 32) {
                this.CardList = new Int16[32];
            }
            for (int m_i=0; m_i<32; ++m_i) {
                iRet = srcBuf.readInt16(ref this.CardList[m_i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            // Makes sure 16 unit slots exist before each one loads its bytes in turn.
            if (this.astTLVInfo.Length < 16) {
                this.astTLVInfo = new TSOTLVUNIT[16];
                for (int m_i=0; m_i<16; ++m_i) {
                    this.astTLVInfo[m_i] = new TSOTLVUNIT();
                }
            }
            for (int m_i=0; m_i<16; ++m_i) {
                iRet = this.astTLVInfo[m_i].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Renders into a new TdrVisualBuf and returns its text even if rendering stops with an
        /// error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }

        /// <summary>
        /// Prints the scalars, then CardList as a header followed by its values, then the units.
        /// The count checks match pack, so an error can come after part of the text is written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSeatID]", "{0:d}", this.nSeatID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTotalScore]", "{0:d}", this.nTotalScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nAddScore]", "{0:d}", this.nAddScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBankLose]", "{0:d}", this.nBankLose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nCardLen]", "{0:d}", this.nCardLen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            if (0 > this.nCardLen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (32 < this.nCardLen) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // printArray writes the CardList header with its count. Each value is then appended
            // with format {0:d}, and the separator is appended once after the last value.
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[CardList]", this.nCardLen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            for (int m_i=0;m_i<this.nCardLen;++m_i) {
                iRet = destBuf.sprintf("{0:d}", this.CardList[m_i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            // Ends the card line with one separator, even when nCardLen is 0 and no values were
            // printed.
            iRet = destBuf.sprintf("{0}", separator);
                
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }


            if (0 > this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Null slots are skipped, so their index header and fields are absent from the output.
            for(int m_i=0; m_i<this.nTLVNum; ++m_i) {
                if (null == this.astTLVInfo[m_i]) {
                    continue;
                }

                iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", m_i, true);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }

                // A negative indent is kept for the nested units; otherwise they are printed one
                // level deeper than this message.
                if (0 > indent) {
                    iRet = this.astTLVInfo[m_i].visualize(ref destBuf, indent, separator);
                }
                else {
                    iRet = this.astTLVInfo[m_i].visualize(ref destBuf, indent + 1 , separator);
                }
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Rejects an empty buffer or a size larger than the array, then wraps it and delegates.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without writing sizeInfo.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;

            return iRet;
        }
    }



   
}
