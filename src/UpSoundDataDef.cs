/// <summary>
/// Sound files: "Sound/" + the kind's folder + "/" + the sound's name.
/// </summary>
public static class UpSoundDataDef
{
    /// <summary>
    /// Reordering this array changes the folder that every kind index resolves to.
    /// </summary>
    public static readonly string[] kSoundFolder = { "FX", "Background", "Game", "Male", "Female" };

    /// <summary>
    /// Names are kept in a fixed order. Removing or inserting an entry shifts the index of every
    /// name after it, so new names go at the end.
    /// </summary>
    public static readonly string[] kSoundName =
    {
        "Card1", "Card2", "Card3", "Card4", "Card5", "Card6", "Card7", "Card8",
        "Card9", "Card10", "Card11", "Card12", "Card13", "Card_SJ", "Card_DJ", "Card2_1",
        "Card2_2", "Card2_3", "Card2_4", "Card2_5", "Card2_6", "Card2_7", "Card2_8", "Card2_9",
        "Card2_10", "Card2_11", "Card2_12", "Card2_13", "Card2_SJ", "Card2_DJ", "Card2_More", "CallOrder",
        "BaoOrder", "ChangeOrder", "DiaoOrder", "NoOrder", "QuitOrder", "Chaodi", "Chaodi_Failed", "Chaodi_Failed2",
        "BuChaodi", "BuChaodi_Failed", "BuChaodi_Failed2", "Genpai", "Wogen", "ShuaiPai", "Killed", "ReKilled",
        "Multiple", "NotMultiple", "SuperMultiple", "100bao", "100gou", "FriendNoExitTip", "", "Welcome",
        "GameBG", "Start", "SendCard", "KoudiCard", "Clock", "Remind", "Dian", "Score",
        "Tuolaji", "ShuaiCardFail", "TooLess", "TooMuch", "Chat", "Chat_Common", "GameWin", "GameLose",
        "PoWin", "PoLose", "PoSuccess", "ChaoZhuangWin", "ChaoZhuangLost", "NoChaoZhuangWin", "NoChaoZhuangLost", "BeanNotEnough",
        "BeanMoreThanPlayRange", "BiLe", "GaiBi", "DailyResultWin", "DailyResultLose", "GameFriendWinEffect", "GameFriendLoseEffect",
    };
}
