/*
 * Empty friend-list type; its private constructor blocks outside instantiation.
 */
using UnityEngine;

namespace ValviDor.Friend
{
    /// <summary>
    /// 管理朋友列表的数据模型
    /// </summary>
    public class GameFriendBox
    {
        private GameFriendBox() { }
    }
}
