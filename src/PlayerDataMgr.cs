/*
 * Keeps the seat table for a four-seat game as a lazily created singleton, turning server seat
 * numbers into local slots so that slot 1 always holds the local player. AddUserEnterPlayer and
 * AddUserListPlayer build one PlayerDataVO per server entry and store it in its local slot. They
 * then raise UserEnterEvent, and AddUserListPlayer raises UserListEvent once after the whole list.
 * mySeatId must be set from the local player's own entry before other seats are mapped, because
 * GetLocalSeatFrom depends on it. Money updates write into the slots, copy the local player's
 * balance to LocalStorage.Coin, and raise OnDataLayerMessage.
 */
using System;
using UnityEngine;
using RenviNor;

public class PlayerDataMgr
{
    public const int MAX_PLAYERNUM = 4;
    /// <summary>
    /// Created on first read of Instance and cleared by Destory, so the next read builds a fresh
    /// table.
    /// </summary>
    private static PlayerDataMgr m_instance;
    public event Action<DataLayerMessage> OnDataLayerMessage;
    public delegate void UserEnterHandler(PlayerDataVO m_playerData, bool isAllReady);
    public event UserEnterHandler UserEnterEvent;
    public delegate void UserListHandler();
    public event UserListHandler UserListEvent;
    /// <summary>
    /// Indexed by local slot, not server seat; a slot whose playerUin is 0 counts as empty in
    /// CheckAllPlayerReady and the lookups.
    /// </summary>
    PlayerDataVO[] m_playerData = null;


    /// <summary>
    /// Server seat of the local player; stays -1 until the local player's entry has been processed.
    /// </summary>
    int mySeatId = -1;
    public int MySeatId
    {
        get
        {
            return mySeatId;
        }
    }

    public bool AllReady
    {
        get
        {
            // Counts seats that are occupied; it does not look at playerStatus.
            return CheckAllPlayerReady();
        }
    }

    public PlayerDataVO[] M_PlayerData
    {
        get
        {
            return this.m_playerData;
        }
    }

    public PlayerDataVO PlayerMe
    {
        get
        {
            return this.m_playerData[1];
        }
    }

    private PlayerDataMgr()
    {
        Logger.Log("+++++PlayerDataMgr++++");
        m_playerData = new PlayerDataVO[MAX_PLAYERNUM];
        for (int i = 0; i < MAX_PLAYERNUM; i++)
        {
            m_playerData[i] = new PlayerDataVO();
        }
    }
    public static PlayerDataMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PlayerDataMgr();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Slot that the seat rotation reserves for the local player, matching PlayerMe and
    /// OrderScoreRewardSf.
    /// </summary>
    private const int myLocalSeatId = 1;

    public void AddUserEnterPlayer(T2UMsgUserEnter playerData)
    {
        var loginUin = LocalStorage.Uin;
        int localSeatID = -1;
        if (loginUin == playerData.playerUin)
        {
            //自己进来的保存自己
            if (playerData.llscore == -1 && PlayerMe != null)
            {
                playerData.llscore = PlayerMe.score;
            }

            // Clearing the table when the local player enters drops any players mapped under an
            // older mySeatId.
            ResetAllPlayerData();
            localSeatID = myLocalSeatId;
            this.mySeatId = playerData.seatId;
            LocalStorage.PlayerId = playerData.playerId;
        }
        else
        {
            localSeatID = GetLocalSeatFrom(playerData.seatId);
        }
        PlayerDataVO playerDataVO = new PlayerDataVO();
        playerDataVO.playerId = playerData.playerId;
        playerDataVO.playerUin = playerData.playerUin;
        playerDataVO.playerStatus = playerData.playerStatus;
        playerDataVO.tableId = playerData.tableId;
        playerDataVO.seatId = playerData.seatId;
        // Because && binds tighter than ||, this reads (local player and guest) or nAccountType ==
        // 3.
        if (loginUin == playerData.playerUin && LoginManager.IsGuest || playerData.nAccountType == 3)
        {
            playerDataVO.nickString = "V" + playerData.playerUin;
        }
        else
        {
            playerDataVO.nickString = TSDKWrapper.GetString(playerData.Nick, 0);
        }
        playerDataVO.genderbyte = playerData.gender;
        playerDataVO.avatarUrl = TSDKWrapper.GetString(playerData.HeadUrl, 0);
        playerDataVO.money = playerData.llMoney;
        playerDataVO.isvip = playerData.isVip;
        playerDataVO.issvip = playerData.isSVip;
        playerDataVO.nAccountType = playerData.nAccountType;
        playerDataVO.nClientType = playerData.nClientType;
        playerDataVO.localSeatId = localSeatID;
        playerDataVO.score = playerData.llscore;
        playerDataVO.addUserInfoType = PlayerDataVO.AddUserInfoType.USER_ENTER;
        playerDataVO.openIdString = TSDKWrapper.GetString(playerData.szOpenId, 0);

        m_playerData[localSeatID] = playerDataVO;
        Logger.Log(string.Format("Uin： {0} playerDataVO.seatId:{1} playerDataVO.localSeatId:{2}",
                                playerDataVO.playerUin, playerDataVO.seatId, playerDataVO.localSeatId));

        if (UserEnterEvent != null)
        {
            UserEnterEvent(playerDataVO, AllReady);
        }
    }

    public void AddUserListPlayer(T2UMsgUserList userList)
    {
        if (userList.playerNum <= 0)
            return;
        var loginUin = LocalStorage.Uin;
        int localSeatID = -1;
        int firstPos = 0;
        // Finds where the local player is listed; if absent, firstPos stays 0 and the existing
        // mySeatId is used for every entry.
        for (int i = 0; i < userList.playerNum; i++)
        {
            if (loginUin == userList.userItem[i].playerUin)
            {
                firstPos = i;
                break;
            }
        }
        // Starting at the local player means the reset and mySeatId update happen before any other
        // entry is stored. For example, with three entries and the local player at index 2, the
        // walk visits indexes 2, 0 and 1.
        for (int i = firstPos; i < firstPos + userList.playerNum; ++i)
        {
            // Wraps around the listed entries so the walk can start at the local player and still
            // cover those listed before it.
            int userIndex = i % userList.playerNum;
            if (loginUin == userList.userItem[userIndex].playerUin)
            {
                //自己
                ResetAllPlayerData();
                localSeatID = myLocalSeatId;
                this.mySeatId = userList.userItem[userIndex].seatId;
                LocalStorage.PlayerId = userList.userItem[userIndex].playerId;
            }
            else
            {
                localSeatID = GetLocalSeatFrom(userList.userItem[userIndex].seatId);
            }
            PlayerDataVO playerDataVO = new PlayerDataVO();
            playerDataVO.playerId = userList.userItem[userIndex].playerId;
            playerDataVO.playerUin = userList.userItem[userIndex].playerUin;
            playerDataVO.playerStatus = userList.userItem[userIndex].playerStatus;
            playerDataVO.tableId = userList.userItem[userIndex].tableId;
            playerDataVO.seatId = userList.userItem[userIndex].seatId;
            if (loginUin == userList.userItem[userIndex].playerUin && LoginManager.IsGuest || userList.userItem[userIndex].nAccountType == 3)
            {
                playerDataVO.nickString = "V" + userList.userItem[userIndex].playerUin;
            }
            else
            {
                playerDataVO.nickString = TSDKWrapper.GetString(userList.userItem[userIndex].Nick, 0);
            }
            playerDataVO.genderbyte = userList.userItem[userIndex].gender;
            playerDataVO.avatarUrl = TSDKWrapper.GetString(userList.userItem[userIndex].HeadUrl, 0);
            playerDataVO.money = userList.userItem[userIndex].llMoney;
            playerDataVO.isvip = userList.userItem[userIndex].isVip;
            playerDataVO.issvip = userList.userItem[userIndex].isSVip;
            playerDataVO.nAccountType = userList.userItem[userIndex].nAccountType;
            playerDataVO.localSeatId = localSeatID;
            playerDataVO.score = userList.userItem[userIndex].llscore;
            playerDataVO.addUserInfoType = PlayerDataVO.AddUserInfoType.USER_LIST;
            playerDataVO.openIdString = TSDKWrapper.GetString(userList.userItem[userIndex].szOpenId, 0);

            m_playerData[localSeatID] = playerDataVO;
            Logger.Log(string.Format("Uin： {0} playerDataVO.seatId:{1} playerDataVO.localSeatId:{2}playerDataVo.Money:{3}",
                                    playerDataVO.playerUin, playerDataVO.seatId, playerDataVO.localSeatId, playerDataVO.money));

            if (UserEnterEvent != null)
            {
                // Raised once per listed player, so listeners can see AllReady change while the
                // list is still being stored.
                UserEnterEvent(playerDataVO, AllReady);
            }
        }
        if (UserListEvent != null)
            UserListEvent();
    }

    /// <summary>
    /// Rotates server seats so the local seat maps to 1. For example, with mySeatId 2, seat 2 gives
    /// (0+5)%4 = 1, seat 3 gives 2, seat 0 gives 3 and seat 1 gives 0.
    /// </summary>
    public int GetLocalSeatFrom(int seatId)
    {
        return (seatId - mySeatId + MAX_PLAYERNUM + 1) % MAX_PLAYERNUM;
    }

    public int GetServerSeatFrom(int localSeatID)
    {
        // Reads the server seat stored in that slot, so it is only meaningful for slots already
        // filled.
        return m_playerData[localSeatID].seatId;
    }


    public PlayerDataVO GetPlayerByUin(uint uin)
    {
        for (int i = 0; i != MAX_PLAYERNUM; ++i)
        {
            PlayerDataVO player = Instance.M_PlayerData[i];
            if (player.playerUin == uin)
                return player;
        }
        return null;
    }

    public PlayerDataVO GetPlayerByLocalSeat(int localSeat)
    {
        // An index outside 0..3 throws rather than returning null.
        if (m_playerData[localSeat].playerUin != 0)
            return m_playerData[localSeat];
        else
            return null;
    }

    public PlayerDataVO GetPlayerBySeadId(int seatId)
    {
        for (int i = 0; i < MAX_PLAYERNUM; i++)
        {
            if (m_playerData[i].seatId == seatId && m_playerData[i].playerUin != 0)
            {
                return m_playerData[i];
            }
        }
        return null;
    }


    ///直接修改服务器中准备状态
    public void SetPlayerStatusByPlayerId(int playerId, ClientPlayerStatus playerStatus)
    {
        for (int i = 0; i < MAX_PLAYERNUM; i++)
        {
            // Only the first slot with a matching playerId is changed; no match leaves the table
            // as it is.
            if (m_playerData[i].playerId == playerId)
            {
                m_playerData[i].playerStatus = (short)playerStatus;
                break;
            }
        }
    }

    ///直接修改服务器中准备状态
    public void SetPlayerStatusByLocalSeatID(int localSeat, ClientPlayerStatus playerStatus)
    {
        m_playerData[localSeat].playerStatus = (short)playerStatus;
    }

    //判断是否全部玩家已经准备好
    public bool CheckAllPlayerReady()
    {
        for (int i = 0; i < MAX_PLAYERNUM; i++)
        {
            PlayerDataVO player = m_playerData[i];
            if (player.playerUin == 0)
            {
                return false;
            }
        }
        return true;
    }

    public void Destory()
    {
        if (m_playerData != null)
        {
            ResetAllPlayerData();
        }
        mySeatId = -1;
        m_instance = null;
    }

    public void ResetAllPlayerData()
    {
        for (int i = 0; i < MAX_PLAYERNUM; i++)
        {
            ResetPlayerDataByID(i);
        }
    }

    public void ResetPlayerDataByID(int localSeatID)
    {
        if (localSeatID >= 0 && localSeatID < MAX_PLAYERNUM)
        {
            m_playerData[localSeatID] = new PlayerDataVO();
        }
    }

    /// <summary>
    /// 刷新玩家变更的数据
    /// 牌桌逻辑保持不变
    /// 这里直接需要管理数据
    /// </summary>
    public void UpDatePlayerDataInfo(int playerId, short tableId,
                                     short seatId, short moneyChgReason, long moneyChangeValue, long moneyCurValue)
    {

        for (int i = 0; i < MAX_PLAYERNUM; i++)
        {
            // Matches on server seat, not playerId, and every slot holding that seat is updated.
            if (m_playerData[i].seatId == seatId)
            {
                m_playerData[i].money = moneyCurValue;
            }
        }

        if (playerId == LocalStorage.PlayerId)
        {
            LocalStorage.Coin = moneyCurValue;
        }

        if (OnDataLayerMessage != null)
            OnDataLayerMessage(DataLayerMessage.PlayerInfoChanged);
    }

    public void OrderScoreRewardSf( int[] afterDoner)
    {
        for (int i = 0; i < afterDoner.Length; ++i)
        {
            // afterDoner is indexed by server seat. For example, with mySeatId 2, slot 1 holds
            // seat 2 and takes afterDoner[2]. An array longer than four entries runs past the
            // slots.
            m_playerData[i].money = afterDoner[GetServerSeatFrom(i)];
        }

        // Slot 1 is the local player, so this copies that player's new balance into local storage.
        LocalStorage.Coin = m_playerData[1].money;

        if (OnDataLayerMessage != null)
            OnDataLayerMessage(DataLayerMessage.PlayerInfoChanged);
    }
    //刷新玩家变更的数据结束
}
