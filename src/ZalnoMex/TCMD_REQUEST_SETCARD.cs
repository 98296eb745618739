/*
 * Serializes and parses a record holding a 32-bit style value, two fixed-length byte arrays of 216
 * and 8 bytes, and a counted list of up to 16 TSOTLVUNIT entries. The byte-array entry points
 * validate the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to buffer overloads.
 * Those overloads clamp cutVer and process the fields strictly in declaration order, stopping at
 * the first failing read or write. The two byte arrays always cross the wire at full length; only
 * the entry list varies with nTLVNum under pack and unpack. load reads a fixed layout that always
 * includes 16 entries, and visualize prints every field as indented text.
 */
namespace ZalnoMex {
    using tsf4g_tdr_csharp;
    
    
    public class TCMD_REQUEST_SETCARD : tsf4g_csharp_interface, IPackable, IUnpackable {
        
        /// <summary>
        /// Written and read as a 4-byte signed integer.
        /// </summary>
        public int iNStyle;
        
        /// <summary>
        /// All 216 bytes are always written and read, whatever they contain, so the array must keep
        /// at least that length.
        /// </summary>
        public byte[] szByCard;
        
        /// <summary>
        /// All 8 bytes are always written and read, so the array must keep at least that length.
        /// </summary>
        public byte[] szByCardBeneath;
        
        /// <summary>
        /// Number of astTLVInfo entries that pack, unpack and visualize process. Each of them
        /// rejects values below 0 or above 16.
        /// </summary>
        public short nTLVNum;
        
        /// <summary>
        /// The constructor fills 16 slots, which construct and load index directly.
        /// </summary>
        public ZalnoMex.TSOTLVUNIT[] astTLVInfo;
        
        public TCMD_REQUEST_SETCARD() {
            szByCard = new byte[216];
            szByCardBeneath = new byte[8];
            astTLVInfo = new TSOTLVUNIT[16];
            for (int i=0; i<16; i++)
            {
                 astTLVInfo[i] = new TSOTLVUNIT();
            }
        }
        
        public static readonly uint BASEVERSION = 1;
        
        public static readonly uint CURRVERSION = 1;
        
        /// <summary>
        /// Zeroes iNStyle and nTLVNum and resets each of the 16 entries, stopping at the first
        /// failure. The contents of szByCard and szByCardBeneath are left as they are.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            iNStyle = 0;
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
        /// Rejects a null array, an empty array, or a size beyond the array before any write.
        /// buffer and usedSize change only when packing succeeds.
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
           	    // A cutVer of 0, or one above CURRVERSION, is raised or lowered to CURRVERSION, so
           	    // with the current constants any request becomes version 1.
           	    cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
           	    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Fixed prefix: iNStyle (4 bytes), szByCard (216 bytes), szByCardBeneath (8 bytes),
            // nTLVNum (2 bytes). That totals 4 + 216 + 8 + 2 = 230 bytes before the first entry.
            ret = destBuf.writeInt32(iNStyle);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // Each byte is written on its own as an unsigned 8-bit value, so a failure partway
            // through leaves a partial array in destBuf.
            for (int i = 0; i < 216; ++i ) {
                ret = destBuf.writeUInt8(szByCard[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            for (int i = 0; i < 8; ++i ) {
                ret = destBuf.writeUInt8(szByCardBeneath[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            ret = destBuf.writeInt16(nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // The range checks follow the write of nTLVNum, so a rejected count is already present
            // in destBuf when the error returns.
            if (0 > nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (16 < nTLVNum) {
                 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Rejects a count larger than the current array, which only happens when the array has
            // been replaced by a shorter one.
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
            return 166950;
        }
        
        /// <summary>
        /// usedSize is updated even when decoding fails, reporting the bytes consumed before the
        /// error.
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
            ret = srcBuf.readInt32(ref iNStyle);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // Bytes are read into the existing arrays in place. The arrays are never reallocated
            // here, so they must already hold 216 and 8 elements.
            for (int i = 0; i < 216; ++i ) {
                ret = srcBuf.readUInt8(ref szByCard[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            for (int i = 0; i < 8; ++i ) {
                ret = srcBuf.readUInt8(ref szByCardBeneath[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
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
            
            // Only a too-short array is replaced, sized exactly to nTLVNum. A longer array is
            // reused, and slots past the count keep their earlier data.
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
        /// Reads the same prefix as unpack with endian handling disabled on srcBuf, then always
        /// reads 16 entries through their load methods. nTLVNum is not range-checked here.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            //version judger
            if ((0 == cutVer) || (CURRVERSION < cutVer)) {
           	    cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer) {
           	    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt32(ref iNStyle);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            for (int i = 0; i < 216; ++i ) {
                ret = srcBuf.readUInt8(ref szByCard[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            for (int i = 0; i < 8; ++i ) {
                ret = srcBuf.readUInt8(ref szByCardBeneath[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            ret = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // Ensures indexes 0 to 15 exist before the fixed 16-entry loop below.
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
        
        /// <summary>
        /// Each field is emitted in wire order. Output stops at the first failing print, and the
        /// text written up to that point stays in destBuf.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNStyle]", "{0:d}", iNStyle);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // printArray writes the array's label and its length of 216, then each byte follows in
            // decimal.
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szByCard]", 216);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            for (int i = 0; i < 216; ++i ) {
                ret = destBuf.sprintf("{0:d}", szByCard[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            // One separator closes the byte list so the next field starts after it.
            ret = destBuf.sprintf("{0}", separator);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szByCardBeneath]", 8);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            for (int i = 0; i < 8; ++i ) {
                ret = destBuf.sprintf("{0:d}", szByCardBeneath[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            
            ret = destBuf.sprintf("{0}", separator);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                 return ret;
            }
            
            // Same 0 to 16 bound as pack and unpack, checked after nTLVNum has been printed.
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
                    // A negative indent is passed through unchanged. Otherwise nested entries
                    // print one level deeper, so indent 0 prints the entries at 1.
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
        /// Validates the buffer and hands off to the overload below, which returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO for any input and leaves sizeInfo unchanged.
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
