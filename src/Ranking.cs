using UnityEngine;

/// <summary>
/// The lobby's ranking list. The rows are kept in LocalStorage.RankingList and the window of the
/// list in LocalStorage.RankingMeta.
/// </summary>
public class Ranking : MonoBehaviour
{
    public enum FlushType
    {
        RESET = 0, UP = 1, DOWN = 2
    }

    public struct MetaData
    {
        public int nNodeNum;
        public int nMyRank;
        public int nRankingStart;
        public int nRankingEnd;
    }

    public struct Item
    {
        public uint Uin;
        public string Name;
        public int Rank;
        public int Value;
        public string AvatarURL;
        public PlayerType Type;
        public TSDKPlatform Account;
        public string OpenID;
        public byte[] szabyIndent;
    }
}
