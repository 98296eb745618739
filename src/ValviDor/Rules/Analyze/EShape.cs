namespace ValviDor.Rules.Analyze
{
    /// <summary>
    /// The trump shape as the table keeps it (PlaySceneData.m_OrderShape): HB when no shape is
    /// trump and only the jokers and the trump point make the trump group.
    /// </summary>
    public static class EShape
    {
        public const int HB = 0;
    }
}
