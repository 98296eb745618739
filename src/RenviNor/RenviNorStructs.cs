/*
 * Fixed-layout message records for native interop. Each record starts with a 4-byte cmdId, and
 * Pack = 1 removes all padding, so each field's offset is the sum of the sizes before it.
 * Text-like fields are inline fixed-size byte arrays, not pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgSetAppInfo
    {
        public Int32 cmdId;
        /// <summary>
        /// ByValArray copies SizeConst bytes inline into the native record. An array shorter than
        /// 128 can't be marshaled, so allocate the full length and pad it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] platform; //长度128
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] version; //长度128
    }

    /// <summary>
    /// 设置登陆信息。非必要时不允许调用
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgSetLoginInfo
    {
        /// <summary>
        /// With Pack = 1 this record marshals to 1710 bytes: 42 bytes of scalars and appId, plus
        /// 129+1025+129+129+256 for the remaining arrays.
        /// </summary>
        public Int32 cmdId;
        public SByte loginType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] appId; //长度32
        public Int32 channelId;
        /// <summary>
        /// I1 marshals the bool as one byte instead of the default 4-byte BOOL, which puts openId
        /// at offset 42 (4+1+32+4+1).
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public Boolean fromGameCenter;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] openId; //长度129
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1025)]
        public byte[] accessToken; //长度1025
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] pf; //长度129
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] pfKey; //长度129
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] qqPayToken; //长度256
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgSetGameId
    {
        /// <summary>
        /// Packed, this record is 6 bytes: 4 for cmdId and 2 for gameId, with no trailing padding.
        /// </summary>
        public Int32 cmdId;
        public Int16 gameId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgSendFeedback
    {
        public Int32 cmdId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1200)]
        public byte[] content;
        public Int32 fid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] ipAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] deviceInfo;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TRequestCgi
    {
        public Int32 cmdId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] url;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public byte[] body;
        /// <summary>
        /// bodyLength sits after the full 2048-byte body, at offset 3076 (4+1024+2048).
        /// </summary>
        public Int32 bodyLength;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TRequestCgiGiveDonner
    {
        public Int32 cmdId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] url;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] Uin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] RevUin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] NickName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] Sketch;
    }
}
