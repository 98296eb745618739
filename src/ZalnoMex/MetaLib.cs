/*
 * Defines two fixed-layout binary records and their serialization through the tsf4g_tdr_csharp
 * buffer types: a 57-byte round record, and a room record that embeds up to 32 round records. Each
 * type offers the same paths: pack into a TdrWriteBuf, unpack or load from a TdrReadBuf, and
 * visualize into a TdrVisualBuf. Each path also has a byte[] or string wrapper that checks the
 * array, builds the buffer object and delegates to the stream overload. Nested round records are
 * packed and read through the caller's own buffer, so their bytes follow straight after the room
 * header. Every step returns a TdrError.ErrorType and stops at the first failure, leaving any
 * fields already read overwritten.
 */
using System;

namespace ZalnoMex
{
    /// <summary>
    /// Round record with five four-slot arrays and six scalars. Pack, unpack and load handle the
    /// fields in exactly the order they are declared here, with one write or read per field.
    /// </summary>
    public class TStoreRoundRecord : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Every array is indexed from 0 to 3 by fixed loops in pack, unpack, load and visualize,
        /// so each must keep at least four entries; the constructor gives them exactly four.
        /// </summary>
        public uint[] Uin;
        public sbyte[] szAccountType;
        public uint dwOwnerUin;
        public uint dwEndTime;
        public sbyte chBanker;
        public sbyte chPublicRatio;
        public Int16 nScoreToBean;
        public sbyte chScoreRatio;
        public sbyte[] szPlayerRatio;
        public Int32[] Score;
        public sbyte[] szReason;
        /// <summary>
        /// Allocates each array at the length the serializers index; unpack and load then read into
        /// these same arrays slot by slot through ref rather than allocating new ones.
        /// </summary>
        public TStoreRoundRecord()
        {
            Uin = new uint[4];
            szAccountType = new sbyte[4];
            szPlayerRatio = new sbyte[4];
            Score = new Int32[4];
            szReason = new sbyte[4];
        }
        /// <summary>
        /// Both versions are 1, so the clamp in pack, unpack and load resolves any cutVer to 1, and
        /// the too-small branch cannot be reached while these stay equal.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Returns success without touching any field; the usable initial state comes from the
        /// constructor alone.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }
        /// <summary>
        /// Wraps the first size bytes of buffer in a TdrWriteBuf and packs into it. A null or empty
        /// array, or a size larger than the array, is refused before anything is written. buffer
        /// and usedSize are assigned only on success, so after a failure usedSize keeps whatever
        /// value the caller passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);


            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // On success the caller gets the write buffer's array back and the byte count; a
                // complete round record counts 57.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;

        }
        /// <summary>
        /// Writes the fields in declaration order, at 4 bytes per 32-bit value, 2 for nScoreToBean
        /// and 1 per sbyte, which is how the 57 of getMaxNetSize adds up. Any change to order or
        /// width here must be mirrored in unpack and load.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        { 
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Normalizes the requested version: 0, or anything above CURRVERSION, becomes
            // CURRVERSION. For example 0 becomes 1, 5 becomes 1, and 1 stays 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // A version below BASEVERSION is refused before any byte is written.
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Each loop and each scalar write returns the first error it meets; bytes from fields
            // written before it stay in destBuf.
            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = destBuf.writeUInt32(this.Uin[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = destBuf.writeInt8(this.szAccountType[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            // The two unsigned 32-bit scalars sit between the account-type bytes and the sbyte
            // fields, at offsets 20 and 24 of the record.
            ret = destBuf.writeUInt32(this.dwOwnerUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeUInt32(this.dwEndTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chBanker);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chPublicRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // nScoreToBean is the only 16-bit field; its width must match readInt16 in unpack and
            // load.
            ret = destBuf.writeInt16(this.nScoreToBean);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chScoreRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = destBuf.writeInt8(this.szPlayerRatio[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            // Score holds signed 32-bit values, unlike the unsigned Uin slots written first;
            // together they make up 32 of the 57 bytes.
            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = destBuf.writeInt32(this.Score[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = destBuf.writeInt8(this.szReason[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }


            // Reaching here means every write succeeded, so ret is TDR_NO_ERROR.
            return ret;

        }
        /// <summary>
        /// Fixed packed size: Uin 16 + szAccountType 4 + dwOwnerUin 4 + dwEndTime 4 + three sbyte
        /// scalars 3 + nScoreToBean 2 + szPlayerRatio 4 + Score 16 + szReason 4 = 57. The room
        /// record's 1860 is built from this value.
        /// </summary>
        public UInt32 getMaxNetSize()
        {
            return 57;
        }
        /// <summary>
        /// Same argument checks as pack. usedSize is assigned whether or not unpacking succeeds, so
        /// after a failure it tells how far reading got.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return ret;


        }
        /// <summary>
        /// Reads the fields back in exactly the order and widths pack writes them. Values go
        /// straight into this object's fields and arrays, so a failure midway leaves earlier fields
        /// holding new data and later ones unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        { 
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Same clamp as pack, so a cutVer of 0 reads at CURRVERSION.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The ref into each array slot writes the value in place, which is why the arrays must
            // already exist with four entries.
            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readUInt32(ref this.Uin[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt8(ref this.szAccountType[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            // Scalars follow the account-type bytes in the same order as pack; reordering either
            // side makes every later value land in the wrong field.
            ret = srcBuf.readUInt32(ref this.dwOwnerUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readUInt32(ref this.dwEndTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chBanker);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chPublicRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref this.nScoreToBean);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chScoreRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The trailing three arrays are read in pack's order: player ratios, scores, then
            // reasons.
            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt8(ref this.szPlayerRatio[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt32(ref this.Score[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt8(ref this.szReason[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }


            return ret;
        }
        /// <summary>
        /// Byte-array entry point for load with the same checks as unpack. usedSize is also set on
        /// failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return ret;
        }
        /// <summary>
        /// Reads the same field sequence as unpack. The difference is the disableEndian call made
        /// first on the caller's srcBuf, which is passed by ref. The room record's load calls this
        /// once for each of its 32 slots on the same buffer.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        { 
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // From here the reads match unpack line for line; keep both in step with pack.
            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readUInt32(ref this.Uin[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt8(ref this.szAccountType[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            ret = srcBuf.readUInt32(ref this.dwOwnerUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readUInt32(ref this.dwEndTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chBanker);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chPublicRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref this.nScoreToBean);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chScoreRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt8(ref this.szPlayerRatio[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt32(ref this.Score[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            for (int i0 = 0; i0 < 4; i0++)
            {
                ret = srcBuf.readInt8(ref this.szReason[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }


            return ret;
        }
        /// <summary>
        /// Renders into a fresh TdrVisualBuf and returns its text. buffer is assigned even when
        /// rendering fails partway, so it then holds the partial output.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        { 
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);

            buffer = destBuf.getVisualBuf();

            return ret;
        }
        /// <summary>
        /// Prints the fields in pack's order. Each array gets a printArray header with its name and
        /// fixed count 4, then its four elements, then one separator. Scalars go through
        /// printVariable. Unsigned, 16-bit and 32-bit values use decimal format; sbyte values use
        /// two-digit hex with a 0x prefix.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        { 
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[Uin]", 4 );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i1 = 0; i1 < 4; i1++)
            {
                ret = destBuf.sprintf("{0:d}", Uin[i1]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            // Appends the separator once after the fourth element, ending the array's output
            // before the next field.
            ret = destBuf.sprintf("{0}", separator);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szAccountType]", 4 );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i1 = 0; i1 < 4; i1++)
            {
                ret = destBuf.sprintf("0x{0:x2}", szAccountType[i1]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            ret = destBuf.sprintf("{0}", separator);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // Scalar fields pass their label, format and value to printVariable, which handles
            // indent and separator for them.
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwOwnerUin]", "{0:d}", dwOwnerUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwEndTime]", "{0:d}", dwEndTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBanker]", "0x{0:x2}", chBanker);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chPublicRatio]", "0x{0:x2}", chPublicRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScoreToBean]", "{0:d}", nScoreToBean);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chScoreRatio]", "0x{0:x2}", chScoreRatio);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szPlayerRatio]", 4 );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i1 = 0; i1 < 4; i1++)
            {
                ret = destBuf.sprintf("0x{0:x2}", szPlayerRatio[i1]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            ret = destBuf.sprintf("{0}", separator);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[Score]", 4 );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i1 = 0; i1 < 4; i1++)
            {
                ret = destBuf.sprintf("{0:d}", Score[i1]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            ret = destBuf.sprintf("{0}", separator);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szReason]", 4 );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // szReason is the last field printed, matching its position at the end of the packed
            // layout.
            for (int i1 = 0; i1 < 4; i1++)
            {
                ret = destBuf.sprintf("0x{0:x2}", szReason[i1]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            ret = destBuf.sprintf("{0}", separator);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Checks the array length and size, then defers to the stream overload. That overload
        /// returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading, so this type never produces a
        /// size, and sizeInfo is left as the caller passed it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref UInt32 sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
            return ret;
        }
        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for any input, without touching srcBuf or
        /// sizeInfo.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref UInt32 sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }

    /// <summary>
    /// Room record: a 36-byte header of scalars and a 16-byte reserve, followed by nested round
    /// records. pack, unpack and visualize process chRoundNum of those records, while load
    /// processes a fixed 32.
    /// </summary>
    public class HLSJPrivateRoomRecord : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public Int32 iRoomID;
        public uint dwCreateUin;
        public uint dwCreateTime;
        public sbyte chPlayMode;
        public sbyte chIsCross;
        public sbyte chRandomStart;
        public sbyte chMaxRound;
        public sbyte chEndReason;
        /// <summary>
        /// Count of entries in astRoundRecord that pack, unpack and visualize handle. It must lie
        /// in 0..32; as an sbyte it can be negative, which those methods reject.
        /// </summary>
        public sbyte chRoundNum;
        public Int16 nMaxScore;
        /// <summary>
        /// Sixteen reserve bytes, packed and read slot by slot like the round record's arrays, so
        /// the array must keep at least 16 entries.
        /// </summary>
        public sbyte[] szReserver;
        /// <summary>
        /// Filled with 32 records by the constructor. pack needs at least chRoundNum entries,
        /// unpack may replace it with a chRoundNum-length array, and load may replace it with a
        /// 32-length one.
        /// </summary>
        public TStoreRoundRecord[] astRoundRecord;
        /// <summary>
        /// Every slot gets a TStoreRoundRecord, so the nested pack, unpack and load calls can run
        /// without null checks; visualize is the only method that skips null slots.
        /// </summary>
        public HLSJPrivateRoomRecord()
        {
            szReserver = new sbyte[16];
            astRoundRecord = new TStoreRoundRecord[32];
            for (int i = 0; i < 32; i++ )
            {
                astRoundRecord[i] = new TStoreRoundRecord();
            }
        }
        /// <summary>
        /// As in the round record, both are 1, so every cutVer given to these methods ends up as 1,
        /// and the same value is passed down to the nested records.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Returns success without changing any field.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }
        /// <summary>
        /// Byte-array entry point for pack. On success usedSize is 36 plus 57 per packed round, for
        /// example 36 + 3 × 57 = 207 when chRoundNum is 3. On failure buffer and usedSize are left
        /// as passed.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);


            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;

        }
        /// <summary>
        /// Writes the header fields in declaration order, then the 16 reserve bytes, then
        /// chRoundNum nested records.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        { 
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Header layout is iRoomID, dwCreateUin and dwCreateTime at 4 bytes each, six sbytes,
            // nMaxScore at 2 bytes and szReserver at 16: 36 bytes in all.
            ret = destBuf.writeInt32(this.iRoomID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeUInt32(this.dwCreateUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeUInt32(this.dwCreateTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chPlayMode);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chIsCross);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chRandomStart);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chMaxRound);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chEndReason);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chRoundNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeInt16(this.nMaxScore);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i0 = 0; i0 < 16; i0++)
            {
                ret = destBuf.writeInt8(this.szReserver[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            
            // The count checks run only after the 36 header bytes have been written, so a bad
            // chRoundNum fails with the header already in destBuf. For example, -1 gives
            // TDR_ERR_MINUS_REFER_VALUE and 33 gives TDR_ERR_REFER_SURPASS_COUNT.
            if (0 > this.chRoundNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (32 < this.chRoundNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // With the constructor's 32 slots this trips only if astRoundRecord was replaced by an
            // array shorter than chRoundNum. Unlike unpack, pack reports the conflict instead of
            // growing the array.
            if (this.astRoundRecord.Length < this.chRoundNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Each nested record appends its 57 bytes to the same destBuf with the clamped cutVer;
            // slots at or beyond chRoundNum are not written, and a count of 0 writes none.
            for (int i0 = 0; i0 < this.chRoundNum; i0++)
            {
                ret = this.astRoundRecord[i0].pack(ref destBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;

        }
        /// <summary>
        /// Largest packed size: 36 header bytes plus 32 × 57 = 1824 for a full set of rounds,
        /// giving 1860.
        /// </summary>
        public UInt32 getMaxNetSize()
        {
            return 1860;
        }
        /// <summary>
        /// Byte-array entry point for unpack; usedSize is set even on failure, for example 36 when
        /// the header reads fine but chRoundNum is out of range.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return ret;


        }
        /// <summary>
        /// Reads the header in pack's order, checks the count, then reads chRoundNum nested
        /// records. A failure leaves every field read before it overwritten.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        { 
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readInt32(ref this.iRoomID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readUInt32(ref this.dwCreateUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readUInt32(ref this.dwCreateTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chPlayMode);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chIsCross);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chRandomStart);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chMaxRound);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chEndReason);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // chRoundNum is stored before it is validated, so a rejected count stays in this
            // object after the error returns.
            ret = srcBuf.readInt8(ref this.chRoundNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref this.nMaxScore);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i0 = 0; i0 < 16; i0++)
            {
                ret = srcBuf.readInt8(ref this.szReserver[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            
            // Same bounds as pack: a negative count or one above 32 is refused before any nested
            // record is read.
            if (0 > this.chRoundNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (32 < this.chRoundNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // The array grows only when it is too short, and is then replaced with exactly
            // chRoundNum fresh records. For example, a length of 2 with a count of 5 gives a new
            // 5-slot array, and the two old records are dropped. When the array is long enough,
            // existing records are reused and slots beyond chRoundNum keep their earlier contents.
            if (this.astRoundRecord.Length < this.chRoundNum)
            {
                astRoundRecord = new TStoreRoundRecord[chRoundNum];
                for (int i = 0; i < this.chRoundNum; i++)
                {
                    astRoundRecord[i] = new TStoreRoundRecord();
                }
            }
            
            // Reads chRoundNum records back to back from the same srcBuf, so the input spans 36 +
            // chRoundNum × 57 bytes, for example 207 for three rounds; a count of 0 reads none.
            for (int i0 = 0; i0 < this.chRoundNum; i0++)
            {
                ret = this.astRoundRecord[i0].unpack(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }


            return ret;
        }
        /// <summary>
        /// Byte-array entry point for load. A full read consumes 1860 bytes, and usedSize is set
        /// even on failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return ret;
        }
        /// <summary>
        /// Unlike unpack, this reads all 32 nested records whatever chRoundNum holds and never
        /// checks its range, so the input must carry the full 1860-byte layout. It calls
        /// disableEndian on srcBuf first, and each nested load calls it again.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        { 
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readInt32(ref this.iRoomID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readUInt32(ref this.dwCreateUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readUInt32(ref this.dwCreateTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chPlayMode);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chIsCross);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chRandomStart);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chMaxRound);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chEndReason);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chRoundNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = srcBuf.readInt16(ref this.nMaxScore);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i0 = 0; i0 < 16; i0++)
            {
                ret = srcBuf.readInt8(ref this.szReserver[i0]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            
            // Replaces a shorter array with 32 fresh records, for example when an earlier unpack
            // left 5 slots; a 32-slot or longer array is overwritten in place.
            if (this.astRoundRecord.Length < 32)
            {
                astRoundRecord = new TStoreRoundRecord[32];
                for (int i = 0; i < 32; i++)
                {
                    astRoundRecord[i] = new TStoreRoundRecord();
                }
            }
            
            // Each of the 32 nested loads continues from where the previous one stopped in srcBuf;
            // the first failure ends the loop, and the records after it keep their old values.
            for (int i0 = 0; i0 < 32; i0++)
            {
                ret = this.astRoundRecord[i0].load(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;
        }
        /// <summary>
        /// Renders into a fresh TdrVisualBuf and returns its text, assigning buffer even when
        /// rendering fails partway.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        { 
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);

            buffer = destBuf.getVisualBuf();

            return ret;
        }
        /// <summary>
        /// Prints the header scalars and the 16-byte reserve, then chRoundNum nested records, each
        /// introduced by an [astRoundRecord] label that carries its index.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        { 
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iRoomID]", "{0:d}", iRoomID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwCreateUin]", "{0:d}", dwCreateUin);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwCreateTime]", "{0:d}", dwCreateTime);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chPlayMode]", "0x{0:x2}", chPlayMode);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chIsCross]", "0x{0:x2}", chIsCross);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chRandomStart]", "0x{0:x2}", chRandomStart);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chMaxRound]", "0x{0:x2}", chMaxRound);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chEndReason]", "0x{0:x2}", chEndReason);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chRoundNum]", "0x{0:x2}", chRoundNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMaxScore]", "{0:d}", nMaxScore);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The reserve is printed like the round record's arrays: a header with count 16, each
            // byte in 0x hex, then one separator.
            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szReserver]", 16 );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            for (int i1 = 0; i1 < 16; i1++)
            {
                ret = destBuf.sprintf("0x{0:x2}", szReserver[i1]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            ret = destBuf.sprintf("{0}", separator);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            
            // Same count bounds as pack and unpack, checked after the header text is already in
            // destBuf, so an out-of-range count leaves partial output behind.
            if (0 > this.chRoundNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (32 < this.chRoundNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            for (int j = 0; j < this.chRoundNum; j++)
            {
                // Null slots are skipped with no label, so indices in the output can have gaps
                // while later records still print.
                if (astRoundRecord[j] == null)
                {
                    continue;
                }

                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astRoundRecord]", j, true);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                // A negative indent is passed to the nested record unchanged; otherwise nesting
                // adds one level, so indent 0 prints the round's fields at 1.
                if (0 > indent)
                    ret = astRoundRecord[j].visualize(ref destBuf, indent, separator);
                else
                    ret = astRoundRecord[j].visualize(ref destBuf, indent + 1, separator);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Checks the array and size, then defers to the stream overload, which never yields a size
        /// for this type; sizeInfo is left as passed.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref UInt32 sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
            return ret;
        }
        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for any input, without touching srcBuf or
        /// sizeInfo.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref UInt32 sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
