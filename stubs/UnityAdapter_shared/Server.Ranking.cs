// Stand-in for the native SDK and the game server (not the real ones): the lobby ranking, the
// player and its friends ranked by their beans.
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
            List<Player> players = new List<Player>(Friends);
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
    }
}
