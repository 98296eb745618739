/*
 * Builds the normal share popup and wires its buttons to the ShareCommon component on the same
 * object. Show loads the prefab under the UI root, puts the captured image on it and updates the
 * shared sharing flags. When the panel wakes, Awake lays it out and fills in the scene name,
 * avatar and nickname. Both buttons call ShareCommon.CheckShare: true for the session button,
 * false for the social-feed button. The static ShareCommon.HasSharedToSns flag is the shared
 * state: Show may clear it, and Awake reads it to decide whether the feed button works.
 */
using Apollo;
using Config;
using ValviDor.Report;
using UnityEngine;

public class NormalShare : MonoBehaviour
{
    void Awake()
    {
        var sharelogic = GetComponent<ShareCommon>();
        var uiGO = UIManager.GetInstance().uiroot.gameObject;
        {
            // NGUI's SetAnchor(GameObject) anchors all four edges to the UI root. The overrides
            // below measure every edge from the root's left or bottom edge (relative 0) and offset
            // right and top by the sprite's width and height. This pins the left leaf to the
            // root's bottom-left corner at its own size.
            var sprite = transform.Find("Leaf Left").GetComponent<UISprite>();
            sprite.SetAnchor(uiGO);
            sprite.leftAnchor.absolute = 0;
            sprite.rightAnchor.relative = 0;
            sprite.rightAnchor.absolute = sprite.width;
            sprite.topAnchor.relative = 0;
            sprite.topAnchor.absolute = sprite.height;
            sprite.bottomAnchor.absolute = 0;
        }
        {
            var sprite = transform.Find("Leaf Right").GetComponent<UISprite>();
            sprite.SetAnchor(uiGO);
            // This mirrors the left leaf: relative 1 measures from the root's right edge. With a
            // width of 120, the sprite spans from 120 pixels left of that edge to the edge itself,
            // along the bottom.
            sprite.leftAnchor.relative = 1;
            sprite.leftAnchor.absolute = -sprite.width;
            sprite.rightAnchor.absolute = 0;
            sprite.topAnchor.relative = 0;
            sprite.topAnchor.absolute = sprite.height;
            sprite.bottomAnchor.absolute = 0;
        }
        transform.Find("Image/Room Description").GetComponent<UILabel>().text = SceneInfo.GetSceneName();
        ImageProvider.Instance.SetRemoteImage(transform.Find("Image/Avatar Frame/Avatar").GetComponent<UITexture>(), LocalStorage.AvatarUrl, false, false);
        transform.Find("Image/Nick").GetComponent<UILabel>().text = LocalStorage.NickString;

        UIButton sessionShare = transform.Find("Share Session").GetComponent<UIButton>();
        sessionShare.onClick.Add(new EventDelegate(() =>
        {
            sharelogic.CheckShare(true);
        }));

        UIButton snsShare = transform.Find("Share Sns").GetComponent<UIButton>();
        Logger.Log("Awake() ShareCommon.HasSharedToSns=" + ShareCommon.HasSharedToSns);
        if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            sessionShare.transform.GetComponent<UISprite>().spriteName = "Btn_popup_green";
            sessionShare.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_wechat";
            sessionShare.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0, 0.5176471f, 0.09803922f, 1);
            UIButtonChild button = sessionShare.transform.GetComponent<UIButtonChild>();
            if(button != null)
            {
                button.SetLabelEffectColor(UIButtonChild.ColorType.Green);
            }
            snsShare.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_moments";
            snsShare.transform.Find("Label").GetComponent<UILabel>().text = "发朋友圈";
            UIButtonChild button2 = snsShare.transform.GetComponent<UIButtonChild>();
            if(button2!=null)
            {
                button2.Sprites.Normal = "Btn_icon_moments";
                button2.Sprites.Disabled = "Btn_icon_moments_grey";
            }
        }
        // After a feed share has succeeded, the button stays disabled and gets no handler. This
        // blocks a second feed share from the panel until HasShowShareOnce is set false.
        if (ShareCommon.HasSharedToSns)
        {
            snsShare.isEnabled = false;
        }
        else
        {
            snsShare.onClick.Add(new EventDelegate(() =>
            {
                sharelogic.CheckShare(false);
            }));
        }
    }

    public static GameObject Show(Texture2D imageData, bool hasShowShareOnce)
    {
        // This is set before instantiation because Awake runs inside AddChild for an active prefab
        // and reads HasSharedToSns, which this setter clears when given false.
        ShareCommon.HasShowShareOnce = hasShowShareOnce;

        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        GameObject perfab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/Share Normal");
        if (null == perfab)
        {
            return null;
        }
        else
        {
            GameObject child = NGUITools.AddChild(uiRoot.gameObject, perfab);
            child.name = "share";
            child.transform.Find("Image").GetComponent<UITexture>().mainTexture = imageData;
            return child;
        }
    }
}
