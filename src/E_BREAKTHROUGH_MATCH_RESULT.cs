/// <summary>
/// The outcome of a breakthrough match; PASS means all its levels were cleared.
/// </summary>
public enum E_BREAKTHROUGH_MATCH_RESULT
{
    PASS = 3,
}
