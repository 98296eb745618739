namespace ValviDor.Logic.Otype
{
    /// <summary>
    /// Shape groups of a pattern: None is the trump group, which belongs to no plain shape, so a
    /// trump follow beats a plain-shape lead in Deal.Compare.
    /// </summary>
    public static class PatternShape
    {
        public const AShape None = AShape.TRUMP;
    }
}
