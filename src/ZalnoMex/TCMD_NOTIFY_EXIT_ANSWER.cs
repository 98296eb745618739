/*
 * Serializes and parses a record holding a signed byte result, a 32-bit sender value and a counted
 * list of up to 16 TSOTLVUNIT entries. Each byte-array entry point (pack, unpack, load,
 * getSizeInfo) checks the buffer, wraps it in a TdrWriteBuf or TdrReadBuf, and hands off to the
 * matching buffer overload. That overload clamps cutVer, then handles the fields in declaration
 * order and returns the first error code that is not TDR_NO_ERROR. pack and unpack handle only the
 * first nTLVNum entries, while load always reads all 16. visualize renders the same fields as
 * text, nesting each entry one indent level deeper.
 */
namespace ZalnoMex {
    using tsf4g_tdr_csharp;
    
    
    public class TCMD_NOTIFY_EXIT_ANSWER : tsf4g_csharp_interface, IPackable, IUnpackable {
        
        /// <summary>
        /// Written and read as one signed byte. visualize shows it as two hex digits, so -1 appears
        /// as 0xff.
        /// </summary>
        public sbyte chBResult;
        
        public int iWhoGiveThisMsg;
        
        /// <summary>
        /// Number of astTLVInfo entries that pack, unpack and visualize process. Each of them
        /// rejects values below 0 or above 16.
        /// </summary>
        public short nTLVNum;
        
        /// <summary>
        /// The constructor fills all 16 slots, so construct and load can index slots 0 to 15
        /// directly. unpack replaces the array only when it is shorter than the incoming count.
        /// </summary>
        public ZalnoMex.TSOTLVUNIT[] astTLVInfo;
        
        public TCMD_NOTIFY_EXIT_ANSWER() {
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i=0; i<16; i++)
            {
                 astTLVInfo[i] = new TSOTLVUNIT();
            }
        }
        
        public static readonly uint BASEVERSION = 1;
        
        public static readonly uint CURRVERSION = 1;
        
        /// <summary>
        /// Zeroes the scalar fields and resets each of the 16 entries through its own construct,
        /// stopping at the first entry that reports an error. It indexes 16 slots, so the array
        /// must hold at least that many.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            chBResult = 0;
            iWhoGiveThisMsg = 0;
            nTLVNum = 0;
            for (int i = 0; i < 16; ++i) {
                    ret = astTLVInfo[i].construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            return ret;
        }
        
        /// <summary>
        /// A null array, an empty array, or a size larger than the array is rejected before
        /// anything is written. buffer and usedSize are updated only on success; after a failure
        /// the caller's usedSize keeps its previous value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrWriteBuf newWriteBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref newWriteBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret) {
                 buffer = newWriteBuf.getBeginPtr();
                 usedSize = newWriteBuf.getUsedSize();
            }
            
            return ret;
        }
        
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            //version judger
            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
           	    // A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION. With the current
           	    // constants, both 0 and 7 become 1.
           	    cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
           	    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The wire order is chBResult (1 byte), iWhoGiveThisMsg (4 bytes), nTLVNum (2 bytes),
            // so the entries start at byte offset 7 of this record.
            ret = destBuf.writeInt8(chBResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = destBuf.writeInt32(iWhoGiveThisMsg);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = destBuf.writeInt16(nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // The count is checked only after it has been written. When the check fails, its two
            // bytes are already in destBuf as the error is returned.
            if (0 > nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (16 < nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Rejects a count that would index past the end of an array that has been replaced by
            // a shorter one.
            if (astTLVInfo.Length < nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            for( int i = 0; i < nTLVNum; ++i) {
                    ret = astTLVInfo[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            return ret;
        }
        
        /// <summary>
        /// Fixed constant reported as the largest encoded size of this record.
        /// </summary>
        public uint getMaxNetSize() {
            return 166727;
        }
        
        /// <summary>
        /// usedSize is set from the read buffer whether or not decoding succeeded, so after an
        /// error it shows how far reading got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrReadBuf newReadBuf = new TdrReadBuf(ref buffer, size);
            
            TdrError.ErrorType ret = unpack(ref newReadBuf, cutVer);
            usedSize = newReadBuf.getUsedSize();
            return ret;
        }
        
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            //version judger
            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
           	    cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
           	    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt8(ref chBResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = srcBuf.readInt32(ref iWhoGiveThisMsg);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            if (0 > nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (16 < nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Only a too-short array is replaced, by exactly nTLVNum fresh entries. A longer array
            // is reused, and its entries past nTLVNum keep their earlier contents.
            if (astTLVInfo.Length < nTLVNum) {
                 astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i< nTLVNum; ++i) {
                      astTLVInfo[i] = new TSOTLVUNIT();
                }
                
            }
            
            for( int i = 0; i < nTLVNum; ++i) {
                    ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            return ret;
        }
        
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrReadBuf newReadBuf = new TdrReadBuf(ref buffer, size);
            
            TdrError.ErrorType ret = load(ref newReadBuf, cutVer);
            usedSize = newReadBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Unlike unpack, this reads a fixed layout. All 16 entries are read through their load
        /// methods whatever nTLVNum holds, and nTLVNum is not range-checked.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            // Called before any read, so every field below, including the nested entries, is read
            // with endian handling disabled on srcBuf.
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            //version judger
            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
           	    cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
           	    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt8(ref chBResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = srcBuf.readInt32(ref iWhoGiveThisMsg);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // Guarantees 16 slots before the loop below reads into indexes 0 to 15.
            if (astTLVInfo.Length < 16) {
                 astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i< 16; ++i) {
                      astTLVInfo[i] = new TSOTLVUNIT();
                }
                
            }
            
            for( int i = 0; i < 16; ++i) {
                    ret = astTLVInfo[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            return ret;
        }
        
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
            TdrVisualBuf newTVB = new TdrVisualBuf();
            
            TdrError.ErrorType ret = visualize(ref newTVB, indent, separator);
            buffer = newTVB.getVisualBuf();
            return ret;
        }
        
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBResult]", "0x{0:x2}", chBResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoGiveThisMsg]", "{0:d}", iWhoGiveThisMsg);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // Same 0 to 16 range check as pack. nTLVNum has already been printed here, so the text
            // holds the count even when this returns an error.
            if (0 > nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (16 < nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            for( int i = 0; i < nTLVNum; ++i) {
                // Null slots are skipped without output and without an error.
                if(null != astTLVInfo[i]) {
                    ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                     if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                        return ret;
                    }
                    // A negative indent is passed unchanged to nested entries. Otherwise each
                    // entry goes one level deeper, so indent 2 prints the entries at 3.
                    if (0 > indent) {
                        	ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
                    }
                    else {
                        	ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                        return ret;
                    }
                }
            }
            
            return ret;
        }
        
        /// <summary>
        /// Validates the buffer and hands off to the overload below. That overload returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO for any input, so sizeInfo is never written.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrReadBuf newReadBuf = new TdrReadBuf(ref buffer, size);
            
            TdrError.ErrorType ret = getSizeInfo(newReadBuf, ref sizeInfo);
            return ret;
        }
        
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo) {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
