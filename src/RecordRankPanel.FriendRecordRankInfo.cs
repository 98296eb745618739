using System;
using System.Collections.Generic;

/// <summary>
/// A display copy of one friends' room's history: the rounds, per-player totals and rule texts, as
/// stored in LocalStorage.
/// </summary>
[System.Serializable]
public class FriendRecordRankInfo
{
    /// <summary>
    /// Nested types carry Serializable too, so the stored copy can hold them.
    /// </summary>
    [Serializable]
    public class RecordItem
    {
        public DateTime endTime;

        public Dictionary<uint, int> playerScore;
    };
    [Serializable]
    public class AllScoreRankItem
    {
        public uint uin;                 
        public short accountType;            
        public string name;                 
        public string avatarURL;                    
        public int round;                
        public bool isOwner;            
        public int winRoundCount;      
        public int allScore;       
    };
    [Serializable]
    public class PlayerInfo
    {
        public uint uin;            
        public short accountType;       
        public string name;      
        public string avatarURL;           
    };
    [Serializable]
    public class PlayMethod
    {
        /// <summary>
        /// All four rule fields, maxScore included, are kept as text.
        /// </summary>
        public string modle; 
        public string extraModele;  
        public string mainCardRule;  
        public string maxScore;                
    };
    public int playerNum;       
    public int roundNum;          
    public int maxRound;        
    public DateTime expirationTime;     
    public RecordItem[] recordItemInfo;      
    public AllScoreRankItem[] allScoreRankItemInfo;  
    public PlayMethod playMethod;               
}
