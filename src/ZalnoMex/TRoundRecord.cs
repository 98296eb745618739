/*
 * Serializes one record (an owner id, four signed byte settings, score ranges and ratios, and
 * four-slot arrays of ratios, scores, reasons and nested player records) to and from byte buffers,
 * and renders it as text, using the tsf4g TDR buffer classes. Each operation has a byte[] overload
 * that checks the array and size, wraps it in a TdrWriteBuf, TdrReadBuf or TdrVisualBuf, and
 * passes it to the buffer overload. The buffer overload walks the fields in one fixed order and
 * stops at the first error. pack, unpack and load must keep that same order, and load differs from
 * unpack only by disabling endian handling on the buffer first.
 */
namespace ZalnoMex
{
    /// <summary>
    /// Every field is public and written or read directly by the serialization methods, so the
    /// declaration order below is not what sets the wire order; the sequence of calls in pack,
    /// unpack and load does, and those three must be changed together.
    /// </summary>
    public class TRoundRecord:tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        public uint dwOwnerUin;
        public sbyte chCurRoundBanker;
        public sbyte chNextRoundBanker;
        public sbyte chNextRoundBankerTrump;
        public sbyte chNextRoundNonBankerTrump;
        public short nScoreRangeStart;
        public short nScoreRangeEnd;
        public short nPublicRatio;
        public int iScoreToBean;
        public uint dwEndTime;
        public short nBeneathScore;
        public short nBeneathRatio;
        public short nScoreRatio;
        /// <summary>
        /// The four arrays are never resized by this class; every loop below touches exactly
        /// indexes 0 to 3, so an array replaced with fewer than four elements makes those loops
        /// throw, and elements past index 3 are neither written, read nor printed.
        /// </summary>
        public short[] PlayerRatio = new short[4];
        public int[] Score = new int[4];
        public int[] Reason = new int[4];
        /// <summary>
        /// Slots are filled by the constructor; pack, unpack and load call methods on every slot
        /// without a null check, while visualize skips null slots.
        /// </summary>
        public TPrivateRoomPlayerInfo[] astPlayerInfo = new TPrivateRoomPlayerInfo[4];

        /// <summary>
        /// Creates the four nested player records up front, so unpack and load can read into
        /// existing objects instead of allocating them during a read.
        /// </summary>
        public TRoundRecord()
        {
            for (int i = 0; i < 4; i++)
            {
                this.astPlayerInfo[i] = new TPrivateRoomPlayerInfo();
            }
        }
    
        /// <summary>
        /// With both constants at 1, any cutVer passed in ends up as 1 after the clamp in pack,
        /// unpack and load, and the same clamped value is handed down to each nested player record.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        
        /// <summary>
        /// Does nothing to the fields and always reports success; field defaults come from the
        /// initializers and the constructor instead.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        /// <summary>
        /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size is
        /// larger than the array. On any other failure, buffer and usedSize are left as they were.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer) || ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // The write buffer is limited to size bytes, so a record that does not fit fails
            // inside the buffer overload rather than overrunning the array.
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
            // Only on success is the caller's array reference replaced with the buffer's begin
            // pointer and usedSize set to the bytes written; callers must check the result before
            // trusting usedSize.
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return terr;
        }
        
        /// <summary>
        /// Writes each field in a fixed order and returns at the first non-success code, so on
        /// failure the buffer holds a partial record. For the C# type sizes, the scalars take
        /// 4+1+1+1+1+2+2+2+4+4+2+2+2 = 28 bytes and the three arrays take 8+16+16 = 40 bytes, for
        /// 68 bytes before the four nested records.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION is treated as the current version: for example 0
            // becomes 1 and 5 becomes 1.
            if((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            
            // Any cutVer that survives the clamp is at most CURRVERSION, so this rejects only
            // values below BASEVERSION.
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            terr = destBuf.writeUInt32(this.dwOwnerUin);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt8(this.chCurRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt8(this.chNextRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt8(this.chNextRoundBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt8(this.chNextRoundNonBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt16(this.nScoreRangeStart);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt16(this.nScoreRangeEnd);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt16(this.nPublicRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt32(this.iScoreToBean);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeUInt32(this.dwEndTime);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt16(this.nBeneathScore);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt16(this.nBeneathRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = destBuf.writeInt16(this.nScoreRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            // Each array is written element by element in index order, all of PlayerRatio, then
            // all of Score, then all of Reason, and each reader below must consume them in the
            // same order.
            for (int i = 0; i < 4; i++)
            {
                terr = destBuf.writeInt16(this.PlayerRatio[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                terr = destBuf.writeInt32(this.Score[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                terr = destBuf.writeInt32(this.Reason[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            // Each nested record writes itself into the same buffer with the same cutVer, so its
            // bytes follow directly after the Reason array and after the previous slot.
            for (int i = 0; i < 4; i++)
            {
                terr = this.astPlayerInfo[i].pack(ref destBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            // Reaching here means every write succeeded, so terr is TDR_NO_ERROR.
            return terr;

        }
        
        /// <summary>
        /// Returns a fixed 1260 rather than computing it from the fields, so it does not follow
        /// changes to the field layout or to the nested record by itself.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 1260;
            
        }
        
        /// <summary>
        /// Applies the same array and size checks as pack and reads at most size bytes from the
        /// start of the array.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer) || ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
            // usedSize is set whether or not the read succeeded, so after an error it shows how
            // far reading got before stopping.
            usedSize = srcBuf.getUsedSize();
            return terr;
        }
        
        /// <summary>
        /// Reads the fields in exactly the order pack writes them, overwriting this object in
        /// place. On an error it returns at once, so the fields read before the failure already
        /// hold the new values and the rest keep their old ones.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            // Each read stores straight into the field through ref, so there is no temporary copy
            // to roll back if a later read fails.
            terr = srcBuf.readUInt32(ref this.dwOwnerUin);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt8(ref this.chCurRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt8(ref this.chNextRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt8(ref this.chNextRoundBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt8(ref this.chNextRoundNonBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nScoreRangeStart);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nScoreRangeEnd);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            terr = srcBuf.readInt16(ref this.nPublicRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt32(ref this.iScoreToBean);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readUInt32(ref this.dwEndTime);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nBeneathScore);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nBeneathRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nScoreRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            // As in pack, PlayerRatio, Score and Reason are read in that order, four elements
            // each, into the existing arrays.
            for (int i = 0; i < 4; i++)
            {
                terr = srcBuf.readInt16(ref this.PlayerRatio[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                terr = srcBuf.readInt32(ref this.Score[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                terr = srcBuf.readInt32(ref this.Reason[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            // Reads into the player objects created by the constructor; the nested unpack is
            // called on each slot in turn, so every slot must be non-null.
            for (int i = 0; i < 4; i++)
            {
                terr = this.astPlayerInfo[i].unpack(ref srcBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            return terr;

        }
        
        /// <summary>
        /// Same checks and flow as the byte[] unpack, except that it calls the load overload;
        /// usedSize is likewise set even when loading fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer) || ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return terr;
        }
        
        /// <summary>
        /// Follows the same field order as unpack, but first calls disableEndian on the read buffer
        /// and calls load, not unpack, on each nested record.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // The call is made on the caller's buffer and nothing here turns it back, so the
            // buffer keeps this setting for any later reads through the same TdrReadBuf.
            srcBuf.disableEndian();
            
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            // From here the read sequence matches unpack field for field; a change to the layout
            // must be made in pack, unpack and load alike.
            terr = srcBuf.readUInt32(ref this.dwOwnerUin);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt8(ref this.chCurRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt8(ref this.chNextRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt8(ref this.chNextRoundBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt8(ref this.chNextRoundNonBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nScoreRangeStart);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nScoreRangeEnd);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            terr = srcBuf.readInt16(ref this.nPublicRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt32(ref this.iScoreToBean);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readUInt32(ref this.dwEndTime);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nBeneathScore);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nBeneathRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = srcBuf.readInt16(ref this.nScoreRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            for (int i = 0; i < 4; i++)
            {
                terr = srcBuf.readInt16(ref this.PlayerRatio[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                terr = srcBuf.readInt32(ref this.Score[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                terr = srcBuf.readInt32(ref this.Reason[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                // Each nested record is loaded from the same buffer with the same clamped cutVer,
                // continuing directly after the Reason array.
                terr = this.astPlayerInfo[i].load(ref srcBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }

            return terr;

        }
        
        /// <summary>
        /// The text is copied into buffer even when formatting fails, so on error the caller
        /// receives whatever was produced up to the failing field.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.visualize(ref destBuf, indent, separator);
            
            // Copies the text out of the visual buffer after every field has been printed or the
            // first error has stopped the walk.
            buffer = destBuf.getVisualBuf();
            return terr;
        }
        
        /// <summary>
        /// Prints each scalar as a labelled line, then each array as a header followed by its four
        /// values, then each non-null player record under an indexed header. The text goes into
        /// destBuf, and the method returns at the first error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwOwnerUin]", "{0:d}", this.dwOwnerUin);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            // The four sbyte fields use a two-digit hex format, so a value of 3 prints as 0x03 and
            // a value of -1 prints as 0xff; the other scalars print in decimal.
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chCurRoundBanker]", "0x{0:x2}", this.chCurRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNextRoundBanker]", "0x{0:x2}", this.chNextRoundBanker);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNextRoundBankerTrump]", "0x{0:x2}", this.chNextRoundBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chNextRoundNonBankerTrump]", "0x{0:x2}", this.chNextRoundNonBankerTrump);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreRangeStart]", "{0:d}", this.nScoreRangeStart);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreRangeEnd]", "{0:d}", this.nScoreRangeEnd);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nPublicRatio]", "{0:d}", this.nPublicRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScoreToBean]", "{0:d}", this.iScoreToBean);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwEndTime]", "{0:d}", this.dwEndTime);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBeneathScore]", "{0:d}", this.nBeneathScore);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nBeneathRatio]", "{0:d}", this.nBeneathRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreRatio]", "{0:d}", this.nScoreRatio);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            // printArray writes the label together with the element count of 4, and the loop after
            // it appends the values; the same three steps repeat for Score and Reason.
            terr = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[PlayerRatio]", 4);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            for (int i = 0; i < 4; i++)
            {
                terr = destBuf.sprintf("{0:d}", this.PlayerRatio[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            // The separator is appended once after the last value of the array, not after each
            // element.
            terr = destBuf.sprintf("{0}", separator);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[Score]", 4);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            for (int i = 0; i < 4; i++)
            {
                terr = destBuf.sprintf("{0:d}", this.Score[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            terr = destBuf.sprintf("{0}", separator);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            
            terr = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[Reason]", 4);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            for (int i = 0; i < 4; i++)
            {
                terr = destBuf.sprintf("{0:d}", this.Reason[i]);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            terr = destBuf.sprintf("{0}", separator);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }

            // Unlike pack, unpack and load, this loop checks for a null slot and skips it, so a
            // record with an empty slot can still be printed.
            for (int i = 0; i < 4; i++)
            {
                if(this.astPlayerInfo[i] != null)
                {
                    // Prints the [astPlayerInfo] label with the slot index i before the nested
                    // record's own fields.
                    terr = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astPlayerInfo]", i, true);
                    if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                    {
                        return terr;
                    }
                    // A negative indent is passed down unchanged, while a non-negative one grows
                    // by one per nesting level: with indent 0, the player records print at indent
                    // 1.
                    if(0 > indent)
                    {
                        terr = this.astPlayerInfo[i].visualize(ref destBuf, indent, separator);
                    }
                    else 
                    {
                        terr = this.astPlayerInfo[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    
                    if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                    {
                        return terr;
                    }
                    
                }
            }
            return terr;
        }
        
        /// <summary>
        /// Applies the same array and size checks as the other byte[] overloads. Past them, the
        /// result is whatever the buffer overload returns, and sizeInfo is never written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if ((null == buffer) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.getSizeInfo(srcBuf, ref sizeInfo);
            return terr;
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or changing
        /// sizeInfo, so this record offers no size-prefix lookup through this call.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
