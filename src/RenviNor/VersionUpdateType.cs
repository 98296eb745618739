namespace RenviNor
{
    /// <summary>
    /// Update type of a version-update answer (eUpdateType); 0 is an update that needs no notice.
    /// </summary>
    public enum VersionUpdateType
    {
        VERSION_UPDATE_NOT_FORCE = 0,
    }
}
