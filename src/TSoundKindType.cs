/// <summary>
/// The kinds of sound; each value indexes UpSoundDataDef.kSoundFolder.
/// </summary>
public enum TSoundKindType
{
    kSoundKind_FX = 0,
    kSoundKind_Background,
    kSoundKind_Game,
    kSoundKind_Male,
    kSoundKind_Female,
    kSoundKindType,
}
