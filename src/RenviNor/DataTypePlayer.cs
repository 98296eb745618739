namespace RenviNor
{
    /// <summary>
    /// Kind of the data carried by a player-config write (its int iDataType).
    /// </summary>
    public static class DataTypePlayer
    {
        public const int DataTypeCustom = 1;
    }
}
