/*
 * Provides protobuf-net serializers for unsigned 16-, 32- and 64-bit integers, plus a decorator
 * for Uri. Each integer serializer reads and writes a boxed value directly through ProtoReader and
 * ProtoWriter. It returns the value it reads and never needs the old one. The Uri decorator wraps
 * another serializer and converts each Uri to and from its absolute string form.
 */
using System;
using ProtoBuf.Serializers;
using ProtoBuf.Meta;
namespace ProtoBuf.Serializers
{
    internal class UInt16Serializer : IProtoSerializer
    {
        /// <summary>
        /// The model argument is not kept.
        /// </summary>
        public UInt16Serializer(ProtoBuf.Meta.TypeModel model) { }
        private static readonly System.Type expectedType = typeof(System.UInt16);
                
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public virtual System.Type ExpectedType { get { return expectedType; } }

        public virtual object Read(object value, ProtoBuf.ProtoReader source)
        {
            return source.ReadUInt16();
        }

        public virtual void Write(object value, ProtoBuf.ProtoWriter dest)
        {
            // The cast unboxes, so value must be a boxed UInt16; a boxed int throws
            // InvalidCastException.
            ProtoWriter.WriteUInt16((System.UInt16)value, dest);
        }
    }
    internal sealed class UInt32Serializer : IProtoSerializer
    {
        public UInt32Serializer(ProtoBuf.Meta.TypeModel model) { }
        private static readonly System.Type expectedType = typeof(System.UInt32);


        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public System.Type ExpectedType { get { return expectedType; } }

        public object Read(object value, ProtoBuf.ProtoReader source)
        {
            return source.ReadUInt32();
        }

        public void Write(object value, ProtoBuf.ProtoWriter dest)
        {
            // As above, value must be a boxed UInt32 exactly.
            ProtoWriter.WriteUInt32((System.UInt32)value, dest);
        }
    }
    internal sealed class UInt64Serializer : IProtoSerializer
    {
        public UInt64Serializer(ProtoBuf.Meta.TypeModel model) { }
        private static readonly System.Type expectedType = typeof(System.UInt64);

        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public System.Type ExpectedType { get { return expectedType; } }

        public object Read(object value, ProtoBuf.ProtoReader source)
        {
            return source.ReadUInt64();
        }

        public void Write(object value, ProtoBuf.ProtoWriter dest)
        {
            ProtoWriter.WriteUInt64((System.UInt64)value, dest);
        }
    }
    internal sealed class UriDecorator : ProtoDecoratorBase
    {
        /// <summary>
        /// The tail serializer handles the string that carries the URI.
        /// </summary>
        public UriDecorator(TypeModel model, IProtoSerializer tail)
            : base(tail) { }
        private static readonly System.Type expectedType = typeof(System.Uri);
        public override System.Type ExpectedType { get { return expectedType; } }
        public override bool RequiresOldValue { get { return false; } }
        public override bool ReturnsValue { get { return true; } }

        public override void Write(object value, ProtoWriter dest)
        {
            // A relative Uri has no AbsoluteUri, so this line throws for it.
            Tail.Write(((System.Uri)value).AbsoluteUri, dest);
        }

        public override object Read(object value, ProtoReader source)
        {
            string s = (string)Tail.Read(null, source);
            // An empty string reads back as null; any other text must parse as an absolute URI, or
            // the Uri constructor throws.
            return s.Length == 0 ? null : new System.Uri(s);
        }
    }
}
