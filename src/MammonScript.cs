using UnityEngine;

/// <summary>
/// The mascot activity's window (WindowID_MammonPanle). MammonData holds the state MammonPop
/// fetched; Show opens the window with it.
/// </summary>
public class MammonScript : UIBaseWindow
{
    public static MammonDataClass MammonData;

    public UITexture Background;
    public UILabel ParticipantsLabel;
    public UILabel AwardCoinLabel;
    public UILabel ScrollTipLabel;

    public static void Show()
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_MammonPanle);
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_MammonPanle;
        _btnClose = transform.Find("Close").gameObject;
    }

    // Closing the window ends the mascot's popup, which the lobby's popup chain waits for.
    public override void HideWindow(System.Action action = null)
    {
        base.HideWindow(action);
        MammonPop pop = FindObjectOfType<MammonPop>();
        if (pop != null)
        {
            Destroy(pop.gameObject);
        }
    }

    public override void ShowWindow(object[] data)
    {
        if (MammonData != null)
        {
            ImageProvider.Instance.SetRemoteImage(Background, MammonData.BGStr, false);
            ParticipantsLabel.text = MammonData.ParticipantsNum.ToString();
            AwardCoinLabel.text = MammonData.NowAwardTotleCoin.ToString();
            ScrollTipLabel.text = MammonData.ScrollTip != null ? string.Join("    ", MammonData.ScrollTip) : string.Empty;
        }
        base.ShowWindow(data);
    }
}
