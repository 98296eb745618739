/// <summary>
/// What a match ticket of the series list is paid in: diamonds, a ticket item, or beans.
/// </summary>
public enum TEMatch
{
    TE_MATCH_TICKET_TYPE_ZUAN = 0,
    TE_MATCH_TICKET_TYPE_TICKET = 1,
    TE_MATCH_TICKET_TYPE_YUANBAO = 2,
}
