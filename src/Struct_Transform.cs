/*
 * Converts between marshalable structs and raw byte arrays. Each conversion copies through a
 * temporary unmanaged buffer sized by Marshal.SizeOf, and frees that buffer once the copy is done.
 */
using System;
using System.Runtime.InteropServices;

public class Struct_Transform
{
	public static byte[] StructToBytes(object structObj)
	{
		int num = Marshal.SizeOf(structObj);
		byte[] array = new byte[num];
		IntPtr intPtr = Marshal.AllocHGlobal(num);
		// The buffer is freshly allocated and holds no earlier structure, so there is nothing to
		// release first; hence false.
		Marshal.StructureToPtr(structObj, intPtr, false);
		Marshal.Copy(intPtr, array, 0, num);
		Marshal.FreeHGlobal(intPtr);
		return array;
	}

	public static object BytesToStruct(byte[] bytes, Type strType)
	{
		int num = Marshal.SizeOf(strType);
		// A shorter array yields null. A longer one is accepted, and only its leading bytes are
		// read.
		if (num > bytes.Length)
		{
			return null;
		}
		IntPtr intPtr = Marshal.AllocHGlobal(num);
		Marshal.Copy(bytes, 0, intPtr, num);
		object result = Marshal.PtrToStructure(intPtr, strType);
		Marshal.FreeHGlobal(intPtr);
		return result;
	}

	public static StructType ConverBytesToStructure<StructType>(byte[] bytesBuffer)
	{
		// Unlike BytesToStruct, the generic form demands an exact length match and throws
		// ArgumentException on any difference.
		if (bytesBuffer.Length != Marshal.SizeOf(typeof(StructType)))
		{
			throw new ArgumentException("bytesBuffer参数和structObject参数字节长度不一致。");
		}
		IntPtr intPtr = Marshal.AllocHGlobal(bytesBuffer.Length);
		// Copies the array into the buffer one byte at a time.
		for (int i = 0; i < bytesBuffer.Length; i++)
		{
			Marshal.WriteByte(intPtr, i, bytesBuffer[i]);
		}
		StructType result = (StructType)(Marshal.PtrToStructure(intPtr, typeof(StructType)));
		Marshal.FreeHGlobal(intPtr);
		return result;
	}
}
