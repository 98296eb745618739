namespace RenviNor
{
    /// <summary>
    /// Update type of a version-update answer (eUpdateType); 0 is an update that needs no notice.
    /// The answer's int is cast to it and kept as an int again, so it converts both ways.
    /// </summary>
    public struct VersionUpdateType
    {
        public const int VERSION_UPDATE_NOT_FORCE = 0;

        int value;

        public static explicit operator VersionUpdateType(int value)
        {
            VersionUpdateType type;
            type.value = value;
            return type;
        }

        public static implicit operator int(VersionUpdateType type)
        {
            return type.value;
        }
    }
}
