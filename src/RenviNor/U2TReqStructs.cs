/*
 * Declares fixed-layout structs for the platform's interop marshaller to convert to and from
 * unmanaged memory, with arrays embedded inline at fixed capacities. Each array sits beside a
 * separate count or length field, and nothing here ties the two together, so callers must keep
 * them consistent.
 */
using System.Runtime.InteropServices;
namespace RenviNor
{
	/// <summary>
	/// Pack = 1 removes all padding, so sizes are plain sums: this struct is 4+4+2+128 = 138 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct U2TReqCallComeBack
	{
		public int nCmdID;

		public uint dwFriendUin;

		public short nicknameLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] nickname;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct U2TReqCallComeBackStatus
	{
		public int nCmdID;

		public uint dwUin;

		public short nFriendNum;

		/// <summary>
		/// This embeds 256 uints inline, which is 1024 bytes, regardless of the value in
		/// nFriendNum.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public uint[] FriendUin;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct U2TReqChangeTable
	{
		public int cmdId;

		public int nFlag;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct U2TReqRelationRankExtInfo
	{
		public int nCmdID;

		public short nUserNum;

		/// <summary>
		/// Each U2TUserInfo is 4+4+4+2+128 = 142 bytes, so this array alone takes 100 × 142 = 14200
		/// bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
		public U2TUserInfo[] astUserInfo;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct U2TReqRollText
	{
		public int cmdId;

		public int nSeriesId;

		public int nGameId;

		public int nMatchId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct U2TUserInfo
	{
		public uint dwUin;

		public int iAccountType;

		public int iClientType;

		public short nOpenIDLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] szOpenID;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct UsrDateBaseInfo_def
	{
		/// <summary>
		/// Every field is private, so code outside the struct cannot set or read them directly. The
		/// packed size is 4×4+2+92 = 110 bytes.
		/// </summary>
		private uint dwUin;

		private int iGameID;

		private int iAccountType;

		private int iPlatID;

		private short nOpenIDLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 92)]
		private byte[] szOpenID;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct nLocationInfo
	{
		/// <summary>
		/// The packed size is 500 bytes: 4, plus seven 2-byte lengths each with 64 bytes, plus 2+32
		/// for the last pair.
		/// </summary>
		public uint dwCityCode;

		public ushort wNationLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szNation;

		public ushort wProvinceLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szProvince;

		public ushort wCityLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szCity;

		public ushort wDistrictLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szDistrict;

		public ushort wTownLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szTown;

		public ushort wVillageLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szVillage;

		public ushort wStreetLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szStreet;

		public ushort wStreetNumLen;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] szStreetNum;
	}
}
