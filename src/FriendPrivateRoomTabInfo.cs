/*
 * Holds plain data for a friend private room: the table settings, round and player counts, timing,
 * and the end-of-room per-round records with final score rankings. The only logic is in the
 * RoundNum setter, which reads ReqRoundNum. Several byte arrays sit beside short length fields,
 * and nothing here checks that each pair agrees.
 */
using System;
using System.Collections.Generic;

public class FriendPrivateRoomTabInfo
{
    public short TablePasswordLen { get; set; }
    public Byte[] TablePassword { get; set; }
    public int ReqRoundNum { get; set; }
    public int RoomId { get; set; }
    public short MaxBeiNum { get; set; }
    public short IsCreaterFriend { get; set; }
    public short ReserveLen { get; set; }
    public Byte[] Reserve { get; set; }
    public int PlayerNum { get; set; }
    public short OwnerSeatId { get; set; }

    private int _roundNum;
    public int RoundNum
    {
        get { return _roundNum; }
        set
        {
            // ReqRoundNum must be assigned before RoundNum, or this compares against its default
            // of 0. With ReqRoundNum 8, setting 3 stores 4, while setting 8 or 9 stores the value
            // unchanged.
            if (value < ReqRoundNum)
            {
                _roundNum = (value + 1);
            }
            else
            {
                _roundNum = value;
            }
        }
    }

    public int LeftPlayTime { get; set; }

    /// <summary>
    /// Starts at DateTime.MinValue until a value is assigned.
    /// </summary>
    private DateTime expirationTime = new DateTime();

    public DateTime ExpirationTime
    {
        get { return expirationTime; }
        set { expirationTime = value; }
    }
}

public class FriendRecordRankInfo
{
    public class RecordItem
    {
        public DateTime endTime { get; set; }
        /// <summary>
        /// This is a public field rather than a property and starts null, so readers must check it
        /// before use.
        /// </summary>
        public Dictionary<uint, int> playerScore;
    }

    public class PlayerInfo
    {
        public uint uin { get; set; }
        public short accountType { get; set; }
        public string name { get; set; }
        public string avatarURL { get; set; }
        public int score { get; set; }
    }

    public class AllScoreRankItem
    {
        public uint uin { get; set; }
        public short accountType { get; set; }
        public string name { get; set; }
        public string avatarURL { get; set; }
        public int round { get; set; }
        public bool isOwner { get; set; }
        public int winRoundCount { get; set; }
        public int allScore { get; set; }
    }

    public class PlayMethod
    {
        public string modle { get; set; }
        public string extraModele { get; set; }
        public string mainCardRule { get; set; }
        public string maxScore { get; set; }
        public string ownerNickName { get; set; }
    }

    public short maxRound { get; set; }
    public short roomEndReson { get; set; }
    public short roundNum { get; set; }
    public RecordItem[] recordItemInfo { get; set; }
    public short playerNum { get; set; }
    public AllScoreRankItem[] allScoreRankItemInfo { get; set; }
    public PlayMethod playMethod { get; set; }
    public DateTime expirationTime { get; set; }
}
