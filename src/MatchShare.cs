/*
 * Drives a standalone share panel built from the "Prefabs/Match/MatchShare" prefab. Show stores a
 * flag in ShareCommon and instantiates the panel under the UI root with the name "share", and
 * Remove destroys it by finding that name. On Awake the panel fills in the player's nickname and
 * scene name and restyles its buttons for WeChat. It also wires both share buttons to
 * ShareCommon.CheckShare, leaving the SNS button disabled whenever ShareCommon.HasSharedToSns is
 * already set.
 */
using Apollo;
using ValviDor.Model;
using UnityEngine;

public class MatchShare : MonoBehaviour
{
    public void Awake()
    {
        ShareCommon shareLogic = GetComponent<ShareCommon>();
        UIRoot uiroot = UIManager.GetInstance().uiroot;
        PlaySceneData data = uiroot.GetComponent<PlaySceneData>();
        PlayerDataVO[] playerData = PlayerDataMgr.Instance.M_PlayerData;
        UILabel nick = transform.Find("Player Nick").GetComponent<UILabel>();
        // The nickname comes from index 1 of PlayerDataMgr's player array, so that array needs at
        // least two entries when the panel wakes.
        nick.text = playerData[1].nickString;
        transform.Find("Section Name").GetComponent<UILabel>().text = SceneInfo.GetSceneName(0u);
        UIButton shareSession = transform.Find("Share Session").GetComponent<UIButton>();
        shareSession.onClick.Add(new EventDelegate(() =>
        {
            shareLogic.CheckShare(true, () => { SetButtonEnabled(false); }, () => { SetButtonEnabled(true); });
        }));
        UIButton shareSns = transform.Find("Share Sns").GetComponent<UIButton>();
        if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            shareSession.transform.GetComponent<UISprite>().spriteName = "Btn_popup_green";
            shareSession.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_wechat";
            shareSession.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0f, 0.5176471f, 0.09803922f, 1f);
            UIButtonChild shareButton = shareSession.transform.GetComponent<UIButtonChild>();
            if(shareButton != null)
            {
                shareButton.SetLabelEffectColor(UIButtonChild.ColorType.Green);
            }
            shareSns.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_moments";
            shareSns.transform.Find("Label").GetComponent<UILabel>().text = "发朋友圈";
            UIButtonChild snsButton = shareSns.transform.GetComponent<UIButtonChild>();
            if (snsButton != null)
            {
                snsButton.Sprites.Normal = "Btn_icon_moments";
                snsButton.Sprites.Disabled = "Btn_icon_moments_grey";
            }
        }
        // Only HasSharedToSns is checked here, so after any earlier SNS share the button is
        // disabled and gets no handler.
        if (ShareCommon.HasSharedToSns)
        {
            shareSns.isEnabled = false;
            Logger.Log("MATCH [Share] HasSharedToSns");
        }
        else
        {
            Logger.Log("MATCH [Share] () => SetButtonEnabled(true)");
            shareSns.onClick.Add(new EventDelegate(() =>
            {
                shareLogic.CheckShare(false, () => { SetButtonEnabled(false); }, () => { SetButtonEnabled(true); });
            }));
        }
    }
    /// <summary>
    /// Looks the buttons up by name on every call and toggles only the two share buttons.
    /// </summary>
    public void SetButtonEnabled(bool enabled)
    {
        transform.Find("Share Session").gameObject.SetActive(enabled);
        transform.Find("Share Sns").gameObject.SetActive(enabled);
    }
    #region statics
    /// <summary>
    /// Awake runs inside AddChild, so the buttons are already wired when this returns; the name
    /// "share" is what Remove searches for.
    /// </summary>
    public static GameObject Show(bool hasShowShare)
    {
        ShareCommon.HasShowShareOnce = hasShowShare;
        UIRoot uiroot = UIManager.GetInstance().uiroot;
        PlaySceneData data = uiroot.GetComponent<PlaySceneData>();
        GameObject prefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Match/MatchShare");
        GameObject go = NGUITools.AddChild(uiroot.gameObject, prefab);
        go.name = "share";
        return go;
    }
    /// <summary>
    /// Does nothing when no "share" child exists; Unity carries out Destroy at the end of the
    /// frame.
    /// </summary>
    public static void Remove()
    {
        UIRoot uiroot = UIManager.GetInstance().uiroot;
        Transform share = uiroot.transform.Find("share");
        if (share != null)
        {
            Destroy(share.gameObject);
        }
    }
    #endregion
}
