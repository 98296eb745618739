/*
 * Owns the friends-play root UI. The constructor instantiates the FriendToPlayRoot prefab under
 * the UI root and keeps its OnlineFriendUI; Remove destroys that root.
 */
using System;
using Ver;
using UnityEngine;


namespace ValviDor.FriendsToPlay
{
    public class FriendsToPlayManager
    {
        //界面的引用
        public OnlineFriendUI friendUI;  // 联网好友玩家列表
        GameObject friendRoot;
        public FriendsToPlayManager()
        {
            GameObject parentUI = UIManager.GetInstance().uiroot.gameObject;
            GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/FriendToPlayRoot") as GameObject;
            friendRoot = NGUITools.AddChild(parentUI, prefab);
            friendRoot.name = "FriendToPlayRoot";
            friendUI = friendRoot.GetComponent<OnlineFriendUI>();
        }
        /// <summary>
        /// A second call stops at the null check. Setting both ShouldFlush flags marks the private
        /// and score lists in LocalStorage for refresh.
        /// </summary>
        public void Remove()
        {
            if (friendRoot == null)
            {
                return;
            }
            UnityEngine.Object.Destroy(friendRoot);
            LocalStorage.FriendPrivateRankingShouldFlush = true;
            LocalStorage.FriendScoreRankingShouldFlush = true;
            friendRoot = null;
        }

        public void OnReceiveFriendRankingDataFailed()
        {
            friendUI.OnReceiveFriendRankingDataFailed();
        }

    }
}
