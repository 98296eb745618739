using System;
using UnityEngine;

namespace Host
{
    // The lobby ranking's Inspector wiring.
    public static partial class Scenes
    {
        // The open button's preview of the lobby ranking carries its script: its prefab, and the
        // copy the lobby made of it in its Awake, before this wiring.
        static void WireRanking(GameObject root)
        {
            Type face = Script("RankingFace");
            if (face == null) return;
            foreach (Transform child in root.transform.Find("Partitions/RankingPanel/RankingBase/OpenRanking/BG"))
                if (child.name == "Ranking Normal Face(Clone)" && !Array.Exists(child.GetComponents<Component>(), c => face.IsInstanceOfType(c))) child.gameObject.AddComponent(face);
        }
    }
}
