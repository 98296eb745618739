using System;
using System.Text;

/// <summary>
/// The friend room the player is in or invited to. ToString gives the "gd_" invite text carried by
/// the platform wake-up; FromString reads it back.
/// </summary>
public class FriendRoomInfoT
{
    public uint Uin;
    public uint SceneId;
    public ulong uRoomNo;
    public short SvrId;
    public string RoomId;
    public short RoomIdLength;
    public byte[] RoomKey;
    public short RoomKeyLength;

    private const string Prefix = "gd_";

    // gd_SceneId_RoomId_RoomIdLength_RoomKey(hex)_RoomKeyLength_Uin
    public override string ToString()
    {
        StringBuilder key = new StringBuilder();
        for (int i = 0; RoomKey != null && i < RoomKeyLength && i < RoomKey.Length; i++)
        {
            key.Append(RoomKey[i].ToString("x2"));
        }
        return Prefix + SceneId + "_" + RoomId + "_" + RoomIdLength + "_" + key + "_" + RoomKeyLength + "_" + Uin;
    }

    /// <summary>
    /// Null when str is not an invite text.
    /// </summary>
    public static FriendRoomInfoT FromString(string str)
    {
        if (str == null || !str.StartsWith(Prefix))
        {
            return null;
        }
        string[] parts = str.Substring(Prefix.Length).Split('_');
        if (parts.Length < 6)
        {
            return null;
        }
        try
        {
            FriendRoomInfoT info = new FriendRoomInfoT();
            info.SceneId = uint.Parse(parts[0]);
            info.RoomId = parts[1];
            info.RoomIdLength = short.Parse(parts[2]);
            info.RoomKeyLength = short.Parse(parts[4]);
            info.RoomKey = new byte[30];
            for (int i = 0; i < parts[3].Length / 2 && i < info.RoomKey.Length; i++)
            {
                info.RoomKey[i] = Convert.ToByte(parts[3].Substring(i * 2, 2), 16);
            }
            info.Uin = uint.Parse(parts[5]);
            return info;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
