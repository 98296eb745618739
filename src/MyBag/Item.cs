using System;

namespace MyBag
{
    /// <summary>
    /// An item the player holds: how many, until when, and its kind from the store config.
    /// </summary>
    public class Item
    {
        public int ID;
        public int Count;
        public DateTime ValidUntil;
        public global::Item.Type Type;
    }
}
