// Stand-in for the Apollo sign-in SDK's buffer types (vendor code, not available): the base of the
// SDK's data records and the reader and writer they use to cross to the native side, here a plain
// binary encoding. Also the record types that the SDK fragments in src/Apollo only name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Apollo
{
    public abstract class ApolloBufferBase
    {
        public abstract void WriteTo(ApolloBufferWriter writer);
        public abstract void ReadFrom(ApolloBufferReader reader);
    }

    public class ApolloBufferWriter
    {
        private readonly BinaryWriter writer;

        public ApolloBufferWriter(Stream stream)
        {
            writer = new BinaryWriter(stream, Encoding.UTF8);
        }

        public void Write(int value)
        {
            writer.Write(value);
        }

        public void Write(long value)
        {
            writer.Write(value);
        }

        public void Write(string value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value);
            }
        }

        public void Write(List<string> values)
        {
            Write(values == null ? -1 : values.Count);
            for (int i = 0; values != null && i < values.Count; i++)
            {
                Write(values[i]);
            }
        }

        public void Write<T>(List<T> values) where T : ApolloBufferBase
        {
            Write(values == null ? -1 : values.Count);
            for (int i = 0; values != null && i < values.Count; i++)
            {
                values[i].WriteTo(this);
            }
        }
    }

    public class ApolloBufferReader
    {
        private readonly BinaryReader reader;

        public ApolloBufferReader(Stream stream)
        {
            reader = new BinaryReader(stream, Encoding.UTF8);
        }

        public void Read(ref int value)
        {
            value = reader.ReadInt32();
        }

        public void Read(ref long value)
        {
            value = reader.ReadInt64();
        }

        public void Read<T>(ref T value) where T : struct, Enum
        {
            value = (T)Enum.ToObject(typeof(T), reader.ReadInt32());
        }

        public void Read(ref string value)
        {
            value = reader.ReadBoolean() ? reader.ReadString() : null;
        }

        public void Read(ref List<string> values)
        {
            int count = reader.ReadInt32();
            values = count < 0 ? null : new List<string>(count);
            for (int i = 0; i < count; i++)
            {
                string value = null;
                Read(ref value);
                values.Add(value);
            }
        }

        public void Read<T>(ref List<T> values) where T : ApolloBufferBase, new()
        {
            int count = reader.ReadInt32();
            values = count < 0 ? null : new List<T>(count);
            for (int i = 0; i < count; i++)
            {
                T value = new T();
                value.ReadFrom(this);
                values.Add(value);
            }
        }
    }

    // The SDK's key=value strings carry their separators escaped; this undoes the escaping.
    public static class ApolloStringParser
    {
        public static string ReplaceApolloString(string src)
        {
            return Uri.UnescapeDataString(src);
        }
    }

    public class ApolloGroupResult
    {
    }

    public class ApolloLocation
    {
    }

    public class PufferConfig
    {
    }
}
