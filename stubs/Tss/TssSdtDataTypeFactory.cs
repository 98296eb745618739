// Stand-in for the TSS anti-cheat SDK's value-masking factory (vendor code, not available): the
// ring size, random start index and XOR keys the TssSdt* types mask their values with, and the
// masking of floating-point values through their bit patterns.
using System;

public static class TssSdtDataTypeFactory
{
    private const int ValueArraySize = 3;
    private static readonly Random random = new Random();

    public static int GetValueArraySize()
    {
        return ValueArraySize;
    }

    public static int GetRandomValueIndex()
    {
        return random.Next(0, int.MaxValue);
    }

    public static byte GetByteXORKey()
    {
        return (byte)random.Next(1, 256);
    }

    public static short GetShortXORKey()
    {
        return (short)random.Next(1, 0x8000);
    }

    public static ushort GetUshortXORKey()
    {
        return (ushort)random.Next(1, 0x10000);
    }

    public static int GetIntXORKey()
    {
        return random.Next(1, int.MaxValue);
    }

    public static uint GetUintXORKey()
    {
        return (uint)random.Next(1, int.MaxValue);
    }

    public static long GetLongXORKey()
    {
        return random.NextInt64(1, long.MaxValue);
    }

    public static ulong GetUlongXORKey()
    {
        return (ulong)random.NextInt64(1, long.MaxValue);
    }

    public static ulong GetDoubleEncValue(double v, byte key)
    {
        return (ulong)BitConverter.DoubleToInt64Bits(v) ^ Spread(key, 8);
    }

    public static double GetDoubleDecValue(ulong v, byte key)
    {
        return BitConverter.Int64BitsToDouble((long)(v ^ Spread(key, 8)));
    }

    public static uint GetFloatEncValue(float v, byte key)
    {
        return BitConverter.SingleToUInt32Bits(v) ^ (uint)Spread(key, 4);
    }

    public static float GetFloatDecValue(uint v, byte key)
    {
        return BitConverter.UInt32BitsToSingle(v ^ (uint)Spread(key, 4));
    }

    // The one-byte key repeated over every byte of the value.
    private static ulong Spread(byte key, int bytes)
    {
        ulong mask = 0;
        for (int i = 0; i < bytes; i++)
        {
            mask = (mask << 8) | key;
        }
        return mask;
    }
}
