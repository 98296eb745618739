/*
 * Names the game's countdown phases, and pairs each with a value in a second enum whose member
 * names match, such as PLAY_CARD_TIME with 15.
 */
using UnityEngine;

public enum GamingTimerType
{
    GamingTimerType_None = 0,

    WAIT_FIND_USER_TIME,
    TIMER_BEGIN,
    GAIN_BANKER_TIME,
    PLAY_CARD_TIME,
    PLAY_CARD_TIME_HINTTOUT,

    KOUDI_TIME,         //扣底时间
    CHAODIPI_TIME,//剩余抄底时间

}

public enum GamingTimerTypeValue
{
    WAIT_FIND_USER_TIME_Value = 30,
    TIMER_BEGIN_Value = 0,
    GAIN_BANKER_TIME_Value = 9,
    PLAY_CARD_TIME_Value = 15,
    PLAY_CARD_TIME_HINTTOUT_Value = 10,

    KOUDI_TIME_Value = 30,         //扣底时间
    CHAODIPI_TIME_Value = 7,//剩余抄底时间
}
