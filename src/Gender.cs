/// <summary>
/// A player's gender as the account record gives it (LocalStorage.Gender).
/// </summary>
public enum Gender
{
    Male = 1,
    Female = 2,
}
