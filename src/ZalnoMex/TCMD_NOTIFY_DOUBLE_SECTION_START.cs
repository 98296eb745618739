/*
 * Holds one message made of three scalar fields, a fixed four-element int array and a trailing
 * short, and converts it to and from bytes and text through the tsf4g_tdr_csharp buffers. Each
 * byte-array entry point checks its arguments, wraps the array in a TdrWriteBuf or TdrReadBuf and
 * hands off to the overload that takes the buffer object, so both paths share one field sequence.
 * That sequence is iMinDoubleDoner, nDoubleSecond, iDoubleSkipReason, the four SuperDoubleCardsNum
 * values, then nDoubleFinishWaitSecond. pack, unpack, load and visualize must all keep that
 * sequence in step.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_DOUBLE_SECTION_START : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iMinDoubleDoner;
        public short nDoubleSecond;
        public int iDoubleSkipReason;
        /// <summary>
        /// The constructor allocates this with four elements. pack, unpack, load and visualize
        /// index exactly 0..3, so assigning a shorter array makes them throw
        /// IndexOutOfRangeException.
        /// </summary>
        public int[] SuperDoubleCardsNum;
        public short nDoubleFinishWaitSecond;


        public TCMD_NOTIFY_DOUBLE_SECTION_START()
        {
            SuperDoubleCardsNum = new int[4];

        }
        /// <summary>
        /// Both versions are 1, and pack, unpack and load normalize cutVer against them: 0, or any
        /// value above 1, is replaced by 1 before use.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Returns TDR_NO_ERROR and assigns nothing, so every field keeps the value it already
        /// holds.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, before writing anything.
        /// On success, buffer is reassigned from the writer's begin pointer and usedSize gets the
        /// byte count. On failure, both ref arguments are left as passed.
        /// </summary>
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
            // A cutVer of 0 means current, and larger values are clamped down. For example, cutVer
            // 7 becomes 1.
            if( cutVer == 0 || (cutVer > CURRVERSION) )
                cutVer = CURRVERSION;
        
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // Each write returns at the first error, so a failure partway leaves the fields
            // written before it already in destBuf.
            ret = destBuf.writeInt32(iMinDoubleDoner);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = destBuf.writeInt16(nDoubleSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = destBuf.writeInt32(iDoubleSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            
            for (int i = 0; i < 4; i++)
            {
                
                ret = destBuf.writeInt32(SuperDoubleCardsNum[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            ret = destBuf.writeInt16(nDoubleFinishWaitSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            
            return ret;
        }
        
        /// <summary>
        /// The wire size is fixed: 4 (iMinDoubleDoner) + 2 (nDoubleSecond) + 4 (iDoubleSkipReason)
        /// + 4×4 (SuperDoubleCardsNum) + 2 (nDoubleFinishWaitSecond) = 28 bytes.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 28;
        }

        /// <summary>
        /// Unlike pack, this sets usedSize from the reader even when unpacking fails, so it shows
        /// how far reading got.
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
            // Fields are read straight into this object in the order pack writes them. An error
            // midway leaves earlier fields overwritten and later ones with their previous values.
            ret = srcBuf.readInt32(ref iMinDoubleDoner);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = srcBuf.readInt16(ref nDoubleSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = srcBuf.readInt32(ref iDoubleSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            
            for (int i = 0; i < 4; i++)
            {
                
                ret = srcBuf.readInt32(ref SuperDoubleCardsNum[i]);
               if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            ret = srcBuf.readInt16(ref nDoubleFinishWaitSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            
            return ret;    
        }

        /// <summary>
        /// Applies the same argument checks and usedSize handling as unpack, but runs load instead.
        /// </summary>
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
            // This is the only step that differs from unpack. disableEndian is called on the
            // reader before any field is read, and then the same field sequence is consumed.
            srcBuf.disableEndian();
            
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || (cutVer > CURRVERSION))
                cutVer = CURRVERSION;

            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = srcBuf.readInt32(ref iMinDoubleDoner);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = srcBuf.readInt16(ref nDoubleSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = srcBuf.readInt32(ref iDoubleSkipReason);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            
            for (int i = 0; i < 4; i++)
            {
                
                ret = srcBuf.readInt32(ref SuperDoubleCardsNum[i]);
               if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            ret = srcBuf.readInt16(ref nDoubleFinishWaitSecond);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            
            return ret;        
        }

        /// <summary>
        /// Renders into a fresh TdrVisualBuf and copies the text out even when rendering fails, so
        /// buffer then holds only the fields printed before the error.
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
    
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMinDoubleDoner]", "{0:d}", new object[]{iMinDoubleDoner}); 
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret; 
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nDoubleSecond]", "{0:d}", new object[]{nDoubleSecond}); 
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret; 
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iDoubleSkipReason]", "{0:d}", new object[]{iDoubleSkipReason}); 
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret; 
            // The array is printed as a header naming four elements, then each value through
            // sprintf. The separator after the loop ends the array's entry.
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[SuperDoubleCardsNum]", 4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            for (int i = 0; i < 4; i++)
            {
                ret = destBuf.sprintf("{0:d}", new object[]{SuperDoubleCardsNum[i]});
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    return ret;
            }
            ret = destBuf.sprintf("{0}", new object[]{separator});
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret;
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nDoubleFinishWaitSecond]", "{0:d}", new object[]{nDoubleFinishWaitSecond}); 
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                return ret; 
            return ret;
        }

        /// <summary>
        /// Checks size against the array like the other entry points, then delegates to the
        /// overload below. That overload always reports TDR_ERR_HAVE_NOT_SET_SIZEINFO, so sizeInfo
        /// is never assigned.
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
