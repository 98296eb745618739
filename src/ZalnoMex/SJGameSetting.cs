/*
 * Holds three int32 card settings and a trailing int16, and converts them to and from bytes as a
 * fixed 14-byte record. pack, unpack and load each handle iSetofCards, iBaseTrumpNumber,
 * iFinalTrumpNumber and nTLVNum in that order and stop at the first failing read or write,
 * returning its error. load differs from unpack only in calling disableEndian on the read buffer
 * first. Each byte[] overload checks the array and wraps it in a TDR buffer before delegating to
 * the buffer overload; visualize renders the same fields as text.
 */
namespace ZalnoMex
{
    public class SJGameSetting : global::tsf4g_csharp_interface , global::tsf4g_tdr_csharp.IPackable , global::tsf4g_tdr_csharp.IUnpackable
    {
    	/// <summary>
    	/// Both versions are 1, so after clamping every call works at version 1 and no field
    	/// depends on cutVer.
    	/// </summary>
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    	
        /// <summary>
        /// pack, unpack, load and visualize each list these fields explicitly in this order; a new
        /// field must be added to all four at the same position.
        /// </summary>
        public int iSetofCards;
        public int iBaseTrumpNumber;
        public int iFinalTrumpNumber;
        public short nTLVNum;
    
        /// <summary>
        /// Nothing to allocate since there are no array fields; all fields start at 0.
        /// </summary>
        public SJGameSetting() 
        {
        }
        
    	/// <summary>
    	/// Returns no-error without changing any field.
    	/// </summary>
    	public global::tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    	{
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
    		return iRet;
    	}
    	
    	public global::tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array; a smaller size
            // becomes the write buffer's limit.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    
            global::tsf4g_tdr_csharp.TdrWriteBuf destBuf = new global::tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Only on success are buffer and usedSize updated; a full pack gives usedSize 14.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return iRet;
        }
    
        public global::tsf4g_tdr_csharp.TdrError.ErrorType pack(ref global::tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
    
            // cutVer 0 or above CURRVERSION becomes 1, for example 0 gives 1 and 3 gives 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
                
    		// Three int32 fields take the first 12 bytes, in declaration order.
    		iRet = destBuf.writeInt32(this.iSetofCards);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
                
    		iRet = destBuf.writeInt32(this.iBaseTrumpNumber);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
                
    		iRet = destBuf.writeInt32(this.iFinalTrumpNumber);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
                
    		// The int16 closes the record at byte 14.
    		iRet = destBuf.writeInt16(this.nTLVNum);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
            
            return iRet;
        }
    
        /// <summary>
        /// 4+4+4+2 gives 14, which is also the exact packed size since no field varies in length.
        /// </summary>
        public uint getMaxNetSize()
        {
            uint   u32SizeInfo = 0;
            
            u32SizeInfo += 4; //iSetofCards
            u32SizeInfo += 4; //iBaseTrumpNumber
            u32SizeInfo += 4; //iFinalTrumpNumber
            u32SizeInfo += 2; //nTLVNum
    
            return u32SizeInfo;
        }
        
        public global::tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Same array checks as pack.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            global::tsf4g_tdr_csharp.TdrReadBuf srcBuf = new global::tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set even on failure, showing how far reading got before the error.
            usedSize = srcBuf.getUsedSize();
            
            return iRet;
        }
    
        public global::tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref global::tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            // Same clamping as pack, so unpack accepts whatever cutVer pack accepted.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            	
            
            // Fields are read in the same order pack writes them; reordering either side breaks
            // round-trips.
            iRet = srcBuf.readInt32(ref this.iSetofCards);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iBaseTrumpNumber);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iFinalTrumpNumber);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            // The int16 is read last; no-error here means all 14 bytes were read.
            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            return iRet;
        }
    
        /// <summary>
        /// Same checks and wrapping as unpack, delegating to load; usedSize is set on failure too.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    
            global::tsf4g_tdr_csharp.TdrReadBuf srcBuf = new global::tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
    
            return iRet;
        }
        
        public global::tsf4g_tdr_csharp.TdrError.ErrorType load(ref global::tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // Called before any read, so all four reads below use that buffer setting.
            srcBuf.disableEndian();
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            	
            
            // With no strings, load reads exactly the same fields and sizes as unpack.
            iRet = srcBuf.readInt32(ref this.iSetofCards);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iBaseTrumpNumber);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iFinalTrumpNumber);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            return iRet;
        }
        
        /// <summary>
        /// buffer receives the built text even on error, so a failed call can return partial
        /// output; separator defaults to ';'.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator = ';')
        {
            global::tsf4g_tdr_csharp.TdrVisualBuf destBuf = new global::tsf4g_tdr_csharp.TdrVisualBuf();
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
    
            return iRet;
        }
    
        /// <summary>
        /// Prints each field under its bracketed name with "{0:d}" and stops at the first failing
        /// print.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref global::tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSetofCards]", "{0:d}", this.iSetofCards);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBaseTrumpNumber]", "{0:d}", this.iBaseTrumpNumber);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iFinalTrumpNumber]", "{0:d}", this.iFinalTrumpNumber);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            return iRet;
        }
        
        /// <summary>
        /// Checks the array length and size, wraps the bytes and returns the buffer overload's
        /// result.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo( byte[] buffer, int size, ref uint sizeInfo)
        {
            if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            global::tsf4g_tdr_csharp.TdrReadBuf srcBuf = new global::tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
            
            return iRet;
        }
    
        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for every input without reading, leaving sizeInfo
        /// unchanged.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(global::tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
        	return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
