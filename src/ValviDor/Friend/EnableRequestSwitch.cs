/*
 * Holds whether the player accepts friend requests. A cached flag, starting true, is combined with
 * the guest check, and fetching and saving the setting go through the shared adapter.
 */
using System;

namespace ValviDor.Friend
{
    public class EnableRequestSwitch
    {
        public event System.Action OnLocalValueChange;

        FriendManager Manager;
        Adapter Adapter;

        /// <summary>
        /// Only SetLocalValue changes this flag here. FetchServerValue and SetServerValue just call
        /// the adapter.
        /// </summary>
        bool ServerConfigValue;

        public EnableRequestSwitch(FriendManager manager, Adapter adapter) {
            Manager = manager;
            Adapter = adapter;

            ServerConfigValue = true;
        }

        /// <summary>
        /// 若客户端本地记录当前运行的机型不可作为被加好友对象的话，<code>Value</code> 将总是返回 <code>false</code>；反之，请调取 <code>ServerConfigValue</code> 的值。
        /// </summary>
        /// <value>在是游戏可用机型且服务器有记录接受好友请求的前提下，返回当前玩家是否允许他人向自己发送好友请求；否则始终返回 <code>false</code>。</value>
        public bool Value
        {
            get
            {
                // Guests always read false, whatever the cached flag holds.
                return !LoginManager.IsGuest && ServerConfigValue;
            }
        }
        /// <summary>
        /// 向服务器询问本客户端用户是否允许他人向自己发送好友请求
        /// </summary>
        /// <remarks>向服务器询问本客户端用户的设置文件</remarks>
        public void FetchServerValue()
        {
            Adapter.GetPreferenceReceiveRequest();
        }
        /// <summary>
        /// 向服务器提交本客户端的更改内容
        /// </summary>
        /// <remarks>向服务器更新本客户端文件（以及 UI 内置的临时值）</remarks>
        public void SetServerValue(bool value)
        {
            Adapter.SetPreferenceReceiveRequest(value);
        }

        /// <summary>
        /// 用于应对一些推荐设置，在计算完某些函数结果最为的推荐值之后，使用推荐值更改本地的临时对象。但不会默认向服务器提交更改以反映到客户端文件中，需要手动执行。
        /// </summary>
        public void SetLocalValue(bool value)
        {
            this.ServerConfigValue = value;
            // Raised on every call, even when the value has not changed.
            OnLocalValueChange?.Invoke();
        }
    }
}
