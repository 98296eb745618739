/*
 * Five-byte unpadded request of an int cmdId and a one-byte bool.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgReset
    {
        public int cmdId;

        /// <summary>
        /// I1 marshals the bool as a single byte, where default struct marshaling would use a
        /// four-byte value.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        public bool bPlatformLogout;
    }
}
