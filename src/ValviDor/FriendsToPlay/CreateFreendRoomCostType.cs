/*
 * Room cost kinds: Free 0, Ticket 1, HappyBean 2, Dimond 3.
 */
using UnityEngine;

namespace ValviDor.FriendsToPlay
{
    public enum CreateFreendRoomCostType
    {
        Free = 0,
        Ticket,
        HappyBean,
        Dimond,
    }
}
