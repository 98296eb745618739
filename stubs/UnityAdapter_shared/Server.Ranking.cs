// Stand-in for the native SDK and the game server (not the real ones): the lobby ranking, the
// player and its friends ranked by their beans; and which of them can be recalled (the lapsed
// friends), with today's recalls left and the rewards for the recalls made; the share of players
// the player has played more hands than, for the result window.
using System.Collections.Generic;
using System.Text;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        [On(UnityToTSDK.ReqRankingExtended)]
        static void RankingList(U2TMsgRequestRankList message)
        {
            Seed();
            List<Player> players = new List<Player>(Self.Friends);
            players.Add(Self);
            players.Sort((a, b) => a.Beans != b.Beans ? b.Beans.CompareTo(a.Beans) : a.Uin.CompareTo(b.Uin));
            T2UMsgRankingListExtended list = new T2UMsgRankingListExtended();
            list.items = new T2UMsgRankingItemExtended[60];
            list.count = System.Math.Min(players.Count, 60);
            for (int i = 0; i < list.count; i++)
            {
                Player player = players[i];
                list.items[i].uin = player.Uin;
                list.items[i].isGameFriend = player == Self ? 0 : 1;
                list.items[i].rank = i + 1;
                list.items[i].rankValue = (int)player.Beans;
                list.items[i].nickname = Bytes(player.Nick, 256);
                list.items[i].nicknameLen = Encoding.UTF8.GetByteCount(player.Nick ?? string.Empty);
                list.items[i].avatarUrl = Bytes(Avatar(player.Uin), 256);
                list.items[i].avatarUrlLen = Avatar(player.Uin).Length;
                list.items[i].szabyIndent = new byte[22];
                list.items[i].openId = Bytes(player.OpenId, 40);
                list.items[i].openIdLen = Encoding.UTF8.GetByteCount(player.OpenId ?? string.Empty);
                if (player == Self)
                {
                    list.nMyRank = i + 1;
                }
            }
            list.nNodeNum = list.count;
            list.nRankingStart = 1;
            list.nRankingEnd = list.count;
            Send(TSDKToUnity.OnNotifyRankingExtended, list);
        }

        // The rewards for the recalls made: the item id of item.xml.243 and the count, by the
        // number of recalls.
        static readonly int[,] RecallRewards = { { 1, BeanItem, 1000 }, { 3, DiamondItem, 20 } };

        [On(UnityToTSDK.ReqCallComeBackStatus)]
        static void RecallStatus(U2TReqCallComeBackStatus message)
        {
            Seed();
            T2URspCallComeBackStatus reply = new T2URspCallComeBackStatus();
            reply.FriendUin = new uint[256];
            reply.FriendStatus = new uint[256];
            reply.nFriendNum = message.nFriendNum;
            for (int i = 0; i < message.nFriendNum; i++)
            {
                reply.FriendUin[i] = message.FriendUin[i];
                reply.FriendStatus[i] = Self.LapsedFriends.Contains(message.FriendUin[i]) && Self.Friends.Exists(f => f.Uin == message.FriendUin[i]) ? 1u : 0u;
            }
            reply.iLeftCount = Self.Today.RecallsLeft;
            reply.iTotalCount = 3 - Self.Today.RecallsLeft;
            reply.dwRewardID = BeanItem;
            reply.dwRewardCount = 500;
            reply.stCallRewardConfig.astCallReward = new TCallReward[64];
            reply.stCallRewardConfig.iCallRewardNum = RecallRewards.GetLength(0);
            for (int i = 0; i < RecallRewards.GetLength(0); i++)
            {
                reply.stCallRewardConfig.astCallReward[i].iCallNum = RecallRewards[i, 0];
                reply.stCallRewardConfig.astCallReward[i].iRewardNum = 1;
                reply.stCallRewardConfig.astCallReward[i].astReward = new TReward[8];
                reply.stCallRewardConfig.astCallReward[i].astReward[0].iID = RecallRewards[i, 1];
                reply.stCallRewardConfig.astCallReward[i].astReward[0].iNumber = RecallRewards[i, 2];
            }
            Send(TSDKToUnity.RspCallComeBackStatus, reply);
        }

        // The result window's rank: the share of the other players the server knows (its friends
        // and accounts) who have played fewer hands than the player, 99 at the top.
        [On(UnityToTSDK.ReqFuzzyRank)]
        static void FuzzyRank(U2TMsgCommon message)
        {
            Seed();
            List<Player> others = new List<Player>(accounts.Values);
            others.AddRange(Self.Friends.FindAll(f => !accounts.ContainsValue(f)));
            others.RemoveAll(p => p == Self);
            T2UFuzzyRank rank = new T2UFuzzyRank();
            rank.percent = others.Count == 0 ? 0 : 99 * others.FindAll(p => p.GameCount < Self.GameCount).Count / others.Count;
            Send(TSDKToUnity.OnNotifyFuzzyRank, rank);
        }
    }
}
