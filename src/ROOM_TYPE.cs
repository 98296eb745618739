/// <summary>
/// Values are explicit and contiguous from 0 to 7.
/// </summary>
public enum ROOM_TYPE
{
    NORMAL = 0,				//普通游戏
	FRIEND_ROOM = 1,		//好友房
	CHALLENGE_MATCH = 2,	//血战天成赛
	OLYMPIC_MATCH = 3,		//周周赛
	FINE_FRIEND = 4,		//优选好友房
	TST_ROOM = 5,			//天天赛
    BREAKTHROUGH_MATCH = 6, //突破赛
    SPEED_MATCH = 7,		//极速赛
    OLYMPIC = OLYMPIC_MATCH,
    TST = TST_ROOM,
};
