/*
 * Holds a message made of a seat ID, a meet-again time and a counted list of TSOTLVUNIT entries,
 * and moves it between objects, bytes and text with the tsf4g_tdr_csharp buffers. The byte-array
 * overloads validate their arguments, wrap the array and delegate to the buffer-object overloads.
 * Those write or read nSeatID, nMeetAgainTime and nTLVNum, then call the same pack, unpack, load
 * or visualize on each entry. nTLVNum links the header to the list: pack, unpack and visualize
 * handle only the first nTLVNum entries and reject a count below 0 or above 16, while load always
 * reads 16 entries.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_MEET_AGAIN_TIME : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public short nSeatID;
        public short nMeetAgainTime;
        public short nTLVNum;
        /// <summary>
        /// The constructor fills this with 16 entries. unpack replaces the array only when it is
        /// shorter than nTLVNum, and load only when it is shorter than 16, so slots past the
        /// current count keep whatever they held before.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;


        /// <summary>
        /// Pre-fills every slot with a new TSOTLVUNIT, so construct, pack, load and visualize can
        /// call into entries without creating them first.
        /// </summary>
        public TCMD_NOTIFY_MEET_AGAIN_TIME()
        {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }

        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Sets nSeatID to -1 and the time and count to 0, then runs construct on entries 0..15 and
        /// returns the first entry error. This assumes the array still has at least 16 slots.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            nSeatID = -1;
            nMeetAgainTime = 0;
            nTLVNum = 0;
            for (int i = 0; i < 16; i++)
            {
                ret = astTLVInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            
            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer/*out*/, int size, ref int usedSize /*out*/, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                 buffer = destBuf.getBeginPtr();
                 usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if( cutVer == 0 || (cutVer > CURRVERSION) )
                cutVer = CURRVERSION;
        
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeInt16(nSeatID);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = destBuf.writeInt16(nMeetAgainTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            // The count is written before it is range-checked, so a rejected count still leaves
            // these three shorts in destBuf.
            ret = destBuf.writeInt16(nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            // Valid counts are 0..16. For example, nTLVNum 20 returns TDR_ERR_REFER_SURPASS_COUNT
            // and -1 returns TDR_ERR_MINUS_REFER_VALUE, and neither writes any entry.
            if (0 > nTLVNum)
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            
            if (16 < nTLVNum)
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            
            // Stops before indexing when the array was replaced by a shorter one, for example 4
            // slots with nTLVNum 6.
            if( astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Only the first nTLVNum entries are written. With nTLVNum 3, the output is the three
            // shorts followed by entries 0, 1 and 2.
            for (int i = 0; i < nTLVNum; i++)
            {
                ret = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            
            return ret;
        }
        
        /// <summary>
        /// Returns a fixed constant rather than measuring the current contents.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166726;
        }

        /// <summary>
        /// usedSize reports the reader's position even when unpacking fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
    
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || (cutVer > CURRVERSION))
                cutVer = CURRVERSION;

            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readInt16(ref nSeatID);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = srcBuf.readInt16(ref nMeetAgainTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            // The count is checked right after reading and before any entry is touched. On
            // rejection, nSeatID, nMeetAgainTime and nTLVNum have already been overwritten.
            if (0 > nTLVNum)
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            
            if (16 < nTLVNum)
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            
            
            // The array is grown only when it is too short and is never shrunk. After unpacking
            // nTLVNum 2 into the constructor's 16-slot array, slots 2..15 still hold earlier data.
            if ( astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            
            // Each entry reads its own fields from the same srcBuf, so the entries must appear on
            // the wire in slot order, right after the count.
            for (int i = 0; i < nTLVNum; i++)
            {
                ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
               if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            return ret;    
        }

        public TdrError.ErrorType load(ref byte[] buffer/*out*/, int size, ref int usedSize /*out*/, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Works like unpack, except disableEndian is called on srcBuf before any field is
            // read.
            srcBuf.disableEndian();
            
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || (cutVer > CURRVERSION))
                cutVer = CURRVERSION;

            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = srcBuf.readInt16(ref nSeatID);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = srcBuf.readInt16(ref nMeetAgainTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            // nTLVNum is stored here but is not used to bound the loop below; load always reads
            // all 16 entries.
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            
            // Guarantees 16 slots, because the loop below reads every slot whatever the count
            // says.
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            
            for (int i = 0; i < 16; i++)
            {
                ret = astTLVInfo[i].load(ref srcBuf, cutVer);
               if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            return ret;        
        }

        /// <summary>
        /// Copies the string out even after an error, holding whatever was rendered up to that
        /// point.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {

            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSeatID]", "{0:d}", new object[]{nSeatID}); 
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret; 
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMeetAgainTime]", "{0:d}", new object[]{nMeetAgainTime}); 
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret; 
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[]{nTLVNum}); 
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret; 
            // Applies the same 0..16 rule as pack. The header fields have already been printed
            // when a count is rejected.
            if (0 > nTLVNum)
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            
            if (16 < nTLVNum)
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            
            for (int i = 0; i < nTLVNum; i++)
            {
                // Null slots produce no output and do not end the loop.
                if (astTLVInfo[i] == null)
                        continue;
                
                // Prints the array name with the index i before the entry's own fields.
                ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;

                // A negative indent is passed to the entry unchanged. Otherwise, entries are
                // rendered one indent level deeper than this message's fields.
                if (0 > indent)
                        ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                else
                        ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }     
            return ret;
        }

        /// <summary>
        /// Checks size against the array, then delegates to the overload below. That overload
        /// always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without assigning sizeInfo.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo /*out*/)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            return iRet;
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
