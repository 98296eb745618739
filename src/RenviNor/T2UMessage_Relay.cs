/*
 * Declares one-byte-packed message structs so the marshaler can copy them to and from unmanaged
 * memory byte for byte, with each field sitting directly after the previous one.
 */
using System.Runtime.InteropServices;

namespace RenviNor {
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct T2UMsgDonnerInfo {
		public uint uin;
		public int canGive;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct T2UIsGivenDonner {
		public short result;
		public int leftNum;
		public int maxNum;
		public int nodeNum;

		/// <summary>
		/// Marshaled as 60 inline entries of 8 bytes each, so the array takes 480 bytes right after
		/// the 14-byte header.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
		public T2UMsgDonnerInfo[] donnerInfo;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct T2UMsgEnterRoom {
		public int dwResultID;
		public uint dwRecommendSceneID;
		public short nRoomID;
		public short shResultSvrID;
		public int iRoomTableNum;
		public int iRoomPlayerNum;
		public int iRoomTicket;
		public int iPlayerID;
		public int iTriggerPresentBeans;
		
		/// <summary>
		/// I1 makes the bool one byte instead of the default four-byte form.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool isInGame;
	}
	
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct T2UMsgDailyMissionInfo {
		public short resultID;
		public short missionStatus;
		public int day;
	}
	
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct T2UMsgDownloadConfigFinished {
		public uint shStuffID;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct T2UMsgChangeMoney
	{
		public int playerId;
		public short tableId;
		public short seatId;
		public short moneyChgReason;
		/// <summary>
		/// With Pack=1 this long starts at offset 10, with no alignment padding in front of it.
		/// </summary>
		public long moneyChangeValue;
		public long moneyCurValue;		
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct T2UMsgDownloadConfig
	{
		public ushort shStuffID;

		/// <summary>
		/// Marshaled as a 128-byte inline buffer after the 2-byte id, for 130 bytes in total.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=128)]
		public byte[] szFileName;
	}

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct T2UMsgFeedbackResult {
		/// <summary>
		/// One byte, as in T2UMsgEnterRoom.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bSuccess;
	}

	public struct T2UMsgFMailMsg {
		public int MsgID;
		public int MsgType;
		public int MsgState;

		public string Sketch;
		public string SketchURL;
		public string Uin;
		public string NickName;
		public string NickNameURL;
		public string MsgContext;
		public string MsgContextURL;
		public string Time;
		public string Button;
		public string ButtonURL;
	}
}
