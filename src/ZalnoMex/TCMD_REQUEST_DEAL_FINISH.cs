/*
 * Carries twelve reserved 32-bit values and up to 16 TLV units, converting them to and from bytes
 * through the TDR buffers. pack and unpack move all 12 reserved values and then only the first
 * nTLVNum units, after checking that count. load reads the 12 values and all 16 unit slots,
 * whatever nTLVNum holds. visualize prints the same fields as text. Each byte[] or string overload
 * wraps its argument in a buffer object and delegates to the overload taking it.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_REQUEST_DEAL_FINISH : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// pack, unpack, load and visualize all index slots 0 through 11 directly, so this array
        /// must keep at least 12 entries; construct does not clear them.
        /// </summary>
        public int[] nReserved = new int[12];
        /// <summary>
        /// Number of leading astTLVInfo entries that pack, unpack and visualize handle, limited to
        /// 0..16; load reads it without checking.
        /// </summary>
        public Int16 nTLVNum;
        public TSOTLVUNIT[] astTLVInfo = new TSOTLVUNIT[16];

        public TCMD_REQUEST_DEAL_FINISH()
        {
            // Every slot gets an instance so construct and load can call into all 16 entries.
            for (int i = 0; i < 16; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// Only nTLVNum and the TLV units are reset; the reserved values keep their contents and
        /// are still packed as they stand.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            nTLVNum = 0;
            for (int i = 0; i < 16; i++)
            {
                iRet = astTLVInfo[i].construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }


            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer and usedSize change only when packing succeeds.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf ,UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Both version constants are 1, so any cutVer, including 0, is clamped to 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // All 12 reserved ints are written with no count field, giving a fixed 48-byte prefix.
            for (int i = 0; i < 12; i++)
            {
                iRet = (destBuf.writeInt32(nReserved[i]));
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The 16-bit count is written before its checks, so a count of 20 leaves 50 bytes in
            // destBuf when REFER_SURPASS_COUNT comes back.
            iRet = (destBuf.writeInt16(nTLVNum));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // This can only trip if astTLVInfo was replaced by an array shorter than nTLVNum.
            if (astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first nTLVNum units follow the count; with a count of 0 the message ends
            // after 50 bytes.
            for (int i = 0; i < nTLVNum; i++)
            {
                iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }


            return iRet;
        
        }

		//支持的最大网络字节序列长度
	    public  UInt32 getMaxNetSize()
	    {
		    // Returns a fixed constant rather than a size computed from the current count.
		    return 166770;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is reported even when unpacking fails partway.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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

            for (int i = 0; i < 12; i++)
            {
                // Values are read into the existing array, which must still have 12 slots.
                iRet = srcBuf.readInt32(ref (nReserved)[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The count is validated before it sizes the array or drives the read loop.
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array only grows here, and new slots are filled so the loop below never meets a
            // null.
            if (astTLVInfo.Length < nTLVNum)
            {
                //分配新的内存
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Units past nTLVNum keep their previous contents.
            for (int i = 0; i < nTLVNum; i++)
            {
                iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }


            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            // Set before the first read, so every read in this method uses it.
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

            for (int i = 0; i < 12; i++)
            {
                iRet = srcBuf.readInt32(ref (nReserved)[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // nTLVNum is not range-checked here, and all 16 unit slots are loaded regardless of
            // its value.
            if (astTLVInfo.Length < 16)
            {
                //分配新的内存
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int i = 0; i < 16; i++)
            {
                iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }


            return iRet;
        }

        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf buf = new TdrVisualBuf();
            TdrError.ErrorType iRet = visualize(ref buf, indent, separator);
            // The text is returned even on failure, so partial output can accompany an error.
            buffer = buf.getVisualBuf();
            return iRet;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // The reserved array is printed with a fixed count of 12, independent of any field.
            iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nReserved]", 12);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            for( int i = 0;i < 12;i++)
            {
			    iRet = destBuf.sprintf("{0:d}", new object[] { nReserved[i] } );
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The separator closes the line of reserved values.
            iRet = destBuf.sprintf("{0}", new object[] { separator });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { nTLVNum });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // nTLVNum is printed before these checks, so a bad count appears in the text ahead of
            // the error.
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
                // Null slots are skipped instead of stopping the dump.
                if (null == astTLVInfo[i])
                {
                    continue;
                }
                iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
                // A negative indent is kept as is; otherwise each unit is nested one level deeper.
                if (0 > indent)
                {
                    iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    iRet = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }


            return iRet;

        }

        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
        {
            // This overload returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo.
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
