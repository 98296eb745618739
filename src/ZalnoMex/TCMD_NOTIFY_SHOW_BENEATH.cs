/*
 * Holds one message's fields and converts them to and from bytes through the TDR read and write
 * buffers. pack writes the fields in declaration order but sends only the first iBeneathCardsNum
 * cards and the first nTLVNum TLV units. unpack reads that same order and range-checks each count
 * before using it. load instead reads a fixed image: all 8 card slots and all 16 TLV slots,
 * whatever the counts hold. visualize renders the fields as text. Each byte[] or string overload
 * wraps its argument in a buffer object and delegates to the overload taking that object, so
 * callers must set the counts to match the arrays before packing.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    public class TCMD_NOTIFY_SHOW_BENEATH : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iGameStatus;
        public int iWhoIsOrderer;
        public int iBankerChair;
        public int iTimeOfSetBeneath;
        /// <summary>
        /// Each of these three goes on the wire as one signed byte; visualize prints them in hex,
        /// so -1 shows as 0xff.
        /// </summary>
        public sbyte chTrump;
        public sbyte chTrumpCount;
        public sbyte chAntiRatio;
        /// <summary>
        /// Count of leading BeneathCards entries that pack and unpack move; both reject values
        /// outside 0..8, while load reads it without any check.
        /// </summary>
        public int iBeneathCardsNum;
        /// <summary>
        /// Eight slots by default; unpack replaces the array only when it is shorter than the
        /// incoming count, so slots past the count keep earlier values.
        /// </summary>
        public int[] BeneathCards = new int[8];
        /// <summary>
        /// Count of leading astTLVInfo entries that pack, unpack and visualize handle, limited to
        /// 0..16; load reads it but still loads all 16 units.
        /// </summary>
        public Int16 nTLVNum;
        /// <summary>
        /// construct, pack, unpack and load call methods on these elements without null checks, so
        /// each slot they reach must hold an instance.
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo = new TSOTLVUNIT[16];

        public TCMD_NOTIFY_SHOW_BENEATH()
        {
            // Filling every slot up front lets construct and load dereference all 16 entries
            // directly.
            for (int i = 0; i < 16; i++)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// With BASEVERSION and CURRVERSION both 1, every cutVer is clamped to 1 before any field
        /// is written or read.
        /// </summary>
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// Zeroes the scalars and both counts, then constructs each TLV unit and stops at the first
        /// failure; card values are left as they are, but with the count at 0 pack sends none of
        /// them.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iGameStatus = 0;
            iWhoIsOrderer = 0;
            iBankerChair = 0;
            iTimeOfSetBeneath = 0;
            chTrump = 0;
            chTrumpCount = 0;
            chAntiRatio = 0;
            iBeneathCardsNum = 0;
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
            // A size larger than the array is rejected before any buffer object is built.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Only a successful pack updates buffer and usedSize; on error the caller's
                // usedSize is left unchanged.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf ,UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Example: cutVer 0 becomes 1, and cutVer 5 also becomes 1 because it exceeds
            // CURRVERSION.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Since the clamp above yields a value of at least 1 and BASEVERSION is 1, this return
            // is not reached with the current constants.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fixed prefix: four 32-bit ints (16 bytes), then three 8-bit values (3 bytes).
            iRet = (destBuf.writeInt32(iGameStatus));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = (destBuf.writeInt32(iWhoIsOrderer));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = (destBuf.writeInt32(iBankerChair));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = (destBuf.writeInt32(iTimeOfSetBeneath));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = (destBuf.writeInt8(chTrump));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = (destBuf.writeInt8(chTrumpCount));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = (destBuf.writeInt8(chAntiRatio));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The count is written before it is range-checked, so with a count of 9 the 23 bytes
            // up to and including it are already in destBuf when REFER_SURPASS_COUNT comes back.
            iRet = (destBuf.writeInt32(iBeneathCardsNum));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > iBeneathCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < iBeneathCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // With the default 8-slot array and a count of at most 8 this cannot trip; it guards
            // against BeneathCards having been replaced by a shorter array.
            if (BeneathCards.Length < iBeneathCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first iBeneathCardsNum cards are written; 3 cards add 12 bytes.
            for (int i = 0; i < iBeneathCardsNum; i++)
            {
                iRet = (destBuf.writeInt32(BeneathCards[i]));
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The TLV count goes out as a 16-bit value, again ahead of its own range checks.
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
            if (astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < nTLVNum; i++)
            {
                // Each unit packs itself into the same buffer with the already-clamped cutVer.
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
		    // Returns a fixed constant that does not depend on the current counts.
		    return 166777;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpacking fails, reporting how far reading got.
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

            iRet = srcBuf.readInt32(ref iGameStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iWhoIsOrderer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iBankerChair);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iTimeOfSetBeneath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref chTrump);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref chTrumpCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref chAntiRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iBeneathCardsNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The count is checked before it sizes or indexes the array, so a value like 300 is
            // rejected instead of being used to read 300 ints.
            if (0 > iBeneathCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < iBeneathCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is only ever grown here; a count of 5 into the default 8-slot array reuses
            // it.
            if (BeneathCards.Length < iBeneathCardsNum)
            {
                //分配新的内存
                BeneathCards = new int[iBeneathCardsNum];
            }
            // Only the first iBeneathCardsNum slots are overwritten; the rest keep whatever they
            // held before.
            for (int i = 0; i < iBeneathCardsNum; i++)
            {
                iRet = srcBuf.readInt32(ref BeneathCards[i]);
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
            if (0 > nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // A replacement array gets fresh units so the unpack loop below never meets a null
            // slot.
            if (astTLVInfo.Length < nTLVNum)
            {
                //分配新的内存
                astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < nTLVNum; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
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
            // As with unpack, usedSize reflects the bytes consumed even on failure.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            // Called before the first read, so every read in this method goes through the buffer
            // with this setting.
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

            iRet = srcBuf.readInt32(ref iGameStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iWhoIsOrderer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iBankerChair);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iTimeOfSetBeneath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref chTrump);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref chTrumpCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref chAntiRatio);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iBeneathCardsNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // load ignores iBeneathCardsNum and reads all 8 slots, making the fixed part 16 + 3 +
            // 4 + 32 + 2 = 57 bytes before the TLV units.
            if (BeneathCards.Length < 8)
            {
                //分配新的内存
                BeneathCards = new int[8];
            }
            for (int i = 0; i < 8; i++)
            {
                iRet = srcBuf.readInt32(ref BeneathCards[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // nTLVNum is stored as read with no range check, and all 16 units are loaded below
            // regardless of its value.
            iRet = srcBuf.readInt16(ref nTLVNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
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
                // Units are loaded with their own load method, not unpack, so they follow the same
                // fixed-image reading.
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
            // The text is copied out even when visualize fails, so the caller can receive partial
            // output along with the error.
            buffer = buf.getVisualBuf();
            return iRet;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iGameStatus]", "{0:d}", new object[] { iGameStatus });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoIsOrderer]", "{0:d}", new object[] { iWhoIsOrderer });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBankerChair]", "{0:d}", new object[] { iBankerChair });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTimeOfSetBeneath]", "{0:d}", new object[] { iTimeOfSetBeneath });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The 0x{0:x2} format prints the byte in two's-complement hex, so -2 appears as 0xfe.
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chTrump]", "0x{0:x2}", new object[] { chTrump });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chTrumpCount]", "0x{0:x2}", new object[] { chTrumpCount });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chAntiRatio]", "0x{0:x2}", new object[] { chAntiRatio });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBeneathCardsNum]", "{0:d}", new object[] { iBeneathCardsNum });
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The count has already been printed when these checks run, so an out-of-range value
            // shows up in the text just before the error return.
            if (0 > iBeneathCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (8 < iBeneathCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // printArray writes the array label and count; the values follow one by one through
            // sprintf.
            iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[BeneathCards]", iBeneathCardsNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            for( int i = 0;i < iBeneathCardsNum;i++)
            {
			    iRet = destBuf.sprintf("{0:d}", new object[] { BeneathCards[i] } );
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The separator closes the array's value line.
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
                // A null slot is skipped instead of failing the whole dump.
                if (null == astTLVInfo[i])
                {
                    continue;
                }
                iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
                // A negative indent is passed through unchanged; otherwise nested units are
                // indented one level deeper.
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
            // This overload does not check buffer for null before reading its length, unlike the
            // pack, unpack and load wrappers.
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
            // This overload returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged,
            // so the byte[] overload can only return that error or an invalid-buffer error.
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
