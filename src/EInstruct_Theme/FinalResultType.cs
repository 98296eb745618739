namespace EInstruct_Theme
{
    /// <summary>
    /// Why a friend room ended (FriendRecordRankInfo.roomEndReson): 2 the room was dismissed.
    /// </summary>
    public enum FinalResultType
    {
        RecordTyp_Party = 2,
    }
}
