/*
 * Wraps the FriendsToPlayManager given at construction and passes a failed friend-ranking load on
 * to that manager's OnReceiveFriendRankingDataFailed.
 */
using RenviNor;
using UnityEngine;

namespace ValviDor.FriendsToPlay
{
    public class Adapter
    {

        /// <summary>
        /// Assigned only in the constructor and never checked for null.
        /// </summary>
        private FriendsToPlayManager friendManger;

        public Adapter(FriendsToPlayManager friendManger)
        {
            this.friendManger = friendManger;
        }

        private void OnReceiveFriendRankingData(int ILen, T2UMsgRankingListExtended message)
        {

        }

        private void OnReceiveFriendRankingDataFailed()
        {
            friendManger.OnReceiveFriendRankingDataFailed();
        }
    }
}
