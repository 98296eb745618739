/// <summary>
/// The kind of round a match room plays, as the match session reply carries it in iRoundType.
/// </summary>
public enum ENMROOMROUNDTYPE
{
    ENM_ROOM_ROUNDTYPE_GROUP = 0,
    ENM_ROOM_ROUNDTYPE_PROMOTION = 1,
    ENM_ROOM_ROUNDTYPE_FINAL = 2,
}
