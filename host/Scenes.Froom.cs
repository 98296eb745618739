using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
    // The friend room's Inspector wiring on the table (the friend room part's own block).
    public static partial class Scenes
    {
        // The friend room's children that the scene holds hidden until their buttons open them, and
        // the menu's stand-up button, which FriendGameUI shows in a friend room only.
        static readonly string[] FriendRoomHidden = { "Friend Function/Invite Friend Dialog", "topleft/XiaLaButton/Panel/background1/standUpBtn" };

        static void WireFriendRoom()
        {
            GameObject root = Player.FindPath("UI Root");
            if (root == null) return;
            foreach (string h in FriendRoomHidden) root.transform.Find(h).gameObject.SetActive(false);
            // the room's record window, as the table keeps it once opened and closed: each
            // settlement hides it by name (asked of the placeholder, Find would give a blank)
            GameObject record = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/FriendRoom/RecordRankPanel"));
            record.transform.SetParent(root.transform, false);
            record.SetActive(false);
        }
    }
}
