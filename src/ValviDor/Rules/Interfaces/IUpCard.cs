namespace ValviDor.Rules.Interfaces
{
    /// <summary>
    /// A card as the hand shows it: printed shape and number, and whether it is selected.
    /// </summary>
    public interface IUpCard
    {
        byte m_Shape { get; set; }
        byte m_Number { get; set; }
        bool bSelect { get; set; }
    }
}
