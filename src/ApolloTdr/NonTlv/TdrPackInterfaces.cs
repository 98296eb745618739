/*
 * Pack and unpack share one signature: buffer, size, bytes used, cut version.
 */
namespace ApolloTdr.NonTlv
{
    public interface IPackable
    {
        TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer);
    }

    public interface IUnpackable
    {
        TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer);
    }
}
