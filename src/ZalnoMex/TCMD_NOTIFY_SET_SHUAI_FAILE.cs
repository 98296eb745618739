/*
 * Holds one message record made of a signed byte flag, three 32-bit integers and a count-prefixed
 * array of up to 16 TSOTLVUNIT elements, and converts it to and from TDR byte buffers. The
 * byte-array pack, unpack and load overloads check the array, wrap it in a TdrWriteBuf or
 * TdrReadBuf and delegate to the buffer overloads. Those overloads walk the fields in declaration
 * order and then pass the same buffer and version to each array element in turn. pack and unpack
 * move only the first nTLVNum elements, while load always reads all 16. visualize prints the same
 * fields as text, and construct resets them to zero.
 */
namespace ZalnoMex
{
    /// <summary>
    /// Every method reports failure through a TdrError code, and a failed read leaves the fields
    /// read before the error already overwritten.
    /// </summary>
    public class TCMD_NOTIFY_SET_SHUAI_FAILE:tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Both version constants are 1, and the pack, unpack and load overloads clamp cutVer into
        /// this range before touching any field.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            chBIsShuaiFailCutScore = 0;
            
            iNFailScore = 0;
            
            iNFailMaxScore = 0;
            
            iNHaveBeenFailScore = 0;
            
            nTLVNum = 0;
            for(int i0=0;i0<16;++i0)
            {
                terr = astTLVInfo[i0].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
                        
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,  uint cutVer)
        {
            // Refuses a null or empty array, and a size larger than the array, so the write buffer
            // never spans past the real storage.
            if (null == buffer || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr)
            {
                // buffer and usedSize are assigned only on success; after an error the caller's
                // variables keep the values they had before the call.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one newer than CURRVERSION, means the current version, so 0 and 7
            // both become 1. With both constants at 1 every input ends up as 1, and the too-small
            // return below cannot fire unless BASEVERSION is raised.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The wire order is fixed: the flag as one signed byte, the three scores as 32-bit
            // ints, then the count as a 16-bit int, which makes 15 bytes before any element.
            // unpack and load read in exactly this order, so all three methods must change
            // together.
            terr = destBuf.writeInt8(chBIsShuaiFailCutScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeInt32(iNFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeInt32(iNFailMaxScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeInt32(iNHaveBeenFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeInt16(nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The count is checked after it has been written. It must lie in 0..16 and must not
            // exceed the array length. For example, nTLVNum 3 packs elements 0, 1 and 2 only, and
            // slots 3..15 are not sent.
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (astTLVInfo.Length < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for(int i1=0;i1<nTLVNum;++i1)
            {
                terr = astTLVInfo[i1].pack( ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            
            return terr;
        }

        /// <summary>
        /// Returns a fixed constant rather than a size computed from the current field values.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166735;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpacking fails, so it then reports how far the read
            // buffer had advanced.
            usedSize = srcBuf.getUsedSize();
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt8(ref chBIsShuaiFailCutScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iNFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iNFailMaxScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iNHaveBeenFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The count is stored in the field before its range is checked. After a
            // MINUS_REFER_VALUE or REFER_SURPASS_COUNT error, the object therefore still holds the
            // rejected count.
            terr = srcBuf.readInt16(ref nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is replaced only when it is shorter than the count, and then with exactly
            // nTLVNum fresh elements. Otherwise the existing elements are reused, and slots past
            // the count keep whatever they held before. With the constructor's 16 slots and the
            // count capped at 16, this branch is not taken.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int _i = 0; _i < nTLVNum; ++_i) 
                {
                    astTLVInfo[_i] = new TSOTLVUNIT();
                }
            }
            for(int i1=0;i1<nTLVNum;++i1)
            {
                terr = astTLVInfo[i1].unpack( ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // Unlike unpack, load switches the read buffer with disableEndian before any read, and
            // it never range-checks the count.
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt8(ref chBIsShuaiFailCutScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iNFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iNFailMaxScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iNHaveBeenFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt16(ref nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The element loop ignores nTLVNum: load makes sure at least 16 slots exist and reads
            // all 16, so the input must carry 16 element records even when the count is smaller.
            // An input with nTLVNum 2 still consumes 16 elements.
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int _i = 0; _i < 16; ++_i) 
                {
                    astTLVInfo[_i] = new TSOTLVUNIT();
                }
            }
            for(int i1=0;i1<16;++i1)
            {
                terr = astTLVInfo[i1].load( ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Each field is printed under its bracketed name. The flag uses two hex digits, so a
            // value of -1 prints as ff.
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsShuaiFailCutScore]", "0x{0:x2}", chBIsShuaiFailCutScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNFailScore]", "{0:d}", iNFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNFailMaxScore]", "{0:d}", iNFailMaxScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNHaveBeenFailScore]", "{0:d}", iNHaveBeenFailScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // The count is checked only after it has been printed, so an out-of-range count still
            // appears in the output before the error is returned.
            if (0 > nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for(int i1=0;i1<nTLVNum;++i1)
            {
                // Null slots are skipped without output, so the printed indices can have gaps.
                if (null == astTLVInfo[i1])
                {
                    continue;
                }
                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i1, true);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // A negative indent is passed to the children unchanged. Otherwise each child
                // prints one level deeper, so indent 2 gives the elements indent 3.
                if (0 > indent)
                {
                    ret = astTLVInfo[i1].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    ret = astTLVInfo[i1].visualize(ref destBuf, indent+1, separator);
                }
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            // Checks the length and wraps the bytes in a read buffer, but the result comes
            // entirely from the overload below.
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.getSizeInfo(srcBuf, ref sizeInfo);
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            // Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or assigning
            // sizeInfo.
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }



        /// <summary>
        /// Fills all 16 array slots with fresh elements, which construct, pack and visualize index
        /// into directly. The scalar fields start at the C# default of zero.
        /// </summary>
        public TCMD_NOTIFY_SET_SHUAI_FAILE()
        {
            astTLVInfo=new TSOTLVUNIT[16];
            for(int i=0;i<16;++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Written and read as one signed byte; visualize shows it in hex.
        /// </summary>
        public sbyte chBIsShuaiFailCutScore;
        public int iNFailScore;
        public int iNFailMaxScore;
        public int iNHaveBeenFailScore;
        /// <summary>
        /// Number of leading astTLVInfo elements that pack, unpack and visualize handle; the valid
        /// range is 0..16.
        /// </summary>
        public short nTLVNum;
        /// <summary>
        /// Holds 16 elements after construction; unpack or load may replace it when it is shorter
        /// than they need.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;
    }
}
