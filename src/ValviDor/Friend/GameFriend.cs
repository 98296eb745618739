/*
 * Empty friend data type; its private constructor blocks outside instantiation.
 */
using UnityEngine;

namespace ValviDor.Friend
{
    /// <summary>
    /// 朋友的数据模型
    /// </summary>
    public class GameFriend
    {
        private GameFriend() { }
    }

}
