namespace RenviNor
{
    /// <summary>
    /// Kind of the data carried by a player-config write.
    /// </summary>
    public enum DataTypePlayer
    {
        DataTypeCustom = 1,
    }
}
