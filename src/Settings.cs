using ValviDor.Model;

/// <summary>
/// Table settings read while playing.
/// </summary>
public static class Settings
{
    /// <summary>
    /// While trust (auto-play) is on, the table gives no play assistance (hints, kill tips).
    /// </summary>
    public static bool IsTuoguanWithoutAssist()
    {
        return PlaySceneData.Instance != null && PlaySceneData.Instance.IsTrust();
    }
}
