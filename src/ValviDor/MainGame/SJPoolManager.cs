using System.Collections.Generic;
using UnityEngine;
using ValviDor.Model;

namespace ValviDor.MainGame
{
    /// <summary>
    /// Pools of the table's card views: hand cards (L_Card), played cards (B_Card) and small cards
    /// (S_Card). A card handed out stays in its pool; clearing a pool hides its cards for reuse, and
    /// a hand card whose card is emptied (number 0) hides itself.
    /// </summary>
    public class SJPoolManager
    {
        private static SJPoolManager instance;

        public static SJPoolManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SJPoolManager();
                }
                return instance;
            }
        }

        private List<GameObject> lCardPool = new List<GameObject>();
        private List<GameObject> outCardPool = new List<GameObject>();
        private List<GameObject> sCardPool = new List<GameObject>();

        /// <summary>
        /// The hand card at the card's place in the hand (its id): the hand's n cards are the pool's
        /// first n objects.
        /// </summary>
        public GameObject GetLCard(UpCard card)
        {
            lCardPool.RemoveAll(go => go == null);
            while (lCardPool.Count <= card.id)
            {
                lCardPool.Add(NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/L_Card")));
            }
            GameObject go = lCardPool[card.id];
            go.SetActive(true);
            go.GetComponent<UpCardGameObject>().Card = card;
            return go;
        }

        public GameObject GetOutCard()
        {
            GameObject go = Get(outCardPool, "Prefabs/Game/B_Card");
            go.GetComponent<OutCardGameObject>();
            return go;
        }

        public GameObject GetSmallCard()
        {
            GameObject go = Get(sCardPool, "Prefabs/Game/S_Card");
            go.GetComponent<SmallCardGameObject>();
            return go;
        }

        public void RemoveOutCard(GameObject go)
        {
            go.SetActive(false);
        }

        public void ClearLCardPool()
        {
            Clear(lCardPool);
        }

        public void ClearOutCardPool()
        {
            Clear(outCardPool);
        }

        public void ClearSCardPool()
        {
            Clear(sCardPool);
        }

        public void Destory()
        {
            foreach (List<GameObject> pool in new List<GameObject>[] { lCardPool, outCardPool, sCardPool })
            {
                foreach (GameObject go in pool)
                {
                    if (go != null)
                    {
                        Object.Destroy(go);
                    }
                }
                pool.Clear();
            }
            instance = null;
        }

        private GameObject Get(List<GameObject> pool, string prefab)
        {
            pool.RemoveAll(go => go == null);
            foreach (GameObject go in pool)
            {
                if (!go.activeSelf)
                {
                    go.SetActive(true);
                    return go;
                }
            }
            GameObject card = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, GameManager.GetResManager().LoadResource<GameObject>(prefab));
            pool.Add(card);
            return card;
        }

        private void Clear(List<GameObject> pool)
        {
            pool.RemoveAll(go => go == null);
            foreach (GameObject go in pool)
            {
                go.SetActive(false);
            }
        }
    }
}
