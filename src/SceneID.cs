/// <summary>
/// Scene ids the client sets itself; the tutorial's scene is not one of the configured rooms.
/// </summary>
public enum SceneID
{
    SceneIdTutorial = 9243,
}
