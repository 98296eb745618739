using System;
using UnityEngine;

namespace Host
{
    // The beans window's and the share windows' Inspector wiring (their own block).
    public static partial class Scenes
    {
        // The give-beans window's buttons (child, GiveBean method).
        static readonly string[][] GiveBeanButtons = { new[] { "GiveAllButton", "GiveAll" }, new[] { "IgnoreAllButton", "IgnoreAll" }, new[] { "CloseButton", "CloseButton" } };

        // The results' share windows, the table's and the match's (prefab, the script beside ShareCommon).
        static readonly string[][] Shares = { new[] { "Prefabs/Game/Share Normal", "NormalShare" }, new[] { "Prefabs/Game/Share Special", "SpecialShare" }, new[] { "Prefabs/Match/MatchShare", "MatchShare" } };

        static void WireBeans()
        {
            WireShares();
            Type give = Script("GiveBean");
            if (give == null) return;
            GameObject prefab = (GameObject)Resources.Load("Prefabs/GiveBeanPrefab");
            if (Clicks(prefab.transform.Find(GiveBeanButtons[0][0]).gameObject) > 0) return;
            Component window = prefab.GetComponent(give);
            foreach (string[] b in GiveBeanButtons) OnClick(prefab.transform.Find(b[0]).gameObject, window, b[1]);
        }

        // Each share window's prefab carries its script and ShareCommon, whose shared image is the
        // window's Image and whose feed button is its "Share Sns".
        static void WireShares()
        {
            Type common = Script("ShareCommon");
            if (common == null) return;
            foreach (string[] s in Shares)
            {
                GameObject prefab = (GameObject)Resources.Load(s[0]);
                if (Array.Find(prefab.GetComponents<Component>(), x => common.IsInstanceOfType(x)) != null) continue;
                Component c = prefab.AddComponent(common);
                common.GetField("Image").SetValue(c, prefab.transform.Find("Image").GetComponent(Script("UITexture")));
                // the blank child made for the field goes
                Component made = (Component)common.GetField("SnsButton").GetValue(c);
                if (made != null) UnityEngine.Object.DestroyImmediate(made.gameObject);
                common.GetField("SnsButton").SetValue(c, prefab.transform.Find("Share Sns").GetComponent(Script("UIButton")));
                prefab.AddComponent(Script(s[1]));
            }
        }
    }
}
