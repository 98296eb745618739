/// <summary>
/// Keys of the scene skins: the PlayerPrefs key of the skin in use ("uin&amp;skinID&amp;sprite&amp;url",
/// as LocalStorage writes it) and the id of the default skin.
/// </summary>
public static class SkinBrowser
{
    public const string _CurrentSceneSkinIDKey = "_CurrentSceneSkinID";
    public const int defaultSceneSkinID = 243040002;
}
