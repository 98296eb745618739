/// <summary>
/// Returns the fixed C# SDK version string from GetSdkVersion.
/// </summary>
internal class TssSdkVersion
{
    private const string cs_sdk_version = "C# SDK ver:3.3.7.461620";

    public TssSdkVersion() { }

    public static string GetSdkVersion()
    {
        return cs_sdk_version;
    }
}
