/*
 * Friend actions numbered from 1: Add 1, Accept 2, Remove 3, Decline 4.
 */
using System;
using UnityEngine;
using LitJson;

namespace ValviDor.Friend
{
    public enum Action
    {
        Add = 1,
        Accept,
        Remove,
        Decline
    }
}
