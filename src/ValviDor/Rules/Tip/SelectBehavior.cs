namespace ValviDor.Rules.Tip
{
    /// <summary>
    /// What a tap does to one card of the hand: leave it, select it or unselect it.
    /// </summary>
    public enum SelectBehavior
    {
        None,
        Select,
        Unselect
    }
}
