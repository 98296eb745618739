using System;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
    // The table's Inspector wiring for its game record and the report window.
    public static partial class Scenes
    {
        // The report window's reasons: rows, each with its FlagOn mark, whose click chooses it.
        const int ReportReasons = 4;

        static void WireRecordAndReport()
        {
            GameObject root = Player.FindPath("UI Root");
            Type record = Script("GameRecord"), report = Script("ReportScript");
            if (root == null || record == null || report == null) return;
            // the record button beside the score board opens the record of this table's hands: the
            // dialog's prefab (its tip shows while there is none) and its row's, in place of the
            // blanks made in the scene for the fields
            Component r = root.GetComponent(record);
            foreach (string[] f in new[] { new[] { "gameRecordPrefab", "Prefabs/Game/GameRecord" }, new[] { "gameRecordRowPrefab", "Prefabs/Game/GameRecordRow" } })
            {
                UnityEngine.Object.DestroyImmediate((GameObject)record.GetField(f[0]).GetValue(r));
                record.GetField(f[0]).SetValue(r, Resources.Load(f[1]));
            }
            ((GameObject)Resources.Load("Prefabs/Game/GameRecord")).transform.Find("tips");
            OnClick(root.transform.Find("topRight/GameRecordButton").gameObject, r, "ShowGameRecord");
            GameObject prefab = (GameObject)Resources.Load("Prefabs/ReportPanle");
            if (Array.Exists(prefab.GetComponents<Component>(), c => c is WindowButtons)) return;
            string[] calls = new string[2 + 2 * ReportReasons];
            calls[0] = "Prefabs/ReportPanle";
            calls[1] = "ReportScript";
            GameObject[] rows = new GameObject[ReportReasons];
            for (int i = 0; i < ReportReasons; i++)
            {
                calls[2 + 2 * i] = "MainObj/Reasons/Reason" + i;
                calls[3 + 2 * i] = "OnChoose";
                rows[i] = prefab.transform.Find(calls[2 + 2 * i]).gameObject;
                rows[i].transform.Find("FlagOn");
            }
            Component window = prefab.GetComponent(report);
            report.GetField("ReportItems").SetValue(window, rows);
            UnityEngine.Object.DestroyImmediate(((Component)report.GetField("SendButton").GetValue(window)).gameObject);
            report.GetField("SendButton").SetValue(window, prefab.transform.Find("MainObj/buttom/submit").GetComponent(Script("UIButton")));
            prefab.AddComponent<WindowButtons>().Calls = calls;
        }
    }
}
