using System;
using UnityEngine;
using ValviDor.Hall;
using LitJson;
using ValviDor.Noob;
using ValviDor.Config;
using ApolloValvidor;
using ValviDor.Proto;
using ValviDor.Proto.fd;

namespace ValviDor.Friend
{
    public enum Action
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid action.
        /// </summary>
        Add = 1,
        Accept,
        Remove,
        Decline
    }
}
