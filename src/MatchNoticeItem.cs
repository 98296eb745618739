/*
 * Lays out one notice entry: the content goes under the title, a divider goes under the content
 * unless this is the last entry, and the widget is sized to both texts plus 10.
 */
using UnityEngine;
using Config.Match;

public class MatchNoticeItem : MonoBehaviour
{
    public UILabel Title;
    public UILabel Content;
    public GameObject line;

    public void SetNotice(Config.Match.MatchNoticeText noticeText, bool isLast = false)
    {
        this.Title.text = noticeText.title;
        this.Content.text = noticeText.content;
        this.Content.transform.localPosition = new Vector3(-310f, 0 - this.Title.height, 0f);
        if (isLast)
        {
            this.line.SetActive(false);
        }
        else
        {
            this.line.transform.localPosition = new Vector3(0f, 0 - this.Title.height - this.Content.height, 0f);
        }
        
        gameObject.GetComponent<UIWidget>().SetDimensions(670, this.Title.height + this.Content.height + 10);
    }

    public float NoticeHeight
    {
        get
        {
            // Negative: the divider's y minus 10. Example: a title of 30 and content of 50 put the
            // line at -80, giving -90. For the last entry, the hidden line keeps its prefab
            // position.
            return this.line.transform.localPosition.y - 10f;
        }
    }
}
