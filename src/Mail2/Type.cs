namespace Mail2
{
    /// <summary>
    /// The two kinds of mail, which are also the mailbox's two tabs. None (NotSpecified) lets the
    /// mailbox pick the tab itself.
    /// </summary>
    public enum Type
    {
        None,
        FriendMail,
        SystemMail,
        NotSpecified = None,
    }
}
