/// <summary>
/// 场景名
/// </summary>
public enum SceneNames
{
    /// <summary>
    /// The explicit values 0–6 stay fixed even if members are reordered.
    /// </summary>
    Login = 0,
    XuanChang = 1,
    Loading = 2,
    NewMainGame = 3,
    Tutorial = 4,
    PCNewMainGame = 5,
    PCXuanChang = 6,
}
