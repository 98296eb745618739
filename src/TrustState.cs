/// <summary>
/// Trust (auto-play) off or on, as the trust request carries it (cast to sbyte).
/// </summary>
public enum TrustState
{
    TRUST_OFF = 0,
    TRUST_ON = 1,
}
