/// <summary>
/// The update element of IOSPrivateConfig. No script reads its content.
/// </summary>
public class UpdateConfig
{
}
