using System;
using LitJson;
using UnityEngine;
using Apollo;
using ApolloTdr.NonTlv;
using ValviDor;
using ValviDor.Match;

namespace ValviDor
{
    enum JumpTools
    {
        /// <summary>
        /// Values 1 and 3 are set explicitly with no member at 2, so casting 2 or 0 yields an
        /// unnamed value.
        /// </summary>
        UniWebviewT = 1,
        ApolloT = 3,
    }
}

namespace ValviDor.Exchange
{
    /// <summary>
    /// Type.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// Numbering starts at 1, so a default-initialised Type holds 0 and matches no named kind.
        /// </summary>
        MobilePhoneBalance = 1,//话费
        QB = 2,//Q币
        Parcel = 3 //实物
    }

    /// <summary>
    /// Data.
    /// </summary>
    public static class Data
    {
        /// <summary>
        /// The info.
        /// </summary>
        public static PersonalInfo Info;
    }
}
