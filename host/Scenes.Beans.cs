using System;
using UnityEngine;

namespace Host
{
    // The beans window's Inspector wiring (the beans part's own block).
    public static partial class Scenes
    {
        // The give-beans window's buttons (child, GiveBean method).
        static readonly string[][] GiveBeanButtons = { new[] { "GiveAllButton", "GiveAll" }, new[] { "IgnoreAllButton", "IgnoreAll" }, new[] { "CloseButton", "CloseButton" } };

        static void WireBeans()
        {
            Type give = Script("GiveBean");
            if (give == null) return;
            GameObject prefab = (GameObject)Resources.Load("Prefabs/GiveBeanPrefab");
            if (Clicks(prefab.transform.Find(GiveBeanButtons[0][0]).gameObject) > 0) return;
            Component window = prefab.GetComponent(give);
            foreach (string[] b in GiveBeanButtons) OnClick(prefab.transform.Find(b[0]).gameObject, window, b[1]);
        }
    }
}
