
/// <summary>
/// Player configuration keys; both scene skin slots are numbered 1 and 2.
/// </summary>
public enum ManipulatePlayerConfigType
{
    UsingSceneSkin      = 1,
    UsingSceneSkin2     = 2,
}
