using Xunit;

public class SocialTests
{
    // The invite text a friend room travels in (the platform wake-up) gives back the same room.
    [Fact]
    public void FriendRoomInviteTextGivesBackTheRoom()
    {
        FriendRoomInfoT room = new FriendRoomInfoT { Uin = 20001, SceneId = 19243, RoomId = "100001", RoomIdLength = 6, RoomKey = new byte[30], RoomKeyLength = 3 };
        room.RoomKey[0] = 0x0a;
        room.RoomKey[1] = 0xff;
        room.RoomKey[2] = 0x01;

        FriendRoomInfoT back = FriendRoomInfoT.FromString(room.ToString());

        Assert.Equal(room.Uin, back.Uin);
        Assert.Equal(room.SceneId, back.SceneId);
        Assert.Equal(room.RoomId, back.RoomId);
        Assert.Equal(room.RoomIdLength, back.RoomIdLength);
        Assert.Equal(room.RoomKeyLength, back.RoomKeyLength);
        Assert.Equal(room.RoomKey, back.RoomKey);
        Assert.Null(FriendRoomInfoT.FromString("http://example.invalid/?gd_1_2"));
    }
}
