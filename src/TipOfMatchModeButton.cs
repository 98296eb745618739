/*
 * Shows or hides a tip badge on a lobby match button, using the tip text that the match config
 * lists for this button's BtnType. It runs once in Start and again whenever a file whose name
 * contains MatchConfig is reloaded.
 */
using UnityEngine;
/*
 * 一个主活动的二级按钮显示提示标签
 * 此标签的提示数据由GameMatchConfig决定
 *
 * ！！警告！！
 * 为使代码简单，
 * 标签显示内容将采用纯文本而非已解析的打字机文本
 *
 * @see GameMatchConfig.Button
 *
 */
public class TipOfMatchModeButton : MonoBehaviour
{
    public GameObject TipElement;
    public UILabel Label;
    public int BtnType;

    /*
     * @return 配置文本，若没有则返回null
     */
    private string GetTextFromConfig()
    {
        Config.Match.Root mc = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
        if (null != mc
            && null != mc.Lobby
            && null != mc.Lobby.MatchButtonTip)
        {
            string tips = null;
            // The first button entry whose Type equals BtnType wins, and a null Buttons array
            // counts as empty.
            for (int i = 0;
                i < ((mc.Lobby.MatchButtonTip.Buttons == null) ? 0 : mc.Lobby.MatchButtonTip.Buttons.Length);
                ++i)
            {
                if (mc.Lobby.MatchButtonTip.Buttons[i].Type == BtnType)
                {
                    tips = mc.Lobby.MatchButtonTip.Buttons[i].Tips;
                    break;
                }
            }
            if (null != tips)
            {
                // Whitespace-only tips count as absent, so the tip element is hidden.
                tips = tips.Trim();
                if (tips != string.Empty)
                    return tips;
            }
        }
        return null;
    }

    void Awake()
    {
        ConfigProvider.OnConfigFileReloaded += DoUpdateOnConfigReload;
    }
    void OnDestroy()
    {
        ConfigProvider.OnConfigFileReloaded -= DoUpdateOnConfigReload;
    }

    void Start()
    {
        DoUpdate();
    }

    /// <summary>
    /// Reloads of other config files are ignored.
    /// </summary>
    private void DoUpdateOnConfigReload(string filename, ushort stuffID)
    {
        if (filename.Contains("MatchConfig"))
        {
            DoUpdate();
        }
    }

    private void DoUpdate()
    {
        string tips = GetTextFromConfig();
        if (null != tips)
        {
            NGUITools.SetActive(TipElement, true);
            SetTextAndAdjustLabelWidth(Label, tips);
        }
        else
        {
            NGUITools.SetActive(TipElement, false);
        }
    }

    private void SetTextAndAdjustLabelWidth(UILabel label, string text)
    {
        label.alignment = NGUIText.Alignment.Right;
        // ResizeFreely lets the label grow to fit the tip text instead of clipping or shrinking
        // it.
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.text = text;
    }
}
