// Replacement for the TDR runtime's read buffer (vendor library, not shipped with the scripts).
// Reads net byte order (big-endian) unless disableEndian() switched it to host order for load();
// a read past the end gives TDR_ERR_SHORT_BUF_FOR_READ and leaves the cursor where it was.
using System;
using System.Buffers.Binary;

namespace tsf4g_tdr_csharp
{
	public class TdrReadBuf
	{
		private byte[] beginPtr;
		private int position;
		private int length;
		private bool isNetEndian = true;

		public TdrReadBuf(ref byte[] buf, int size)
		{
			beginPtr = buf;
			position = 0;
			length = size;
		}

		public void disableEndian() { isNetEndian = false; }

		public int getUsedSize() { return position; }

		public int getLeftSize() { return length - position; }

		public byte[] getBeginPtr() { return beginPtr; }

		public TdrError.ErrorType MoveForward(int n)
		{
			if (n < 0 || n > getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			position += n;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		private bool has(int pos, int n) { return pos >= 0 && pos + n <= length; }

		public TdrError.ErrorType readInt8(ref sbyte v)
		{
			byte b = 0;
			TdrError.ErrorType ret = readUInt8(ref b);
			v = (sbyte)b;
			return ret;
		}

		public TdrError.ErrorType readUInt8(ref byte v)
		{
			if (!has(position, 1)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			v = beginPtr[position++];
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType readInt16(ref short v)
		{
			ushort u = 0;
			TdrError.ErrorType ret = readUInt16(ref u);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) v = (short)u;
			return ret;
		}

		public TdrError.ErrorType readUInt16(ref ushort v)
		{
			TdrError.ErrorType ret = readUInt16(ref v, position);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) position += 2;
			return ret;
		}

		public TdrError.ErrorType readUInt16(ref ushort v, int pos)
		{
			if (!has(pos, 2)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			ReadOnlySpan<byte> s = beginPtr.AsSpan(pos);
			v = isNetEndian ? BinaryPrimitives.ReadUInt16BigEndian(s) : BinaryPrimitives.ReadUInt16LittleEndian(s);
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType readInt32(ref int v)
		{
			uint u = 0;
			TdrError.ErrorType ret = readUInt32(ref u);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) v = (int)u;
			return ret;
		}

		public TdrError.ErrorType readUInt32(ref uint v)
		{
			if (!has(position, 4)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			ReadOnlySpan<byte> s = beginPtr.AsSpan(position);
			v = isNetEndian ? BinaryPrimitives.ReadUInt32BigEndian(s) : BinaryPrimitives.ReadUInt32LittleEndian(s);
			position += 4;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType readInt64(ref long v)
		{
			if (!has(position, 8)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			ReadOnlySpan<byte> s = beginPtr.AsSpan(position);
			v = isNetEndian ? BinaryPrimitives.ReadInt64BigEndian(s) : BinaryPrimitives.ReadInt64LittleEndian(s);
			position += 8;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType readCString(ref byte[] dst, int count)
		{
			if (count < 0 || dst == null || dst.Length < count) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			if (!has(position, count)) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			Array.Copy(beginPtr, position, dst, 0, count);
			position += count;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}
