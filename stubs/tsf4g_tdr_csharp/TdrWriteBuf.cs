// Replacement for the TDR runtime's write buffer (vendor library, not shipped with the scripts).
// Writes into the caller's array in net byte order (big-endian); the positional forms back-patch
// an earlier offset without moving the cursor.
using System;
using System.Buffers.Binary;

namespace tsf4g_tdr_csharp
{
	public class TdrWriteBuf
	{
		private byte[] beginPtr;
		private int position;
		private int length;

		public TdrWriteBuf(ref byte[] buf, int size)
		{
			beginPtr = buf;
			position = 0;
			length = size;
		}

		public int getUsedSize() { return position; }

		public byte[] getBeginPtr() { return beginPtr; }

		private bool fits(int pos, int n) { return pos >= 0 && pos + n <= length; }

		public TdrError.ErrorType reserve(int n)
		{
			if (!fits(position, n)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			position += n;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType writeInt8(sbyte v) { return writeUInt8((byte)v); }

		public TdrError.ErrorType writeUInt8(byte v)
		{
			if (!fits(position, 1)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			beginPtr[position++] = v;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType writeInt16(short v) { return writeUInt16((ushort)v); }

		public TdrError.ErrorType writeUInt16(ushort v)
		{
			TdrError.ErrorType ret = writeUInt16(v, position);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) position += 2;
			return ret;
		}

		public TdrError.ErrorType writeUInt16(ushort v, int pos)
		{
			if (!fits(pos, 2)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			BinaryPrimitives.WriteUInt16BigEndian(beginPtr.AsSpan(pos), v);
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType writeInt32(int v) { return writeUInt32((uint)v); }

		public TdrError.ErrorType writeUInt32(uint v)
		{
			TdrError.ErrorType ret = writeUInt32(v, position);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) position += 4;
			return ret;
		}

		public TdrError.ErrorType writeUInt32(uint v, int pos)
		{
			if (!fits(pos, 4)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			BinaryPrimitives.WriteUInt32BigEndian(beginPtr.AsSpan(pos), v);
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType writeInt64(long v)
		{
			if (!fits(position, 8)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			BinaryPrimitives.WriteInt64BigEndian(beginPtr.AsSpan(position), v);
			position += 8;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType writeCString(byte[] src, int count)
		{
			if (count < 0 || src == null || src.Length < count) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			if (!fits(position, count)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			Array.Copy(src, 0, beginPtr, position, count);
			position += count;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}
