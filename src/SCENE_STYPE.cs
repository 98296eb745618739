/// <summary>
/// Scenes named by kind: the casual scene for new players (a scene id) and the find-friend mode
/// (a field type of the scene list).
/// </summary>
public enum SCENE_STYPE : uint
{
    SCENETYPE_MIXPLAY = 4,
    SCENETYPE_FORNEW = 9243,
}
