/*
 * Rebuilds the olympic ranking list. Render destroys the existing rows under the grid, creates one
 * row prefab per entry in the response and lets each row fill itself, then asks the grid to lay
 * the rows out again.
 */
using System.Collections.Generic;
using UnityEngine;
using ValviDor.Model;
using LitJson;

namespace Lobby.Match
{
    public class DetailsOlympicRankingListZone : MonoBehaviour
    {
        public UIGrid Grid;

        public void Render(RenviNor.RspGameRank response)
        {
            Clear();

            // Only the first nRankListLen entries of astRankList are read, so that count decides
            // the number of rows, not the array length.
            for (int i = 0; i < response.nRankListLen; ++i) {
                AddNew(ref response.astRankList[i]);
            }

            Grid.repositionNow = true;
        }

        void AddNew(ref RenviNor.CTPlayerRankInfo info)
        {
            GameObject obj = GameManager.GetResManager().LoadResource("Prefabs/Lobby/Match/MatchOlympicRankingRow") as GameObject;
            GameObject go = NGUITools.AddChild(Grid.gameObject, obj);
            DetailsOlympicRankingItem item = go.GetComponent<DetailsOlympicRankingItem>();
            item.Set(ref info);
        }

        void Clear()
        {
            IEnumerable<DetailsOlympicRankingItem> items = Grid.GetComponentsInChildren<DetailsOlympicRankingItem>();

            foreach (var item in items) {
                GameObject go = item.gameObject;
                // DestroyImmediate removes the old rows at once, so the grid lays out only the
                // rows added in this call.
                DestroyImmediate(go);
            }
        }
    }
}
