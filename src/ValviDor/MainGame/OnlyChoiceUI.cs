/*
 * Shows or hides an assigned container through NGUI; both calls are ignored while Container is
 * unassigned.
 */
using UnityEngine;

namespace ValviDor.MainGame
{
    public class OnlyChoiceUI : MonoBehaviour
    {
        private const string LOGPREFIX = "Game, Only Choice: ";

        public GameObject Container;

        void Start()
        {
            // Start keeps the container hidden until some caller invokes Show.
            Hide();
        }

        public void Hide()
        {
            if (Container != null)
            {
                NGUITools.SetActive(Container, false);
            }
        }

        public void Show()
        {
            if (Container != null)
            {
                NGUITools.SetActive(Container, true);
            }
        }
    }
}
