using System;
using UnityEngine;

namespace WithEvents
{
    /// <summary>
    /// Sits on a popup and tells its listeners when the popup is destroyed.
    /// </summary>
    public class Destroy : MonoBehaviour
    {
        public event Action Event;

        void OnDestroy()
        {
            if (Event != null)
            {
                Event();
            }
        }
    }
}
