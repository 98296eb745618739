  #region Messages

  /// <summary>
  /// 查询信息位标
  /// </summary>
  public enum QueryInfoBitFlag {
    /// <summary>
    /// Each value is a distinct power of two, so several queries combine into one mask with OR; for
    /// example, BEAN | DIAMOND gives 3.
    /// </summary>
    BIT_FLAG_QUERY_BEAN = 1,
    BIT_FLAG_QUERY_DIAMOND = 2,
    BIT_FLAG_QUERY_POWER = 4,
    BIT_FLAG_QUERY_AVATAR_LIST = 8,
    BIT_FLAG_QUERY_PLAYER_INFO = 16,
    BIT_FLAG_QUERY_TICKET_INFO = 32,
    BIT_FLAG_QUERY_SHARE_GIFT_PACKAGE = 64,
    BIT_FLAG_QUERY_NEWBIE_GUIDE_FLAG = 128,
    BIT_FLAG_QUERY_FUKA_FLAG = 256,
    BIT_FLAG_QUERY_TAODOU_INFO_FLAG = 512,
    BIT_FLAG_QUERY_FIGHT_DUAN_FLAG = 1024,
  }

  #endregion
