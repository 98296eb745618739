/*
 * Carries twelve reserved 32-bit integers followed by a count-prefixed list of up to 16 TSOTLVUNIT
 * elements, with the same pack, unpack, load, visualize and construct surface as
 * TCMD_NOTIFY_SET_SHUAI_FAILE. The byte-array overloads validate the array and delegate to the
 * TdrWriteBuf and TdrReadBuf overloads. Those overloads emit or consume nReserved in index order,
 * then nTLVNum, then the elements. pack and unpack handle only the first nTLVNum elements, while
 * load first calls disableEndian on the buffer and then reads all 16.
 */
namespace ZalnoMex
{
    /// <summary>
    /// Failures come back as TdrError codes, and a failed read leaves the fields consumed before
    /// the error already overwritten.
    /// </summary>
    public class TCMD_REQUEST_EXIT_SAVE:tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Both versions are 1, so every cutVer is normalised to 1.
        /// </summary>
        public static readonly uint CURRVERSION = 1;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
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
            // A null or empty array, or a size beyond its length, is refused before any writing;
            // size is the usable length.
            if (null == buffer || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr)
            {
                // Only a successful pack hands back the buffer and the byte count.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Both 0 and anything above CURRVERSION become 1, so the BASEVERSION check does not
            // trigger with the present constants.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The fixed prefix is 12 reserved int32 values (48 bytes) followed by the 16-bit
            // count, 50 bytes before the first element. unpack and load read in the same order.
            for(int i1=0;i1<12;++i1)
            {
                terr = destBuf.writeInt32(nReserved[i1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            terr = destBuf.writeInt16(nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The count must be 0..16 and within the array length. For example, nTLVNum 4 writes
            // elements 0..3 only.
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
        /// Returns a fixed constant, not one derived from the current field values.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166770;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
            // usedSize is updated even on failure, recording how far reading got.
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

            for(int i1=0;i1<12;++i1)
            {
                // Reads fill the existing nReserved array in place, relying on the 12 entries the
                // constructor allocates.
                terr = srcBuf.readInt32(ref nReserved[i1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            // The count lands in the field before validation, so a rejected count stays in nTLVNum
            // after the error is returned.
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
            // Reallocation happens only when the array is shorter than the count, and then yields
            // exactly nTLVNum elements. Otherwise the elements beyond the count keep their prior
            // contents.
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
            // load differs from unpack in three ways: it calls disableEndian first, it skips the
            // count checks, and it always reads 16 elements.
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

            for(int i1=0;i1<12;++i1)
            {
                terr = srcBuf.readInt32(ref nReserved[i1]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            terr = srcBuf.readInt16(ref nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // Grows the array to 16 slots if needed, because the loop below reads 16 element
            // records whatever nTLVNum says; a count of 0 still consumes all 16.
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

            // printArray writes the header for the 12-entry array, each value is then appended
            // with sprintf, and a single separator ends the array.
            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator,"[nReserved]", 12);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            for (int _j = 0; _j < 12; ++_j)
            {
                ret = destBuf.sprintf("{0:d}", nReserved[_j]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            ret = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // Validated only after the count has been printed.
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
                // Null slots produce no output at all, not even an index line.
                if (null == astTLVInfo[i1])
                {
                    continue;
                }
                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i1, true);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // A negative indent stays as it is for the children; otherwise the children get
                // indent+1.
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
            // Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO, and sizeInfo is never assigned.
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }



        /// <summary>
        /// Creates the 12-entry nReserved array and 16 fresh elements; the fixed-count loops in
        /// pack, unpack, load, construct and visualize rely on these sizes.
        /// </summary>
        public TCMD_REQUEST_EXIT_SAVE()
        {
            nReserved=new int[12];
            astTLVInfo=new TSOTLVUNIT[16];
            for(int i=0;i<16;++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// Only entries 0..11 are packed, read and printed.
        /// </summary>
        public int[] nReserved;
        /// <summary>
        /// Number of leading astTLVInfo elements sent by pack; unpack accepts 0..16.
        /// </summary>
        public short nTLVNum;
        /// <summary>
        /// Starts with 16 elements; unpack replaces it only when it is shorter than the decoded
        /// count.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;
    }
}
