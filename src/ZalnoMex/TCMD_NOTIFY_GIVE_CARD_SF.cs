/*
 * Holds one message record, made of a 32-bit result, seven 16-bit fields and two arrays each
 * preceded by its count, and converts it to and from bytes with the tsf4g TDR buffer classes. The
 * pack and unpack pairs walk the fields in one fixed order: the scalars, then nCardLen and that
 * many CardList entries, then nTLVNum and that many TSOTLVUNIT records, each packing or unpacking
 * itself in turn. The load pair reads the same fields in that order but takes a fixed-size layout,
 * reading all 32 card slots and all 16 units whatever the counts say. visualize turns the record
 * into indented text. Each byte-array overload checks the array, wraps it in a TdrWriteBuf or
 * TdrReadBuf and hands it to the buffer overload of the same name.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
/// <summary>
/// The fields are public and callers set or read them directly; the counts nCardLen and nTLVNum
/// decide how many array elements pack, unpack and visualize touch.
/// </summary>
public class TCMD_NOTIFY_GIVE_CARD_SF: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
/// <summary>
/// Both arrays start at their largest sizes, 32 cards and 16 units, and every unit slot is filled.
/// construct, pack, unpack and load call methods on units with no null check, so each slot they
/// reach must hold an object.
/// </summary>
public TCMD_NOTIFY_GIVE_CARD_SF() {
CardList = new short [32];
astTLVInfo = new TSOTLVUNIT [16];
for(int i = 0;i < 16;i++) {
astTLVInfo[i] = new TSOTLVUNIT();
}
}
/// <summary>
/// cutVer is clamped into the range BASEVERSION..CURRVERSION. With both equal to 1, a cutVer of 0
/// or anything above 1 becomes 1, so the TDR_ERR_CUTVER_TOO_SMALL branch cannot be reached while
/// these values stand.
/// </summary>
public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Sets every scalar, the two counts included, back to zero and calls construct on all 16
        /// units, returning the first unit error. CardList entries are left as they are, and
        /// neither array is resized.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            iResult = 0;
            nSeatID = 0;
            nCurMaxGivePlayer = 0;
            nNextTurnSeatID = 0;
            nCardType = 0;
            nAfterGiveType = 0;
            nCurRoundEnd = 0;
            nCardLen = 0;
            nTLVNum = 0;
            for (int i = 0 ; i < 16 ; i ++)
            {
                iRet = astTLVInfo[i].construct();
                if (iRet != TdrError.ErrorType. TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty array and a size larger than the array. The write buffer is
        /// limited to size bytes. buffer and usedSize are updated only on success, so after an
        /// error usedSize keeps the caller's value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            { 
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType iRet = pack (ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Write order: iResult as 4 bytes, then six 16-bit fields and nCardLen as 2 bytes each (18
        /// bytes so far), then the cards, nTLVNum and the units. Example: 3 cards and no units give
        /// 18 + 6 + 2 = 26 bytes. Each step stops at the first error, so a failure leaves a partly
        /// written buffer.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: cutVer 0 or 5 becomes 1 here, and the same value is passed down to every
            // unit.
            if(0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeInt32 (iResult);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16 (nSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16 (nCurMaxGivePlayer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16 (nNextTurnSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16 (nCardType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16 (nAfterGiveType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16 (nCurRoundEnd);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt16 (nCardLen);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            // The count has already been written at this point, so a range error returns after
            // nCardLen is in the buffer. It must be 0 to 32 and no larger than CardList, which
            // matters only if a caller replaced CardList with a shorter array.
            if(0 > nCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if(32 < nCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            if(CardList.Length < nCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Only the first nCardLen entries go out. Slots past the count are never written, and
            // the reader learns how many to expect from the count written just before them.
            for(int i=0;i<nCardLen;i++)
            {
                iRet = destBuf.writeInt16 (CardList[i]);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            
            iRet = destBuf.writeInt16 (nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            if(0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            // The same three checks as for the cards, with a limit of 16 units.
            if(16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            if(astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Each unit writes itself into the same buffer right after the previous one, using the
            // clamped cutVer.
            for(int i=0;i<nTLVNum;i++)
            {
                iRet = astTLVInfo[i].pack(ref destBuf,cutVer);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
                {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// Returns the same constant whatever the counts currently hold. It is not computed from
        /// the fields.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166804;
        }
        /// <summary>
        /// Same argument checks as pack. usedSize is set even when unpacking fails, so it shows how
        /// many bytes were consumed before the error.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            { 
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        /// <summary>
        /// Reads in exactly the order pack writes. Each field is overwritten as soon as it is read,
        /// so on an error the fields before the failing one already hold new values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            if(0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            iRet = srcBuf.readInt32 (ref iResult);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nSeatID);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCurMaxGivePlayer);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nNextTurnSeatID);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCardType);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nAfterGiveType);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCurRoundEnd);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCardLen);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            // The count is validated only after it has been stored in nCardLen. Example: a stored
            // 40 returns TDR_ERR_REFER_SURPASS_COUNT with nCardLen left at 40 and CardList
            // untouched.
            if(0 > nCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if(32 < nCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // The array is grown when too short but never shrunk. Entries past nCardLen keep
            // whatever they held before. Example: after a 5-card message, a 2-card one leaves the
            // old values in CardList[2] to CardList[4].
            if(CardList.Length < nCardLen)
            {
                CardList = new short [nCardLen];
            }
            
            // Reads exactly nCardLen values into the front of the array.
            for(int i=0;i<nCardLen;i++)
            {
                iRet = srcBuf.readInt16 (ref CardList[i]);
            
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            
            iRet = srcBuf.readInt16 (ref nTLVNum);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            if(0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            // Same range rules for the unit count, limited to 16.
            if(16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // A new, larger array is filled with fresh units, because the loop below calls unpack
            // on each slot.
            if(astTLVInfo.Length < nTLVNum)
            {
                astTLVInfo = new TSOTLVUNIT [nTLVNum];
                for(int i = 0;i < nTLVNum;i++)
                {
                   astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            
            for(int i=0;i<nTLVNum;i++)
            {
                iRet = astTLVInfo[i].unpack(ref srcBuf,cutVer);
                
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
                {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// Same checks and usedSize handling as the unpack wrapper, but calls the fixed-layout
        /// load.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            { 
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = load (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        /// <summary>
        /// Endian handling on the read buffer is switched off before the first read. The counts are
        /// read but not range-checked, and they do not decide how much is consumed: every call
        /// reads all 32 card slots and all 16 units, so the byte count does not depend on nCardLen
        /// or nTLVNum.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            if(0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            iRet = srcBuf.readInt32 (ref iResult);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nSeatID);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCurMaxGivePlayer);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nNextTurnSeatID);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCardType);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nAfterGiveType);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCurRoundEnd);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt16 (ref nCardLen);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // Makes sure there are 32 slots, because the loop below always reads 32 values.
            if (CardList.Length < 32)
            {
                CardList = new short [32];
            }
             
            // Reads 32 values every time. Example: with nCardLen 3, slots 3 to 31 are still read
            // from the buffer.
            for(int i=0;i<32;i++)
            {
                iRet = srcBuf.readInt16 (ref CardList[i]);
            
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            
            iRet = srcBuf.readInt16 (ref nTLVNum);
            
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // Ensures 16 non-null units, because each one is loaded below.
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT [16];
                for(int i = 0;i < 16;i++)
                {
                   astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
             
            // Each unit uses its own load rather than unpack, so the fixed layout carries through
            // to the nested records.
            for(int i=0;i<16;i++)
            {
                iRet = astTLVInfo[i].load(ref srcBuf,cutVer);
                
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
                {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// The text is copied into buffer even when visualize fails, so buffer then holds the
        /// output up to the failing field.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf ();
            TdrError.ErrorType iRet = visualize (ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf ();
            return iRet;
        }
        /// <summary>
        /// Prints each field as a labelled decimal value in declaration order, using the given
        /// indent and separator, and stops at the first error.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[iResult]", "{0:d}" ,iResult);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nSeatID]", "{0:d}" ,nSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nCurMaxGivePlayer]", "{0:d}" ,nCurMaxGivePlayer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nNextTurnSeatID]", "{0:d}" ,nNextTurnSeatID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nCardType]", "{0:d}" ,nCardType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nAfterGiveType]", "{0:d}" ,nAfterGiveType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nCurRoundEnd]", "{0:d}" ,nCurRoundEnd);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nCardLen]", "{0:d}" ,nCardLen);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            // The count is printed before it is checked, so an out-of-range value appears in the
            // text before the error is returned.
            if(0 > nCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if(32 < nCardLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Prints the CardList label with its count, then the loop appends the first nCardLen
            // values and one separator character ends the line.
            iRet = TdrBufUtil.printArray (ref destBuf, indent, separator, "[CardList]", nCardLen);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
            {
               return iRet;
            }
            for(int i = 0; i < nCardLen ; i++) 
            {
                iRet = destBuf.sprintf ("{0:d}" , CardList[i]);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                   return iRet;
                }
            }
            iRet = destBuf.sprintf ("{0}", separator);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[nTLVNum]", "{0:d}" ,nTLVNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            // Same range checks as pack for the unit count, applied after it has been printed.
            if(0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if(16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Null units are skipped. A negative indent is passed down unchanged, otherwise it
            // grows by one per nesting level. Example: indent 0 prints the units at 1, and indent
            // -1 stays -1.
            for(int i=0;i<nTLVNum;i++)
            {
                if (astTLVInfo[i] != null)
                {
                    iRet = TdrBufUtil.printVariable (ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return iRet;
                    }
                    if( 0 > indent )
                    {
                        iRet = astTLVInfo[i].visualize(ref destBuf,indent,separator);
                    }
                    else
                    {     
                        iRet = astTLVInfo[i].visualize(ref destBuf,indent+1,separator);
                    }
                    if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
                    {
                        return iRet;
                    }
                }
            }
            return iRet;
        }
        /// <summary>
        /// Checks the array and size, wraps the bytes in a read buffer and delegates to the
        /// overload below.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size,ref uint sizeInfo) 
        {
            if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = getSizeInfo(srcBuf,ref sizeInfo);
            return ret;
        }
        
        /// <summary>
        /// Reads nothing and leaves sizeInfo unchanged. It returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on
        /// every call.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf,ref uint sizeInfo) 
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
        /// <summary>
        /// The first field on the wire, and the only 32-bit one.
        /// </summary>
        public int iResult;
        public short nSeatID;
        public short nCurMaxGivePlayer;
        public short nNextTurnSeatID;
        public short nCardType;
        public short nAfterGiveType;
        public short nCurRoundEnd;
        /// <summary>
        /// The number of CardList entries that pack, unpack and visualize use. They accept only 0
        /// to 32, while load stores the value read without checking it.
        /// </summary>
        public short nCardLen;
        /// <summary>
        /// The constructor and load keep this array at 32 or more entries. unpack grows it when a
        /// count needs more room.
        /// </summary>
        public short[] CardList;
        /// <summary>
        /// The number of astTLVInfo units that pack, unpack and visualize use. They accept only 0
        /// to 16, while load stores the value read without checking it.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;
        
}
}
