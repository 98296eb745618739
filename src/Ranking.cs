using System.Collections;
using System.Collections.Generic;
using System.Text;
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

    public static Ranking Instance;

    // True until the list is first filled from a reply.
    public bool IsFirstLoad = true;

    // The last ranking reply.
    public RenviNor.T2UMsgRankingListExtended RankingMessage;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Asks the lobby ranking when the lobby starts; its reply fills the list (which the recall
    /// window also reads) before the ranking is first opened.
    /// </summary>
    void Start()
    {
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgRankingListExtended>(RenviNor.TSDKToUnity.OnNotifyRankingExtended, true, (x, message) =>
        {
            if (message.result == 0)
            {
                RankingMessage = message;
                CoroutineManager.StartCoroutine(UpdateRankingData(message));
                RequestRecallStatus(message);
            }
        });
        RenviNor.U2TMsgRequestRankList request = new RenviNor.U2TMsgRequestRankList();
        request.cmdId = (int)RenviNor.UnityToTSDK.ReqRankingExtended;
        request.startIndex = -1;
        request.itemNumber = 30;
        GameManager.GetTsdkManager().OnRenviNor(request);
    }

    /// <summary>
    /// Asks which of the ranked friends can be recalled, with today's recalls and their rewards,
    /// and keeps the reply in LocalStorage.RecallDate for the recall window.
    /// </summary>
    void RequestRecallStatus(RenviNor.T2UMsgRankingListExtended message)
    {
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2URspCallComeBackStatus>(RenviNor.TSDKToUnity.RspCallComeBackStatus, true, (x, status) =>
        {
            FriendRecallDate date = new FriendRecallDate();
            date.SurplusCount = status.iLeftCount;
            date.InviteCount = status.iTotalCount;
            date.RewardId = status.dwRewardID;
            date.RewardCount = status.dwRewardCount;
            date.StCallRewardConfig = status.stCallRewardConfig;
            date.FriendStatus = new Dictionary<uint, uint>();
            for (int i = 0; i < status.nFriendNum; i++)
            {
                date.FriendStatus[status.FriendUin[i]] = status.FriendStatus[i];
            }
            LocalStorage.RecallDate = date;
        });
        RenviNor.U2TReqCallComeBackStatus request = new RenviNor.U2TReqCallComeBackStatus();
        request.nCmdID = (int)RenviNor.UnityToTSDK.ReqCallComeBackStatus;
        request.dwUin = LocalStorage.Uin;
        request.FriendUin = new uint[256];
        for (int i = 0; i < message.count; i++)
        {
            if (message.items[i].uin != LocalStorage.Uin)
            {
                request.FriendUin[request.nFriendNum++] = message.items[i].uin;
            }
        }
        GameManager.GetTsdkManager().OnRenviNor(request);
    }

    /// <summary>
    /// Keeps the rows and the window of a ranking reply, then has the lobby's face redraw them.
    /// </summary>
    public IEnumerator UpdateRankingData(RenviNor.T2UMsgRankingListExtended message)
    {
        IsFirstLoad = false;
        LocalStorage.RankingList.Clear();
        for (int i = 0; i < message.count; i++)
        {
            RenviNor.T2UMsgRankingItemExtended row = message.items[i];
            Item item = new Item();
            item.Uin = row.uin;
            item.Name = Encoding.UTF8.GetString(row.nickname, 0, row.nicknameLen);
            item.Rank = row.rank;
            item.Value = row.rankValue;
            item.AvatarURL = Encoding.UTF8.GetString(row.avatarUrl, 0, row.avatarUrlLen);
            item.Type = row.uin == LocalStorage.Uin ? PlayerType.Myself : row.isGameFriend != 0 ? PlayerType.AccountFriend : PlayerType.Stranger;
            item.Account = row.accountType == 0 ? TSDKPlatform.QQ : TSDKPlatform.WeChat;
            item.OpenID = Encoding.UTF8.GetString(row.openId, 0, row.openIdLen);
            item.szabyIndent = row.szabyIndent;
            LocalStorage.RankingList.Add(item);
        }
        MetaData meta = new MetaData();
        meta.nNodeNum = message.nNodeNum;
        meta.nMyRank = message.nMyRank;
        meta.nRankingStart = message.nRankingStart;
        meta.nRankingEnd = message.nRankingEnd;
        LocalStorage.RankingMeta = meta;
        if (RankingFace.Instance != null)
        {
            yield return CoroutineManager.StartCoroutine(RankingFace.Instance.ReloadRanking());
        }
    }
}
