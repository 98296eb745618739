/// <summary>
/// Kinds of items in the store config and the bag. NotSpecified (0) means not resolved yet.
/// </summary>
public static class Item
{
    public enum Type
    {
        NotSpecified = 0,
        Bean,
        Diamond,
        Gift,
        RemanberCard,
        DoubleCard,
        Ticket,
        ExchangeTicket,
        SceneSkin,
        Other,
    }
}
