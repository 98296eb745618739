namespace ValviDor.MainGame.Service
{
    /// <summary>
    /// Kinds of T2UMsgMessageChange.messageType: what changed on the server, so the client asks
    /// for it again.
    /// </summary>
    public static class MessageTypes
    {
        public const short E_CHANGE_MONEY = 1;
        public const short E_DIAMOND_CHANGE = 2;
        public const short E_CHANGE_MONEY_AND_DIAMOND = 3;
        public const short E_SYSTEMEMAIL_CHANGE = 4;
        public const short E_FRIENDEMAIL_CHANGE = 5;
    }
}
