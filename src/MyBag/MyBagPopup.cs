namespace MyBag
{
    /// <summary>
    /// The bag window (WindowID_MyBag), opened on one of its tabs.
    /// </summary>
    public class MyBagPopup : UIBaseWindow
    {
        public enum TabType
        {
            GameTool,
            Ticket,
        }

        public override void InitWindowOnAwake()
        {
            windowID = WindowID.WindowID_MyBag;
        }
    }
}
