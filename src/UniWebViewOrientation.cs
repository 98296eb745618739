/// <summary>
/// Web view orientation: 0 is portrait and 1 is landscape.
/// </summary>
public enum UniWebViewOrientation
{
    Portrait = 0,
    LandScape = 1,
}
