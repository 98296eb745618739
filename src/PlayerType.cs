/// <summary>
/// Relation of a player to the user; zero means not specified.
/// </summary>
public enum PlayerType
{
    NotSpecified = 0,
    Myself = 1,
    Stranger = 2,
    AccountFriend = 3,
    InGameFriend = 4,
}
