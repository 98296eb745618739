/*
 * Central entry point for the friend features. Awake builds the request box, adapter, prompt,
 * request switch, event hooks and the deleted-nickname map, and the public methods pass
 * friend-list and request actions on to the adapter. One Adapter instance is shared with
 * EnableRequest. Awake must run before any other method, since every method dereferences fields it
 * assigns.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 负责管理好友相关或者相似概念，诸如好友列表、好友请求列表、发送/处理好友请求及相关的一整套网络请求操作
/// </summary>
public class FriendManager : MonoBehaviour
{
    public ValviDor.Friend.RequestBox Requests;

    private ValviDor.Friend.Adapter Adapter;
    public ValviDor.Friend.Prompt Prompt;
    public ValviDor.Friend.EnableRequestSwitch EnableRequest;
    public ValviDor.Friend.EventManager Events;

    public Dictionary<uint, string> DeletedFriendNicknames;
    #region Unity Callbacks
    void Awake()
    {
        Requests = new ValviDor.Friend.RequestBox();
        // The adapter receives this manager and is later handed to EnableRequestSwitch, so both
        // use the same instance.
        Adapter = new ValviDor.Friend.Adapter(this);

        Prompt = new ValviDor.Friend.Prompt(this);
        EnableRequest = new ValviDor.Friend.EnableRequestSwitch(this, Adapter);

        Events = new ValviDor.Friend.EventManager();
        DeletedFriendNicknames = new Dictionary<uint, string>();
    }
    #endregion


    #region FriendList
    public void RefreshList()
    {
        Adapter.GetList();
    }
    public void RemoveFriend(uint uin, TSDKPlatform account)
    {
        Adapter.DoAction(ValviDor.Friend.Action.Remove, uin, account);
    }
    #endregion
    #region Requests
    public void RefreshRequestList()
    {
        Adapter.GetRequestList();
    }
    public void SendRequest(uint uin, TSDKPlatform account)
    {
        Adapter.DoAction(ValviDor.Friend.Action.Add, uin, account);
    }
    public void AcceptRequest(uint uin)
    {
        ResponseRequest(uin, accept: true);
    }
    public void DeclineRequest(uint uin)
    {
        ResponseRequest(uin, accept: false);
    }
    /// <summary>
    /// Only a uin already held in Requests gets an action, because the account type comes from the
    /// stored request; an unknown uin is silently ignored.
    /// </summary>
    private void ResponseRequest(uint uin, bool accept = true)
    {
        ValviDor.Friend.Request req = Requests.Find(uin);

        if (req != null)
        {
            Adapter.DoAction(
                accept ? ValviDor.Friend.Action.Accept : ValviDor.Friend.Action.Decline,
                uin,
                req.AccountType
            );
        }
    }
    #endregion
}
