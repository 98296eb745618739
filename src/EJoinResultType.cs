/// <summary>
/// Result of a friend-room lookup by its number (CRspQueryDateByID.nResultID).
/// </summary>
public enum EJoinResultType
{
    ejoinResult_success = 0,
}
