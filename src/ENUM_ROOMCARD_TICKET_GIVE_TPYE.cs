/// <summary>
/// No member is 0, so a default or zero-filled value matches neither kind.
/// </summary>
public enum ENUM_ROOMCARD_TICKET_GIVE_TPYE
{
    GIVE_ROOMCARD = 1,  //开房卡
    GIVE_TICKET = 2, //开入场券
}
