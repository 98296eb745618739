/*
 * Contract for packing into and unpacking from a byte array of a given size, reporting the bytes
 * used through usedSize.
 */
using System;

namespace tsf4g_tdr_csharp
{
	public interface IPackable
	{
		TdrError.ErrorType pack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer);
		UInt32 getMaxNetSize();
	}

	public interface IUnpackable
	{
		TdrError.ErrorType unpack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer);
	}
}
