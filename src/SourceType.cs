/// <summary>
/// Where an exchange CGI request was started from.
/// </summary>
public enum SourceType
{
    EX_SOURCE_CLIENT_MAINBOARD = 1,
    EX_SOURCE_ACTIVITY_BTN = 2,
}
