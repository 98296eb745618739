/*
 * Carries a request that sets a cross stage, made of a stage value, a counted list of up to 25 int
 * card values and up to 16 TSOTLVUNIT entries, and converts it to and from TDR buffers. The byte[]
 * overloads of pack, unpack and load check the array and pass a TdrWriteBuf or TdrReadBuf to the
 * buffer overloads. pack and unpack use a variable layout in which iCardsNum and nTLVNum say how
 * many values follow each count. load reads a fixed layout that always carries 25 cards and 16
 * entries. Every reader and writer visits the fields in declaration order, and the wire format
 * depends on that order.
 */
using tsf4g_tdr_csharp;


namespace ZalnoMex
{
    public class TCMD_REQUEST_SET_CROSS : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Allocates 25 card slots and 16 constructed entries, so the fixed loops in construct and
        /// load and the bounded loops in pack can index them without allocating.
        /// </summary>
        public  TCMD_REQUEST_SET_CROSS ()
        {
            Cards=new int[25];

            astTLVInfo=new TSOTLVUNIT[16];
            for(int i=0; i < 16; ++i)
            {
                astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        public int iCrossStage;
        /// <summary>
        /// Number of Cards values in use. pack, unpack and visualize require it to be between 0 and
        /// 25; load reads it unchecked and reads all 25 cards anyway.
        /// </summary>
        public int iCardsNum;
        public int[] Cards;
        /// <summary>
        /// Number of astTLVInfo entries in use, kept between 0 and 16 by pack, unpack and visualize
        /// but not by load.
        /// </summary>
        public short nTLVNum;
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// Both bounds are 1, so every cutVer passed to pack, unpack or load is treated as 1; for
        /// example, 0 and 7 both become 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Resets the stage, both counts and each of the 16 entries, returning the first entry
        /// error. The Cards values themselves are not cleared; only iCardsNum is set to zero.
        /// </summary>
        public  TdrError.ErrorType construct()       
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            iCrossStage = 0;
            iCardsNum = 0;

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
        /// Rejects a null or empty array, or a size beyond its length. buffer and usedSize are
        /// updated only when packing succeeds.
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

            // The order is stage, card count, the cards, TLV count, then entries. For example,
            // stage 2 with cards {7, 9, 11} and no entries writes two int32 values, three card
            // int32 values and one int16: 22 bytes, at 4 bytes per int32 and 2 per int16.
            ret = destBuf.writeInt32(iCrossStage);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The card count is written before it is checked below. A count outside 0 to 25, or
            // above Cards.Length, makes pack return an error instead of writing cards.
            ret = destBuf.writeInt32(iCardsNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            /* write field [Cards] with type [int32]*/
            if (0 > iCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (25 < iCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (Cards.Length < iCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first iCardsNum cards are written; later slots are not sent.
            for (int i=0; i< iCardsNum; i++)
            {
                ret = destBuf.writeInt32(Cards[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }




            // The TLV count follows the cards directly, so its position in the output depends on
            // iCardsNum.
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
            // Guards against an entry array shorter than the declared count, which would otherwise
            // fail on indexing in the loop below.
            if (astTLVInfo.Length < nTLVNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Entries are packed with the same cutVer, in slot order, and the first failing entry
            // stops packing.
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
            return 166830;
        }
        


        /// <summary>
        /// usedSize is set even when decoding fails, giving the bytes consumed up to the error.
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

            ret = srcBuf.readInt32(ref iCrossStage);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // Reads return early on failure, so fields read before a failing read keep their new
            // values.
            ret = srcBuf.readInt32(ref iCardsNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            /* read field [Cards] with type [int32]*/
            if (0 > iCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (25 < iCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Cards is reallocated only when it is shorter than the count. With the constructor's
            // 25 slots and the cap of 25 this does not trigger. Slots at or past iCardsNum keep
            // their earlier values.
            if (Cards.Length < iCardsNum)
            {
                Cards = new int[iCardsNum];
            }
            for (int i=0; i< iCardsNum; i++)
            {
                ret = srcBuf.readInt32(ref Cards[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }






            // nTLVNum is read right after the cards, so a wrong iCardsNum shifts this read and
            // every later one.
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
            // The entry array is replaced only when it is too short for the count; existing
            // entries are reused and overwritten in place.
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
        /// Same checks as unpack; usedSize is set whether or not loading succeeds.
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
            // Calls disableEndian on srcBuf before any read, which unpack does not do.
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

            ret = srcBuf.readInt32(ref iCrossStage);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt32(ref iCardsNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            /* load field [Cards] with type [int32]*/
            if (Cards.Length < 25)
            {
                // Restores the full 25 card slots if Cards has been replaced with a shorter array.
                Cards = new int[25];
            }
            // load ignores iCardsNum and always reads 25 cards, so the input must carry every
            // slot; with iCardsNum 3, the other 22 slots are still read.
            for (int i=0; i< 25; i++)
            {
                ret = srcBuf.readInt32(ref Cards[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            // In this fixed layout the TLV count always follows 25 cards, so its position does not
            // depend on iCardsNum.
            ret = srcBuf.readInt16(ref nTLVNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            /* load field [astTLVInfo] with type [TSOTLVUNIT]*/
            if (astTLVInfo.Length < 16)
            {
                astTLVInfo = new TSOTLVUNIT[16];
                for (int i=0; i< 16; i++)
                {
                    astTLVInfo[i] = new TSOTLVUNIT();
                }
            }
            // All 16 entries are loaded whatever nTLVNum says, and the first failing entry stops
            // the load.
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
        /// fails partway.
        /// </summary>
        public TdrError.ErrorType  visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return ret;
        }

        public TdrError.ErrorType  visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCrossStage]", "{0:d}", iCrossStage);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCardsNum]", "{0:d}", iCardsNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The card count is checked before any card is printed, so a bad count leaves only the
            // stage and count lines in destBuf.
            if (0 > iCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (25 < iCardsNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // printArray writes the label and the count, then the loop appends each card after a
            // space; for example, cards {7, 9} append " 7 9".
            ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Cards]", iCardsNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            for (int i=0; i< iCardsNum; i++)
            {
                ret = destBuf.sprintf(" {0:d}", Cards[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // Ends the card row with the separator; the elements printed above are separated by
            // spaces.
            ret = destBuf.sprintf("{0}", separator);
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
                // Null entry slots are skipped without printing their index.
                if (astTLVInfo[i] == null) continue;
                ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true );
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                // A negative indent is passed through unchanged; otherwise entries print one level
                // deeper, so indent 0 gives 1.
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
        /// Checks the array length, wraps the array and returns the result of the overload below.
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
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO in every case, leaving sizeInfo unchanged and
        /// srcBuf unread.
        /// </summary>
        public TdrError.ErrorType  getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
