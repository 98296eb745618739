/*
 * Fills the personal-info window with gift buttons and decides whether gifting is allowed right
 * now. Initialize adds one button for each configured gift that the running client version
 * supports and that is available in the current scene. Each button's click calls SendGift and
 * closes the window. Initialize then picks one of three states: buttons enabled, a fixed reminder
 * for certain table game statuses, or a per-second countdown coroutine that runs until the
 * cooldown since the last gift to the same target ends. Table gifts go through the GiftSystem on
 * the UI root, whose timestamp record drives that cooldown; lobby gifts go through a direct server
 * request with a time-limited reply handler.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;

/// <summary>
/// 赠送礼物添加
/// </summary>
public class GSPersonalInfoPanelPlugin : MonoBehaviour
{
    /// <summary>
    /// Holds the reminder text or the remaining countdown; it is visible only while gifting is
    /// unavailable.
    /// </summary>
    public Transform timeLabel;
    /// <summary>
    /// Covers the gift area while gifting is unavailable; ShouldGiftClick toggles it together with
    /// timeLabel.
    /// </summary>
    public Transform upperPanel;

    public GameObject giftItemPrefab;

    public void Initialize(bool inGame, UInt32 targetUin)
    {
        var otherContent = transform.Find("Box/propBg/OtherContent");
        Transform giftGrid = otherContent.Find("OtherInteraction/Grid");
        otherContent.gameObject.SetActive(true);
        var giftList = GameManager.GetConfigManager().GetConfig<StoreConfig>().GiftConfig.ItemSet;
        foreach (var itemVO in giftList)
        {
            var packageVersion = new Ver0(itemVO.version);

            // Gifts that need a newer client version than the running one get no button.
            if (Ver0.Current < packageVersion)
            {
                continue;
            }

            int show = 0;
            int itemId = itemVO.id;
            int level = 1;
            // Chooses visibility and level. defaultlevel -1 shows the gift at level 1, outside a
            // game the gift shows at defaultlevel, and in a game the first level entry whose scene
            // ids include LocalStorage.SceneId gives the level. Every one of these checks runs
            // inside the loop, so a gift with an empty giftLevelList is never shown.
            for (int i = 0; i < itemVO.giftLevelList.Length; i++)
            {
                // -1 表示始终有效
                if (itemVO.defaultlevel == -1)
                {
                    show = 1;
                    break;
                }
                if (inGame == false)
                {
                    show = 1;
                    level = itemVO.defaultlevel;
                    break;
                }
                var sceneids = itemVO.giftLevelList[i].sceneides;
                var boolqq = sceneids.Select(t => Convert.ToUInt32(t)).Any(sceneid => sceneid == LocalStorage.SceneId);
                if (boolqq)
                {
                    show++;
                    level = itemVO.giftLevelList[i].levelid;
                }
                // Stops at the first matching entry. Example: entries [levelid 2 with scenes {5},
                // levelid 3 with scenes {5,7}] and SceneId 5 give level 2.
                if (show != 0)
                {
                    break;
                }
            }
            if (show == 0)
            {
                continue;
            }

            var gift = NGUITools.AddChild(giftGrid.gameObject, giftItemPrefab);
            gift.GetComponent<GiftItemUI>().SetInfo(itemVO, level);
            gift.name = itemVO.animation;
            // The lambda captures this iteration's itemId, so each button sends its own gift.
            gift.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(() =>
            {
                SendGift(inGame, targetUin, itemId);
                UIManager.GetInstance().HideWindow(WindowID.WindowID_PersonalInfo);
            })));
        }
        // After children are added, the grid must be repositioned and the scroll view reset to
        // show them in order.
        giftGrid.GetComponent<UIGrid>().repositionNow = true;
        giftGrid.parent.GetComponent<UIScrollView>().ResetPosition();

        #region 判断赠送礼物是否超出赠送礼物限制时间(大厅赠送礼物不需要限制时间)
        if (!inGame)
        {
            ShouldGiftClick(true);
        }
        else
        {
            var playSceneData = ValviDor.Model.PlaySceneData.Instance;
            // Relies on the enum's numeric order. Statuses from GS_BID up to, but not including,
            // GS_MAIN, plus GS_CROSS and GS_DOUBLE, show the reminder instead of the buttons.
            if (null != playSceneData
                && (((int)playSceneData.GameStatus >= (int)ZalnoMex.GAME_STATUS.GS_BID
                    && (int)playSceneData.GameStatus < (int)ZalnoMex.GAME_STATUS.GS_MAIN)
                || (playSceneData.GameStatus == ZalnoMex.GAME_STATUS.GS_CROSS || playSceneData.GameStatus == ZalnoMex.GAME_STATUS.GS_DOUBLE)))
            {
                RemindGiftDisable();
            }
            else
            {
                if (GiftSystem.GiftRecords.ContainsKey(targetUin))
                {
                    // GiftRecords holds the local time of the last table gift to this target;
                    // GiftSystem.SendGift sets it and a Balance message clears it.
                    var timeSpan = DateTime.Now - GiftSystem.GiftRecords[targetUin];
                    int interval = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GiftInterval.time;
                    if (timeSpan < new TimeSpan(0, 0, interval))
                    {
                        // Example: interval 10 and 3.4 s elapsed give 10 - 3 = 7 passed to the
                        // countdown.
                        StartCoroutine(GiftSectionCountDown(interval - (int)timeSpan.TotalSeconds));
                    }
                    else
                    {
                        ShouldGiftClick(true);
                    }
                }
                else
                {
                    ShouldGiftClick(true);
                }
            }
        }
        #endregion
    }

    private void SendGift(bool inGame, UInt32 targetUin, int itemId)
    {
        if (inGame)
        {
            // GiftSystem.SendGift also stamps GiftRecords[targetUin], and the next Initialize
            // reads that stamp for the cooldown.
            var uiRoot = UIManager.GetInstance().uiroot;
            uiRoot.GetComponent<GiftSystem>().SendGift(itemId, PlayerDataMgr.Instance.PlayerMe.tableId, PlayerDataMgr.Instance.PlayerMe.nickString, targetUin);
        }
        else
        {
            // The reply handler is registered before the request goes out. The second callback
            // reports a network failure, and 8 is passed as the time limit.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgNotifyGiveGiftOnRank>(RenviNor.TSDKToUnity.OnNotifyGiveGiftOnRank
                , (int x, RenviNor.T2UMsgNotifyGiveGiftOnRank y) =>
                {
                    string tips = null;
                    switch (y.result)
                    {
                        // Result 12 opens a message box whose button opens shop tab 0; tips stays
                        // null, so no prompt follows.
                        case 12:
                            UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧！", RequestBean.ShowRequestBeanTimeLimit
                                , () => { UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0); }
                                , false, "quedingbutton", false);
                            break;
                        case 0:
                            {
                                tips = "礼物赠送成功";
                                // A charm result of -1 or 1 replaces the delta text with a limit
                                // notice; otherwise a nonzero delta is appended.
                                if (y.sourceCharmResult == -1)
                                {
                                    tips += "，您的今日魅力值达到下限";
                                }
                                else if (y.sourceCharmResult == 1)
                                {
                                    tips += "，您的今日魅力值达到上限";
                                }
                                else if (y.sourceCharmDelta != 0)
                                {
                                    tips += "，魅力值";
                                    // Example: delta -5 appends "-5" and delta 3 appends "+3";
                                    // Math.Abs drops the sign so it is not doubled.
                                    tips += y.sourceCharmDelta <= 0 ? "-" : "+";
                                    tips += Math.Abs(y.sourceCharmDelta);
                                }
                                break;
                            }
                        default:
                            tips = "赠送礼物失败，错误码为" + y.result + "，请稍后重试";
                            break;
                    }

                    if (tips != null)
                    {
                        Prompt.Show(tips, Prompt.PromptPosition.UP, false, 2f);
                    }
                }
                , () => { Prompt.Show("网络无连接，赠送礼物失败", Prompt.PromptPosition.UP, false, 2f); }
                , 8);

            // Lobby request: the nick and avatar strings are converted to byte buffers of 256 and
            // 1024 bytes.
            var msg = new RenviNor.U2TMsgRequestGiveGiftOnRank();
            msg.cmd = 229;
            msg.sourceUin = LocalStorage.Uin;
            msg.sourceNick = TSDKWrapper.GetBytes(LocalStorage.NickString, 256);
            msg.sourceAvatar = TSDKWrapper.GetBytes(LocalStorage.AvatarUrl, 1024);
            msg.itemId = itemId;
            msg.targetUin = targetUin;
            GameManager.GetTsdkManager().OnRenviNor(msg);
        }
    }

    /// <summary>
    /// Trace for time 7: it drops to 6 first, the label shows 6 down to 1 at one-second steps, and
    /// the buttons re-enable after about six seconds. A starting value of 1 re-enables at once.
    /// </summary>
    IEnumerator GiftSectionCountDown(int time)
    {
        ShouldGiftClick(false);
        time--;
        while (time != 0)
        {
            timeLabel.GetComponent<UILabel>().text = "恢复时间 " + time + "秒";

            time--;

            yield return new WaitForSeconds(1.0f);
        }

        ShouldGiftClick(true);
    }

    /// <summary>
    /// 赠送礼物可点击性设置
    /// <para/>
    /// 赠送说明,赠送时间显示隐藏
    /// </summary>
    /// <param name="show"></param>
    void ShouldGiftClick(bool show)
    {
        // Alpha is set to 0.6 on every call. show true hides both the panel and the label, and
        // false shows them.
        upperPanel.GetComponent<UIPanel>().alpha = 0.6f;
        upperPanel.gameObject.SetActive(!show);
        timeLabel.gameObject.SetActive(!show);
    }

    //已经出过第一张牌并且处在底分之外的阶段。禁用礼物
    void RemindGiftDisable()
    {
        ShouldGiftClick(false);
        timeLabel.GetComponent<UILabel>().text = "出牌后才能使用礼物";
    }
}
