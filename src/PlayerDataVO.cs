/// <summary>
/// One player at the table as PlayerDataMgr keeps it: the server's user-enter or user-list record
/// with its server seat (seatId) and its local seat (localSeatId, 1 is the local player).
/// </summary>
public class PlayerDataVO
{
    public enum AddUserInfoType
    {
        USER_ENTER,
        USER_LIST,
    }

    public int playerId;
    public uint playerUin;
    public short playerStatus;
    public short tableId;
    public short seatId;
    public string nickString;
    public byte genderbyte;
    public string avatarUrl;
    public long money;
    public bool isvip;
    public bool issvip;
    public uint nAccountType;
    public int nClientType;
    // A record not filled yet is the player's own (PlayerMe, which a friend room's table reads
    // before the user list comes).
    public int localSeatId = 1;
    public long score;
    public AddUserInfoType addUserInfoType;
    public string openIdString;
}
