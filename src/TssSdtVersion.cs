// SDT SDK版本信息
internal class TssSdtVersion
{
    private const string cs_sdt_version = "C# SDT ver: 1.8.5(2015/05/13)";
    public TssSdtVersion() { }
    /// <summary>
    /// Returns the fixed version text from the constant, identical on every call.
    /// </summary>
    public static string GetSdtVersion() { return cs_sdt_version; }
}
