namespace ValviDor.Friend
{
    /// <summary>
    /// The friend-list piece of the Adapter. The client keeps no friend list (GetList only logs),
    /// so a list the SDK pushes is reported and not stored.
    /// </summary>
    public partial class Adapter
    {
        private static void OnGetList(FriendManager Manager, RenviNor.T2UFriendList Msg) {
            if (Msg.result != 0) {
                Logger.Log(string.Format("Friend, List: friend list failed to load. ({0})", Msg.result));
                return;
            }
            Logger.Log(string.Format("Friend, List: friend list has been loaded. {0} friends.", Msg.friendCount));
        }
    }
}
