/*
 * Defines a message that carries a chair position, an event ID, up to 10 Int16 values and up to 16
 * TSOTLVUNIT entries, and converts it to and from bytes through the TDR read and write buffers.
 * pack and unpack use the counted form: each count comes just before exactly that many elements,
 * and counts outside 0..10 or 0..16 are rejected. load reads a fixed form instead, taking all 10
 * value slots and all 16 units whatever the counts say. Each byte-array method wraps a
 * buffer-object overload. Nested units are handled by calling the same method on each unit with
 * the shared buffer and cutVer.
 */
using System;
using Ver;

namespace ZalnoMex
{
    /// <summary>
    /// 连续事件通知
    /// </summary>
    public class TCMD_NOTIFY_CONTINUOUS_EVENT : Ver.tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// 本地位置
        /// </summary>
        public Int32 iChair;

        /// <summary>
        /// 事件ID
        /// </summary>
        public Int16 nEventID;

        /// <summary>
        /// 具体取值个数
        /// </summary>
        public Int16 nValueNum;

        /// <summary>
        /// 具体取值值列表
        /// </summary>
        public Int16[] Value;

        /// <summary>
        /// 附加TLV数目
        /// </summary>
        public Int16 nTLVNum;

        /// <summary>
        /// 附加信息
        /// </summary>
        public TSOTLVUNIT[] astTLVInfo;

        /// <summary>
        /// TCMD_NOTIFY_CONTINUOUS_EVENT构造函数
        /// </summary>
        public TCMD_NOTIFY_CONTINUOUS_EVENT()
        {
            // Both arrays start at their maximum sizes. Every TLV slot gets a fresh unit because
            // construct and load call methods on all 16 entries without a null test.
            this.Value = new Int16[10];
            this.astTLVInfo = new TSOTLVUNIT[16];
            for (int i = 0; i < 16; ++ i)
            {
                this.astTLVInfo[i] = new TSOTLVUNIT();
            }
        }

        /// <summary>
        /// 基本版本号, 标识当前tdr结构体版本必须大于等于该版本
        /// </summary>
        public static readonly uint BASEVERSION = 1;

        /// <summary>
        /// 当前版本号, 标识当前tdr结构体版本必须小于等于该版本
        /// </summary>
        public static readonly uint CURRVERSION = 1;
        
        /// <summary>
        /// Resets iChair to -1 and both counts to 0, then constructs each of the 16 TLV units and
        /// returns the first non-success code. Value entries keep their contents, but with
        /// nValueNum at 0 pack writes none of them.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            this.iChair = unchecked(-1);

            this.nEventID = unchecked(0);

            this.nValueNum = unchecked(0);

            this.nTLVNum = unchecked(0);

            for (int i = 0; i < 16; ++ i)
            {
                ret = this.astTLVInfo[i].construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            return ret;
    	}

        /// <summary>
        /// Checks the caller's array, then packs into a TdrWriteBuf limited to size bytes. Only on
        /// success are buffer and usedSize set from destBuf; on any error both ref arguments keep
        /// their incoming values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one above CURRVERSION, means the current version: 0 becomes 1 and
            // 7 becomes 1, while 1 stays 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The order of the writes defines the wire layout and must match unpack: iChair,
            // nEventID, nValueNum, the values, nTLVNum, then the units.
            ret = destBuf.writeInt32(this.iChair);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeInt16(this.nEventID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeInt16(this.nValueNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // The count is checked only after it has been written, so a failing check returns an
            // error after the count is already in destBuf. For example, nValueNum 11 ends with
            // TDR_ERR_REFER_SURPASS_COUNT.
            if (0 > this.nValueNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < this.nValueNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Catches a Value array that was replaced by a shorter one, for example length 3 with
            // nValueNum 5, before the loop would index past its end.
            if (this.Value.Length < this.nValueNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first nValueNum entries are written. With nValueNum 3, three Int16 values
            // follow the count and the remaining slots are skipped.
            for ( int i2=0; i2 < this.nValueNum; ++ i2)
            {
                ret = destBuf.writeInt16(this.Value[i2]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            ret = destBuf.writeInt16(this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // The TLV count follows the same rules as the value count, with a cap of 16 instead of
            // 10.
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for ( int i2=0; i2 < this.nTLVNum; ++ i2)
            {
                // Each unit writes itself into the same destBuf with the adjusted cutVer, so the
                // units sit back to back after nTLVNum.
                ret = this.astTLVInfo[i2].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            return ret;
        }


        /// <summary>
        /// Returns a fixed constant that does not depend on the current field values.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 166750;
        }



        /// <summary>
        /// usedSize is assigned even when unpack fails, so callers should check the returned code
        /// before relying on it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Same cutVer adjustment as in pack, so both directions agree on the version.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            ret = srcBuf.readInt32( ref this.iChair);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = srcBuf.readInt16( ref this.nEventID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = srcBuf.readInt16( ref this.nValueNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // The count is range-checked before any element is read, so a count of -1 or 11 stops
            // decoding here. The field itself already holds the bad value when this returns.
            if (0 > this.nValueNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < this.nValueNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array only ever grows. Since the constructor allocates 10 slots and the cap
            // above is 10, a new array is made only if Value was replaced by a shorter one. Slots
            // beyond nValueNum keep their old contents.
            if (this.Value.Length < this.nValueNum)
            {
                this.Value = new Int16[nValueNum];
            }
            for (int i3 = 0; i3 < this.nValueNum; ++ i3)
            {
                ret = srcBuf.readInt16( ref this.Value[i3]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            ret = srcBuf.readInt16( ref this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (16 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // When a larger TLV array is needed, each slot gets a new unit before the loop below
            // unpacks into it, because unpack calls a method on every entry up to nTLVNum.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new TSOTLVUNIT[nTLVNum];
                for (int i = 0; i < this.nTLVNum; ++ i)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }

            }
            // Each unit reads itself from the shared srcBuf in turn, so units are consumed in the
            // same order pack wrote them.
            for (int i5 = 0; i5 < this.nTLVNum; ++ i5)
            {
                ret = this.astTLVInfo[i5].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            return ret;
        }


        /// <summary>
        /// As with unpack, usedSize is set whether or not load succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // disableEndian is called on srcBuf before any read, so it applies to every field
            // below. That includes the nested TSOTLVUNIT.load calls, which receive this same
            // srcBuf.
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((( 0 == cutVer) || (CURRVERSION < cutVer)))
            {
                cutVer = CURRVERSION;
            }

            if (( BASEVERSION > cutVer))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            ret = srcBuf.readInt32( ref  this.iChair);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = srcBuf.readInt16( ref  this.nEventID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // nValueNum is read but neither range-checked nor used to bound the loop, because this
            // fixed form always holds all 10 value slots.
            ret = srcBuf.readInt16( ref  this.nValueNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if ( 10 > this.Value.Length)
            {
                this.Value = new Int16[10];
            }
            // With nValueNum 2, the loop still reads 10 Int16 values, and the last 8 are whatever
            // the stream holds.
            for (int i9 = 0; i9 < 10; ++ i9)
            {
                ret = srcBuf.readInt16( ref  this.Value[i9]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            // nTLVNum is likewise stored as read. The unit loop below ignores it and always loads
            // 16 entries.
            ret = srcBuf.readInt16( ref  this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // Ensures 16 non-null units exist, since every slot is loaded whatever nTLVNum says.
            if (( 16 > this.astTLVInfo.Length))
            {
                this.astTLVInfo = new TSOTLVUNIT[16];
                for (int i = 0; i < 16; ++ i)
                {
                    this.astTLVInfo[i] = new TSOTLVUNIT();
                }

            }
            for (int i11 = 0; i11 < 16; ++ i11)
            {
                ret = this.astTLVInfo[i11].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            return ret;
        }


        /// <summary>
        /// Renders into a new TdrVisualBuf and assigns its text to buffer even when rendering
        /// stopped at an error, so buffer may then hold partial output.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType ret = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Each field is printed as a labelled line through printVariable, with integers
            // formatted with {0:d}. The first failing print ends the method.
            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iChair]", "{0:d}", this.iChair);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nEventID]", "{0:d}", this.nEventID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nValueNum]", "{0:d}", this.nValueNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // Rejects the same out-of-range counts as pack, after the count line has already been
            // printed.
            if (0 > this.nValueNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < this.nValueNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }


            // printArray writes the array header with nValueNum. The loop then appends only that
            // many elements, each formatted with {0:d}.
            ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[Value]", this.nValueNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            for (int i14 = 0; i14 < this.nValueNum; ++ i14)
            {
                ret = destBuf.sprintf("{0:d}", this.Value[i14]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            // A single separator closes the value list after its last element.
            ret = destBuf.sprintf("{0}", separator);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (16 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Null entries are skipped. Each unit that is present gets an indexed header and then
            // renders its own fields nested under it.
            for ( int i16 = 0;  i16 < this.nTLVNum; ++ i16)
            {
                if (this.astTLVInfo[i16] == null)
                {
                    continue;
                }
                ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i16, true);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }

                // A negative indent is passed on unchanged. Otherwise nested units go one level
                // deeper, so indent 2 renders units at 3.
                if (( 0 > indent))
                {
                    ret = this.astTLVInfo[i16].visualize(ref destBuf, indent, separator);
                }
                else
                {
                    ret = this.astTLVInfo[i16].visualize(ref destBuf, indent + 1, separator);
                }
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            return ret;
        }


        /// <summary>
        /// buffer must not be null, since GetLength is called on it directly. The array is wrapped
        /// to size bytes and the work goes to the buffer overload.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo( tsf4g_tdr_csharp.TdrReadBuf srcBuf,  ref uint sizeInfo)
        {


            // The shown body ignores srcBuf and always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO,
            // leaving sizeInfo unchanged.
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }



    }
}
