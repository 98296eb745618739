/*
 * Packed 538-byte record: a 22-byte szabyIdent buffer, then two 256-byte buffers, each preceded by
 * its own short length field.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgFriendPlayerExData
    {
        /// <summary>
        /// Marshaling out throws if this managed array is shorter than its SizeConst of 22.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public byte[] szabyIdent;

        public short shNickLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szNick;

        public short shAlbumUrlLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szAlbumUrl;
    }
}
