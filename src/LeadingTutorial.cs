/*
 * Shows a tutorial prompt panel in one of two forms: an entrance form before the tutorial and a
 * closing form after it. The static Head and Tail methods build the panel from a prefab under the
 * UI root and call SetData with preset strings and flags. Unity then runs Start, which fills the
 * labels and wires each button's click handler by path, choosing the handlers by isTail. In the
 * entrance form the positive button loads the tutorial scene and the negative one reports giving
 * up. In the closing form the positive button quick-enters a room picked by coin balance, and the
 * negative one reloads the tutorial.
 */
using UnityEngine;
using System;
using System.Collections;


public class LeadingTutorial : MonoBehaviour
{
    string desp;
    string negBtnContent;
    string posiBtnSprite;
    string posiBtnSelSprite;
    /// <summary>
    /// True for the closing form, which Tail sets. It selects which handlers Start attaches to both
    /// buttons.
    /// </summary>
    bool isTail;
    bool showCloseButton;

    UILabel button_PosLab;

    static string desp_Entrance = "欢迎来到全新的欢乐升级，\n经典玩法，全新界面，如果你是新人，\n就快跟我一起领略一下升级的魅力吧！";
    static string desp_Reload = "恭喜完成教程，快去展开对决吧！\n记住，闲家抢分，庄家守分。更多详细规则\n可前往[c][fd5b04]【设置】[-][/c]中查看[c][fd5b04]【帮助】[-][/c]哦！";
    static string positiveBtnSpriteNameHead = "立即开始";
    static string positiveBtnSpriteSelNameHead = "立即开始";
    static string positiveBtnSpriteNameTail = "开始游戏";
    static string positiveBtnSpriteSelNameTail = "开始游戏";
    static string negativeBtnSpriteTail = "[u]没明白，再学一遍[/u]";
    static string negativeBtnNameHead = "[u]我是高手，不用了[/u]";
    // Use this for initialization
    void Start()
    {
        // Looked up before the Button_Pos null check below; the positive button's text is written
        // through this label later in Start.
        button_PosLab = transform.Find("Guide_Board/Button_Pos/Label").GetComponent<UILabel>();

        var detail = transform.Find("Guide_Board/Detail");
        if (detail != null)
        {
            var lable_detail = detail.gameObject.GetComponent<UILabel>();
            // desp must already be set by SetData, which Head and Tail call right after
            // instantiating and before Start runs.
            lable_detail.text = desp;
        }

        var label_Neg = transform.Find("Guide_Board/Label_Neg");
        if (label_Neg != null)
        {
            var lable_Neg = label_Neg.gameObject.GetComponent<UILabel>();
            lable_Neg.text = negBtnContent;
            var button_Neg = label_Neg.gameObject.GetComponent<UIButton>();
            // Closing form: "learn again" closes any lobby popups, destroys this panel, then
            // reloads the tutorial scene. Entrance form: "skip" reports giving up and only closes
            // the panel.
            if (isTail)
            {
                button_Neg.onClick.Add(new EventDelegate(() =>
                {
                    Lobby.PopupsController popupsController = Lobby.PopupsController.Find();
                    if (popupsController)
                    {
                        popupsController.Terminate();
                    }
                    Destroy(gameObject);

                    ToolScene.LoadSceneAnsy(SceneNames.Tutorial, false, 0);
                }));
            }
            else
            {
                button_Neg.onClick.Add(new EventDelegate(() =>
                {
                    Logger.Log("Label_Neg");

                    GameManager.GetTsdkManager().ReportRookieGiveUp();

                    Destroy(gameObject);
                }));
            }
        }


        var button_Pos = transform.Find("Guide_Board/Button_Pos");
        if (button_Pos != null)
        {
            var btn_Pos = button_Pos.gameObject.GetComponent<UIButton>();

            if (isTail)
            {
                btn_Pos.onClick.Add(new EventDelegate(() =>
                {
                    Logger.Log("Button_Posi");

                    Destroy(gameObject);

                    QuickGame();
                }));
            }
            else
            {
                btn_Pos.onClick.Add(new EventDelegate(() =>
                {
                    Logger.Log("Button_Posi");

                    // Popups are terminated before the panel is destroyed and the tutorial scene
                    // load starts, so lobby popups are gone first.
                    Lobby.PopupsController popupsController = Lobby.PopupsController.Find();
                    if (popupsController)
                    {
                        popupsController.Terminate();
                    }
                    Destroy(gameObject);

                    ToolScene.LoadSceneAnsy(SceneNames.Tutorial, false, 0);
                }));
            }



            var label_posi = button_PosLab.GetComponent<UILabel>();
            // posiBtnSprite holds the button caption text, not a sprite name.
            label_posi.text = posiBtnSprite;

        }

        var close_Btn = transform.Find("Guide_Board/Close");
        if (close_Btn != null)
        {
            var btn_close = close_Btn.gameObject.GetComponent<UIButton>();
            btn_close.onClick.Add(new EventDelegate(() =>
            {
                Destroy(gameObject);

            }));
            // The close button is visible only when showCloseButton is set: false from Head, true
            // from Tail.
            NGUITools.SetActive(close_Btn.gameObject, showCloseButton);
        }
        
    }

    /// <summary>
    /// Finds a room whose recommended coin range contains the player's coins and quick-enters it.
    /// If the config has no usable entry, it only logs.
    /// </summary>
    private void QuickGame()
    {
        if (GameManager.GetTsdkManager())
        {
            // The scene type is reset to 0 and read back, so only config entries with FieldType 0
            // are candidates.
            Singleton<UIEventManager>.Instance.currentDisplayingSceneType = 0;
            uint fieldType = Singleton<UIEventManager>.Instance.currentDisplayingSceneType;
            Logger.Log("Sylvanas field = " + fieldType);
            IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
            IEnumerator enumerator = null;
            System.Collections.Generic.List<NewSceneDetailItem> fieldList = new System.Collections.Generic.List<NewSceneDetailItem>();
            if (config.NewSceneDetailList != null)
            {
                enumerator = config.NewSceneDetailList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    NewSceneDetailItem item = (NewSceneDetailItem)enumerator.Current;
                    if (item.FieldType == fieldType)
                    {
                        fieldList.Add(item);
                    }
                }
            }
            // With no matching entries, it logs and returns without entering a game.
            if (fieldList.Count <= 0)
            {
                Logger.Log("Bad Configuration!!!!!!!Quick enter FAILED");
                return;
            }
            // 0xffff marks "no scene chosen yet" and is checked again after the search.
            uint targetSceneID = 0xffff;
            // With no stored coin value, no scene is chosen and the failure branch logs.
            if (LocalStorage.Coin.HasValue)
            {
                int minRecommend = int.MaxValue;
                uint minRecommendSceneID = targetSceneID;
                enumerator = fieldList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    NewSceneDetailItem item = (NewSceneDetailItem)enumerator.Current;
                    int minRecommed = item.RecommendMinBean;
                    int maxRecommed = item.RecommendMaxBean;
                    // Tracks the entry with the lowest RecommendMinBean as a fallback for players
                    // below every range.
                    if (minRecommed < minRecommend)
                    {
                        minRecommend = minRecommed;
                        minRecommendSceneID = item.SceneID;
                    }
                    // A RecommendMaxBean of -1 means the range has no upper limit.
                    long ciel = maxRecommed != -1 ? maxRecommed : long.MaxValue;

                    Logger.Log("Sylvanas _ciel = " + ciel);
                    // The first entry in list order with min < coins <= ceiling wins. Example:
                    // A(1000..5000) and B(5000..-1): 3000 coins picks A and 8000 picks B.
                    if (LocalStorage.Coin != null && LocalStorage.Coin.Value <= ciel && LocalStorage.Coin != null && LocalStorage.Coin.Value > minRecommed)
                    {
                        targetSceneID = item.SceneID;
                        break;
                    }
                }
                // The fallback only applies when the loop found no match and so scanned every
                // entry. Example: with 500 coins nothing matches, and since 0 <= 500 <= 1000, A's
                // scene is used.
                if (targetSceneID == 0xffff)
                {
                    if (LocalStorage.Coin != null && LocalStorage.Coin.Value <= minRecommend && LocalStorage.Coin != null && LocalStorage.Coin.Value >= 0)
                    {
                        targetSceneID = minRecommendSceneID;
                    }
                }
            }
            if (targetSceneID != 0xffff)
            {
                // Flags the session as a quick game before entering with the chosen scene.
                LocalStorage.IsQuickGame = true;
                QuickEnterGame.Enter(targetSceneID, -1, -1, null, ROOM_TYPE.NORMAL);
            }
            else
            {
                Logger.Log("Bad Configuration!!!!!!!Quick enter FAILED by Invalid SceneID");
            }
        }
    }

    /// <summary>
    /// Copies the display data into the fields Start reads. It must be called before Start to take
    /// effect.
    /// </summary>
    public void SetData(string description, string negativeButton, string positiveButton, string positiveButtonSel, bool showTail, bool showCloseButton)
    {
        desp = description;
        negBtnContent = negativeButton;
        posiBtnSprite = positiveButton;
        isTail = showTail;
        this.showCloseButton = showCloseButton;
    }

    /// <summary>
    /// Instantiates the entrance form with no close button and returns the new panel through
    /// panel_obj.
    /// </summary>
    public static void Head(out GameObject panel_obj)
    {
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        GameObject goo_panel_prf = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Tutorial_Entrance");
        GameObject go_panel = NGUITools.AddChild(uiRoot.transform.gameObject,
                                                                    goo_panel_prf);
        go_panel.GetComponent<LeadingTutorial>().SetData(desp_Entrance, negativeBtnNameHead, positiveBtnSpriteNameHead, positiveBtnSpriteSelNameHead, false, false);
        panel_obj = go_panel;
    }
    public static void Tail(out GameObject panel_obj)
    {
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        GameObject goo_panel_prf = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Tutorial_Entrance");
        GameObject go_panel = NGUITools.AddChild(uiRoot.transform.gameObject,
                                                                    goo_panel_prf);
        go_panel.GetComponent<LeadingTutorial>().SetData(desp_Reload, negativeBtnSpriteTail, positiveBtnSpriteNameTail, positiveBtnSpriteSelNameTail, true, true);
        // Clears the stored flag when the closing panel is created.
        LocalStorage.IsShowTutorialEnd = false;
        panel_obj = go_panel;
    }
}
