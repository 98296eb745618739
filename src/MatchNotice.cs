/*
 * Shows a scrolling match notice board. Start wires the close button, uses the Tst flag to pick
 * the Tst or the general notice array from the match config, and stacks one item per notice. Half
 * a second later, scrolling is turned off if the content fits.
 */
using Config.Match;
using UnityEngine;

public class MatchNotice : MonoBehaviour
{
    private GameObject m_CloseButton;
    public UIScrollView NoticeScroll;
    public GameObject NoticeGO;
    public int Tst;

    private float m_NoticeY = 0f;

    // Use this for initialization
    void Start()
    {

        m_CloseButton = this.transform.Find("Background/Close").gameObject;
        if (null != m_CloseButton)
        {
            UIEventListener.Get(m_CloseButton).onClick = CloseRulePanel;
        }
        // Tst is set by MatchLobbyPanel.createNoticeBoard before Start runs.
        if (this.Tst == 1)
        {
            MatchNoticeText[] noticeText = GameManager.GetConfigManager().GetConfig<Config.Match.Root>().TstNoticeText;
            Render(noticeText);
        }
        else
        {
            MatchNoticeText[] noticeText = GameManager.GetConfigManager().GetConfig<Config.Match.Root>().NoticeText;
            Render(noticeText);
        }
       
    }

    /// <summary>
    /// Each item is placed at the running m_NoticeY, then its negative NoticeHeight is added so the
    /// next item sits below it. Example: heights of -90 and -60 put items at 0 and -90 and leave
    /// m_NoticeY at -150. A null array adds nothing.
    /// </summary>
    public void Render(Config.Match.MatchNoticeText[] items)
    {
        for (int i = 0; null != items && i < items.Length; ++i)
        {
            GameObject noticeItemGO = NGUITools.AddChild(this.NoticeScroll.gameObject, this.NoticeGO);
            noticeItemGO.transform.localPosition = new Vector3(0, m_NoticeY, 0);
            MatchNoticeItem msi = noticeItemGO.GetComponent<MatchNoticeItem>();
            msi.SetNotice(items[i], i == items.Length - 1);
            m_NoticeY = m_NoticeY + msi.NoticeHeight;
        }

        this.NoticeScroll.ResetPosition();
        // Invoked by method name, so renaming CheckNoticeFit breaks this call.
        Invoke("CheckNoticeFit", 0.5f);
    }

    void CheckNoticeFit()
    {
        if (!NoticeScroll.shouldMoveVertically)
        {
            NoticeScroll.enabled = false;
        }
    }

    /// <summary>
    /// Starts the mask animator, while Destroy removes the whole board at the end of the frame.
    /// </summary>
    private void CloseRulePanel(GameObject button)
    {
        this.gameObject.transform.Find("Mask").GetComponent<Animator>().enabled = true;
        Destroy(this.gameObject);
    }
}
