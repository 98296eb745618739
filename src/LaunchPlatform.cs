/// <summary>
/// Launch source: None, or one of two named platforms.
/// </summary>
public enum LaunchPlatform
{
	None,
	QZone,
	QQGame
}
