/*
 * Drives the end-of-hand result screen and the friend-room voice controls for the main game view,
 * all reading round results from the shared psd play data. The balance panel (gameBalancePanel) is
 * animated by ProgressAnimation and BalanceAnimation, can be expanded with ShowResultDetail, and
 * offers sharing through ShowShareElements and ScreenCaptureCompleted. The panel is closed either
 * by ContinueButtonEvent or by CloseResultPanel, which both hide it, null the panel reference, and
 * then route play onward by room type and table state. The panel must be open while its handlers
 * run, since most of them look up children of gameBalancePanel. The mic methods share speakTime,
 * timeOver and the cached mic sprites, which InitFriendRoomUI must set up first.
 */
using ValviDor.Model;
using ValviDor.Model.LocalSeat;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Apollo;
using ValviDor.Report;
using UnityEngine;

public partial class MainGameViewController : MonoBehaviour
{
    /// <summary>
    /// Coroutine that counts the exceed bar up one percent per step, from 0 to PlayerExceedPercent
    /// inclusive, with 0.02 s between steps. For example, 50 percent gives 51 steps, about 1.02 s,
    /// ending at bar value 0.5 and label "50".
    /// </summary>
    public IEnumerator ProgressAnimation()
    {
        Transform exceedSection = gameBalancePanel.transform.Find("Exceed Section");
        for (int i = 0; i <= this.psd.PlayerExceedPercent; i++)
        {
            // The bar takes a 0 to 1 fraction, so the integer percent is divided by 100f; the
            // thumb label shows the raw integer.
            exceedSection.Find("Progress Bar").GetComponent<UIProgressBar>().value = i / 100f;
            exceedSection.Find("Progress Bar/Thumb/Progress").GetComponent<UILabel>().text = i.ToString();
            yield return new WaitForSeconds(0.02f);
        }
        yield break;
    }
    private enum CardStatus
    {
        NORMAL,
        TRUMP,
        DEALED
    }
    private enum TipsType
    {
        None,
        SearchTable,
        SelectOpponentCard,
        Beneath,
        PlayerSelectOpponentCard,
        ThrowCardFailed,
        OrderScore,
        OrderTrump,
        SetFriend,
    }
    /// <summary>
    /// Starts one-second number tweens from each side's last level to its new level, and gives the
    /// gradient style to whichever side won. Seat index 1 counts as our side, so labels under
    /// "wenzi1_3" (seats 1 and 3) light up when IsWinner(1) is true, and those under "wenzi0_2"
    /// light up otherwise.
    /// </summary>
    public void BalanceAnimation()
    {
        bool ourSideWon = this.psd.IsWinner(1);
        if (null == this.gameBalancePanel || null == this.psd)
        {
            return;
        }
        Transform ourLevel = this.gameBalancePanel.transform.Find("wenzi1_3/Level");
        Transform otherLevel = this.gameBalancePanel.transform.Find("wenzi0_2/Level");
        ourLevel.GetComponent<TweenNumber>().fromToValue(this.psd.OurLastLevel, this.psd.OurLevel, 1f);
        otherLevel.GetComponent<TweenNumber>().fromToValue(this.psd.OtherLastLevel, this.psd.OtherLevel, 1f);
        ourLevel.GetComponent<UILabel>().applyGradient = ourSideWon;
        otherLevel.GetComponent<UILabel>().applyGradient = !ourSideWon;
        // balanceBankerIconPosition is indexed by banker seat, so only seats 0 to 3 move the
        // banker icon. Any exception from the lookup or the move is logged and swallowed, so the
        // level and name styling below still runs.
        if (this.psd.whoIsBanker < 4)
        {
            try
            {
                this.gameBalancePanel.transform.Find("Zhuang").localPosition = this.balanceBankerIconPosition[this.psd.whoIsBanker];
            }
            catch (Exception ex)
            {
                Logger.Log("BalanceAnimation Exception:" + ex.Message);
            }
        }
        UILabel[] nameLabels = new UILabel[]
        {
            this.gameBalancePanel.transform.Find("wenzi0_2/LabelName0").GetComponent<UILabel>(),
            this.gameBalancePanel.transform.Find("wenzi1_3/LabelName1").GetComponent<UILabel>(),
            this.gameBalancePanel.transform.Find("wenzi0_2/LabelName2").GetComponent<UILabel>(),
            this.gameBalancePanel.transform.Find("wenzi1_3/LabelName3").GetComponent<UILabel>()
        };
        // The chained assignment gives seats 1 and 3 the same gradient flag, and the next line
        // gives seats 0 and 2 the opposite one.
        nameLabels[1].applyGradient = (nameLabels[3].applyGradient = ourSideWon);
        nameLabels[0].applyGradient = (nameLabels[2].applyGradient = !ourSideWon);
    }
    /// <summary>
    /// Wires the continue button found under this view's own transform. In a friend room, once
    /// roundNum equals maxRound or roomEndReson is 2, the button is hidden instead, because there
    /// is no further hand to continue to.
    /// </summary>
    private void SetBalanceContinueButtonEvent()
    {
        GameObject gameObject = base.transform.Find("jixuBtn").gameObject;
        if (this.psd.isFriendRoom && (LocalStorage.FriendRecordRankInfo.roundNum == LocalStorage.FriendRecordRankInfo.maxRound || LocalStorage.FriendRecordRankInfo.roomEndReson == 2))
        {
            gameObject.SetActive(false);
        }
        else
        {
            // onClick.Add appends a handler each time this runs, so repeated calls stack
            // ContinueButtonEvent handlers on the same button.
            gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ContinueButtonEvent)));
        }
    }
    /// <summary>
    /// Closes the balance panel and decides what happens next. If the player is still on the table,
    /// the next hand starts. Otherwise a leave message is shown, the table is left, and control
    /// passes to the friend-room UI, the breakthrough UI, or a fresh StartOrContinue, depending on
    /// the room.
    /// </summary>
    private void ContinueButtonEvent()
    {
        Logger.Log("[ContinueButtonEvent]");
        // These teardown steps match CloseResultPanel: the pending BalanceAnimation invoke and the
        // named ProgressAnimation coroutine are stopped before the window is hidden.
        // gameBalancePanel is then nulled, so later code in this method must not touch the panel.
        this.displayingBalance = false;
        base.CancelInvoke("BalanceAnimation");
        base.StopCoroutine("ProgressAnimation");
        UIManager.GetInstance().HideWindow(this.gameBalancePanel.GetID, null);
        this.gameBalancePanel = null;
        // In a breakthrough room, any match result other than 1 ends the handling here, once the
        // panel has been closed.
        if (this.psd.isBreakthroughRoom && this.psd.m_MyBreakthroughMatchResult != 1)
        {
            return;
        }
        Logger.Log("ContinueButtonEvent psd.onTable:" + this.psd.OnTable);
        if (this.psd.OnTable)
        {
            this.StartOrContinue(false);
            this.DrawScoreBoard(false);
        }
        else
        {
            string text = null;
            // Four specific scene ids each get their own restart message, and every other scene
            // gets the generic one.
            switch (LocalStorage.SceneId)
            {
                case 10243:
                    text = "有玩家离开，重新从2开始打";
                    break;
                case 11243:
                    text = "有玩家离开，重新从5开始打";
                    break;
                case 12243:
                    text = "有玩家离开，重新从8开始打";
                    break;
                case 13243:
                    text = "有玩家离开，重新从J开始打";
                    break;
                default:
                    text = "有人离开游戏了，重新开始为您寻找玩伴！";
                    break;
            }
            // The prompt is shown only outside match rooms, or in breakthrough rooms. Friend rooms
            // replace the scene-based text with a short fixed message.
            if (!this.psd.isMatchRoom || this.psd.isBreakthroughRoom)
            {
                if (this.psd.isFriendRoom)
                {
                    text = "有人离开了";
                }
                Prompt.Show(text, Prompt.PromptPosition.UP, false, 2f);
            }
            // The seat is left before branching, so the room-specific close handlers and
            // StartOrContinue run against the post-leave state.
            this.OnPlayerLeaveTable(false);
            if (this.psd.isFriendRoom)
            {
                ValviDor.Report.UserBehavior.FriendRoomReport(ValviDor.Report.UserBehavior.FriendReportType.FRT_ClickContinue);
                base.GetComponent<FriendGameUI>().FriendRoomCloseBalance();
            }
            else if (this.psd.isBreakthroughRoom)
            {
                base.GetComponent<CompetitionGameUI>().BreakthroughRoomClosrBalance();
            }
            else
            {
                // In an ordinary room, StartOrContinue gets true when either seat on our side (1
                // or 3) has exited, and false when only opposing seats left.
                if (this.psd.isUserExit[3] || this.psd.isUserExit[1])
                {
                    this.StartOrContinue(true);
                }
                else
                {
                    this.StartOrContinue(false);
                }
            }
        }
    }
    /// <summary>
    /// Builds the expanded result sheet as a child of the balance panel, positioned at (212, -200),
    /// and fills one row per seat for PlayerResultItem0 to PlayerResultItem3. The panel's own arrow
    /// is hidden while the sheet is open, and the sheet's arrow destroys the sheet and brings that
    /// arrow back.
    /// </summary>
    private void ShowResultDetail()
    {
        this.gameBalancePanel.transform.Find("Arrow Section").gameObject.SetActive(false);
        GameObject original = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/Result Detail");
        Transform resultDetail = NGUITools.AddChild(this.gameBalancePanel.gameObject, original).transform;
        resultDetail.localPosition = new Vector3(212f, -200f);
        // The column header shows either the bean currency or points, based on m_IsMoneyScene.
        // Olympic rooms always use points, which overrides the first choice.
        resultDetail.Find("Background/BG_Label/Label3").GetComponent<UILabel>().text = (this.psd.m_IsMoneyScene ? "欢乐豆" : "积分");
        if (this.psd.isOlympicRoom)
        {
            resultDetail.Find("Background/BG_Label/Label3").GetComponent<UILabel>().text = "积分";
        }
        resultDetail.Find("Arrow Section").GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            UnityEngine.Object.Destroy(resultDetail.gameObject);
            this.gameBalancePanel.transform.Find("Arrow Section").gameObject.SetActive(true);
        }));
        GameObject btn_detail1 = resultDetail.Find("PlayerResultItem1/MultipleNum/Btn_MultipleDetail").gameObject;
        GameObject tip_detail1 = resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0").gameObject;
        GameObject btn_detail2 = resultDetail.Find("PlayerResultItem1/PointLevel/Btn_PotinLevelDetail").gameObject;
        GameObject tip_detail2 = resultDetail.Find("PlayerResultItem1/PointLevel/DetailTip1").gameObject;
        UILabel lab_MultipleNum_Public = resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_PublicMultiple").GetComponent<UILabel>();
        UILabel lab_MultipleNum_Mine = resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_MineMultiple").GetComponent<UILabel>();
        UILabel lab_MultipleNum_Rival = resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_RivalMultiple").GetComponent<UILabel>();
        UILabel lab_MultipleNum_Total = resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_TotalMultiple").GetComponent<UILabel>();
        UILabel lab_MultiplePointLevel_Point = resultDetail.Find("PlayerResultItem1/PointLevel/DetailTip1/Lab_Point").GetComponent<UILabel>();
        UILabel lab_MultiplePointLevel_PointLevel = resultDetail.Find("PlayerResultItem1/PointLevel/DetailTip1/Lab_PointLevel").GetComponent<UILabel>();
        // The two detail tips in row 1 behave as a pair of toggles. Opening one marks its button
        // active and resets the other button's sprite. Each handler ends by closing the other tip,
        // so at most one tip is open at a time.
        btn_detail1.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            tip_detail1.SetActive(!tip_detail1.activeSelf);
            if (tip_detail1.activeSelf)
            {
                btn_detail1.GetComponent<UISprite>().spriteName = "resultTip1";
                btn_detail1.GetComponent<UIButton>().normalSprite = "resultTip1";
                btn_detail2.GetComponent<UISprite>().spriteName = "resultTip0";
                btn_detail2.GetComponent<UIButton>().normalSprite = "resultTip0";
                lab_MultipleNum_Public.text = this.psd.lastPublicMultiple + string.Empty;
                lab_MultipleNum_Mine.text = this.psd.lastMultipleNumList[1] + string.Empty;
                // The rival part is shown as a formula: the average of the opposing seats 0 and 2.
                lab_MultipleNum_Rival.text = string.Concat(new object[]
				{
					"(",
					this.psd.lastMultipleNumList[0],
					"+",
					this.psd.lastMultipleNumList[2],
					")/2"
				});
                // Total multiple = public multiple × own multiple × average of the two opponents'
                // multiples. For example, public 2, own 3 and opponents 1 and 2 give 2 × 3 × (1 +
                // 2) / 2 = 9.
                float num = psd.lastPublicMultiple * (float)this.psd.lastMultipleNumList[1] * (this.psd.lastMultipleNumList[0] + (float)this.psd.lastMultipleNumList[2]) / 2f;
                lab_MultipleNum_Total.text = num.ToString();
            }
            else
            {
                btn_detail1.GetComponent<UISprite>().spriteName = "resultTip0";
                btn_detail1.GetComponent<UIButton>().normalSprite = "resultTip0";
            }
            tip_detail2.SetActive(false);
        }));
        btn_detail2.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            tip_detail2.SetActive(!tip_detail2.activeSelf);
            if (tip_detail2.activeSelf)
            {
                btn_detail2.GetComponent<UISprite>().spriteName = "resultTip1";
                btn_detail2.GetComponent<UIButton>().normalSprite = "resultTip1";
                btn_detail1.GetComponent<UISprite>().spriteName = "resultTip0";
                btn_detail1.GetComponent<UIButton>().normalSprite = "resultTip0";
                // This tip shows ResultTotal and GameBaseNumber, the same base number printed in
                // each row's point-level column.
                lab_MultiplePointLevel_Point.text = this.psd.ResultTotal + string.Empty;
                lab_MultiplePointLevel_PointLevel.text = this.psd.GameBaseNumber + string.Empty;
            }
            else
            {
                btn_detail2.GetComponent<UISprite>().spriteName = "resultTip0";
                btn_detail2.GetComponent<UIButton>().normalSprite = "resultTip0";
            }
            tip_detail1.SetActive(false);
        }));
        this.gameBalancePanel.transform.Find("resultDetailTips").gameObject.SetActive(false);
        PlayerDataVO[] m_PlayerData = PlayerDataMgr.Instance.M_PlayerData;
        // Row objects are cached in m_players by seat index, so m_players must have at least four
        // slots.
        for (int i = 0; i < 4; i++)
        {
            string str = "PlayerResultItem";
            this.m_players[i] = resultDetail.transform.Find(str + i).gameObject;
        }
        for (int i = 0; i < 4; i++)
        {
            UILabel pointLabel = this.m_players[i].transform.Find("Lab_Point").GetComponent<UILabel>();
            // Olympic rooms show MatchScoreRatio in the point column instead of ScoreBaseNumber.
            pointLabel.text = (!this.psd.isOlympicRoom) ? this.psd.ScoreBaseNumber.ToString() : this.psd.MatchScoreRatio.ToString();
            float gameBaseNumber = this.psd.GameBaseNumber;
            UILabel pointLevelLabel = this.m_players[i].transform.Find("Lab_PointLevel").GetComponent<UILabel>();
            pointLevelLabel.text = gameBaseNumber + string.Empty;
            float multiple = 0f;
            // Each seat's multiple uses the average of the two seats on the other side. Seats 1
            // and 3 average seats 0 and 2, and seats 0 and 2 average seats 1 and 3, using the same
            // formula as the row 1 tip.
            if (i == 1 || i == 3)
            {
                multiple = psd.lastPublicMultiple * (float)this.psd.lastMultipleNumList[i] * (this.psd.lastMultipleNumList[0] + (float)this.psd.lastMultipleNumList[2]) / 2f;
            }
            else
            {
                multiple = psd.lastPublicMultiple * (float)this.psd.lastMultipleNumList[i] * (this.psd.lastMultipleNumList[1] + (float)this.psd.lastMultipleNumList[3]) / 2f;
            }
            UILabel multipleLabel = this.m_players[i].transform.Find("Lab_MultipleNum").GetComponent<UILabel>();
            multipleLabel.text = multiple + string.Empty;
            UILabel nameLabel = this.m_players[i].transform.Find("Lab_Name").GetComponent<UILabel>();
            nameLabel.text = m_PlayerData[i].nickString + string.Empty;
            // The result amount comes from MatchScore in Olympic rooms, and from the per-seat
            // score or money result everywhere else.
            float num3 = (!this.psd.isOlympicRoom) ? this.psd.GetResultScoreOrMoneyByLocalSeatID(i) : this.psd.MatchScore[i];
            string text = string.Empty;
            // Amounts of 100000 or more in size are shown in units of ten thousand with one
            // decimal place. For example, 123456 becomes "12.3" with the unit suffix, and -150000
            // becomes "-15.0". Smaller values print as they are.
            if (num3 >= 100000f || num3 <= -100000f)
            {
                float num4 = num3 / 10000f;
                text = num4.ToString("0.0") + "万";
            }
            else
            {
                text = num3 + string.Empty;
            }
            UILabel component5 = this.m_players[i].transform.Find("Lab_Dou").GetComponent<UILabel>();
            component5.text = text;
            string text2 = string.Empty;
            Debug.Log(string.Concat(new object[]
			{
				"atr >> settle reasons = ",
				this.psd.SettleReason[0],
				", ",
				this.psd.SettleReason[1],
				", ",
				this.psd.SettleReason[2],
				", ",
				this.psd.SettleReason[3]
			}));
            // The Tip marker starts hidden for every row. It is shown only when the settle reason
            // is 2 and the seat did not win.
            this.m_players[i].transform.Find("Tip").gameObject.SetActive(false);
            // text2 holds the optional explanation for the row. Reason 2 gives text only to
            // winners. Reason 3 gives text only when the amount is positive, with different
            // wording for friend rooms.
            if (this.psd.SettleReason[i] == 2)
            {
                text2 = ((!this.psd.IsWinner(i)) ? string.Empty : "达到携带豆子上限");
                if (!this.psd.IsWinner(i))
                {
                    this.m_players[i].transform.Find("Tip").gameObject.SetActive(true);
                }
            }
            else if (this.psd.SettleReason[i] == 3)
            {
                if (num3 > 0f)
                {
                    text2 = ((!this.psd.isFriendRoom) ? "达到本场赢豆上限" : "达到本场赢分上限");
                }
            }
            GameObject btn_detail = resultDetail.Find(string.Concat(new object[]
			{
				"PlayerResultItem",
				i,
				"/Dou/Btn_Tip"
			})).gameObject;
            GameObject tip_detail = resultDetail.Find(string.Concat(new object[]
			{
				"PlayerResultItem",
				i,
				"/Dou/DetailTip2"
			})).gameObject;
            UILabel lab_detail = resultDetail.Find(string.Concat(new object[]
			{
				"PlayerResultItem",
				i,
				"/Dou/DetailTip2/Label"
			})).GetComponent<UILabel>();
            // The handler toggles this row's explanation tip and swaps the button sprite to match.
            // The lambda captures this iteration's btn_detail and tip_detail locals, so each row's
            // button controls only its own tip.
            btn_detail.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
            {
                tip_detail.SetActive(!tip_detail.activeSelf);
                if (tip_detail.activeSelf)
                {
                    btn_detail.GetComponent<UIButton>().normalSprite = "resultTip1";
                    btn_detail.GetComponent<UISprite>().spriteName = "resultTip1";
                }
                else
                {
                    btn_detail.GetComponent<UIButton>().normalSprite = "resultTip0";
                    btn_detail.GetComponent<UISprite>().spriteName = "resultTip0";
                }
            }));
            // The button is hidden by default. With an explanation, the button and tip open
            // already expanded, and with no explanation both stay hidden, so the click handler is
            // reachable only when there is text to show.
            btn_detail.SetActive(false);
            if (!text2.Equals(string.Empty))
            {
                btn_detail.SetActive(true);
                tip_detail.SetActive(true);
                btn_detail.GetComponent<UISprite>().spriteName = "resultTip1";
                btn_detail.GetComponent<UIButton>().normalSprite = "resultTip1";
                lab_detail.text = text2;
            }
            else if (text2.Equals(string.Empty))
            {
                btn_detail.SetActive(false);
                tip_detail.SetActive(false);
            }
            bool isWinner = this.psd.IsWinner(i);
            component5.applyGradient = isWinner;
            // Every label in the row takes the winner gradient flag for its seat.
            pointLabel.applyGradient = (nameLabel.applyGradient = multipleLabel.applyGradient = pointLevelLabel.applyGradient = isWinner);
        }
        Transform transform = resultDetail.transform.Find("Banker");
        try
        {
            // The sheet's banker icon is placed from balanceBankerIconPosition2 indexed by
            // whoisbanker. An exception is logged and the icon is activated anyway.
            transform.localPosition = this.balanceBankerIconPosition2[this.whoisbanker];
        }
        catch (Exception ex)
        {
            Logger.Log("DisplayBigBalance Exception:" + ex.Message);
        }
        transform.gameObject.SetActive(true);
    }
    /// <summary>
    /// Sets up the share button on the balance panel. When sharing is turned off, the user is a
    /// guest or on PC login, or the friend room has reached its last round, the button is hidden
    /// and the continue button moves to x = 209 to take its place. Otherwise a click opens a
    /// special share card or falls back to a screenshot share.
    /// </summary>
    public void ShowShareElements()
    {
        // Reset for each new panel, then set to true once any share view has been shown. The flag
        // is passed to the share views on later opens.
        this.hasShowShareOnce = false;
        UIButton shareButton = this.gameBalancePanel.transform.Find("xuanyaoBtn").GetComponent<UIButton>();
        Transform continueButton = this.gameBalancePanel.transform.Find("jixuBtn");
        if (!IOSFunctionConfig.Enabled("share") || LoginManager.IsGuest || LoginManager.CurrentPlatform == ApolloPlatform.PCLogin || (this.psd.isFriendRoom && (LocalStorage.FriendRecordRankInfo.roundNum == LocalStorage.FriendRecordRankInfo.maxRound || LocalStorage.FriendRecordRankInfo.roomEndReson == 2)))
        {
            NGUITools.SetActive(shareButton.gameObject, false);
            continueButton.localPosition = new Vector3(209f, continueButton.localPosition.y, 0f);
            return;
        }
        UIEventListener.Get(shareButton.gameObject).onClick = delegate(GameObject a)
        {
            GameObject shareObj = null;
            // Rooms where IsFindFriendRoom is true skip the special cards and go straight to the
            // screenshot share.
            if (!this.psd.IsFindFriendRoom)
            {
                // Special card selection, checked in order. If our side held the previous bank and
                // ResultTotal is under 40, the card is Dabai when ResultTotal is 0 and Win_Diff40
                // otherwise. Failing that, Chaodi applies when the bottom-card multiplier and
                // BeneathScore are both positive and the bank was on the other side. Failing that,
                // Exceed applies when PlayerExceedPercent is at least 50.
                if (LocalSeatHelper.IsOurSide(this.psd.whoPreviousBanker) && this.psd.ResultTotal < 40)
                {
                    shareObj = SpecialShare.Show((this.psd.ResultTotal != 0) ? SpecialShareType.Win_Diff40 : SpecialShareType.Dabai, this.hasShowShareOnce);
                }
                else
                {
                    if (this.psd.ResultMultyOfBeneathScore > 0 && !LocalSeatHelper.IsOurSide(this.psd.whoPreviousBanker) && this.psd.BeneathScore > 0)
                    {
                        shareObj = SpecialShare.Show(SpecialShareType.Chaodi, this.hasShowShareOnce);
                    }
                    else
                    {
                        if (this.psd.PlayerExceedPercent >= 50)
                        {
                            shareObj = SpecialShare.Show(SpecialShareType.Exceed, this.hasShowShareOnce);
                        }
                    }
                }
            }
            if (shareObj != null)
            {
                UIButton component = shareObj.transform.Find("tuichuButton").GetComponent<UIButton>();
                // The share card's exit button is moved to the position of the panel's own exit
                // button. Clicking it destroys the card immediately and unloads unused assets.
                component.transform.localPosition = this.gameBalancePanel.transform.Find("tuichuButton").localPosition;
                component.onClick.Add(new EventDelegate(delegate
                {
                    UnityEngine.Object.DestroyImmediate(shareObj);
                    Resources.UnloadUnusedAssets();
                }));
                this.hasShowShareOnce = true;
            }
            else
            {
                // With no special card, both panel buttons are hidden so they stay out of the
                // screenshot. ScreenCaptureCompleted restores them when its share view is closed.
                continueButton.gameObject.SetActive(false);
                shareButton.gameObject.SetActive(false);
                ScreenCapture.Instance.CapturedEvent += new ScreenCapture.onCaptured(this.ScreenCaptureCompleted);
                ScreenCapture.Instance.CaptureOnce();
            }
            if (this.psd.isFriendRoom)
            {
                ValviDor.Report.UserBehavior.FriendRoomReport(ValviDor.Report.UserBehavior.FriendReportType.FRT_ClickShare);
            }
        };
    }
    /// <summary>
    /// Runs when the one-shot capture finishes. It unsubscribes itself first, so later captures
    /// elsewhere do not open another share view, then shows the normal share view with the captured
    /// texture.
    /// </summary>
    private void ScreenCaptureCompleted(Texture2D tex)
    {
        ScreenCapture.Instance.CapturedEvent -= new ScreenCapture.onCaptured(this.ScreenCaptureCompleted);
        GameObject shareObj = NormalShare.Show(tex, this.hasShowShareOnce);
        this.hasShowShareOnce = true;
        Transform transform = shareObj.transform.Find("tuichuButton");
        transform.localPosition = this.gameBalancePanel.transform.Find("tuichuButton").localPosition;
        GameObject xuanyaoBtn = this.gameBalancePanel.transform.Find("xuanyaoBtn").gameObject;
        GameObject jixuBtn = this.gameBalancePanel.transform.Find("jixuBtn").gameObject;
        // The exit button destroys the share view and the captured texture, unloads unused assets,
        // and restores the two buttons hidden before the capture.
        UIEventListener.Get(transform.gameObject).onClick = delegate(GameObject a)
        {
            Logger.Log("tuichuButton OnClicked!");
            UnityEngine.Object.DestroyImmediate(shareObj);
            UnityEngine.Object.Destroy(tex);
            Resources.UnloadUnusedAssets();
            xuanyaoBtn.SetActive(true);
            jixuBtn.SetActive(true);
        };
    }
    /// <summary>
    /// Offers a purchase when beans run low, but only when the config flag BrokeShopEnabled is "1".
    /// Nothing happens if a shop or broke-shop window is already showing, or in a friend room.
    /// </summary>
    private void LocalBrokeShopConfigChanged()
    {
        if (GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().BrokeShopEnabled == "1")
        {
            UIBaseWindow showWindow = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Shop);
            UIBaseWindow showWindow2 = UIManager.GetInstance().GetShowWindow(WindowID.WindiwID_BrokeShop);
            if (showWindow != null || showWindow2 != null || this.psd.isFriendRoom)
            {
                return;
            }
            // With a local broke-shop config, the goods offered depend on the current scene's
            // minimum bean requirement. Without one, a sound plays and a message box offers the
            // bean-request flow and the shop.
            if (LocalStorage.LocalBrokeShopConfig != null && LocalStorage.LocalBrokeShopConfig.BrokeShopSet != null)
            {
                IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
                NewSceneDetailItem[] newSceneDetailList = config.NewSceneDetailList;
                IEnumerator enumerator = newSceneDetailList.GetEnumerator();
                NewSceneDetailItem newSceneDetailItem = null;
                // Linear search for the first NewSceneDetailList entry whose SceneID matches the
                // current scene. If none matches, no window opens.
                while (enumerator.MoveNext())
                {
                    NewSceneDetailItem newSceneDetailItem2 = (NewSceneDetailItem)enumerator.Current;
                    if (newSceneDetailItem2.SceneID == LocalStorage.SceneId)
                    {
                        newSceneDetailItem = newSceneDetailItem2;
                        break;
                    }
                }
                if (newSceneDetailItem != null)
                {
                    GoodsItem gii = SelectScenePanel.GetGoodsItemBySceneMinbean(newSceneDetailItem.MinBean);
                    // The goods item's price is used for both price and originalPrice, so no
                    // discount is shown.
                    BrokeShopItem item = new BrokeShopItem
                    {
                        productID = gii.GoodIndex,
                        price = gii.Price,
                        originalPrice = gii.Price,
                        productNum = gii.Number
                    };
                    UIManager.GetInstance().ShowWindow(WindowID.WindiwID_BrokeShop, new object[]
                    {
                        item,
                        1
                    });
                }
            }
            else
            {
                GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_TooLess);
                // The message box gets two callbacks: RequestBean.ShowRequestBean, and a lambda
                // that opens the shop window with argument 0.
                UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧", new Action(RequestBean.ShowRequestBean), delegate
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[]
                    {
                        0
                    });
                }, false, "quedingbutton", false);
            }
        }
    }
    /// <summary>
    /// Coroutine that runs only when FriendNoExitSeatID is 1. It shows a top prompt, waits one
    /// second, then plays seat 1's gender-specific voice line.
    /// </summary>
    private IEnumerator FriendNoExitTip()
    {
        if (psd.FriendNoExitSeatID == 1)
        {
            ValviDor.Prompt.Top.Show("又和老搭档一起合作啦！太棒了~");
            yield return new WaitForSeconds(1f);
            GameTools.PlaySound(GetFilePathByGender(1), TSoundType.kGenderSound_FriendNoExitTip);
        }
        yield break;
    }
    /// <summary>
    /// Outside friend and match rooms, this shows a restart hint when both seats on our side (1 and
    /// 3) are still present and both opposing seats (0 and 2) have left. In every other case it
    /// destroys UTips if that object exists.
    /// </summary>
    private void FriendNoExitReStartTip()
    {
        if (this.psd.isFriendRoom || this.psd.isMatchRoom)
        {
            return;
        }
        if (!this.psd.isUserExit[3] && !this.psd.isUserExit[1] && this.psd.isUserExit[0] && this.psd.isUserExit[2])
        {
            ValviDor.Prompt.Top.Show("重新【开始游戏】可继续和对家一起同玩");
        }
        else
        {
            if (this.UTips != null)
            {
                UnityEngine.Object.Destroy(this.UTips);
            }
        }
    }
    /// <summary>
    /// When match tips are queued, ShowOlympicTips starts after one second and repeats every five
    /// seconds.
    /// </summary>
    private void ShowMatchTips()
    {
        if (this.psd.matchTipsList.Count > 0)
        {
            base.InvokeRepeating("ShowOlympicTips", 1f, 5f);
        }
    }
    /// <summary>
    /// Works on the last tip in matchTipsList. Once its StartTipsTime has passed, it shows the
    /// countdown and removes that tip. If the time has not come yet, it tries again on the next
    /// repeat. The repeat is cancelled once the list is empty.
    /// </summary>
    private void ShowOlympicTips()
    {
        int count = this.psd.matchTipsList.Count;
        if (this.psd.matchTipsList.Count > 0)
        {
            PlaySceneData.MatchTipsInfo matchTipsInfo = this.psd.matchTipsList[count - 1];
            TimeSpan timeSpan = matchTipsInfo.StartTipsTime - DateTime.Now;
            if (timeSpan.TotalSeconds <= 0.0)
            {
                // The countdown is the gap between the match start and the tip time, in whole
                // seconds. Above 60 it is shown in whole minutes by integer division, so 150 s
                // shows as 2 minutes. Exactly 60 s or less is shown in seconds.
                int num = (int)(matchTipsInfo.V.StartTime - matchTipsInfo.StartTipsTime).TotalSeconds;
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("您报名的【");
                stringBuilder.Append(matchTipsInfo.MatchName);
                stringBuilder.Append("】将在[c][FF8B58]");
                if (num > 60)
                {
                    stringBuilder.Append(num / 60);
                    stringBuilder.Append("分钟");
                }
                else
                {
                    stringBuilder.Append(num);
                    stringBuilder.Append("秒");
                }
                stringBuilder.Append("[-][/c]后开赛！");
                ValviDor.Prompt.Top.Show(stringBuilder.ToString());
                this.psd.matchTipsList.RemoveAt(count - 1);
            }
        }
        else
        {
            base.CancelInvoke("ShowOlympicTips");
        }
    }
    /// <summary>
    /// Clears popups, shows the pending fatigue prompt once, then opens the win or lose window
    /// based on whether seat index 1's side won.
    /// </summary>
    private void DisplayFindFriendResult()
    {
        Logger.Log("DisplayFindFriendResult begin");
        this.RemoveAllPopups();
        if (this.isShowFatiguePrompt)
        {
            // Both the field and the stored flag are cleared before the box is shown, so the
            // prompt does not appear again.
            this.isShowFatiguePrompt = false;
            LocalStorage.IsShowFatiguePrompt = false;
            UIManager.GetInstance().ShowMessageBox(this.strFatiguePrompt, delegate
            {
            }, false, false);
        }
        bool flag = this.psd.IsWinner(1);
        UIManager.GetInstance().ShowWindow((!flag) ? WindowID.WindowID_FinishLose : WindowID.WindowID_FinishWin, new object[0]);
        if (this.gameBalancePanel != null)
        {
            Logger.Log("gameBalancePanel.name = " + this.gameBalancePanel.name);
        }
    }
    /// <summary>
    /// Caches the cloud-voice widgets used by the mic methods and hides the mic icon with an empty
    /// fill. The voice UI is shown only when the room type is FRIEND_ROOM. The mic starts closed,
    /// and the speaking limit comes from the voice config.
    /// </summary>
    private void InitFriendRoomUI()
    {
        this.cloudVoice = base.transform.Find("CloudVoice").gameObject;
        this.micBtn = base.transform.Find("CloudVoice/micbtn").gameObject;
        // onPress fires on both press and release, and each passes its state to OpenMic. After
        // UpdateMic closes the mic for running over time, timeOver makes the next press event skip
        // OpenMic, and that event then clears the flag.
        UIEventListener.Get(this.micBtn).onPress = delegate(GameObject go, bool isPressed)
        {
            if (!this.timeOver)
            {
                GameManager.GetCloudVoiceManager().OpenMic(isPressed);
            }
            this.timeOver = false;
        };
        this.micicon = base.transform.Find("CloudVoice/micicon").gameObject;
        this.micicon.SetActive(false);
        this.spriteFilled = base.transform.Find("CloudVoice/micicon/SpriteFilled").GetComponent<UISprite>();
        this.spriteFilled.fillAmount = 0f;
        this.soundVolume = base.transform.Find("CloudVoice/micicon/volume").GetComponent<UISprite>();
        this.cloudVoice.SetActive(LocalStorage.RoomType == ROOM_TYPE.FRIEND_ROOM);
        GameManager.GetCloudVoiceManager().SetMicOpen(false);
        this.maxMessageLength = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().voiceConfig.MaxMessageLength;
    }
    /// <summary>
    /// Each mic opening restarts the speaking timer and the fill, and shows the mic icon so
    /// UpdateMic begins tracking.
    /// </summary>
    private void OnOpenMic(object[] arg1)
    {
        this.speakTime = 0f;
        this.spriteFilled.fillAmount = 0f;
        this.micicon.SetActive(true);
    }
    private void OnCloseMic(object[] arg1)
    {
        this.micicon.SetActive(false);
    }
    /// <summary>
    /// Runs only while the mic icon is visible. The fill shows elapsed time over maxMessageLength;
    /// for example, 15 s of a 60 s limit gives 0.25. Once the limit is reached, the mic is closed,
    /// the icon is hidden, and timeOver is set.
    /// </summary>
    private void UpdateMic()
    {
        if (!this.micicon.activeSelf)
        {
            return;
        }
        this.speakTime += Time.deltaTime;
        if (this.speakTime < maxMessageLength)
        {
            this.spriteFilled.fillAmount = this.speakTime / maxMessageLength;
            int micLevel = GameManager.GetCloudVoiceManager().GetMicLevel();
            // The raw mic level is divided by 10000 and clamped to 1 to 4 to pick a volume sprite.
            // For example, 25000 gives "sound_2", and 3000 rounds down to 0 and is raised to 1.
            micLevel /= 10000;
            if (micLevel < 1)
            {
                micLevel = 1;
            }
            if (micLevel > 4)
            {
                micLevel = 4;
            }
            this.soundVolume.spriteName = "sound_" + micLevel;
        }
        else
        {
            this.timeOver = true;
            GameManager.GetCloudVoiceManager().OpenMic(false);
            this.micicon.SetActive(false);
        }
    }
    /// <summary>
    /// Adapter with the object[] event signature that runs the same logic as the continue button.
    /// </summary>
    private void OnContinueButtonEvent(object[] arg1)
    {
        this.ContinueButtonEvent();
    }
    /// <summary>
    /// Closes the balance panel with the same teardown as ContinueButtonEvent, then redraws the
    /// menu and buttons. If still seated with no active clock, the start button, breakthrough start
    /// UI and score board are shown. Otherwise the table is left.
    /// </summary>
    private void CloseResultPanel(object[] arg1)
    {
        Logger.Log("[CloseResultPanel]");
        this.displayingBalance = false;
        base.CancelInvoke("BalanceAnimation");
        base.StopCoroutine("ProgressAnimation");
        UIManager.GetInstance().HideWindow(this.gameBalancePanel.GetID, null);
        this.gameBalancePanel = null;
        this.DrawScrollMenu();
        this.DrawOtherButtons();
        if (this.psd.OnTable && !this.psd.ClockActive)
        {
            this.startButton.gameObject.SetActive(true);
            Logger.Log("[CloseResultPanel] startButton setActive true.");
            this.SetChuangGuanStartUI();
            this.DrawScoreBoard(false);
        }
        else
        {
            this.OnPlayerLeaveTable(true);
        }
        // The friend-room and breakthrough close handlers are checked separately rather than with
        // else-if, so each runs whenever its own room flag is set.
        if (this.psd.isFriendRoom)
        {
            base.GetComponent<FriendGameUI>().FriendRoomCloseBalance();
        }
        if (this.psd.isBreakthroughRoom)
        {
            base.GetComponent<CompetitionGameUI>().BreakthroughRoomClosrBalance();
        }
    }
}
