/*
 * Holds one record of two int32 bean bounds, a min and a max scene (each an int32 id plus a
 * 40-byte zero-terminated name) and a trailing int16, and converts it to and from bytes. pack and
 * unpack use a layout where each name is a uint32 byte count followed by its characters and a
 * terminating zero. load reads a fixed layout where each name always fills 40 bytes with no count.
 * Each byte[] overload checks the array, wraps it in a TDR read or write buffer and delegates to
 * the buffer overload, which handles the fields in declaration order and stops at the first error.
 * visualize renders the same fields as text.
 */
using System;


namespace ZalnoMex
{
    public class HLSJOneSceneInfo : global::tsf4g_csharp_interface , global::tsf4g_tdr_csharp.IPackable , global::tsf4g_tdr_csharp.IUnpackable
    {
    	/// <summary>
    	/// Both versions are 1, so the cutVer clamping in pack, unpack and load leaves every call
    	/// at version 1, and no field is skipped by version.
    	/// </summary>
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    	
        /// <summary>
        /// pack, unpack, load and visualize each list these fields explicitly in this order, so a
        /// new field has to be added to all four at the same position.
        /// </summary>
        public int iNMinBean;
        public int iNMaxBean;
        public int iNMinSceneID;
        /// <summary>
        /// Name bytes up to the first zero; pack accepts at most 39 such bytes so the terminator
        /// still fits in 40, and unpack may replace this array with one sized exactly to the
        /// received count.
        /// </summary>
        public byte[] szSzMinSceneName;
        public static readonly uint LENGTH_szSzMinSceneName = 40;
        
        public int iNMaxSceneID;
        public byte[] szSzMaxSceneName;
        public static readonly uint LENGTH_szSzMaxSceneName = 40;
        
        public short nTLVNum;
    
        /// <summary>
        /// Both name arrays start at the full 40 bytes, so a valid unpack or load never has to
        /// reallocate them; a fresh array is all zeros and packs as a count of 1 holding only the
        /// terminator.
        /// </summary>
        public HLSJOneSceneInfo() 
        {
            szSzMinSceneName = new byte[40];
            szSzMaxSceneName = new byte[40];
        }
        
    	/// <summary>
    	/// Does no work beyond returning no-error; fields keep whatever the constructor or earlier
    	/// calls left in them.
    	/// </summary>
    	public global::tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    	{
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
    		return iRet;
    	}
    	
    	public global::tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array; a size smaller than
            // the array is allowed and is what TdrWriteBuf is given as its limit.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    
            global::tsf4g_tdr_csharp.TdrWriteBuf destBuf = new global::tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // buffer and usedSize change only on success, so after a failed pack the caller's
                // usedSize keeps its old value.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return iRet;
        }
    
        public global::tsf4g_tdr_csharp.TdrError.ErrorType pack(ref global::tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
    
            // cutVer 0 or anything above CURRVERSION means the current version: 0 becomes 1, and 5
            // also becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
                
    		iRet = destBuf.writeInt32(this.iNMinBean);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
                
    		iRet = destBuf.writeInt32(this.iNMaxBean);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
                
    		iRet = destBuf.writeInt32(this.iNMinSceneID);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
                
            // The count is not known until the name is written, so its position is saved, 4 bytes
            // are reserved, and the real count is written back there afterwards.
            int u32SzMinSceneNameSizePos = destBuf.getUsedSize();
            
            iRet = destBuf.reserve(sizeof(UInt32));
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            int u32SzMinSceneNameTmpSize = destBuf.getUsedSize();
            
            int iCurStrLenOfSzMinSceneName = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSzMinSceneName);
            // A 40-byte name is refused because its terminator would make 41 bytes, more than the
            // 40 that unpack accepts; 39 characters plus terminator is the largest that fits.
            if (iCurStrLenOfSzMinSceneName >= 40)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            
            iRet = destBuf.writeCString(this.szSzMinSceneName, iCurStrLenOfSzMinSceneName);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }            
            
            // writeCString was given only the length before the zero, so the terminator is written
            // separately and counted in the size.
            iRet = destBuf.writeUInt8(0);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            
            // The count is the growth since the reserved slot; for a name "abc" cstrlen is 3, 3
            // bytes plus the zero are written, and 4 is stored at the saved position.
            UInt32 u32SzMinSceneNameActSize = (UInt32)(destBuf.getUsedSize() - u32SzMinSceneNameTmpSize);
            
            iRet = destBuf.writeUInt32(u32SzMinSceneNameActSize, u32SzMinSceneNameSizePos);		
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
    
            
    		iRet = destBuf.writeInt32(this.iNMaxSceneID);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
                
            // Same reserve, write and backfill sequence as the min name, applied to the max name.
            int u32SzMaxSceneNameSizePos = destBuf.getUsedSize();
            
            iRet = destBuf.reserve(sizeof(UInt32));
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            int u32SzMaxSceneNameTmpSize = destBuf.getUsedSize();
            
            int iCurStrLenOfSzMaxSceneName = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSzMaxSceneName);
            if (iCurStrLenOfSzMaxSceneName >= 40)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            
            iRet = destBuf.writeCString(this.szSzMaxSceneName, iCurStrLenOfSzMaxSceneName);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }            
            
            iRet = destBuf.writeUInt8(0);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            
            UInt32 u32SzMaxSceneNameActSize = (UInt32)(destBuf.getUsedSize() - u32SzMaxSceneNameTmpSize);
            
            iRet = destBuf.writeUInt32(u32SzMaxSceneNameActSize, u32SzMaxSceneNameSizePos);		
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
    
                
    		// The int16 is written last; with all steps succeeding iRet is still no-error here.
    		iRet = destBuf.writeInt16(this.nTLVNum);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
            
            return iRet;
        }
    
        /// <summary>
        /// Sums the largest packed size, 106 bytes, counting each name at its full 40; an actual
        /// packed record ranges from 28 bytes (two names holding only a terminator) to 106 (two
        /// 39-byte names).
        /// </summary>
        public uint getMaxNetSize()
        {
            uint   u32SizeInfo = 0;
            
            u32SizeInfo += 4; //iNMinBean
            u32SizeInfo += 4; //iNMaxBean
            u32SizeInfo += 4; //iNMinSceneID
            u32SizeInfo += 4; //szSzMinSceneNameSize
            u32SizeInfo += 40; /*szSzMinSceneName*/
            u32SizeInfo += 4; //iNMaxSceneID
            u32SizeInfo += 4; //szSzMaxSceneNameSize
            u32SizeInfo += 40; /*szSzMaxSceneName*/
            u32SizeInfo += 2; //nTLVNum
    
            return u32SizeInfo;
        }
        
        /// <summary>
        /// usedSize is set even when unpacking fails, so it shows how many bytes were consumed
        /// before the error.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            global::tsf4g_tdr_csharp.TdrReadBuf srcBuf = new global::tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            
            return iRet;
        }
    
        public global::tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref global::tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            	
            
            iRet = srcBuf.readInt32(ref this.iNMinBean);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iNMaxBean);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iNMinSceneID);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
    
            // The count read here covers the name bytes including the terminator, as pack writes
            // it.
            UInt32    u32SzMinSceneNameActSize = 0;
            iRet = srcBuf.readUInt32(ref u32SzMinSceneNameActSize);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            // The count must fit in the bytes still unread before anything is copied.
            if (u32SzMinSceneNameActSize > srcBuf.getLeftSize())
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            
            // The array is replaced only when it is shorter than the count; counts above 40 are
            // refused, and a count that fits the current array reuses it without clearing the
            // bytes past the count.
            if (u32SzMinSceneNameActSize > szSzMinSceneName.GetLength(0))
            {
                if (u32SzMinSceneNameActSize <= LENGTH_szSzMinSceneName)
                {
                    szSzMinSceneName = new byte[u32SzMinSceneNameActSize];
                }
                else
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            
            // A count of 0 is refused before the index below, where the unsigned count minus 1
            // would otherwise wrap to a huge index.
            if (1 > u32SzMinSceneNameActSize)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            
            iRet = srcBuf.readCString(ref szSzMinSceneName, (int)u32SzMinSceneNameActSize);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
    
            // The last received byte must be the terminator.
            if (szSzMinSceneName[u32SzMinSceneNameActSize - 1] != 0)
            {
                return (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT);
            }
            
            // Rejects an earlier zero inside the name: count 4 with "abc" and a zero gives 3+1=4
            // and passes, while "a", zero, "c", zero gives 1+1=2 and fails.
            int iCurStrlenOfSzMinSceneName = (global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSzMinSceneName) + 1);            
            if (u32SzMinSceneNameActSize != iCurStrlenOfSzMinSceneName)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            
    		iRet = srcBuf.readInt32(ref this.iNMaxSceneID);
    		if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		{
    			return iRet;
    		}
    
            // Same count, bounds, allocation, terminator and length checks as the min name,
            // applied to the max name.
            UInt32    u32SzMaxSceneNameActSize = 0;
            iRet = srcBuf.readUInt32(ref u32SzMaxSceneNameActSize);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            if (u32SzMaxSceneNameActSize > srcBuf.getLeftSize())
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            
            if (u32SzMaxSceneNameActSize > szSzMaxSceneName.GetLength(0))
            {
                if (u32SzMaxSceneNameActSize <= LENGTH_szSzMaxSceneName)
                {
                    szSzMaxSceneName = new byte[u32SzMaxSceneNameActSize];
                }
                else
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            
            if (1 > u32SzMaxSceneNameActSize)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            
            iRet = srcBuf.readCString(ref szSzMaxSceneName, (int)u32SzMaxSceneNameActSize);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
    
            if (szSzMaxSceneName[u32SzMaxSceneNameActSize - 1] != 0)
            {
                return (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT);
            }
            
            int iCurStrlenOfSzMaxSceneName = (global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSzMaxSceneName) + 1);            
            if (u32SzMaxSceneNameActSize != iCurStrlenOfSzMaxSceneName)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            
            // The int16 is read last; iRet is no-error here only if every field was read.
            iRet = srcBuf.readInt16(ref this.nTLVNum);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            return iRet;
        }
    
        /// <summary>
        /// Same checks and wrapping as unpack, but reads the fixed layout through load; usedSize is
        /// again set on failure too.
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
        
        /// <summary>
        /// Reads a fixed 98-byte layout with no count prefix: each name is taken as exactly 40
        /// bytes and, unlike unpack, no terminator or length check is made.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType load(ref global::tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // Called on the read buffer before any field is read, so every read below uses that
            // buffer setting.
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
            
            	
            
            iRet = srcBuf.readInt32(ref this.iNMinBean);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iNMaxBean);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            iRet = srcBuf.readInt32(ref this.iNMinSceneID);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            // The slot is always 40 bytes; the array is reallocated to full length only if it is
            // shorter than that, which happens after unpack has stored a shorter one.
            UInt32    u32SzMinSceneNameSizeInfo = 40; /*szSzMinSceneName*/
            if (szSzMinSceneName.GetLength(0) < u32SzMinSceneNameSizeInfo)
            {
                szSzMinSceneName = new byte[LENGTH_szSzMinSceneName];
            }
            
            iRet = srcBuf.readCString(ref szSzMinSceneName, (int)u32SzMinSceneNameSizeInfo);
            if (iRet != 	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }            
            
            
            iRet = srcBuf.readInt32(ref this.iNMaxSceneID);
            if (iRet !=	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            	
            
            // Same fixed 40-byte slot handling as the min name.
            UInt32    u32SzMaxSceneNameSizeInfo = 40; /*szSzMaxSceneName*/
            if (szSzMaxSceneName.GetLength(0) < u32SzMaxSceneNameSizeInfo)
            {
                szSzMaxSceneName = new byte[LENGTH_szSzMaxSceneName];
            }
            
            iRet = srcBuf.readCString(ref szSzMaxSceneName, (int)u32SzMaxSceneNameSizeInfo);
            if (iRet != 	global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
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
        /// buffer receives whatever text was built even on error, so a failed call can return
        /// partial output; separator defaults to ';'.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator = ';')
        {
            global::tsf4g_tdr_csharp.TdrVisualBuf destBuf = new global::tsf4g_tdr_csharp.TdrVisualBuf();
            
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
    
            return iRet;
        }
    
        /// <summary>
        /// Prints each field under its bracketed name, integers with "{0:d}" and names through
        /// printString, and stops at the first failing print.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref global::tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType iRet = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMinBean]", "{0:d}", this.iNMinBean);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMaxBean]", "{0:d}", this.iNMaxBean);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMinSceneID]", "{0:d}", this.iNMinSceneID);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szSzMinSceneName]", this.szSzMinSceneName);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNMaxSceneID]", "{0:d}", this.iNMaxSceneID);
            if (iRet != global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
            {
                return iRet;
            }
            	
            
            iRet = global::tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szSzMaxSceneName]", this.szSzMaxSceneName);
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
        /// Checks the array length and size, wraps the bytes and returns whatever the buffer
        /// overload returns.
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
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for every input without reading the buffer,
        /// leaving sizeInfo unchanged.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(global::tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
        	return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
