/// <summary>
/// A player's stage in a challenge match, as the match session reply carries it in iPlayerStatus.
/// </summary>
public enum HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS
{
    EPSS_CHALLENGE_INIT = 0,
    EPSS_CHALLENGE_SIGN = 1,
    EPSS_CHALLENGE_FAIL = 2,
}
