/*
 * Holds a title label, a drag listener and a static no-op close action.
 */
using UnityEngine;
using ValviDor;

public class TOPBarManager : MonoBehaviour
{
    private static System.Action CloseAction = delegate () { };

    public UILabel TitleName;
    public UIEventListener DragEvent;
}
