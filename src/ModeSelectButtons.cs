/*
 * Handles the lobby mode-select buttons. Awake places and layers each button by a 1-based order
 * taken from the match config, falling back to built-in defaults. The Enter methods are button
 * handlers that open scene lists, the match lobby or a quick-join game. The match handler picks
 * the first match type whose version window is open for the current version.
 */
using System;
using UnityEngine;
using Lobby;
using Lobby.Match;
using RenviNor;

public class ModeSelectButtons : MonoBehaviour
{
    public UIEventManager LobbyManager;
    public UISprite[] Buttons;

    /// <summary>
    /// The slots are indexed by order minus 1; the last two slots are the same point.
    /// </summary>
    private readonly Vector3[] _btnPos =
    {
        new Vector3(-500,  12, 0),
        new Vector3(-200,  12, 0),
        new Vector3(-500, -229, 0),
        new Vector3(-200, -229, 0),
        new Vector3(-200, -229, 0)
    };
    /// <summary>
    /// Depth for each slot: a lower order gets a higher depth, so order 1 gets depth 7.
    /// </summary>
    private readonly int[] _depths = { 7, 6, 5, 4, 3, 2 };
    private readonly int[] _orders = { 1, 2, 3, 4, 5, 6 };

    void Awake()
    {
        try
        {
            var root = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
            // Only the first six configured orders are read; with no config the defaults 1–6 keep
            // each button in its own slot.
            if (root != null && root.Lobby != null && root.Lobby.MatchButtonTip != null)
                for (int i = 0; i < root.Lobby.MatchButtonTip.Buttons.Length && i < _orders.Length; ++i)
                    _orders[i] = root.Lobby.MatchButtonTip.Buttons[i].Order;
            for (int i = 0; i < Buttons.Length && i < _orders.Length; ++i)
            {
                // Example: Order 3 gives pos 2, which places the button at (-500,-229) with depth
                // 5. Order 6 gives pos 5, which fails the length check, so that button is left
                // where it is. Order 0 gives pos -1; the indexing throws and the catch logs it,
                // leaving later buttons unplaced.
                int pos = _orders[i] - 1;
                if (pos < _btnPos.Length && pos < _depths.Length)
                {
                    Buttons[i].transform.localPosition = _btnPos[pos];
                    Buttons[i].depth = _depths[pos];
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Log("ModeSelectButtons  Awake Exception = {0}", ex.Message);
        }
    }

    /// <summary>
    /// 老司机模式'进入修仙场'
    /// </summary>
    public void EnterXiuxian()
    {
        QuickEnterGame.Enter((uint)SCENE_STYPE.SCENETYPE_FORNEW, -1, -1, null);
    }

    public void EnterMatch()
    {
        var match = GameManager.GetConfigManager().GetConfig<Config.Match.Root>().MatchConfig;
        // Checked in the order Tst, Olympic, Challenge. A type qualifies when the current version
        // is at least its minVersion and below its maxVersion, and its MatchListOpen is 1.
        if (match != null && Ver0.Current >= new Ver0(match.Tst.minVersion) && Ver0.Current < new Ver0(match.Tst.maxVersion) && match.Tst.MatchListOpen == 1)
            MatchLobbyPanel.Type = MatchType.Tst;
        else if (match != null && Ver0.Current >= new Ver0(match.OlymPic.minVersion) && Ver0.Current < new Ver0(match.OlymPic.maxVersion) && match.OlymPic.MatchListOpen == 1)
            MatchLobbyPanel.Type = MatchType.Olympic;
        else if (match != null && Ver0.Current >= new Ver0(match.Challenge.minVersion) && Ver0.Current < new Ver0(match.Challenge.maxVersion) && match.Challenge.MatchListOpen == 1)
            MatchLobbyPanel.Type = MatchType.Challenge;
        else
        {
            // No type qualified, so a short prompt shows and the lobby does not change.
            Prompt.Show("敬请期待！", Prompt.PromptPosition.CENTER, false, 2);
            return;
        }
        LobbyManager.FromModeSelect_ToMatchLobby();
    }

    public void EnterClassic()
    {
        LobbyManager.ShowXuanChang(0);
    }
    public void EnterChaodi()
    {
        LobbyManager.ShowXuanChangWithTap(1);
    }
    public void Enter510K()
    {
        LobbyManager.ShowXuanChangWithTap(2);
    }
    public void EnterLianda()
    {
        LobbyManager.ShowXuanChangWithTap(3);
    }
    public void EnterFindFriend()
    {
        // Looks up entry 0 of the mixed-play scene type; without it nothing happens beyond the
        // log.
        NewSceneDetailItem sceneDetail = UIEventManager.GetSceneData((uint)SCENE_STYPE.SCENETYPE_MIXPLAY, 0);
        if (sceneDetail == null)
        {
            Logger.Log("Bad Configuration!!!!!!!Load game scene FAILED"); return;
        }


        int minBean = sceneDetail.MinBean;
        var coin = LocalStorage.Coin;
        // A null coin skips the check. Too few beans shows a box whose confirm action opens the
        // shop.
        if (coin != null && coin.Value < minBean)
        {
            UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧！",
                                                  RequestBean.ShowRequestBeanTimeLimit,
                                                  delegate
                                                  { UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0); },
                                                  false, "quedingbutton");
            return;
        }
        
        QuickEnterGame.Enter(sceneDetail.SceneID);
    }
    public void EnterXuanWanFaToMatch()
    {
        // Sets Challenge without the version and open checks that EnterMatch applies.
        MatchLobbyPanel.Type = MatchType.Challenge;
        LobbyManager.XuanWanFa_ToMatch();
    }
}
