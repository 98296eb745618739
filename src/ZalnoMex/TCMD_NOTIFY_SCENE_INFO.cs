/*
 * Converts an ID, two length-prefixed zero-terminated strings, a scene ID, two more integers and a
 * counted list of up to 16 TSOTLVUNIT entries to and from TDR buffers, and renders them as text.
 * pack writes each string as a 4-byte length, then the string bytes, then a zero byte, and fills
 * in the length only after the string is written. unpack reads that length, checks it against the
 * bytes left and the field's limit, and verifies the terminator. load reads each string as a fixed
 * 128- or 64-byte block with no length prefix and always reads 16 list entries, so its input
 * layout differs from unpack's. Byte-array overloads check the array, wrap it and delegate to the
 * buffer overloads.
 */
namespace ZalnoMex
{
    public class TCMD_NOTIFY_SCENE_INFO : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public int iNCloseClientType;
        public int iNID;
        public int iNRcmdInter;
        public int iNSceneID;
        /// <summary>
        /// Rejects a null or empty array or a size beyond its length. buffer and usedSize change
        /// only when packing succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.pack(ref destBuf, cutVer);
            if (errorType == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return errorType;
        }

        /// <summary>
        /// Writes the fields in the same order unpack reads them: iNID, szCBuf, iNSceneID,
        /// szCSceneName, iNCloseClientType, iNRcmdInter, nTLVNum, then the list entries.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // cutVer 0, or any value above CURRVERSION, becomes CURRVERSION. With both version
            // constants at 1, the BASEVERSION check that follows cannot fail.
            if ((cutVer == 0) || (ZalnoMex.TCMD_NOTIFY_SCENE_INFO.CURRVERSION < cutVer))
            {
                cutVer = ZalnoMex.TCMD_NOTIFY_SCENE_INFO.CURRVERSION;
            }
            if (ZalnoMex.TCMD_NOTIFY_SCENE_INFO.BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = destBuf.writeInt32(this.iNID);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // This local usedSize records where the 4-byte length slot starts, so the slot can be
            // filled once the string's real length is known.
            int usedSize = destBuf.getUsedSize();
            errorType = destBuf.reserve(4);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // num2 marks the first string byte, just after the reserved slot; the difference from
            // the end position gives the stored length.
            int num2 = destBuf.getUsedSize();
            // The string must fit in 128 bytes together with its terminator, so cstrlen results of
            // 0 to 127 pass and 128 or more fail.
            int length = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szCBuf);
            if (length >= 0x80)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            errorType = destBuf.writeCString(this.szCBuf, length);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // writeCString is given the length without the terminator, so the terminating zero is
            // written separately here.
            errorType = destBuf.writeUInt8(0);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The stored length includes the terminator: for "abc" it is 3 + 1 = 4. That value is
            // written into the slot reserved at usedSize.
            uint v = (uint) (destBuf.getUsedSize() - num2);
            errorType = destBuf.writeUInt32(v, usedSize);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = destBuf.writeInt32(this.iNSceneID);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The scene name goes through the same reserve, write and fill-in sequence, with a
            // limit of 63 bytes plus the terminator.
            usedSize = destBuf.getUsedSize();
            errorType = destBuf.reserve(4);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            num2 = destBuf.getUsedSize();
            length = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szCSceneName);
            if (length >= 0x40)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            errorType = destBuf.writeCString(this.szCSceneName, length);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = destBuf.writeUInt8(0);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            v = (uint) (destBuf.getUsedSize() - num2);
            errorType = destBuf.writeUInt32(v, usedSize);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = destBuf.writeInt32(this.iNCloseClientType);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = destBuf.writeInt32(this.iNRcmdInter);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The count is written before it is range-checked, so a failure below leaves the
            // earlier fields already written.
            errorType = destBuf.writeInt16(this.nTLVNum);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // nTLVNum must lie in 0..16 and must not exceed the array length. Only the first
            // nTLVNum entries are packed.
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < this.nTLVNum; i++)
            {
                errorType = this.astTLVInfo[i].pack(ref destBuf, cutVer);
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// usedSize is assigned even when reading fails, giving how far the reader got.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return errorType;
        }

        /// <summary>
        /// Mirrors pack's field order. Each string arrives as a 4-byte length (which includes the
        /// terminator) followed by that many bytes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (ZalnoMex.TCMD_NOTIFY_SCENE_INFO.CURRVERSION < cutVer))
            {
                cutVer = ZalnoMex.TCMD_NOTIFY_SCENE_INFO.CURRVERSION;
            }
            if (ZalnoMex.TCMD_NOTIFY_SCENE_INFO.BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = srcBuf.readInt32(ref this.iNID);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            uint count = 0;
            errorType = srcBuf.readUInt32(ref count);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The declared length may not exceed the bytes left in the input. This check runs
            // before anything is allocated or copied.
            if (count > srcBuf.getLeftSize())
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // The field array is enlarged to exactly count bytes when it is too small, but never
            // beyond LENGTH_szCBuf (128). A larger existing array is kept, so bytes after the
            // string may still hold earlier data.
            if (count > this.szCBuf.GetLength(0))
            {
                if (count <= ZalnoMex.TCMD_NOTIFY_SCENE_INFO.LENGTH_szCBuf)
                {
                    this.szCBuf = new byte[count];
                }
                else
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A count of 0 is refused because even an empty string needs its terminator byte.
            if (1 > count)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            errorType = srcBuf.readCString(ref this.szCBuf, (int) count);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // Two checks follow: the last byte read must be zero, and cstrlen + 1 must equal
            // count, so no earlier zero is allowed. For count 4, the bytes 'a','b','c',0 pass;
            // 'a',0,'c',0 fail because cstrlen gives 1 and 1 + 1 = 2.
            if (this.szCBuf[((int) count) - 1] != 0)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int num2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szCBuf) + 1;
            if (count != num2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            errorType = srcBuf.readInt32(ref this.iNSceneID);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The scene name goes through the same bounds, limit (64) and terminator checks; num2
            // is reused for its expected length.
            uint num3 = 0;
            errorType = srcBuf.readUInt32(ref num3);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            if (num3 > srcBuf.getLeftSize())
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if (num3 > this.szCSceneName.GetLength(0))
            {
                if (num3 <= ZalnoMex.TCMD_NOTIFY_SCENE_INFO.LENGTH_szCSceneName)
                {
                    this.szCSceneName = new byte[num3];
                }
                else
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (1 > num3)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            errorType = srcBuf.readCString(ref this.szCSceneName, (int) num3);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            if (this.szCSceneName[((int) num3) - 1] != 0)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            num2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szCSceneName) + 1;
            if (num3 != num2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            errorType = srcBuf.readInt32(ref this.iNCloseClientType);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNRcmdInter);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt16(ref this.nTLVNum);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is reallocated only when it is shorter than nTLVNum. Otherwise it is
            // reused, and slots at or beyond nTLVNum keep their previous contents.
            if (this.astTLVInfo.Length < this.nTLVNum)
            {
                this.astTLVInfo = new ZalnoMex.TSOTLVUNIT[this.nTLVNum];
                for (int i = 0; i < this.nTLVNum; i++)
                {
                    this.astTLVInfo[i] = new ZalnoMex.TSOTLVUNIT();
                }
            }
            for (int j = 0; j < this.nTLVNum; j++)
            {
                errorType = this.astTLVInfo[j].unpack(ref srcBuf, cutVer);
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return errorType;
        }

        /// <summary>
        /// Reads a fixed-size layout: no length prefixes, full-size string blocks and all 16 list
        /// entries. Endian conversion is switched off first.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (ZalnoMex.TCMD_NOTIFY_SCENE_INFO.CURRVERSION < cutVer))
            {
                cutVer = ZalnoMex.TCMD_NOTIFY_SCENE_INFO.CURRVERSION;
            }
            if (ZalnoMex.TCMD_NOTIFY_SCENE_INFO.BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = srcBuf.readInt32(ref this.iNID);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // szCBuf is replaced with a full 128-byte array when it is shorter, then 128 bytes are
            // read into it as they are, with no length prefix or terminator check.
            int num = 0x80;
            if (this.szCBuf.GetLength(0) < num)
            {
                this.szCBuf = new byte[ZalnoMex.TCMD_NOTIFY_SCENE_INFO.LENGTH_szCBuf];
            }
            errorType = srcBuf.readCString(ref this.szCBuf, num);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNSceneID);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // The same fixed-block read is used for the scene name, at 64 bytes.
            int num2 = 0x40;
            if (this.szCSceneName.GetLength(0) < num2)
            {
                this.szCSceneName = new byte[ZalnoMex.TCMD_NOTIFY_SCENE_INFO.LENGTH_szCSceneName];
            }
            errorType = srcBuf.readCString(ref this.szCSceneName, num2);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNCloseClientType);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt32(ref this.iNRcmdInter);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = srcBuf.readInt16(ref this.nTLVNum);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // nTLVNum is read but not range-checked here. The code makes sure 16 slots exist and
            // loads all of them, so the input must always carry 16 entries.
            if (this.astTLVInfo.Length < 0x10)
            {
                this.astTLVInfo = new ZalnoMex.TSOTLVUNIT[0x10];
                for (int i = 0; i < 0x10; i++)
                {
                    this.astTLVInfo[i] = new ZalnoMex.TSOTLVUNIT();
                }
            }
            for (int j = 0; j < 0x10; j++)
            {
                errorType = this.astTLVInfo[j].load(ref srcBuf, cutVer);
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// Copies out whatever text was produced, even when an error stops the output partway.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return errorType;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNID]", "{0:d}", new object[] { this.iNID });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // Strings are handed to printString as whole byte arrays, not just the part before the
            // terminator.
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szCBuf]", this.szCBuf);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNSceneID]", "{0:d}", new object[] { this.iNSceneID });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szCSceneName]", this.szCSceneName);
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNCloseClientType]", "{0:d}", new object[] { this.iNCloseClientType });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNRcmdInter]", "{0:d}", new object[] { this.iNRcmdInter });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[] { this.nTLVNum });
            if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return errorType;
            }
            // These range checks run only after nTLVNum has already been printed. Entries are
            // printed only below nTLVNum, and null slots are skipped.
            if (0 > this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (0x10 < this.nTLVNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < this.nTLVNum; i++)
            {
                if (this.astTLVInfo[i] != null)
                {
                    errorType = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
                    if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    // A negative indent is passed to the child unchanged; otherwise the child
                    // prints one level deeper, so indent 0 becomes 1.
                    if (0 > indent)
                    {
                        errorType = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
                    }
                    else
                    {
                        errorType = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
                    }
                    if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
            }
            return errorType;
        }

        /// <summary>
        /// Zeros the integer fields and nTLVNum and re-initialises all 16 list slots whatever
        /// nTLVNum was; szCBuf and szCSceneName keep their contents. It expects at least 16
        /// non-null slots.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            this.iNID = 0;
            this.iNSceneID = 0;
            this.iNCloseClientType = 0;
            this.iNRcmdInter = 0;
            this.nTLVNum = 0;
            for (int i = 0; i < 0x10; i++)
            {
                errorType = this.astTLVInfo[i].construct();
                if (errorType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// Returns a fixed constant that does not depend on the current field or string contents.
        /// </summary>
        public uint getMaxNetSize()
        {
            return 0x28C1A;
        }

        /// <summary>
        /// Checks the array and delegates; the delegate never yields a size, so the result is a
        /// buffer-parameter error or TDR_ERR_HAVE_NOT_SET_SIZEINFO.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
        {
            if (buffer.GetLength(0) == 0)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType errorType = this.getSizeInfo(srcBuf, ref sizeInfo);
            return errorType;
        }

        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        /// <summary>
        /// Zero-terminated bytes: pack accepts up to 127 bytes before the terminator, and unpack
        /// may swap in an array sized exactly to the received length.
        /// </summary>
        public byte[] szCBuf;
        /// <summary>
        /// The largest length prefix unpack accepts for szCBuf, and the array size load allocates
        /// when the current array is too short.
        /// </summary>
        public static readonly uint LENGTH_szCBuf = 0x80;
        public byte[] szCSceneName;
        /// <summary>
        /// The largest length prefix unpack accepts for szCSceneName, and the array size load
        /// allocates for it.
        /// </summary>
        public static readonly uint LENGTH_szCSceneName = 0x40;
        /// <summary>
        /// Count of leading astTLVInfo entries that pack, unpack and visualize handle; they accept
        /// only 0 to 16.
        /// </summary>
        public short nTLVNum;
        public ZalnoMex.TSOTLVUNIT[] astTLVInfo;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Allocates both string arrays at their maximum sizes and fills all 16 list slots, which
        /// construct, load and pack index without null checks.
        /// </summary>
        public TCMD_NOTIFY_SCENE_INFO()
        {
            this.szCBuf = new byte[0x80];
            this.szCSceneName = new byte[0x40];
            this.astTLVInfo = new ZalnoMex.TSOTLVUNIT[0x10];
            for (int i = 0; i < 0x10; i++)
            {
                this.astTLVInfo[i] = new ZalnoMex.TSOTLVUNIT();
            }
        }
    }
}
