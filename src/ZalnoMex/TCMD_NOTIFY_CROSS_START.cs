/*
 * Carries a cross-start notification made of three 16-bit values and a counted list of up to 16
 * TSOTLVUNIT entries, and converts it to and from TDR buffers. The byte[] overloads of pack,
 * unpack and load check the array, wrap it in a TdrWriteBuf or TdrReadBuf, and call the buffer
 * overloads that do the work. pack and unpack use a variable layout in which nTLVNum decides how
 * many entries follow it. load uses a fixed layout that always carries all 16 entries. Every
 * reader and writer visits the fields in declaration order, and the wire format depends on that
 * order matching.
 */
using tsf4g_tdr_csharp;


namespace ZalnoMex
{
    public class TCMD_NOTIFY_CROSS_START : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Allocates and constructs all 16 entry slots up front, so construct, pack and load can
        /// index any slot below 16 without allocating; the short fields start at zero.
        /// </summary>
        public  TCMD_NOTIFY_CROSS_START ()
        {

            astTLVInfo=new TSOTLVUNIT[16];
            for(int i=0; i < 16; ++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        public short nSkipReason;
        public short nGiveCardSecond;
        public short nReceiveCardSecond;
        /// <summary>
        /// Number of astTLVInfo entries in use. pack, unpack and visualize require it to be between
        /// 0 and 16 and return an error otherwise, while load reads it without checking.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Both version bounds are 1, so the adjustment in pack, unpack and load turns any cutVer
        /// into 1; for example, both 0 and 5 become 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Zeroes the three shorts and the count, then resets the 16 entries in order and returns
        /// the first error an entry reports; entries after the failing one are left as they were.
        /// </summary>
        public  TdrError.ErrorType construct()       
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            nSkipReason = 0;
            nGiveCardSecond = 0;
            nReceiveCardSecond = 0;
            nTLVNum = 0;
            for (int i = 0; i < 16; i++)
            {
                ret = astTLVInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or for a size larger
        /// than the array. On success it sets buffer to the write buffer's start and usedSize to
        /// the bytes written; on failure it changes neither ref argument.
        /// </summary>
        public TdrError.ErrorType  pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
             if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
            {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf refNetBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref refNetBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = refNetBuf.getBeginPtr();
                usedSize = refNetBuf.getUsedSize();
            }
            return ret;
        }

        public TdrError.ErrorType  pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

   
            // A cutVer of 0, or one above CURRVERSION, selects the current version.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The shorts are written in the same order in which unpack and load read them back.
            ret = destBuf.writeInt16(nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt16(nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt16(nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The count goes out just before the entries it describes. It must be between 0 and 16
            // and no larger than astTLVInfo.Length, or pack returns an error instead of writing
            // entries.
            ret = destBuf.writeInt16(nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            /* write field [astTLVInfo] with type [TSOTLVUNIT]*/
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first nTLVNum entries are packed; for a count of 3, entries 0 to 2 are
            // written and slots 3 to 15 are skipped.
            for (int i=0; i< nTLVNum; i++)
            {
                if ((ret = astTLVInfo[i].pack(ref destBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns a fixed constant; it is not computed from the current field values.
        /// </summary>
        public uint  getMaxNetSize()
        {
            return 166728;
        }
        


        /// <summary>
        /// Uses the same buffer checks as pack. usedSize is set even when decoding fails, so it
        /// shows how many bytes were read before the error.
        /// </summary>
        public TdrError.ErrorType  unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf refNetBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref refNetBuf, cutVer);
            usedSize = refNetBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType  unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer) 
            {   
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            ret = srcBuf.readInt16(ref nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // Each read returns early on failure, so fields decoded before a failed read keep
            // their new values.
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            /* read field [astTLVInfo] with type [TSOTLVUNIT]*/
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum )
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the array only when it is shorter than the count, and the new entries are
            // freshly constructed. Otherwise existing entries are reused, so slots at or past
            // nTLVNum keep whatever they held before.
            if (astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i=0; i< nTLVNum; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            for (int i=0; i< nTLVNum; i++)
            {
                if ((ret = astTLVInfo[i].unpack(ref srcBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;
        }
        


        /// <summary>
        /// Uses the same checks as unpack, and usedSize is likewise set whether or not loading
        /// succeeds.
        /// </summary>
        public TdrError.ErrorType  load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf refNetBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref refNetBuf, cutVer);
            usedSize = refNetBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType  load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Calls disableEndian on srcBuf before any read, which unpack does not do; the shorts
            // are then read in the usual order.
            srcBuf.disableEndian();

            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer) 
            {   
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            ret = srcBuf.readInt16(ref nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            /* load field [astTLVInfo] with type [TSOTLVUNIT]*/
            if (astTLVInfo.Length < 16)
            {
                // Grows the array back to the full 16 slots if it has been replaced with a shorter
                // one.
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i=0; i< 16; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // Unlike unpack, this loop ignores nTLVNum and always loads all 16 entries, so the
            // input must hold every slot even when the count is smaller.
            for (int i=0; i< 16; i++)
            {
                if ((ret = astTLVInfo[i].load(ref srcBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;
        }



        /// <summary>
        /// Renders into a fresh TdrVisualBuf and copies its text into buffer even when rendering
        /// stops early with an error.
        /// </summary>
        public TdrError.ErrorType  visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }

        /// <summary>
        /// Prints the four shorts first, then checks the count the same way pack does. An
        /// out-of-range count therefore returns an error after the shorts are already in destBuf.
        /// </summary>
        public TdrError.ErrorType  visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSkipReason]", "{0:d}", nSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nGiveCardSecond]", "{0:d}", nGiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nReceiveCardSecond]", "{0:d}", nReceiveCardSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum )
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i=0; i< nTLVNum; i++)
            {
                // Null slots are skipped, and their index is not printed.
                if (astTLVInfo[i] == null) continue;
                ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true );
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                // A negative indent is passed through unchanged; otherwise entries are nested one
                // level deeper, so indent 2 renders them at 3.
                if (0 > indent)
                {
                    ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                }
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;
        }



        /// <summary>
        /// Checks the array length, wraps the array and returns whatever the overload below
        /// returns.
        /// </summary>
        public TdrError.ErrorType  getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if ( (buffer.GetLength(0) == 0 ) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf inBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = getSizeInfo(inBuf, ref sizeInfo);
            return ret;
        }

        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO in every case, without reading srcBuf or setting
        /// sizeInfo.
        /// </summary>
        public TdrError.ErrorType  getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
