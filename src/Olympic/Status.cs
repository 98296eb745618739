namespace Olympic
{
    /// <summary>
    /// The state of a series' current game, as the server numbers it.
    /// </summary>
    public enum Status
    {
        Init = 0,
        NotStarted,
        OpenForSignup,
        OpenForEnter,
        Running,
        End,
    }
}
