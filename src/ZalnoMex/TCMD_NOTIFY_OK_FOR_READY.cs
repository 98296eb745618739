/*
 * Holds one message made of a signed byte command id, an Int16 count and up to 16 TLV units, and
 * converts it to and from bytes through the tsf4g TDR library. Each byte[] overload checks the
 * buffer, wraps it in a TdrWriteBuf or TdrReadBuf and passes it to the matching buffer overload.
 * That overload handles the id, then the count, then the first nTLVNum units, delegating each unit
 * to TSOTLVUNIT. load reads the same header but always 16 units, and visualize renders the fields
 * as text. Every method returns a TdrError code and stops at the first result other than success.
 */
using System;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_OK_FOR_READY : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
	    /// <summary>
	    /// Command id; construct sets it to 59, while a freshly built instance holds 0 until
	    /// construct runs.
	    /// </summary>
	    public SByte chCCmdID;
	    /// <summary>
	    /// Number of leading astTLVInfo entries that pack, unpack and visualize treat as in use;
	    /// those three reject values below 0 or above 16.
	    /// </summary>
	    public Int16 nTLVNum;
	    /// <summary>
	    /// Pool of unit objects; pack and unpack process only the first nTLVNum, while load
	    /// processes all 16.
	    /// </summary>
	    public TSOTLVUNIT[] astTLVInfo;
        /// <summary>
        /// Allocates and fills all 16 slots so later calls meet no null entry, but leaves every
        /// field at its default value; call construct to get the protocol defaults.
        /// </summary>
        public  TCMD_NOTIFY_OK_FOR_READY()
        {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; i++)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }

        }
        /// <summary>
        /// Both version constants are 1, so the cutVer clamp in pack, unpack and load turns any
        /// input (0, 1 or larger) into 1.
        /// </summary>
        static public readonly uint BASEVERSION = 1;
        static public readonly uint CURRVERSION = 1;
        /// <summary>
        /// Resets the id and count and constructs each of the 16 units in order, returning the
        /// first unit error without touching the later slots.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            this.chCCmdID = 59;
            this.nTLVNum = 0;
            for (int i = 0; i < 16; i++)
            {
                ret = this.astTLVInfo[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
        /// written only when packing succeeds, so after a failure the caller's usedSize keeps its
        /// old value.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,  ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf writeBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref writeBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// Writes the id, then the count, then units 0 to nTLVNum-1. The count is range-checked
        /// only after it has been written, so a count of 17 fails with REFER_SURPASS_COUNT while
        /// the header already sits in destBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 stands for the current version, and values above CURRVERSION are
            // lowered to it.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeInt8(this.chCCmdID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeInt16(this.nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Catches an astTLVInfo array that was replaced by a shorter one, for example 3 slots
            // with a count of 5. The constructor's 16-slot array, together with the check above,
            // never reaches this branch.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int a = 0; a < this.nTLVNum; a++)
            {
                ret = this.astTLVInfo[a].pack(ref destBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns a fixed upper bound on the packed size; nothing here computes it from the
        /// fields.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166723;
        }
        /// <summary>
        /// Uses the same buffer checks as pack, but usedSize is assigned whether or not the read
        /// succeeds. After an error it holds the read buffer's used size at the point where reading
        /// stopped.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads the id and count, checks that the count is within 0 to 16 before touching any
        /// unit, then unpacks exactly nTLVNum units. Slots past nTLVNum keep whatever values they
        /// held before.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt8(ref this.chCCmdID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Grows the array only when it is shorter than the count. The replacement holds
            // exactly nTLVNum fresh units, so the old objects are dropped: a 4-slot array with a
            // count of 6 becomes a new 6-slot array.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int a = 0; a < this.nTLVNum; a++)
            {
                ret = this.astTLVInfo[a].unpack(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }
        /// <summary>
        /// Byte-array entry point for load, with the same buffer checks as unpack and the same
        /// unconditional update of usedSize.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf readBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Disables endian handling on srcBuf, reads the id and count, then loads all 16 units
        /// whatever nTLVNum says, so the input must hold 16 units. nTLVNum is stored as read,
        /// without the 0 to 16 check that unpack applies.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt8(ref this.chCCmdID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt16(ref this.nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Restores a full 16-slot array if a shorter one was assigned, because the loop below
            // indexes all 16 slots.
            if (this.astTLVInfo.Length < 16)
            {
                this.astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; i++)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int a = 0; a < 16; a++)
            {
                ret = this.astTLVInfo[a].load(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }
	    /// <summary>
	    /// Renders into a fresh TdrVisualBuf and copies its text into buffer even when rendering
	    /// fails, so any partial output comes back with the error code.
	    /// </summary>
	    public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer,int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }

        /// <summary>
        /// Prints the id as two hex digits (59 shows as 0x3b) and the count in decimal, then, for
        /// each in-use unit, an indexed header followed by the unit's own output. The count is
        /// range-checked after it is printed, so a bad count still appears in the text before the
        /// error is returned.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator,"[chCCmdID]", "0x{0:x2}",this.chCCmdID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int a = 0; a < this.nTLVNum; a++)
            {
                // Null slots are skipped silently instead of failing the whole dump.
                if (null == this.astTLVInfo[a])
                {
                    continue;
                }
                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", a, true);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // A negative indent is passed down unchanged; otherwise nested units go one level
                // deeper, so an indent of 2 becomes 3.
                if (0 > indent)
                {
                    ret = this.astTLVInfo[a].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    ret = this.astTLVInfo[a].visualize(ref destBuf, indent + 1, separator);
                }
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }
        /// <summary>
        /// Validates the buffer like the other entry points, then defers to the overload below;
        /// sizeInfo is never written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer,int size,ref uint sizeInfo)
        {
            if ((buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
            return ret;
        }
        /// <summary>
        /// Always reports that no size information is set, without reading srcBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf,ref uint sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        } 
       }
}
