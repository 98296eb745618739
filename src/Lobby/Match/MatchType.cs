namespace Lobby.Match
{
    /// <summary>
    /// Kinds of match. Common and Signup are other names of Olympic; Max stands for a type the
    /// config does not know.
    /// </summary>
    public enum MatchType
    {
        Olympic = 0,
        Common = 0,
        Signup = 0,
        Challenge = 1,
        Tst = 2,
        Breakthrough,
        Speed,
        Max,
    }
}
