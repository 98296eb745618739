/// <summary>
/// Gives each state of a player in a challenge match an explicit numeric code, and no member uses
/// 1. Per its comment, NONE and the states after it are not placed in the ranking list sent to the
/// client. The states from 14 on come from the village elimination sort.
/// </summary>
enum ENMCHALLENGEPLAYERROUNDSTATUS
{
    EPRS_CHALLENGE_WAIT_ASSIGN = 0,
    EPRS_CHALLENGE_IN_PLAY = 2,
    EPRS_CHALLENGE_WAIT_TO_UPGRADE = 3,
    EPRS_CHALLENGE_UPGRADE = 4,
    EPRS_CHALLENGE_DIE_OUT = 5,
    EPRS_CHALLENGE_END_MATCH_AND_WAIT_RESULT = 6,//比赛结束，等待结果
    EPRS_CHALLENGE_END_MATCH_WITH_RESULT = 7,//比赛结束，有排名
    EPRS_CHALLENGE_WAIT_BUY_CURRENCY = 8,//等待自己重购
    EPRS_CHALLENGE_WAIT_OTHER_BUY_CURRENCY = 9,//等待别人重购
    EPRS_CHALLENGE_REACH_DIEOUT_NUM = 10,//达到淘汰条件（如小明参加的是固定淘汰场）
    EPRS_CHALLENGE_UPGRADE_FINIAL_GAME = 11,//晋级，但是此晋级以后不再打（如hu,小明参加的是固定淘汰场）
    EPRS_CHALLENGE_WAIT_PLAY=12,//等待轮到打牌
    /*以下是的状态，发送给客户端的排序候，不在排名列表中*/
    EPRS_CHALLENGE_NONE = 13,//未参赛
    /*以下是乡村淘汰排序时导入的状态，作用：玩家是乡村淘汰赛，自己已经淘汰了，手上有上家代他出的一手牌*/
    EPRS_CHALLENGE_WAIT_REBUY_POINT=14,
    EPRS_CHALLENGE_WAIT_ADDON_POINT=15,
    EPRS_CHALLENGE_WAIT_SWISS_SHIFT=16,
    EPRS_CHALLENGE_KICKED_NOT_ENOUGH_PLAYER=17,
    EPRS_CHALLENGE_WAIT_RESTORE_POINT=18,
}
