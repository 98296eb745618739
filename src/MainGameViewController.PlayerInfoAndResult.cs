/*
 * Drives the in-game overlay around the card table: the clock and network icon, the four seat info
 * panels, the turn countdown, the status tip banner and the end-of-hand score and result screens.
 * Most methods read the shared game state in psd, plus LocalStorage and PlayerDataMgr, and write
 * only to NGUI widgets that the Init methods look up by hierarchy path. The Init methods therefore
 * have to run before the matching Update, Set or Draw methods, or those fields are still
 * unassigned. Timed steps are scheduled by method name through MonoBehaviour.Invoke, CancelInvoke
 * or coroutines, so the string names must stay in step with the method names.
 */
using ValviDor.Model;
using ValviDor.Model.LocalSeat;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public partial class MainGameViewController : MonoBehaviour
{
    private void UpdateTimeDisplay()
    {
        // The "HH:mm" pattern gives local time on a 24-hour clock with leading zeros, so 9:05 pm
        // shows as "21:05".
        timeLabel.text = DateTime.Now.ToString("HH:mm");
    }

    private void InitNetworkStateDisplay()
    {
        // The NetworkChange object must exist under topleft/Time. Otherwise GetComponent is called
        // on null, and no later update can set the icon.
        networkSign = this.transform.Find("topleft/Time/NetworkChange").GetComponent<UIButton>();
        // Drawing once at once sets the icon and stores lastApnState and lastNetworkStrength, so
        // UpdateNetworkState only redraws after something changes.
        NetworkChangeNotify();
    }
    /// <summary>
    /// Polled repeatedly. It redraws the network icon only when a stored value differs from the
    /// last one seen, so unchanged frames cost just the comparisons.
    /// </summary>
    private void UpdateNetworkState()
    {
        // A change in connection type or signal strength rebuilds the sprite from the strength
        // value through NetworkChangeNotify.
        if (lastApnState != LocalStorage.CurrentApn ||
           lastNetworkStrength != LocalStorage.networkStrength)
        {
            NetworkChangeNotify();
        }

        // The delay block runs after the strength check, so if both change in the same call, the
        // level from the delay decides the icon that remains.
        if (lastnetworkDelayTime != LocalStorage.networkDelayTime)
        {
            lastnetworkDelayTime = LocalStorage.networkDelayTime;
            // The delay is mapped to a level from 4 (best) to 1: up to 100 gives 4, up to 200
            // gives 3, up to 350 gives 2, and anything higher gives 1. For example, a delay of 150
            // with networkSpriteName "wifi" gives "wifi3".
            int levelForDelayTime = 1;
            if (lastnetworkDelayTime <= 100)
            {
                levelForDelayTime = 4;
            }
            else if (lastnetworkDelayTime <= 200)
            {
                levelForDelayTime = 3;
            }
            else if (lastnetworkDelayTime <= 350)
            {
                levelForDelayTime = 2;
            }
            else if (lastnetworkDelayTime <= 500)
            {
                levelForDelayTime = 1;
            }
            else
            {
                levelForDelayTime = 1;
            }
            // The sprite name is the current base name followed by the level digit. The base name
            // comes from the last NetworkChangeNotify call.
            StringBuilder networkSpriteNameLevelBuilder = new StringBuilder();
            networkSpriteNameLevelBuilder.Append(networkSpriteName);
            networkSpriteNameLevelBuilder.Append(levelForDelayTime);
            networkSign.normalSprite = networkSpriteNameLevelBuilder.ToString();
        }
    }
    /// <summary>
    /// Picks the base sprite name from the connection type (1 gives "wifi", any value other than 0
    /// or 1 gives "mobileNetwork") and appends a level digit.
    /// </summary>
    private void NetworkChangeNotify()//网络状态改变
    {
        Logger.Log("NetworkChangeNotify:" + LocalStorage.CurrentApn);
        switch (LocalStorage.CurrentApn)
        {
            // For type 0 the base name is left as it was, so the icon becomes the previous base
            // name followed by 0.
            case 0:
                break;
            case 1:
                networkSpriteName = "wifi";
                break;
            default:
                networkSpriteName = "mobileNetwork";
                break;
        }
        StringBuilder networkSpriteNameLevelBuilder = new StringBuilder();
        if (LocalStorage.CurrentApn == 0)
        {
            networkSpriteNameLevelBuilder.Append(networkSpriteName);
            networkSpriteNameLevelBuilder.Append(0);
            networkSign.normalSprite = networkSpriteNameLevelBuilder.ToString();
        }
        else
        {
            networkSpriteNameLevelBuilder.Append(networkSpriteName);
            networkSpriteNameLevelBuilder.Append(LocalStorage.networkStrength);
            networkSign.normalSprite = networkSpriteNameLevelBuilder.ToString();
        }
        // Storing these values is what lets UpdateNetworkState tell when a further redraw is
        // needed.
        lastApnState = LocalStorage.CurrentApn;
        lastNetworkStrength = LocalStorage.networkStrength;
    }

    /// <summary>
    /// Caches the widgets of the four seat panels and fills in the local player's panel.
    /// </summary>
    private void InitPersonalInfoDisplay()
    {
        // The order of the roots fixes the seat index used by every per-seat array in this class.
        // Index 1 is handled as the local player throughout.
        personalInfoRoots = new Transform[] { base.transform.Find("youbian"), base.transform.Find("xiabian"), base.transform.Find("zuobian"), base.transform.Find("shangbian") };
        // nickNames, beans, avatarButtons, avatars, playerMultipleState and score must already
        // have at least four slots. Each panel must contain all of these child paths, or Find
        // returns null and GetComponent throws.
        for (int i = 0; i != personalInfoRoots.Length; ++i)
        {
            nickNames[i] = personalInfoRoots[i].Find("Label(name)").GetComponent<UILabel>();
            beans[i] = personalInfoRoots[i].Find("Label(dou)").GetComponent<UILabel>();
            avatarButtons[i] = personalInfoRoots[i].Find("Sprite").GetComponent<UIButton>();
            avatars[i] = personalInfoRoots[i].Find("Sprite/Sprite(face)/Texture").GetComponent<UITexture>();
            playerMultipleState[i] = personalInfoRoots[i].Find("Sprite(Multiple)").gameObject;
            score[i] = personalInfoRoots[i].Find("Label(fen)").GetComponent<UILabel>();
            score[i].gameObject.SetActive(false);
        }
        SetMyMoney();
        // Only the local seat's avatar gets a click handler here. The other seats get theirs in
        // DrawPlayerInfo and lose them in ResetPlayerInfoByID.
        avatarButtons[1].onClick.Add(new EventDelegate(() =>
        {
            // VipStatus is read with .Value at click time, so it must have a value when the avatar
            // is tapped.
            RankingPersonalInfoWrapper.Instantiate(LocalStorage.Uin, LocalStorage.NickString, LocalStorage.AvatarUrl,
                LocalStorage.VipStatus.Value.isQQVip,LocalStorage.VipStatus.Value.isSuperVip, LocalStorage.SQMemberStatus, PlayerType.Myself, Helper.ToTSDKPlatform(LoginManager.CurrentPlatform));
        }));
        nickNames[1].text = LocalStorage.NickString;
        // Guests get the built-in guest texture. Other players get the avatar loaded from their
        // URL.
        if (LoginManager.IsGuest)
        {
            avatars[1].mainTexture = guestTexture;
        }
        else
        {
            ImageProvider.Instance.SetRemoteImage(avatars[1], LocalStorage.AvatarUrl, false, false);
        }
        // Runs after the local seat is filled. ResetPlayerInfo skips index 1, so the local data
        // just set is kept.
        ResetPlayerInfo();
    }

    /// <summary>
    /// Clears seats 0, 2 and 3 and never the local seat 1.
    /// </summary>
    private void ResetPlayerInfo()
    {
        for (var i = 0; i != personalInfoRoots.Length; ++i)
        {
            if (i != 1)
            {
                ResetPlayerInfoByID(i);
            }
        }
    }
    /// <summary>
    /// Indexes outside 0 to 3 are ignored without any error.
    /// </summary>
    public void ResetPlayerInfoByID(int localSeatID)
    {
        if(localSeatID>=0&&localSeatID<4){
            nickNames[localSeatID].text = string.Empty;
            beans[localSeatID].text = string.Empty;
            // Clearing the click list stops a tap on an empty seat from opening the profile of
            // whoever sat there before.
            avatarButtons[localSeatID].onClick.Clear();
            avatars[localSeatID].mainTexture = defaultTexture;
            avatars[localSeatID].gameObject.SetActive(false);
            Logger.Log("ResetPlayerInfoByID   localSeatID = {0}",localSeatID);
        }
    }

    /// <summary>
    /// Fills or clears the three other seat panels from the current player data.
    /// </summary>
    private void DrawPlayerInfo()
    {
        //组队房间不显示他人信息
        if (psd.isFriendRoom || (psd.isMatchRoom && !psd.isBreakthroughRoom))
        {
            return;
        }
        // When the player is not seated and the room is not a breakthrough room, the isUserExit
        // flags decide which panels to clear. A flag at index 3 or 1 clears all three other seats.
        // Otherwise a flag at 2 or 0 clears only seats 0 and 2.
        if (!psd.OnTable && !psd.isBreakthroughRoom)
        {
            if (psd.isUserExit[3] || psd.isUserExit[1])
            {
                ResetPlayerInfo();
            }
            else
            {
                if (psd.isUserExit[2] || psd.isUserExit[0])
                {
                    ResetPlayerInfoByID(0);
                    ResetPlayerInfoByID(2);
                }
            }
        }
        else
        {
            PlayerDataVO[] playerData = PlayerDataMgr.Instance.M_PlayerData;
            // Every seat except the local one is redrawn from PlayerDataMgr. The data array must
            // therefore have an entry for each position below USER_POS_MAX.
            for (int i = 0; i != FrameDef.USER_POS_TYPE.USER_POS_MAX.toInt(); ++i)
            {
                // The copy is needed because C# shares one for-loop variable among all the
                // closures. Without it, every avatar tap would read playerData at the final value
                // of i, which is USER_POS_MAX.
                int index = i;
                if (index != FrameDef.USER_POS_TYPE.USER_POS_ME.toInt())
                {
                    nickNames[index].text = playerData[index].nickString;
                    avatars[index].gameObject.SetActive(true);
                    // Accounts of type 3 use the guest texture. Others use the default texture
                    // when the URL is empty or exactly "/96", and otherwise load the remote image.
                    if (playerData[index].nAccountType != 3)
                    {
                        if (playerData[index].avatarUrl == string.Empty || playerData[index].avatarUrl == "/96")
                        {
                            avatars[index].mainTexture = defaultTexture;
                            Logger.Log("DrawPlayerInfo   avatarUrl = {0}", playerData[index].avatarUrl);
                        }
                        else
                        {
                            ImageProvider.Instance.SetRemoteImage(avatars[index], playerData[index].avatarUrl, false, false);
                        }
                    }
                    else
                    {
                        avatars[index].mainTexture = guestTexture;
                    }
                    // The list is cleared before adding, so repeated redraws leave exactly one
                    // handler per avatar.
                    avatarButtons[index].onClick.Clear();
                    avatarButtons[index].onClick.Add(new EventDelegate(() =>
                    {
                        RankingPersonalInfoWrapper.InstantiateOtherPlayerInGame(playerData[index]);
                    }));
                    beans[index].text = GetBeanString(playerData[index].money);
                }
            }
        }
    }
    

    /// <summary>
    /// Formats a coin amount. A null value gives "-", amounts below 10,000 are shown in full, and
    /// larger amounts are cut down to two decimals and given a unit suffix.
    /// </summary>
    public string GetBeanString(long? bean)
    {
        if (!bean.HasValue)
            return "-";
        var resultWithoutUnit = "";
        // The sign is taken off first so the unit thresholds test the magnitude. For example,
        // -56789 becomes "-" plus the formatting of 56789.
        if (bean < 0)
        {
            resultWithoutUnit += "-";
            bean = -bean;
        }
        if (bean >= 1E8)
        {
            // Integer division drops digits before the floating-point division, so decimals are
            // cut off rather than rounded. For example, 123456789 / 1000000 = 123, and 123 / 100.0
            // = 1.23.
            var result = bean.Value / 1000000 / 1E2;
            return resultWithoutUnit + result + "亿";
        }
        if (bean >= 1E4)
        {
            // Same approach at the 10,000 unit: 56789 / 100 = 567, and 567 / 100.0 = 5.67. 20000
            // gives 200 / 100.0 = 2, with no decimals.
            var result = bean.Value / 100 / 1E2;
            return resultWithoutUnit + result + "万";
        }
        return resultWithoutUnit + bean.Value;
    }
    private void SetMyMoney()
    {
        // In friend rooms the local coin amount is not written, so the bean label for seat 1 keeps
        // whatever it last showed.
        if (!psd.isFriendRoom)
        {
            beans[1].text = GetBeanString(LocalStorage.Coin);
        }
    }

    #region 时钟
    /// <summary>
    /// The nested Timer/Timer path and its Timer(Label) child must exist. The clock node must carry
    /// both a TweenRotation and an Animator.
    /// </summary>
    private void InitClock()
    {
        clockSection = this.transform.Find("Timer");
        clock = clockSection.Find("Timer");
        clockNumberLabel = clock.Find("Timer(Label)").GetComponent<UILabel>();
        _clockRotation = clock.GetComponent<TweenRotation>();
        _clockAni = clock.GetComponent<UnityEngine.Animator>();
        // Starts the clock hidden, not rotating, and with the time-over animation flag off.
        ResetClock();
    }

    private void ResetClock()
    {
        clockSection.gameObject.SetActive(false);
        _clockRotation.ResetToBeginning();
        _clockRotation.enabled = false;
        _clockAni.SetBool("isTimeOver", false);
    }

    /// <summary>
    /// Called repeatedly. It does nothing while the clock section is hidden.
    /// </summary>
    private void SetClockNumber()
    {
        if (clockSection != null && clock != null && clockSection.gameObject.activeSelf)
        {
            // The shaking rotation runs only in the last five seconds. Above five it is stopped
            // and returned to its start pose, so it never freezes partway through.
            if (psd.TimerNum <= 5)
            {
                _clockRotation.enabled = true;
            }
            else
            {
                _clockRotation.enabled = false;
                _clockRotation.ResetToBeginning();
            }
            // isTimeOver is true only for 0 < TimerNum <= 5, so the animation stops again when the
            // timer reaches 0.
            _clockAni.SetBool("isTimeOver", psd.TimerNum <= 5 && psd.TimerNum > 0);
            // The label and the sounds update only when the timer value has changed. Each value
            // therefore triggers its sound at most once, however often this runs.
            if (System.Math.Abs(lastClockNumber - psd.TimerNum) > 0.0001f)
            {
                // The value is truncated and padded to two digits, so 7.9 shows as "07".
                clockNumberLabel.text = string.Format("{0:D2}", (int)psd.TimerNum);
                lastClockNumber = psd.TimerNum;
                // At exactly 5 the clock sound plays, and from 4 down to 1 the remind sound plays.
                // Both play only while cards are being played and it is the local player's turn.
                if (psd.TimerNum == 5)
                {//播放第一次风火轮声音
                    if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && psd.whoisOnTurn == (int)FrameDef.USER_POS_TYPE.USER_POS_ME)
                    {
                        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Clock);
                    }
                }
                else if (psd.TimerNum > 0 && psd.TimerNum < 5)
                {
                    if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && psd.whoisOnTurn == (int)FrameDef.USER_POS_TYPE.USER_POS_ME)
                    {//播放剩余风火电声音
                        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Remind);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows or hides the turn clock and places it for the current game phase. The first matching
    /// branch wins, so the order of these checks matters.
    /// </summary>
    private void DrawClock(bool forceHide = false)
    {
        Logger.Log("[DrawClock]: psd.GameStatus=" + psd.GameStatus);
        // forceHide, an inactive clock, no game, or either settle status always hides the clock
        // before any placement is considered.
        if (forceHide || !psd.ClockActive || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_NONE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE_SF)
        {
            clockSection.gameObject.SetActive(false);
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE && psd.IsTrust() &&
                 ActiveLocalSeatId == (int) FrameDef.USER_POS_TYPE.USER_POS_ME)
        {
            clockSection.gameObject.SetActive(false);
        }
        else if (IsMyLastAutoOutCard() || psd.GetIsLastTurn())
        {
            clockSection.gameObject.SetActive(false);
        }
        else
        {
            clockSection.gameObject.SetActive(true);
            // GS_ORDER takes this position for any active seat. The trump and anti-beneath phases
            // use it only when the local player is active.
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER ||
                (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_TRUMP && ActiveLocalSeatId == (int) FrameDef.USER_POS_TYPE.USER_POS_ME) ||
                (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH && ActiveLocalSeatId == (int) FrameDef.USER_POS_TYPE.USER_POS_ME))
            {
                clockSection.localPosition = new Vector3(-317, -72f, 0);
            }
            else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_SCORE && ActiveLocalSeatId == (int) FrameDef.USER_POS_TYPE.USER_POS_ME)
            {
                clockSection.localPosition = new Vector3(-390, -72f, 0);
            }
            else if ((psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH) &&
                     ActiveLocalSeatId == (int) FrameDef.USER_POS_TYPE.USER_POS_ME)
            {
                clockSection.localPosition = new Vector3(94, 98, 0);
            }
            else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_CROSS)
            {
                // In GS_CROSS the clock sits on the active seat's desk spot, 7 units higher than
                // the default placement. ActiveLocalSeatId must be a valid index into
                // clockOnDeskOffset.
                clockSection.localPosition = GetPlayerElementCenter(ActiveLocalSeatId) + clockOnDeskOffset[ActiveLocalSeatId] + new Vector3(0, 7, 0);
            }
            else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SET_BENEATH &&
                     ActiveLocalSeatId == (int) FrameDef.USER_POS_TYPE.USER_POS_ME)
            {
                clockSection.localPosition = new Vector3(-48, -20, 0);
            }
            else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_DOUBLE)
            {
                // In the double phase the clock is centered when there are no super-double cards
                // or MultipleState is at least 10. Otherwise it moves 180 units right.
                if (psd.SuperDoubleCardsNum <= 0 || psd.MultipleState >= 10)
                {
                    clockSection.localPosition = new Vector3(0, -70, 0);
                }
                else
                {
                    clockSection.localPosition = new Vector3(180, -70, 0);
                }
            }
            else
            {
                // Every other visible case, including an opponent acting in the local-only phases
                // above, places the clock at the active seat's desk spot.
                clockSection.localPosition = GetPlayerElementCenter(ActiveLocalSeatId) + clockOnDeskOffset[ActiveLocalSeatId];
            }
        }
    }
    #endregion

    #region 提示
    /// <summary>
    /// The Label(TextTip) node must have dot, Label(Countdown) and Label(CountdownLabel) children.
    /// </summary>
    private void InitTips()
    {
        tipSection = this.transform.Find("Label(TextTip)");
        tipDotLabel = tipSection.Find("dot").GetComponent<UISprite>();
        tipTimerNumberLabel = tipSection.Find("Label(Countdown)").GetComponent<UILabel>();
        tipTimerUnitLabel = tipSection.Find("Label(CountdownLabel)");
        tipsType = TipsType.None;
        ResetTips();
        // The list is created after ResetTips. ResetTips also calls destroy_chaodiTip, which runs
        // before this list exists.
        chaodilist = new List<GameObject>();
    }

    /// <summary>
    /// Hides the tip banner and its side objects, and cancels both scheduled tip callbacks by name,
    /// so no dot animation or delayed hide fires after a reset.
    /// </summary>
    private void ResetTips()
    {
        tipsType = TipsType.None;
        tipSection.gameObject.SetActive(false);
        if (callOrderBar != null)
        {
            callOrderBar.SetActive(false);
        }
        if (giveUpObj != null)
        {
            giveUpObj.SetActive(false);
        }
        destroy_chaodiTip();
        CancelInvoke("SetTipDot");
        CancelInvoke("ResetTips");
    }

    /// <summary>
    /// Chooses the tip type for the current phase, then shows, updates or hides the banner to
    /// match.
    /// </summary>
    private void DrawTips()
    {
        if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_NONE)
        {
            // With no game running, the search tip appears only while the clock is active.
            tipsType = psd.ClockActive ? TipsType.SearchTable : TipsType.None;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH)
        {
            tipsType = ActiveLocalSeatId == (int)FrameDef.USER_POS_TYPE.USER_POS_ME ? TipsType.None : TipsType.SelectOpponentCard;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH)
        {
            tipsType = ActiveLocalSeatId == (int)FrameDef.USER_POS_TYPE.USER_POS_ME ? TipsType.None : TipsType.Beneath;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
        {
            tipsType = ActiveLocalSeatId == (int)FrameDef.USER_POS_TYPE.USER_POS_ME ? TipsType.None : TipsType.PlayerSelectOpponentCard;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_GIVE)
        {
            tipsType = psd.IsFailShuaiPai ? TipsType.ThrowCardFailed : TipsType.None;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_CROSS)
        {
            tipsType = TipsType.None;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_DOUBLE)
        {
            tipsType = TipsType.None;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SET_BENEATH)//我扣底，但不是庄家，提示等待庄家扣底
        {
            // Unlike the other phases, this one keys on who the banker is rather than on the
            // active seat.
            tipsType = psd.whoIsBanker == (int)FrameDef.USER_POS_TYPE.USER_POS_ME ? TipsType.None : TipsType.SelectOpponentCard;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER_TRUMP)//有庄家，但是不是玩家，则等待庄家选主提示，如果自己是庄家，则不提示，
        {
            tipsType = ActiveLocalSeatId == (int)FrameDef.USER_POS_TYPE.USER_POS_ME ? TipsType.None : TipsType.OrderTrump;
        }
        else if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SET_FRIEND)
        {
            tipsType = ActiveLocalSeatId == (int)FrameDef.USER_POS_TYPE.USER_POS_ME ? TipsType.None : TipsType.SetFriend;
        }
        else if(tipsType!=TipsType.ThrowCardFailed)
        {
            tipsType = TipsType.None;
        }
        // The countdown labels are shown only for a search tip that came from the phase mapping.
        // The breakthrough case below shows the search text with no countdown.
        bool isAutoMatch = tipsType == TipsType.SearchTable;
        // In a breakthrough room, with the local hand visible and any of seats 0, 2 or 3 flagged
        // as exited, the search tip is shown instead of nothing.
        if(tipsType == TipsType.None&&psd.isBreakthroughRoom&& hands[(int)FrameDef.USER_POS_TYPE.USER_POS_ME].gameObject.activeInHierarchy)
        {
            if(psd.isUserExit[0]||psd.isUserExit[2]||psd.isUserExit[3])
            {
                tipsType = TipsType.SearchTable;
                isAutoMatch = false;
            }
        }
        Logger.Log("DrawTips  tipsType = {0}", tipsType.ToString());
        if (tipsType == TipsType.None)
        {
            ResetTips();
        }
        else
        {
            // Timers start only when the banner goes from hidden to shown. Repeated calls with a
            // tip already visible only refresh its text and position.
            if (!tipSection.gameObject.activeSelf)
            {
                tipSection.gameObject.SetActive(true);
                Logger.Log("DrawTips  tipSection.gameObject.SetActive(true)");
                if (tipsType == TipsType.ThrowCardFailed)
                {
                    // A throw-failed tip hides itself after two seconds and sets the dot once,
                    // with no repeating animation.
                    CancelInvoke("ResetTips");
                    Invoke("ResetTips", 2.0f);
                    dots = 0;
                    SetTipDot();
                }
                else
                {
                    // Other tips cycle the dot sprite every 0.2 seconds until ResetTips cancels
                    // it.
                    CancelInvoke("SetTipDot");
                    dots = 0;
                    InvokeRepeating("SetTipDot", 0f, 0.2f);
                }
            }
            tipTimerUnitLabel.gameObject.SetActive(isAutoMatch);
            tipTimerNumberLabel.gameObject.SetActive(isAutoMatch);
            var label = tipSection.GetComponent<UILabel>();
            // The position is reset on every call because only the search and throw-failed tips
            // move the banner.
            tipSection.localPosition = Vector3.zero;
            switch (tipsType)
            {
                case TipsType.SearchTable:
                    label.text = "正在为您寻找玩伴";
                    // When seats 1 and 3 are ready and present and seats 0 and 2 have exited, the
                    // second search message is used instead.
                    if (psd.isHandUp[1] && psd.isHandUp[3] && !psd.isUserExit[1] && !psd.isUserExit[3] && psd.isUserExit[0] && psd.isUserExit[2])
                    {
                        label.text = "正在努力寻找对手";
                    }
                    tipSection.localPosition = new Vector3(-60, 0, 0);
                    // Showing the search tip hides the quick game button.
                    psd.ShowQuickGameButton(false);
                    break;
                case TipsType.SelectOpponentCard:
                    label.text = "等待庄家扣底";
                    break;
                case TipsType.Beneath:
                    label.text = "正等待玩家炒底";
                    break;
                case TipsType.PlayerSelectOpponentCard:
                    label.text = "正等待玩家扣底";
                    break;
                case MainGameViewController.TipsType.ThrowCardFailed:
                    label.text = "甩牌失败，强制出小";
                    tipSection.localPosition = new Vector3(0, 100, 0);
                    break;
                case TipsType.OrderTrump:
                    label.text = "庄家正在选择主牌花色";
                    break;
                case TipsType.SetFriend:
                    label.text = "等待庄家定朋家";
                    break;
            }
        }
    }

    /// <summary>
    /// Updates the countdown digits only for the search tip, and only when the timer value has
    /// changed, using the same two-digit truncation as the clock.
    /// </summary>
    private void SetTipNumber()
    {
        if (tipsType == TipsType.SearchTable )
        {
            if (System.Math.Abs(lastTipNumber - psd.TimerNum) > 0.0001f)
            {
                lastTipNumber = psd.TimerNum;
                tipTimerNumberLabel.text = string.Format("{0:D2}", (int)psd.TimerNum);
            }
        }
    }

    /// <summary>
    /// Cycles the dot sprite name through "0", "1", "2" and "3" and then wraps back to "0".
    /// </summary>
    private void SetTipDot()
    {
        tipDotLabel.spriteName = dots.ToString();
        dots++;
        dots = dots % 4;
    }
    #endregion

    #region 小结算界面
    public bool displayingBalance { get; private set; }

    /// <summary>
    /// Plays a voice line only when ResultMultyOfBeneathScore is positive. Whether the previous
    /// banker was on the local side picks the pair of lines, and a BeneathScore of 0 or less picks
    /// the win line over the lost line.
    /// </summary>
    private void PlayChaoDiSound()
    {
        TSoundKindType soundPath = GetFilePathByGender(1);
        if (psd.ResultMultyOfBeneathScore > 0)
        {
            if (!psd.whoPreviousBanker.IsOurSide())
            {
                GameTools.PlaySound(soundPath, (psd.BeneathScore <= 0) ? TSoundType.kGameSound_NoChaoZhuangWin : TSoundType.kGameSound_NoChaoZhuangLost);
            }
            else
            {
                GameTools.PlaySound(soundPath, (psd.BeneathScore <= 0) ? TSoundType.kGameSound_ChaoZhuangWin : TSoundType.kGameSound_ChaoZhuangLost);
            }
        }
    }

    /// <summary>
    /// Resets the table between hands. Popups are kept during a small balance so its result overlay
    /// is not removed.
    /// </summary>
    public void InitGameUI()
    {
        if (!IsSmallBalance())
            RemoveAllPopups();
        DrawPlayerInfo();
        SetBigSpriteVisible(false);
        DuiziUIShow(false);
        ClearOutCards();
        // Find-friend rooms also clear their non-banker score, result box and banker icon.
        if (psd.IsFindFriendRoom)
        {
            HideNonBankerScore();
            ClearDuiJuBoxSf();
            HideBankerIcon();
        }
    }

    /// <summary>
    /// Spawns a floating score for each seat, then a result effect for the table as a whole.
    /// </summary>
    private void ShowScoreAnimation()
    {
        var aniResourceAdd = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/AddMoney");
        var aniResourceDel = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/DeleteMoney");

        for (int i = 0; i < 4; i++)
        {
            // The score source depends on the room: match rooms other than breakthrough use
            // MatchScore, find-friend rooms use m_DonerChange, and all others use the result score
            // or money.
            var score = psd.GetResultScoreOrMoneyByLocalSeatID(i);
            if (psd.isMatchRoom && !psd.isBreakthroughRoom)//比赛场
            {
                score = psd.MatchScore[i];
            }
            else if (psd.IsFindFriendRoom)
            {
                score = psd.m_DonerChange[i];
                Logger.Log("ShowScoreAnimation score = {0}", score.ToString());
            }
            // A score of 0 or less uses the deduct prefab and is printed without a plus sign. For
            // example, 120 shows "+120", while 0 and -30 show "0" and "-30".
            var obj = NGUITools.AddChild(gameObject, score <= 0 ? aniResourceDel : aniResourceAdd);
            obj.SetActive(true);
            // Leisure rooms hide the icon and add a points suffix to the number.
            if (InXiuXianRoom())
            {
                obj.GetComponentInChildren<UISprite>().enabled = false;
                obj.GetComponentInChildren<UILabel>().text = (score <= 0) ? (score.ToString() + "积分") : "+" + score + "积分";
            }
            else
            {
                obj.GetComponentInChildren<UISprite>().enabled = true;
                obj.GetComponentInChildren<UILabel>().text = (score <= 0) ? score.ToString() : "+" + score;
            }
            // In friend or match rooms other than breakthrough, the icon is swapped and resized to
            // its native pixel size.
            if ((psd.isFriendRoom || psd.isMatchRoom)&& !psd.isBreakthroughRoom)
            {
                obj.GetComponentInChildren<UISprite>().spriteName = psd.isFriendRoom ? "piaodou_zhanji" : "score_icon";
                obj.GetComponentInChildren<UISprite>().MakePixelPerfect();
            }
            obj.transform.localPosition = GetPlayerElementCenter(i) + balanceScoreAnimationOffset[i];
            //换桌排位赛：输一盘扣一颗心
            if (psd.isBreakthroughRoom && !psd.IsWinner((int)FrameDef.USER_POS_TYPE.USER_POS_ME))
            {
                GetComponent<CompetitionGameUI>().ShowSubtractHeartAnimation();
            }

            //破产提示获取
            if(psd.SettleReason != null && psd.SettleReason[i] == 2)
            {
                var winBeanCount = obj.transform.Find("AddMoney/WinBeanCount");
                if(winBeanCount != null)
                {
                    winBeanCount.gameObject.SetActive(true);
                }
            }

            //负了
            bool isWinner = psd.IsWinner(i);
            // The bankruptcy icon needs both a settle reason of 2 and a losing seat.
            if(!isWinner && psd.SettleReason != null && psd.SettleReason[i] == 2)
            {
                Logger.Log("MainGameViewUI:ShowScoreAnimation:BankeruptcyIcon：Seat " + i);
                var bankruptcyIcon = obj.transform.Find("DeleteMoney/bankruptcyIcon");
                if(bankruptcyIcon != null)
                {
                    bankruptcyIcon.gameObject.SetActive(true);
                }
            }
        }
        if (psd.IsFindFriendRoom)
        {
            // A non-banker total of exactly 0 adds the full-light effect at the center, and the
            // baochang animation always follows in find-friend rooms.
            if (psd.m_nNonBankerTotalScore == 0)
            {
                var obj1 = GameManager.GetResManager().LoadResource<GameObject>("eff_UI/6_xiaoguang/6_daguang");
                NGUITools.AddChild(gameObject, obj1).transform.localPosition = new Vector3(0, 0, 0);
            }
            DrawBaochangAnimationSf();
        }
        else
        {
            var multyAni = new Vector3(0, -77.0f, 0.0f);
            // The result total picks one effect by band: 0, 1 to 39, 40 to 79, or 80 to 119. For
            // example, 55 falls in the 40 to 79 band. A total of 120 or more, or below 0, adds no
            // effect.
            if (psd.ResultTotal == 0)
            {
                var obj = GameManager.GetResManager().LoadResource<GameObject>("eff_UI/6_xiaoguang/6_daguang");
                NGUITools.AddChild(gameObject, obj).transform.localPosition = multyAni;
            }
            else if ((psd.ResultTotal > 0) && (psd.ResultTotal < 40))
            {
                var obj = GameManager.GetResManager().LoadResource<GameObject>("eff_UI/6_xiaoguang/6_xiaoguang");
                NGUITools.AddChild(gameObject, obj).transform.localPosition = multyAni;
            }
            else if ((psd.ResultTotal >= 40) && (psd.ResultTotal < 80))
            {
                var obj = GameManager.GetResManager().LoadResource<GameObject>("eff_UI/7_zhuangjiaxianjia/7_zhuangjia");
                NGUITools.AddChild(gameObject, obj).transform.localPosition = multyAni;
            }
            else if ((psd.ResultTotal >= 80) && (psd.ResultTotal < 120))
            {
                var obj = GameManager.GetResManager().LoadResource<GameObject>("eff_UI/7_zhuangjiaxianjia/7_xianjiajia");
                NGUITools.AddChild(gameObject, obj).transform.localPosition = multyAni;
            }
           
        }
        
    }

    private bool IsSmallBalance()
    {
        //大结算：1、最后一盘，2、被连打模式的达标分数，3、另外两家中有一家退出
        return InLianDaRoom() && !psd.IsReachLianDaLever && !psd.OtherEscaped;
    }

    /// <summary>
    /// Clears leftover result UI before choosing between the short per-hand overlay and the full
    /// results window.
    /// </summary>
    private void ShowGameResult()
    {
        HideBalanceMultipSection();
        scrollMenu.value =false;
        if (isShowBeneathCards)
        {
            ClearShowBeneathCards();
        }
        if (IsSmallBalance())
        {
            DisplaySmallBalance();
        }
        else
        {
            DisplayBigBalance();
        }
    }

    private void DisplayBigBalance()
    {
        // The fatigue prompt is shown at most once. Both the instance flag and the stored flag are
        // cleared before it opens, and it is skipped in match rooms.
        if (isShowFatiguePrompt && !psd.isMatchRoom)
        {
            Logger.Log("MainGameViewUI:DisplayBigBalance:ShowGameFatiguePrompt");
            isShowFatiguePrompt = false;
            LocalStorage.IsShowFatiguePrompt = false;
            UIManager.GetInstance()
                    .ShowMessageBox(strFatiguePrompt,
                        () =>
                        {
                        });
        }

        // Existing popups are removed first so the results window opens on a clear screen.
        RemoveAllPopups();
        bool isWinner = psd.IsWinner((int)FrameDef.USER_POS_TYPE.USER_POS_ME);
        #region 特需弹出窗口模式（比赛模式）
        // Non-match rooms, and breakthrough rooms whose match result is 1, get the win or lose
        // sign window. Every other match room takes the else branch.
        if(!psd.isMatchRoom || (psd.isBreakthroughRoom && psd.m_MyBreakthroughMatchResult == 1))
        {
            UIManager.GetInstance().ShowWindow(isWinner ? WindowID.MSG_ID_MAINGAMEVIEW_BIGBALANCINGSIGNWIN
                                                                                 : WindowID.MSG_ID_MAINGAMEVIEW_BIGBALANCINGSIGNLOST);
        }
        else
        {
            // When CompetitionGameUI reports isNoBean, any pending
            // RemoveGameResultAndCheckMatchStatus call is cancelled and no window is shown.
            if (GetComponent<CompetitionGameUI>().isNoBean)
            {
                if (IsInvoking("RemoveGameResultAndCheckMatchStatus"))
                {
                    CancelInvoke("RemoveGameResultAndCheckMatchStatus");
                }
                return;
            }
            UIManager.GetInstance().ShowWindow(isWinner ? WindowID.WeChatAdjustment : WindowID.WeChatFail);
        }
        #endregion
        if (gameBalancePanel != null)
        {
            Logger.Log("gameBalancePanel.name = " + gameBalancePanel.gameObject.name);
        }
    }
    /// <summary>
    /// Waits 0.8 seconds, then shows the object. Unity's bool conversion also skips objects
    /// destroyed in the meantime.
    /// </summary>
    public static IEnumerator WaitShowReport(GameObject obj)
    {
        yield return new WaitForSeconds(0.8f);
        if (obj)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the per-scene report switch from configuration. The result is false when no entry is
    /// found, in friend rooms, and whenever reading the match config throws.
    /// </summary>
    public static bool CheckShowReportButton()
    {
        bool result = false;
        var sceneId = LocalStorage.SceneId;
        var configManager = GameManager.GetConfigManager();
        switch (LocalStorage.RoomType)
        {
            case ROOM_TYPE.NORMAL:
            case ROOM_TYPE.FINE_FRIEND:
                // Normal and fine-friend rooms read the scene entry from IOSPrivateConfig. Other
                // room types fall through to the match config.
                NewSceneDetailItem item = (configManager.GetConfig<IOSPrivateConfig>()).GetScene(sceneId);
                if (item != null)
                {
                    result = item.IsShowReportEnabled;
                }
                break;
            case ROOM_TYPE.FRIEND_ROOM:
                result = false;
                break;
            default:
                {
                    // Any exception in the lookup is swallowed, so the result stays false.
                    try
                    {
                        Config.Match.MatchItem match = (configManager.GetConfig<Config.Match.Root>()).GetMatch(sceneId);
                        if (match != null)
                        {
                            result = match.ISReportSwitch.ISEnable;
                        }
                    }
                    catch { }
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// Shows the win or lose overlay for one hand and schedules its removal through
    /// Destroy_LianRes.
    /// </summary>
    private void DisplaySmallBalance()
    {
        bool isWinner = psd.IsWinner((int)FrameDef.USER_POS_TYPE.USER_POS_ME);
        if (isWinner)
        {
            UnityEngine.GameObject preBundle = (UnityEngine.GameObject)(GameManager.GetResManager().LoadResource("Prefabs/Game/shengli"));
            UnityEngine.GameObject parent = NGUITools.AddChild(gameObject, preBundle);
            StartCoroutine(Destroy_LianRes(parent));
        }
        else
        {
            UIRoot itemRoot = UIManager.GetInstance().uiroot;
            UnityEngine.GameObject preBundle = (UnityEngine.GameObject)(GameManager.GetResManager().LoadResource("Prefabs/Game/shibai"));
            UnityEngine.GameObject parent = NGUITools.AddChild(gameObject, preBundle);
            StartCoroutine(Destroy_LianRes(parent));
        }
    }

    /// <summary>
    /// Tears down the result state. It first cancels every result step still scheduled by name, so
    /// none of them fires after the table has been cleared.
    /// </summary>
    public void RemoveMatchBalance(bool isHideAvatars = true)
    {
        ClearBeneath();
        if (IsInvoking("ShowGameResult"))
        {
            CancelInvoke("ShowGameResult");
        }
        if (IsInvoking("ShowScoreAnimation"))
        {
            CancelInvoke("ShowScoreAnimation");
        }
        if (IsInvoking("InitGameUI"))
        {
            CancelInvoke("InitGameUI");
        }
        if (IsInvoking("RemoveGameResultAndCheckMatchStatus"))
        {
            CancelInvoke("RemoveGameResultAndCheckMatchStatus");
        }
        if (IsInvoking("CheckMatchStatus"))
        {
            CancelInvoke("CheckMatchStatus");
        }
        ResetHands();
        DrawBankerIcon(0, false);
        // ContinueButtonEvent runs only while a balance panel exists.
        if (gameBalancePanel != null)
        {
            ContinueButtonEvent();
        }
        // The avatars are hidden by default. Callers pass false to keep the seat panels visible.
        if (isHideAvatars)
        {
            GetComponent<CompetitionGameUI>().UpdatePersonalInfoRoots(false);
        }
        HideBalanceMultipSection();
    }

    /// <summary>
    /// After 1.45 seconds it clears displayingBalance, destroys the overlay, and handles any
    /// pending continuous-play event.
    /// </summary>
    public IEnumerator Destroy_LianRes(GameObject go)
    {
        yield return new WaitForSeconds(1.45f);
        displayingBalance = false;
        Destroy(go);
        // When the local player lacks beans, the store opens, and its callback sends the quit-buy
        // request for the local seat.
        if (psd.ContinueSelCionBeansLack == true)
        {
            LianDaStore.ShowLianDaStore(() =>
            {
                psd.GameExecuteQuitContinousBuy(PlayerDataMgr.Instance.PlayerMe.seatId);
            });
        }
        // The lack flag is cleared whether or not the store was shown, so the store does not
        // reopen on the next hand.
        psd.ContinueSelCionBeansLack = false;
        // An immediate-buy event raised by another seat shows a wait prompt for
        // WaitTimeForBuyBeans.
        if (psd.ContinuousEventID == (int)FrameDef.CONTINUOUS_GAME_EVENT.EVENT_RIGHTNOW_BUY &&
            PlayerDataMgr.Instance.PlayerMe.seatId != psd.ContinuousEventChair)
        {
            Prompt.Show("小伙伴豆子不足，请耐心等待", psd.WaitTimeForBuyBeans);
        }
        // The event ID is reset to invalid so the same event is not handled again after a later
        // hand.
        psd.ContinuousEventID = (int)FrameDef.CONTINUOUS_GAME_EVENT.EVENT_INVALID;
    }
    #endregion
}
