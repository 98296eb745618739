/*
 * Builds and fills the end-of-game result window. InitWindowOnAwake runs first and does the
 * one-time setup: it caches the scene data and the main controller, decides win or lose and match
 * or normal layout, adds the detailed result sheet as a child, and binds every click handler.
 * ShowWindow then collapses that sheet and calls ShowResult, which fills the summary area, and
 * then InitResultDetail, which fills one row per seat. The order matters because ShowResult stores
 * the banker seat in whoisbanker and InitResultDetail reads it. The code treats seat 1 as the
 * local player and pairs seats 1 and 3 against seats 0 and 2.
 */
using System;
using UnityEngine;
using ValviDor.Model;

/// <summary>
/// 结束后结束界面
/// </summary>
public class BigBalancePanel : UIBaseWindow
{
	#region SerializeField
	/// <summary>
	/// One row object per seat, taken from PlayerResultItem0..3 of the detail sheet in
	/// InitWindowOnAwake.
	/// </summary>
	readonly GameObject[] _mPlayers = new GameObject[4];

	/// <summary>
	/// Per-seat button in the bean column; clicking it toggles the matching _tipDetails entry and
	/// swaps the button between resultTip0 and resultTip1.
	/// </summary>
	readonly GameObject[] _btnDetails = new GameObject[4];
	readonly GameObject[] _tipDetails = new GameObject[4];
	/// <summary>
	/// Text inside each seat's bean tip, set to the settle reason in InitResultDetail.
	/// </summary>
	readonly UILabel[] _labMultipleDous = new UILabel[4];
	
	#endregion

	#region public Fields
	
	
	#endregion

	#region private Fields
	ValviDor.Model.PlaySceneData _psd;
	MainGameViewController _mgc;
	Transform _resultDetail;//总账单面板
	UILabel _lab13;
	GameObject _resultDetailPrefab;
	/// <summary>
	/// Detail buttons and popups for the multiple and point-level columns of the first row only;
	/// opening one popup always closes the other.
	/// </summary>
	GameObject _btnDetail1, _tipDetail1, _btnDetail2, _tipDetail2;
	UILabel _labMultipleNum_Public;
	UILabel _labMultipleNum_Mine;
	UILabel _labMultipleNum_Rival;
	UILabel _labMultipleNum_Total;
	/// <summary>
	/// Banker marker on the summary view; it is moved to an entry of balanceBankerIconPosition and
	/// then shown.
	/// </summary>
	Transform _bankerSign;
	//4个玩家昵称
	private UILabel[] nickLabels = new UILabel[4];
	UILabel _ourLevel, _otherLevel, _scoreLabel, _matchScoreLab, _costBeanLab, _olypicmatchScoreLabel;
	UILabel _scoreOrMoneyLabel;
	UISprite _piaofen;
	UILabel _labMultiplePointLevel_Point;
	UILabel _labMultiplePointLevel_PointLevel;
	GameObject _olypicscoreIcon;
	GameObject jixuObj;
	GameObject tuichuObj;
	
	/// <summary>
	/// Summary-view banker marker positions, indexed by seat 0..3 from whoPreviousBanker; any other
	/// index throws, and ShowResult catches that locally.
	/// </summary>
	readonly Vector3[] balanceBankerIconPosition = { new Vector3(432, -33, 0), new Vector3(-4, -33, 0), new Vector3(432, -74, 0), new Vector3(-4, -74, 0) };
	/// <summary>
	/// Banker marker positions inside the detail sheet, indexed by whoisbanker.
	/// </summary>
	readonly Vector3[] balanceBankerIconPosition2 = { new Vector3(-248, 63, 0), new Vector3(-248, 160, 0), new Vector3(-248, 23, 0), new Vector3(-248, 120, 0) };
	/// <summary>
	/// Written in ShowResult and read in InitResultDetail; it stays 0 if ShowResult fails before
	/// that assignment.
	/// </summary>
	int whoisbanker;

	/// <summary>
	/// Number of times the detail hint has been counted, persisted in PlayerPrefs under
	/// ShowDetailTipsNum.
	/// </summary>
	int showDetailTipsNum;
	/// <summary>
	/// _arrowDown expands the detail sheet; _arrowUp is the arrow section inside the sheet and
	/// collapses it again.
	/// </summary>
	GameObject _arrowDown, _arrowUp;
	GameObject _resultDetailTips;

	private GameObject _reportButton;
	#endregion

	#region Private Functions

	/// <summary>
	/// Fills the summary area: sound, level-up badge, score texts, nicknames, banker marker, team
	/// levels, continue button, escape compensation, detail hint and report button.
	/// </summary>
	private void ShowResult()
	{
		// Used only to number the progress log lines, so a log shows which block ran last.
		int stepNum = 0;
		Logger.Log("ShowResult  setp = {0}", stepNum++);
		// Any exception is logged here and ends the method, so the widgets after the failing step
		// keep whatever state they already had.
		try
		{
            // 获胜失败音效
            TSoundType tSound = weWin ? TSoundType.kUIDailyResultWin : TSoundType.kUIDailyResultLose ;
            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, tSound);
			
			//--------------我方赢了-----------------
			if (weWin)
			{
				//升级
				UILabel shengji = transform.Find("shengji/shengjiLabel").GetComponent<UILabel>();
				// Hidden first; it is shown again lower down only when shengjiNum is not 0.
				shengji.gameObject.transform.parent.gameObject.SetActive(false);

				//日常对局赢牌之后的小光
				UISprite xiaoGuang;
				// The light sprite sits in a different subtree for each layout: normal for
				// breakthrough match rooms, match for other match rooms, tiaofuSprite otherwise.
				if (_isShowMatchPanel)
				{
					if (_psd.isBreakthroughRoom)
					{
						xiaoGuang = _normalTra.Find("xiaoGuang").GetComponent<UISprite>();
					}
					else
					{
						xiaoGuang = _matchTra.Find("xiaoGuang").GetComponent<UISprite>();
					}
				}
				else
				{
					xiaoGuang = transform.Find("tiaofuSprite/xiaoGuang").GetComponent<UISprite>();
				}
				// Shown only when our side was banker and scored under 40 points: exactly 0 shows
				// "daguang", 1..39 shows "xiaoguang", and 40 or more hides it.
				if (ValviDor.Model.LocalSeat.LocalSeatHelper.IsOurSide(_psd.whoPreviousBanker))
				{
					if (_psd.ResultTotal < 40)
					{
						xiaoGuang.spriteName = _psd.ResultTotal == 0 ? "daguang" : "xiaoguang";
					}
					else
					{
						xiaoGuang.gameObject.SetActive(false);
					}
				}
				else//闲家
				{
					xiaoGuang.gameObject.SetActive(false);
				}

				//升级
				int shengjiNum = 0;
				// Banker side: 0 points gives 3 levels, 1..39 gives 2, and anything else gives 1.
				// Other side: integer steps of 40 from 120, e.g. 200 → 80/40+1 = 3 and 159 → 0+1 =
				// 1. Below 120 it stays 0 and the badge is hidden.
				if ((ValviDor.Model.LocalSeat.LocalSeatHelper.IsOurSide(_psd.whoPreviousBanker)))
				{
					if (_psd.ResultTotal == 0)
					{
						shengjiNum = 3;
					}
					else if (_psd.ResultTotal > 0 && _psd.ResultTotal < 40)
					{
						shengjiNum = 2;
					}
					else
					{
						shengjiNum = 1;
					}
				}
				else if (_psd.ResultTotal >= 120)
				{
					shengjiNum = (_psd.ResultTotal - 120) / 40 + 1;
				}
				shengji.transform.parent.gameObject.SetActive(shengjiNum != 0);
				shengji.text = "升" + shengjiNum + "级";
				// The percentile section appears at 50 or more, and exactly 99 swaps in the lit
				// flag sprite.
				if (_psd.PlayerExceedPercent >= 50)
				{
					Transform exceed = transform.Find("Exceed Section");
					exceed.gameObject.SetActive(true);
					if (_psd.PlayerExceedPercent == 99)
					{
						exceed.Find("Flag").GetComponent<UISprite>().spriteName = "flag_light";
					}
					exceed.Find("Description").GetComponent<UILabel>().text = "好棒，今日对局数超越" + _psd.PlayerExceedPercent + "%玩家，继续加油！";
					StartCoroutine(_mgc.ProgressAnimation());
				}
				//赢了流程
				if (!_psd.isMatchRoom)
				{
					_mgc.ShowShareElements();
				}
				else//是比赛
				{
					if (_psd.isBreakthroughRoom && _psd.m_MyBreakthroughMatchResult == 1)//如果是每日赛选拔赛只打了一局，那么就没有宣誓了
					{
						gameObject.transform.Find("xuanyaoBtn").gameObject.SetActive(false);
						//继续不隐藏
						jixuObj.transform.localPosition = new Vector3(209, jixuObj.transform.localPosition.y,0.0f);
					}
				}
			}

			//总账单面板
			showDetailTipsNum = PlayerPrefsHelper.GetInt("ShowDetailTipsNum");
			
			// Default text for the score label; match and competition rooms overwrite it below.
			_scoreLabel.text = _psd.ResultTotal + "";
			Logger.Log("结算：倍数" + _psd.ResultMultyOfBeneathScore + "底分" + _psd.BeneathScore + "当前" + _psd.TotalScore);
			// 秀显示积分， 不显示图标
			bool IsXiuXian = _mgc.InXiuXianRoom();
			_piaofen.enabled = !IsXiuXian;
			// Local seat result with a spaced sign, e.g. -30 → "- 30" and 0 → "+ 0".
			int myselectScore = _psd.GetResultScoreOrMoneyByLocalSeatID(1);
			string sss = myselectScore < 0 ? "- " + Math.Abs(myselectScore) : "+ " + myselectScore;
			if (IsXiuXian)
			{
				sss += "积分";
			}
			
			// Friend rooms swap the currency icon and resize it to 54x68.
			if (_psd.isFriendRoom)
			{
				_piaofen.spriteName = "piaodou_zhanji";
				_piaofen.SetDimensions(54 , 68);
			}
			Logger.Log("ShowResult  setp = {0}", stepNum++);
			_scoreOrMoneyLabel.text = sss;
			// In the match layout, non-breakthrough rooms show rank and match-score delta; every
			// match layout shows the ticket cost.
			if (_isShowMatchPanel)
			{
				if (!_psd.isBreakthroughRoom)
				{
					_scoreLabel.text = "名次" +CompetitionGameUI.resultRank + "/" + CompetitionGameUI.totalPeople;
					string jifendeltastr = _psd.MatchScore[1] >= 0 ? "+ " + _psd.MatchScore[1] : "- " + Math.Abs(_psd.MatchScore[1]);
					_matchScoreLab.text = jifendeltastr;
				}
				_costBeanLab.text = "本次消耗" + _psd.MatchTicket + "豆";

			}
			Logger.Log("ShowResult  setp = {0}", stepNum++);
			// These three room kinds set the score label again, so this rank text replaces any
			// earlier one. _olypicmatchScoreLabel is looked up only for these rooms.
			if (_psd.isOlympicRoom || _psd.isTstRoom || _psd.isSpeedRoom)
			{
				_scoreLabel.text = "名次：" + CompetitionGameUI.resultRank + "/" + CompetitionGameUI.totalPeople;
				string jifendeltastr = _psd.MatchScore[1] >= 0 ? "+ " + _psd.MatchScore[1] : "- " + Math.Abs(_psd.MatchScore[1]);
				_olypicmatchScoreLabel.text = jifendeltastr;
	
			}
			//四位玩家昵称
			PlayerDataVO[] playerVoList = PlayerDataMgr.Instance.M_PlayerData;
			// Expects at least four entries in M_PlayerData; fewer would throw into the outer
			// catch.
			for (int i = 0; i < 4; i++)
			{
				nickLabels[i].text = playerVoList[i].nickString;
			}
			Logger.Log("ShowResult  setp = {0}", stepNum++);
			// Gradient marks the banker team: seats 1 and 3 when our side was banker, seats 0 and
			// 2 otherwise.
			bool ishelped = ValviDor.Model.LocalSeat.LocalSeatHelper.IsOurSide(_psd.whoPreviousBanker);
			nickLabels[3].applyGradient = nickLabels[1].applyGradient = ishelped;
			nickLabels[2].applyGradient = nickLabels[0].applyGradient = !ishelped;
			//庄家标识
			try
			{
				whoisbanker = _psd.whoPreviousBanker;
				// An out-of-range banker index is caught here, so the marker is still activated at
				// its previous position.
				_bankerSign.localPosition = balanceBankerIconPosition[_psd.whoPreviousBanker];
			}
			catch (Exception ex)
			{
				Logger.Log("ShowWindowBase Exception:" + ex.Message);
			}
			_bankerSign.gameObject.SetActive(true);
			//等级
			Logger.Log("ShowResult  setp = {0}", stepNum++);
			_ourLevel.text = Helper.NumberToCard(_psd.OurLastLevel);
			_ourLevel.applyGradient = ishelped;

			_otherLevel.text = Helper.NumberToCard(_psd.OtherLastLevel);
			_otherLevel.applyGradient = !ishelped;
			// The controller method is called by name after a 2-second delay.
			_mgc.Invoke("BalanceAnimation", 2f);

			SetBalanceContinueButtonEvent();

			Logger.Log("ShowResult  setp = {0}", stepNum++);
			// In lian da rooms the escape flag and award are cleared after use, so the
			// compensation tip appears once per escape.
			if (_mgc.InLianDaRoom())
			{
				if (_psd.OtherEscaped)
				{
					_psd.OtherEscaped = false;
					if (_psd.EscapeAwardOtherCoin > 0)
					{
						PlayerDataVO playerData = PlayerDataMgr.Instance.GetPlayerBySeadId(_psd.WhoIsEscape);
						string nickStr = null;
						if (playerData != null)
						{
							nickStr = playerData.nickString;
						}
						Logger.Log(nickStr + "player leave,give you" + _psd.EscapeAwardOtherCoin + "coins");
						_mgc.ShowTopTips(nickStr + "玩家离开，补偿您" + _psd.EscapeAwardOtherCoin + "欢乐豆");
					}
					_psd.EscapeAwardOtherCoin = 0;
				}
			}
			Logger.Log("showDetailTipsNum=" + showDetailTipsNum);
			//控制结算界面显示详情和tips提示
			if (showDetailTipsNum < 3)
			{
				// Stored 0 → 1 and 1 → 2 still show the hint, stored 2 → 3 hides it, and from 3 on
				// the counter stops, so the hint appears on the first two results only.
				PlayerPrefsHelper.SetInt("ShowDetailTipsNum", ++showDetailTipsNum);
			}
			_resultDetailTips.SetActive(showDetailTipsNum < 3);
			// Always hidden first; the coroutine may show it later when the controller's check
			// passes.
			_reportButton.SetActive(false);

			if (MainGameViewController.CheckShowReportButton())
			{
				StartCoroutine(MainGameViewController.WaitShowReport(_reportButton));
			}

		}
		catch (Exception e)
		{
			Logger.Log("[BigBalancePanel.ShowResult] Exception:" + e.Message);
		}
	}

	/// <summary>
	/// 闲家继续游戏
	/// </summary>
	private void SetBalanceContinueButtonEvent()
	{
		// In friend rooms the continue button is hidden once the round count reaches the maximum
		// or the end reason is 2.
		if (_psd.isFriendRoom)
		{
			if ((LocalStorage.FriendRecordRankInfo.roundNum == LocalStorage.FriendRecordRankInfo.maxRound || LocalStorage.FriendRecordRankInfo.roomEndReson == 2))//局数满
			{
				jixuObj.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Fills each seat's row in the detail sheet (base score, game base, multiple, name, amount,
	/// settle reason, winner gradient) and places the sheet's banker marker.
	/// </summary>
	void InitResultDetail()
	{
        // 增加判断是否为金币场，显示不同货币类型的描述
        _lab13.text = _psd.m_IsMoneyScene ? "欢乐豆" : "积分";

        //比赛场
        if (_psd.isOlympicRoom || _psd.isTstRoom || _psd.isSpeedRoom)
        {
            // Competition rooms always show 积分, overriding the money-scene check above.
            _lab13.text = "积分";
        }

		PlayerDataVO[] players = PlayerDataMgr.Instance.M_PlayerData;
		for (int i = 0; i < 4; i++)
		{
			UILabel point = _mPlayers[i].transform.Find("Lab_Point").GetComponent<UILabel>();
			// The base column shows MatchScoreRatio in competition rooms and ScoreBaseNumber
			// elsewhere.
			point.text = (_psd.isOlympicRoom || _psd.isTstRoom || _psd.isSpeedRoom) ? (_psd.MatchScoreRatio).ToString() : _psd.ScoreBaseNumber.ToString();
			float _pointLevel = _psd.GameBaseNumber;
			UILabel pointLevel = _mPlayers[i].transform.Find("Lab_PointLevel").GetComponent<UILabel>();
			pointLevel.text = _pointLevel + "";
			float multipleNum = 0f;
			// Multiple = public × own × average of the two opponents, e.g. public 2, own 3,
			// opponents 1 and 4 → 2×3×5/2 = 15. The float cast keeps halves, so 1×1×(1+2)/2 shows
			// 1.5.
			if (i == 1 || i == 3)
			{
				multipleNum = _psd.lastPublicMultiple * (float)_psd.lastMultipleNumList[i]
				* (_psd.lastMultipleNumList[0] + _psd.lastMultipleNumList[2]) / 2;
			}
			else 
			{
				multipleNum = _psd.lastPublicMultiple * (float)_psd.lastMultipleNumList[i]
				* (_psd.lastMultipleNumList[1] + _psd.lastMultipleNumList[3]) / 2;
			}
			UILabel muitleNumber = _mPlayers[i].transform.Find("Lab_MultipleNum").GetComponent<UILabel>();
			
			muitleNumber.text = multipleNum + "";
			UILabel playername = _mPlayers[i].transform.Find("Lab_Name").GetComponent<UILabel>();
			playername.text = players[i].nickString + "";
			//	銭（阿拉伯数字达到100000变成万为单位，但是保留一位小数）
			float highscore;
			highscore = (_psd.isOlympicRoom || _psd.isTstRoom || _psd.isSpeedRoom) ? _psd.MatchScore[i] : _psd.GetResultScoreOrMoneyByLocalSeatID(i);
			string highscorestr = "";
			
			// Values at or beyond ±100000 are shown in units of 万 with one decimal, e.g. 123456 →
			// "12.3万" and -250000 → "-25.0万"; 99999 stays as is.
			if (highscore >= 100000 || highscore <= -100000)
			{
				float bigscore = highscore / 10000f;
				highscorestr = bigscore.ToString("0.0") + "万";
			}
			else
			{
				highscorestr = highscore + "";
			}
			UILabel highScore = _mPlayers[i].transform.Find("Lab_Dou").GetComponent<UILabel>();
			highScore.text = highscorestr;
			string reason = "";

			Debug.Log("atr >> settle reasons = " + _psd.SettleReason[0] + ", " + _psd.SettleReason[1] + ", "
				+ _psd.SettleReason[2] + ", " + _psd.SettleReason[3]);
			// The per-seat Tip object is reset each time and shown again only for reason 2 on a
			// losing seat.
			_mPlayers[i].transform.Find("Tip").gameObject.SetActive(false);
			// Reason 2: a winner gets the carry-cap text and a loser gets the Tip object. Reason
			// 3: a positive score gets the win-cap text, worded for score in friend rooms and
			// beans elsewhere.
			if (_psd.SettleReason[i] == 2)
			{
				reason = _psd.IsWinner(i) ? "达到携带豆子上限" : "";
				if (!_psd.IsWinner(i))
					_mPlayers[i].transform.Find("Tip").gameObject.SetActive(true);
			}
			else if (_psd.SettleReason[i] == 3)
			{
				reason = highscore > 0 ? (_psd.isFriendRoom ? "达到本场赢分上限" : "达到本场赢豆上限") : "";
			}
			
			// A non-empty reason opens its popup with the pressed sprite; an empty one hides both
			// the button and the popup.
			if (!reason.Equals(""))
			{
				_btnDetails[i].SetActive(true);
				_tipDetails[i].SetActive(true);
				_btnDetails[i].GetComponent<UISprite>().spriteName = "resultTip1";
				_btnDetails[i].GetComponent<UIButton>().normalSprite = "resultTip1";
				_labMultipleDous[i].text = reason;
			}
			else if (reason.Equals(""))
			{
				_btnDetails[i].SetActive(false);
				_tipDetails[i].SetActive(false);
			}
            //默认为黑色
            bool isWinner = _psd.IsWinner(i);
            // Winning seats get the gradient on all five row labels.
            pointLevel.applyGradient = point.applyGradient = playername.applyGradient = muitleNumber.applyGradient = highScore.applyGradient = isWinner;
		}
		Transform banker = _resultDetail.transform.Find("Banker");
		try
		{
			// whoisbanker comes from ShowResult; a bad index is logged and the marker is shown
			// anyway.
			banker.localPosition = balanceBankerIconPosition2[whoisbanker];
		}
		catch (Exception ex)
		{
			Logger.Log("InitResultDetail Exception:" + ex.Message);
		}
		banker.gameObject.SetActive(true);
	}

	#endregion

	#region Functions
	
	#region Inherit
	/// <summary>
	/// One-time setup. weWin and _isShowMatchPanel are decided here from PlaySceneData, so that
	/// data must already hold the finished game when the window awakes.
	/// </summary>
	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		_psd = PlaySceneData.Instance;
		_mgc = UIManager.GetInstance().uiroot.transform.GetComponent<MainGameViewController>();
		weWin = _psd.IsWinner(1);
        // The match layout is used for match rooms, except breakthrough rooms whose
        // m_MyBreakthroughMatchResult is 1.
        if (_psd.isMatchRoom && (!_psd.isBreakthroughRoom || _psd.m_MyBreakthroughMatchResult != 1))
        {
            _isShowMatchPanel = true;
        }
		else
		{
			_isShowMatchPanel = false;
		}

		if (_isShowMatchPanel)
		{
			windowID = weWin ? WindowID.WindowID_MatchBigBalancePanelWin : WindowID.WindowID_MatchBigBalancePanelLose;
		}
		else
		{
			windowID = weWin ? WindowID.WindowID_BigBalancePanelWin : WindowID.WindowID_BigBalancePanelLose;
		}

		int stepNum = 0;
		Logger.Log("InitWindowOnAwake  setp = {0}", stepNum++);
		// The detail sheet is created as a child of this window and stays hidden until the down
		// arrow is clicked.
		_resultDetailPrefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Game/Result Detail");
		_resultDetail = NGUITools.AddChild(gameObject, _resultDetailPrefab).transform;
		_resultDetail.gameObject.SetActive(false);
		_resultDetail.localPosition = new Vector3(212, -200);
		_lab13 = _resultDetail.Find("Background/BG_Label/Label3").GetComponent<UILabel>();
		_btnDetail1 = _resultDetail.Find("PlayerResultItem1/MultipleNum/Btn_MultipleDetail").gameObject;
		_tipDetail1 = _resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0").gameObject;
		_btnDetail2 = _resultDetail.Find("PlayerResultItem1/PointLevel/Btn_PotinLevelDetail").gameObject;
		_tipDetail2 = _resultDetail.Find("PlayerResultItem1/PointLevel/DetailTip1").gameObject;
		_labMultipleNum_Public = _resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_PublicMultiple").GetComponent<UILabel>();
		_labMultipleNum_Mine = _resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_MineMultiple").GetComponent<UILabel>();
		_labMultipleNum_Rival = _resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_RivalMultiple").GetComponent<UILabel>();
		_labMultipleNum_Total = _resultDetail.Find("PlayerResultItem1/MultipleNum/DetailTip0/Lab_TotalMultiple").GetComponent<UILabel>();
		_labMultiplePointLevel_Point = _resultDetail.Find("PlayerResultItem1/PointLevel/DetailTip1/Lab_Point").GetComponent<UILabel>();
		_labMultiplePointLevel_PointLevel = _resultDetail.Find("PlayerResultItem1/PointLevel/DetailTip1/Lab_PointLevel").GetComponent<UILabel>();

		Logger.Log("InitWindowOnAwake  setp = {0}", stepNum++);

		// The seat index travels as the listener parameter because a for loop shares one variable,
		// so a lambda capturing i would see 4 after the loop.
		for (int i = 0; i < 4; i++)
		{
			string mPlayersPath = "PlayerResultItem" + i;
			_mPlayers[i] = _resultDetail.transform.Find(mPlayersPath).gameObject;
			_btnDetails[i] = _resultDetail.Find("PlayerResultItem" + i + "/Dou/Btn_Tip").gameObject;
			_tipDetails[i] = _resultDetail.Find("PlayerResultItem" + i + "/Dou/DetailTip2").gameObject;
			_labMultipleDous[i] = _resultDetail.Find("PlayerResultItem" + i + "/Dou/DetailTip2/Label").GetComponent<UILabel>();
			UIBtnListener.Get(_btnDetails[i]).SetClickListener((obj, param) =>
			{
				int index = (int)param[0];
				_tipDetails[index].SetActive(!_tipDetails[index].activeSelf);
				if (_tipDetails[index].activeSelf)
				{
					_btnDetails[index].GetComponent<UIButton>().normalSprite = "resultTip1";
					_btnDetails[index].GetComponent<UISprite>().spriteName = "resultTip1";
				}
				else
				{
					_btnDetails[index].GetComponent<UIButton>().normalSprite = "resultTip0";
					_btnDetails[index].GetComponent<UISprite>().spriteName = "resultTip0";
				}
			}, i);
		}

		// Collapsing the sheet also brings back the expand arrow.
		_arrowUp = _resultDetail.Find("Arrow Section").gameObject;
		UIEventListener.Get(_arrowUp).onClick = (a) =>//收起  结算界面
		{
			_resultDetail.gameObject.SetActive(false);
			_arrowDown.SetActive(true);
		};
		// Shows the breakdown of seat 1's multiple against seats 0 and 2, using the same formula
		// as InitResultDetail, and closes the point-level popup.
		UIEventListener.Get(_btnDetail1).onClick = (a) =>
		{
			_tipDetail1.SetActive(!_tipDetail1.activeSelf);
			if (_tipDetail1.activeSelf)
			{
				_btnDetail1.GetComponent<UISprite>().spriteName = "resultTip1";
				_btnDetail1.GetComponent<UIButton>().normalSprite = "resultTip1";
				_btnDetail2.GetComponent<UISprite>().spriteName = "resultTip0";
				_btnDetail2.GetComponent<UIButton>().normalSprite = "resultTip0";
				_labMultipleNum_Public.text = _psd.lastPublicMultiple + "";
				_labMultipleNum_Mine.text = _psd.lastMultipleNumList[1] + "";
				_labMultipleNum_Rival.text = "(" + _psd.lastMultipleNumList[0] + "+" + _psd.lastMultipleNumList[2] + ")/2";
				float multiple = _psd.lastPublicMultiple * (float)_psd.lastMultipleNumList[1] *
					(_psd.lastMultipleNumList[0] + _psd.lastMultipleNumList[2]) / 2;
				_labMultipleNum_Total.text = multiple.ToString();
			}
			else
			{
				_btnDetail1.GetComponent<UISprite>().spriteName = "resultTip0";
				_btnDetail1.GetComponent<UIButton>().normalSprite = "resultTip0";
			}
			_tipDetail2.SetActive(false);
		};
		// Shows ResultTotal and GameBaseNumber, and closes the multiple popup.
		UIEventListener.Get(_btnDetail2).onClick = (a) =>
		{
			_tipDetail2.SetActive(!_tipDetail2.activeSelf);
			if (_tipDetail2.activeSelf)
			{
				_btnDetail2.GetComponent<UISprite>().spriteName = "resultTip1";
				_btnDetail2.GetComponent<UIButton>().normalSprite = "resultTip1";
				_btnDetail1.GetComponent<UISprite>().spriteName = "resultTip0";
				_btnDetail1.GetComponent<UIButton>().normalSprite = "resultTip0";
				_labMultiplePointLevel_Point.text = _psd.ResultTotal + "";
				_labMultiplePointLevel_PointLevel.text = _psd.GameBaseNumber + "";
			}
			else
			{
				_btnDetail2.GetComponent<UISprite>().spriteName = "resultTip0";
				_btnDetail2.GetComponent<UIButton>().normalSprite = "resultTip0";
			}
			_tipDetail1.SetActive(false);
		};
		_reportButton = transform.Find("ReportButton").gameObject;
		UIEventListener.Get(_reportButton).onClick = (a) =>
		{
			UIManager.GetInstance().ShowWindow(WindowID.WindowID_ReportPanle);
		};

		Logger.Log("InitWindowOnAwake  setp = {0}", stepNum++);

		// Seats 0 and 2 and the other team's level live under wenzi0_2; seats 1 and 3 and our
		// level live under wenzi1_3.
		nickLabels[0] = transform.Find("wenzi0_2/LabelName0").GetComponent<UILabel>();
		nickLabels[1] = transform.Find("wenzi1_3/LabelName1").GetComponent<UILabel>();
		nickLabels[2] = transform.Find("wenzi0_2/LabelName2").GetComponent<UILabel>();
		nickLabels[3] = transform.Find("wenzi1_3/LabelName3").GetComponent<UILabel>();
		_ourLevel = transform.Find("wenzi1_3/Level").GetComponent<UILabel>();
		_otherLevel = transform.Find("wenzi0_2/Level").GetComponent<UILabel>();

		// Only the match layout has the normal and match subtrees: breakthrough rooms use normal
		// and other match rooms use match, and the other one is hidden.
		if (_isShowMatchPanel)
		{
			_normalTra = transform.Find("tiaofuSprite/normal");
			_matchTra = transform.Find("tiaofuSprite/match");
			if (_psd.isBreakthroughRoom)
			{
				_normalTra.gameObject.SetActive(true);
				_matchTra.gameObject.SetActive(false);
				_scoreLabel = _normalTra.Find("ScoreLabel").GetComponent<UILabel>();
				_piaofen = _normalTra.Find("piaofen").GetComponent<UISprite>();
				_scoreOrMoneyLabel = _normalTra.Find("money_scoreLabel").GetComponent<UILabel>();
			}
			else
			{
				_normalTra.gameObject.SetActive(false);
				_matchTra.gameObject.SetActive(true);
				_scoreLabel = _matchTra.Find("ScoreLabel").GetComponent<UILabel>();
				_piaofen = _matchTra.Find("piaofen").GetComponent<UISprite>();
				_scoreOrMoneyLabel = _matchTra.Find("money_scoreLabel").GetComponent<UILabel>();
			}
		}
		else
		{
			_scoreLabel = transform.Find("tiaofuSprite/ScoreLabel").GetComponent<UILabel>();
			_piaofen = transform.Find("tiaofuSprite/piaofen").GetComponent<UISprite>();
			_scoreOrMoneyLabel = transform.Find("tiaofuSprite/money_scoreLabel").GetComponent<UILabel>();
		}

		Logger.Log("InitWindowOnAwake  setp = {0}", stepNum++);

		_bankerSign = transform.Find("Zhuang");
		// These labels exist only in the match layout, and ShowResult writes them only under the
		// same condition.
		if (_isShowMatchPanel)
		{
			_matchScoreLab = transform.Find("tiaofuSprite/match/matchScoreLabel").GetComponent<UILabel>();
			_costBeanLab = transform.Find("costBean").GetComponent<UILabel>();
		}

		Logger.Log("InitWindowOnAwake  setp = {0}", stepNum++);
		// Competition rooms hide the bean, match-score and currency widgets and show their own
		// score label and icon instead.
		if (_psd.isOlympicRoom || _psd.isTstRoom || _psd.isSpeedRoom)
		{
			transform.Find("costBean").gameObject.SetActive(false);
			transform.Find("tiaofuSprite/match/matchScoreLabel").gameObject.SetActive(false);
			_scoreOrMoneyLabel.gameObject.SetActive(false);
			transform.Find("tiaofuSprite/match/scoreIcon").gameObject.SetActive(false);
			_piaofen.gameObject.SetActive(false);
			_olypicmatchScoreLabel = transform.Find("tiaofuSprite/OlypicmatchScoreLabel").GetComponent<UILabel>();
			_olypicscoreIcon = transform.Find("tiaofuSprite/OlypicscoreIcon").gameObject;
			_olypicmatchScoreLabel.gameObject.SetActive(true);
			_olypicscoreIcon.SetActive(true);
		}

		Logger.Log("InitWindowOnAwake  setp = {0}", stepNum++);
		jixuObj = transform.Find("jixuBtn").gameObject;
		// The continue and exit buttons only raise events, and those events are handled elsewhere.
		UIEventListener.Get(jixuObj).onClick = (a) =>//继续结算界面
		{
			EventCenter.RaiseEvent(EventID.Event_Continue);
		};
		tuichuObj = transform.Find("tuichuButton").gameObject;
		UIEventListener.Get(tuichuObj).onClick = (a) =>//退出结算界面
		{
			EventCenter.RaiseEvent(EventID.Event_CloseResultPanel);
		};
		
		
		
		Logger.Log("InitWindowOnAwake  setp = {0}", stepNum++);
		// Expanding the sheet also hides the hint for good in this display; _resultDetailTips is
		// assigned below, but the handler reads it only when clicked.
		_arrowDown = transform.Find("Arrow Section/Arrow Section").gameObject;
		UIEventListener.Get(_arrowDown).onClick = (a) =>//展开  结算界面
		{
			_arrowDown.SetActive(false);
			_resultDetail.gameObject.SetActive(true);
			_resultDetailTips.SetActive(false);
		};
		_resultDetailTips = transform.Find("resultDetailTips").gameObject;


	}

	/// <summary>
	/// The window opens without an open animation.
	/// </summary>
	public override void InitWindowData()
	{
		windowData.AniType = UIWindowAnimationType.None;
	}

	/// <summary>
	/// Each show resets to the collapsed view. ShowResult must run before InitResultDetail because
	/// it sets whoisbanker.
	/// </summary>
	public override void ShowWindow(object[] data)
	{
		base.ShowWindow(data);

		_mgc.gameBalancePanel = this;
		_resultDetail.gameObject.SetActive(false);
		_arrowDown.SetActive(true);

		ShowResult();
		InitResultDetail();
	}
	#endregion

	#endregion
	/// <summary>
	/// Set once at awake from IsWinner(1); it chooses the window ID, the sound and the winning
	/// branch of ShowResult.
	/// </summary>
	bool weWin;

	#region isShowMatchPanel
	/// <summary>
	/// True for match rooms other than single-game breakthrough results; it picks the layout and
	/// the window ID.
	/// </summary>
	private bool _isShowMatchPanel;
	#endregion

	#region match_game_panel
	/// <summary>
	/// Assigned only when the match layout is used, and read only under that same condition.
	/// </summary>
	private Transform _normalTra;
	private Transform _matchTra;
	#endregion
}
