/*
 * Holds one message made of twelve reserved Int32 values, an Int16 count and up to 16 TLV units,
 * and converts it to and from bytes through the tsf4g TDR library. The byte[] overloads validate
 * and wrap the buffer, then defer to the buffer overloads. Those handle the twelve values, then
 * the count, then the first nTLVNum units, delegating each unit to TSOTLVUNIT. load reads the same
 * values and count but always 16 units, and visualize writes the fields as text. Every method
 * returns a TdrError code and stops at the first failure.
 */
using System;

namespace ZalnoMex
{
    public class TCMD_REQUEST_LIANJU_READY : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
	    /// <summary>
	    /// Twelve reserved values. Every serializer indexes 0 to 11, so if this array is replaced
	    /// with one of fewer than 12 elements, pack, unpack, load and visualize throw
	    /// IndexOutOfRangeException.
	    /// </summary>
	    public Int32[] nReserved;
	    /// <summary>
	    /// Count of the leading astTLVInfo entries in use; pack, unpack and visualize accept only 0
	    /// to 16.
	    /// </summary>
	    public Int16 nTLVNum;
	    /// <summary>
	    /// Sixteen preallocated units; pack and unpack handle only the first nTLVNum, while load
	    /// handles all 16.
	    /// </summary>
	    public TSOTLVUNIT[] astTLVInfo;
        /// <summary>
        /// Allocates the reserved array, all zeros, and 16 unit objects; fields stay at their
        /// defaults until construct runs.
        /// </summary>
        public  TCMD_REQUEST_LIANJU_READY()
        {
            nReserved = new Int32[12];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; i++)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }

        }
        /// <summary>
        /// With both set to 1, the cutVer clamp maps 0, 1 or any larger value to 1.
        /// </summary>
        static public readonly uint BASEVERSION = 1;
        static public readonly uint CURRVERSION = 1;
        /// <summary>
        /// Sets the count to 0 and constructs each unit, returning at the first unit error;
        /// nReserved is left as it is.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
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
        /// Rejects a null or empty array, or a size larger than the array. On success, buffer and
        /// usedSize receive the write buffer's start and used size; on failure both keep the
        /// caller's values.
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
        /// Writes the twelve reserved values in index order, then the count, then units 0 to
        /// nTLVNum-1. The count is range-checked only after it has been written, so a rejected
        /// count still leaves the reserved values and the count in destBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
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
            // The loop bound is fixed at 12 rather than taken from nReserved.Length.
            for (int i = 0; i < 12; i++)
            {
                ret = destBuf.writeInt32(this.nReserved[i]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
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
            // Catches an astTLVInfo array replaced by a shorter one, for example 3 slots with a
            // count of 5, before any unit is packed.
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
        /// Constant upper bound returned as it is; it is not computed from the fields.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166770;
        }
        /// <summary>
        /// usedSize is assigned after the read even if it failed, reporting how far the read buffer
        /// advanced.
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
        /// Reads the same sequence that pack writes and checks that the count is within 0 to 16
        /// before reading any unit. Units beyond nTLVNum keep their earlier contents.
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
            for (int a = 0; a < 12; a++)
            {
                ret = srcBuf.readInt32(ref this.nReserved[a]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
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
            // Reallocates only when the array is too short, and sizes the new array to the count.
            // A later pack with a larger nTLVNum against that array fails with VAR_ARRAY_CONFLICT
            // until the array is grown again by unpack or load.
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
        /// Byte-array wrapper for load with the same buffer checks; usedSize is set whatever the
        /// result.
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
        /// Turns endian handling off on srcBuf first, then reads the reserved values and the count,
        /// then always loads 16 units. The count is kept as read, with no 0 to 16 check, and does
        /// not limit how many units are read.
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
            for (int a = 0; a < 12; a++)
            {
                ret = srcBuf.readInt32(ref this.nReserved[a]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            ret = srcBuf.readInt16(ref this.nTLVNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Ensures that 16 slots exist, because the loop below indexes all of them.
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
	    /// Renders into a new TdrVisualBuf and returns its text with the result code, including
	    /// partial text when rendering stops early.
	    /// </summary>
	    public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer,int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }

        /// <summary>
        /// Prints the reserved values as one array entry, then the count, then each in-use unit
        /// under an indexed header. The count is printed before its range is checked, so an
        /// out-of-range count appears in the output ahead of the error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Starts the array entry with its label and element count 12; the loop below appends
            // each value in decimal, and the separator is appended after the last value.
            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 12);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            for (int i = 0; i < 12; i++)
            {
                ret = destBuf.sprintf("{0:d}", this.nReserved[i]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            ret = destBuf.sprintf("{0}", separator);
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
                // Null slots are skipped rather than treated as an error.
                if (null == this.astTLVInfo[a])
                {
                    continue;
                }
                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", a, true);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // A negative indent is passed down as it is; a non-negative indent goes one level
                // deeper, so 0 becomes 1 for each unit.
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
        /// Checks the buffer as the other entry points do, then delegates; sizeInfo is never set.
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
        /// Always returns the not-set error without reading srcBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf,ref uint sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        } 
       }
}
