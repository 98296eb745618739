/*
 * Builds and refreshes the table HUD: buttons, the score and multiple board, scene and ticket
 * tips, raised-hand markers and banker icons. The Init methods look up child objects by hierarchy
 * path, cache them in fields and attach click handlers, so they must run before any Draw method
 * reads those fields. The Draw methods then read the shared psd state, mostly GameStatus, to set
 * visibility, enabled state, sprites and text. lastScore and lastMultiple are shared by
 * ResetScoreBoard and DrawScoreBoard so that a later draw can animate the difference from the
 * previous values. Messages from the store window can also send a card-record request to the
 * server.
 */
using System;
using System.Collections;
using ValviDor;
using ValviDor.Model;
using ValviDor.Model.LocalSeat;
using ZalnoMex;
using RenviNor;
using UnityEngine;

public partial class MainGameViewController : MonoBehaviour
{
	/// <summary>
	/// Only message value 0 does anything; others return at once. The request is sent either when
	/// the remember-card button is not shown during the sending-to-giving phase, or in the order
	/// phases, the double phase or the cross phase. The range checks depend on the declared order
	/// of GAME_STATUS values.
	/// </summary>
	public void OnStoreMessage(StoreNew.StoreMessage msg)
	{
		Logger.Log("OnStoreMessage beyond psd.GameStatus:" + this.psd.GameStatus);
		switch (msg)
		{
		case 0:
			if ((!this.remeberCardUIButton.gameObject.activeInHierarchy && this.psd.GameStatus >= GAME_STATUS.GS_SEND_CARD && this.psd.GameStatus <= GAME_STATUS.GS_GIVE) || (this.psd.GameStatus >= GAME_STATUS.GS_ORDER && this.psd.GameStatus <= GAME_STATUS.GS_ANTIBENEATH_GETBENEATH) || this.psd.GameStatus == GAME_STATUS.GS_DOUBLE || this.psd.GameStatus == GAME_STATUS.GS_CROSS)
			{
				SJ_MSG_REQUEST_TYPE type = SJ_MSG_REQUEST_TYPE.CMD_REQUEST_CARDS_RECORD;
				USJReqMsgTVValue uSJReqMsgTVValue = new USJReqMsgTVValue();
				TCMD_CMD_REQUEST_CARDS_RECORD val = new TCMD_CMD_REQUEST_CARDS_RECORD();
				// The request carries no TLV entries; the message type alone asks for the card
				// record.
				val.nTLVNum = 0;
				uSJReqMsgTVValue.stREQUEST_CARDS_RECORD = val;
				Logger.Log("send CMD_REQUEST_CARDS_RECORD beyond");
				GameManager.GetTsdkManager().SendGameMessage((int)type, uSJReqMsgTVValue);
				return;
			}
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Clears every remember-card mark first and then applies each of the four stored lists with
	/// the Relationship given beside it, so marks from an earlier draw cannot stay behind.
	/// </summary>
	private void UpdateRemeberInfo()
	{
		Logger.Log("UpdateRemeberInfo beyond");
		InitRemeberCardStatus();
		UpdateRemeberCardBaseStatus(psd.m_RightRemeberCards, Relationship.Opposite);
		UpdateRemeberCardBaseStatus(psd.m_MyselfRemeberCards, Relationship.Self);
		UpdateRemeberCardBaseStatus(psd.m_LeftRemeberCards, Relationship.Next);
		UpdateRemeberCardBaseStatus(psd.m_PartnerRemeberCards, Relationship.Prev);
	}

	/// <summary>
	/// After the connection is restored, the remember-card data is rebuilt from psd.m_RelayInfo,
	/// but only while the remember-card button is not shown.
	/// </summary>
	private void OnReceiveTSDKConnect(int ILen, CRspQueryDate message)
	{
		Logger.Log("OnReceiveTSDKConnect beyond remeberCardUIButton.gameObject.activeInHierarchy:" + remeberCardUIButton.gameObject.activeInHierarchy);
		if (!remeberCardUIButton.gameObject.activeInHierarchy)
		{
			ReconnectRemeberCard(psd.m_RelayInfo);
		}
	}

	private void OnReceiveTSDKDisConnect(int ILen, CRspQueryDate message)
	{
		Logger.Log("OnReceiveTSDKDisConnect beyond");
	}

	/// <summary>
	/// Shows the scene rule tip only when the SceneTip child exists, the player is not already in a
	/// game, and the room is a normal or find-friend room.
	/// </summary>
	private void InitSceneTip()
	{
		Transform sceneTip = base.transform.Find("SceneTip");
		if (!(sceneTip == null) && !LocalStorage.IsInGame && (psd.isNormalRoom || psd.IsFindFriendRoom))
		{
			sceneTip.gameObject.SetActive(true);
			IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
			IEnumerator enumerator = null;
			// Walks the configured scenes until it finds the current SceneId; the break after the
			// label is set means only the first match is used.
			if (config.NewSceneDetailList != null)
			{
				enumerator = config.NewSceneDetailList.GetEnumerator();
				while (enumerator.MoveNext())
				{
					NewSceneDetailItem newSceneDetailItem = (NewSceneDetailItem)enumerator.Current;
					if (newSceneDetailItem.SceneID != LocalStorage.SceneId)
					{
						continue;
					}
					UISprite background = base.transform.Find("SceneTip/Background").gameObject.GetComponent<UISprite>();
					UILabel label = base.transform.Find("SceneTip/Background/Label").gameObject.GetComponent<UILabel>();
					label.useFloatSpacing = true;
					string text = string.Empty;
					// FieldType selects both the rule text and the background height; a FieldType
					// outside 0–4 leaves the text empty.
					switch (newSceneDetailItem.FieldType)
					{
					case 0u:
						text = ((!newSceneDetailItem.IsFiveCross) ? "主牌从2打到A，本场不炒底；我方牌型大，\n可出分牌（5、10、K）跑分，对手牌型大，尽量不出分牌" : "主牌从2打到A，本场不炒底，庄家扣底后大家可五主过河；\n我方牌型大，可出分牌（5、10、K）跑分，对手牌型大，尽量不出分牌");
						background.height = 134;
						break;
					case 1u:
					{
						// The default is a bare line break, and it is replaced by the five-cross
						// clause when IsFiveCross is set. The clause is inserted in the middle of
						// the sentence built below.
						text = "\n";
						if (newSceneDetailItem.IsFiveCross)
						{
							text = "炒底结束后，大家可以五主过\n河；";
						}
						text = ((newSceneDetailItem.LevelType == 0) ? ("主牌从2打到A，逐步向上打，庄家扣底后大家可炒底，" + text + "主牌炒底顺序 对大王 > 对小王 > 对黑桃 > 对红桃 > 对梅花 > 对方块") : ("起始主牌随机，逐步向上打，庄家扣底后大家可炒底，" + text + "主牌炒底顺序 对大王 > 对小王 > 对黑桃 > 对红桃 > 对梅花 > 对方块 > 单张"));
						background.height = 134;
						break;
					}
					case 2u:
						if (newSceneDetailItem.IsFiveCross)
						{
							text = "，炒底之后可以五主过河";
						}
						// This case uses the shorter 90-unit background and turns off float
						// spacing for its single-sentence text.
						background.height = 90;
						label.useFloatSpacing = false;
						text = ((!newSceneDetailItem.IsChaodiEnabled) ? ("在本场次对局中，主牌只打5、10、K，本场不炒底" + text) : ("在本场次对局中，主牌只打5、10、K，本场可炒底" + text));
						break;
					case 3u:
					{
						// LevelType 0–3 each select a starting rank and a target rank. Any other
						// value hides the whole tip and returns before the label is written.
						if (newSceneDetailItem.LevelType == 0)
						{
							text = "主牌从2打起，任意一方打过5才能中断游戏";
						}
						else if (newSceneDetailItem.LevelType == 1)
						{
							text = "主牌从5打起，任意一方打过8才能中断游戏";
						}
						else if (newSceneDetailItem.LevelType == 2)
						{
							text = "主牌从8打起，任意一方打过J才能中断游戏";
						}
						else if (newSceneDetailItem.LevelType == 3)
						{
							text = "主牌从J打起，任意一方打过A才能中断游戏";
						}
						else
						{
							sceneTip.gameObject.SetActive(false);
							return;
						}
						background.height = 134;
						string text2 = "。\n";
						if (newSceneDetailItem.IsFiveCross)
						{
							text2 = "，炒底之后可五主过\n河。";
						}
						text = ((!newSceneDetailItem.IsChaodiEnabled) ? (text + "，本场不炒底" + text2 + "欢乐豆不足导致的游戏结束没有惩罚，在此前退出会被罚豆补偿其他玩家") : (text + "，本场可炒底" + text2 + "欢乐豆不足导致的游戏结束没有惩罚，在此前退出会被罚豆补偿其他玩家"));
						break;
					}
					case 4u:
						text = "每局级牌固定打2，叫分最高为庄家，庄家先叫主后拿底牌，扣底后再指定朋家，游戏结束后，\n如庄家得分高于叫分，亦获胜；反之失败。如果庄家得分低于规定数值，则判庄家包场，朋家不输。";
						background.height = 134;
						break;
					}
					label.text = text;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Caches the start, trust, bottom-right and chat buttons and wires their handlers. The
	/// opponent and last-turn buttons start disabled and are enabled later by DrawOtherButtons.
	/// </summary>
	private void InitOtherButtons()
	{
		startButton = base.transform.Find("QuickGameButton").gameObject;
		
		UIEventListener.Get(startButton).onClick = delegate(GameObject a)
		{
			// Moves the button back to its local origin before starting; StartOrContinue(false)
			// does the work.
			startButton.transform.localPosition = Vector3.zero;
			StartOrContinue(false);
		};
		if (LocalStorage.IsInGame)
		{
			startButton.SetActive(false);
			Logger.Log("startButton set false");
		}
		cancelTrustSection = base.transform.Find("tuoguanPanel").gameObject;
		UIEventListener.Get(cancelTrustSection.transform.Find("tuoguanBtn").gameObject).onClick = delegate
		{
			psd.GameExecuteTrust(TrustState.TRUST_OFF);
		};
		// The cancel-trust panel starts visible only if trust is already on when the view
		// initialises.
		cancelTrustSection.SetActive(psd.IsTrust());
		base.transform.Find("xiabian/Button(AddDou)").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(ShowStoreFromAddDou));
		opponentCardButton = base.transform.Find("bottomRight/KanDiPaiButton").GetComponent<UIButton>();
		opponentCardButton.onClick.Add(new EventDelegate(delegate
		{
			OnOpponentButtonClicked(3);
		}));
		opponentCardButton.isEnabled = false;
		lastTurnButton = base.transform.Find("bottomRight/ShangLunButton").GetComponent<UIButton>();
		lastTurnButton.onClick.Add(new EventDelegate(OnLastTurnButtonClicked));
		lastTurnButton.isEnabled = false;
		chatButton = base.transform.Find("bottomRight/Chat Button").GetComponent<UIButton>();
		chatButton.isEnabled = !psd.isTstRoom;
	}

	/// <summary>
	/// Opens the shop window and then looks up the StoreNew it created, so that store messages come
	/// back to OnStoreMessage. The lookup depends on ShowWindow having created the object by this
	/// point.
	/// </summary>
	private void ShowStoreFromAddDou()
	{
		UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0);
		store = UnityEngine.Object.FindObjectOfType<StoreNew>();
		store.OnStoreMessage += OnStoreMessage;
	}

	/// <summary>
	/// Recomputes every button state from GameStatus on each call, so the buttons never depend on
	/// what an earlier call set.
	/// </summary>
	private void DrawOtherButtons()
	{
		if (psd.GameStatus != 0)
		{
			psd.ShowQuickGameButton(show: false);
			Logger.Log("------DrawOtherButtons------psd.GameStatus:" + psd.GameStatus + "--------startButton------------false");
		}
		if (psd.IsTrust())
		{
			Logger.Log("DrawOtherButtons   isTrust = TrustState.TRUST_ON");
		}
		cancelTrustSection.SetActive((psd.GameStatus == GAME_STATUS.GS_GIVE || psd.GameStatus == GAME_STATUS.GS_GIVE_CARD_SF) && psd.IsTrust());
		// The opponent-card button needs the giving phase and a non-zero first beneath card.
		opponentCardButton.isEnabled = ((psd.GameStatus == GAME_STATUS.GS_GIVE || psd.GameStatus == GAME_STATUS.GS_GIVE_CARD_SF) && psd.GetBeneathCards()[0] != 0);
		lastTurnButton.isEnabled = ((psd.GameStatus == GAME_STATUS.GS_GIVE || psd.GameStatus == GAME_STATUS.GS_GIVE_CARD_SF) && psd.HasPastOneTurn);
		// Chat is off from just after GS_NULL up to, but not including, GS_GIVE, and also during
		// cross, double and tst rooms.
		if ((psd.GameStatus > GAME_STATUS.GS_NULL && psd.GameStatus < GAME_STATUS.GS_GIVE) || psd.GameStatus == GAME_STATUS.GS_CROSS || psd.GameStatus == GAME_STATUS.GS_DOUBLE || psd.isTstRoom)
		{
			chatButton.isEnabled = false;
		}
		else
		{
			chatButton.isEnabled = true;
		}
		if (psd.GameStatus == GAME_STATUS.GS_GIVE || psd.GameStatus == GAME_STATUS.GS_DOUBLE)
		{
			// Uses the shorter of the two arrays so that a short MultipleNumList cannot index past
			// its end.
			int num = Mathf.Min(multipleTip1.Length, psd.MultipleNumList.Length);
			for (int i = 0; i < num; i++)
			{
				// Values 1, 2 and 4 map to the no-double, double and super-double sprites. Any
				// other value keeps whatever sprite was set before, and only resizes it.
				if (psd.MultipleNumList[i] == 1)
				{
					multipleTip1[i].GetComponent<UISprite>().spriteName = "tip1_bujiabei";
					playerMultipleState[i].SetActive(false);
				}
				else if (psd.MultipleNumList[i] == 2)
				{
					multipleTip1[i].GetComponent<UISprite>().spriteName = "tip1_jiabei";
					playerMultipleState[i].GetComponent<UISprite>().spriteName = "tip3_jiabei";
					playerMultipleState[i].SetActive(true);
				}
				else if (psd.MultipleNumList[i] == 4)
				{
					multipleTip1[i].GetComponent<UISprite>().spriteName = "tip1_chaojijiabei";
					playerMultipleState[i].GetComponent<UISprite>().spriteName = "tip3_chaojijiabei";
					playerMultipleState[i].SetActive(true);
				}
				multipleTip1[i].GetComponent<UISprite>().MakePixelPerfect();
				playerMultipleState[i].GetComponent<UISprite>().MakePixelPerfect();
			}
			if (psd.GameStatus == GAME_STATUS.GS_DOUBLE)
			{
				MultipleShow();
			}
		}
		else
		{
			// Outside the giving and double phases, every per-player multiple badge is hidden.
			for (int j = 0; j < playerMultipleState.Length; j++)
			{
				playerMultipleState[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Caches the multiple-detail popup and the score board labels. In the side arrays, index 0 is
	/// our side and index 1 is the other side, as DrawScoreBoard fills them. The board starts
	/// hidden until DrawScoreBoard shows it.
	/// </summary>
	private void InitScoreBoard()
	{
		multipleSection = base.transform.Find("bottomRight/beishu/Label");
		btn_MultipleDetail = base.transform.Find("bottomRight/beishu");
		tip_MultipleDetail = btn_MultipleDetail.Find("DetailTip");
		lab_PublicMultiple = btn_MultipleDetail.Find("DetailTip/Lab_PublicMultiple").GetComponent<UILabel>();
		lab_MineMultiple = btn_MultipleDetail.Find("DetailTip/Lab_MineMultiple").GetComponent<UILabel>();
		lab_RivalMultiple = btn_MultipleDetail.Find("DetailTip/Lab_RivalMultiple").GetComponent<UILabel>();
		lab_TotalMultiple = btn_MultipleDetail.Find("DetailTip/Lab_TotalMultiple").GetComponent<UILabel>();
		// Each click recomputes the popup from the current values before toggling it. Index 1 of
		// MultipleNumList feeds the mine label, and indices 0 and 2 feed the rival label.
		btn_MultipleDetail.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
		{
			lab_PublicMultiple.text = psd.publicMultiple + string.Empty;
			lab_MineMultiple.text = psd.MultipleNumList[1] + string.Empty;
			lab_RivalMultiple.text = "(" + psd.MultipleNumList[0] + "+" + psd.MultipleNumList[2] + ")/2";
			// Total = public × mine × average of the two rivals. For example, public 2, mine 2 and
			// rivals 1 and 4 give 2 × 2 × (1 + 4) / 2 = 10.
			float num = psd.publicMultiple * (float)psd.MultipleNumList[1] * (psd.MultipleNumList[0] + (float)psd.MultipleNumList[2]) / 2f;
			lab_TotalMultiple.text = num.ToString();
			if (tip_MultipleDetail.gameObject.activeSelf)
			{
				tip_MultipleDetail.gameObject.SetActive(false);
			}
			else
			{
				tip_MultipleDetail.gameObject.SetActive(true);
				// Opening the popup schedules it to close again after five seconds.
				StartCoroutine(AutoClosed(5f));
			}
		}));
		scoreBoard = base.transform.Find("topRight/DuiJuBox");
		sidesLabel = new UILabel[2]
		{
			scoreBoard.Find("Label_w").GetComponent<UILabel>(),
			scoreBoard.Find("Label_d").GetComponent<UILabel>()
		};
		sidesLevelLabel = new UILabel[2]
		{
			scoreBoard.Find("Label_wofang").GetComponent<UILabel>(),
			scoreBoard.Find("Label_duifang").GetComponent<UILabel>()
		};
		sidesMainSuitPattern = new UISprite[2]
		{
			scoreBoard.Find("Sprite_wofang").GetComponent<UISprite>(),
			scoreBoard.Find("Sprite_duifang").GetComponent<UISprite>()
		};
		scoreSection = scoreBoard.Find("Label_this_score");
		scoreBoard.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the multiple popup after the given delay, whatever its state is at that moment.
	/// </summary>
	private IEnumerator AutoClosed(float time)
	{
		yield return new WaitForSeconds(time);
		tip_MultipleDetail.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the board and saves the current score and multiple as the baseline. A later animated
	/// DrawScoreBoard compares against this baseline, so it does not replay changes that happened
	/// while the player was off the table.
	/// </summary>
	private void ResetScoreBoard()
	{
		scoreBoard.gameObject.SetActive(false);
		multipleSection.GetComponent<UILabel>().text = psd.MultipleNow.ToString();
		Logger.Log("[ResetScoreBoard] multipleSection.text=" + psd.MultipleNow);
		lastScore = psd.TotalScore;
		lastMultiple = psd.MultipleNow;
	}

	/// <summary>
	/// With shouldPlayScoreAndMultipleAnimation set, changes from the saved baseline are shown as
	/// floating labels that fly onto the board. Otherwise, the labels are written directly. Either
	/// way, the baseline is then updated to the current values.
	/// </summary>
	private void DrawScoreBoard(bool shouldPlayScoreAndMultipleAnimation = false)
	{
		if (!psd.OnTable)
		{
			ResetScoreBoard();
			return;
		}
		// Find-friend rooms use their own board, so this one is hidden and the method stops here.
		if (psd.IsFindFriendRoom)
		{
			findFriendDuiJuBox.SetActive(value: true);
			ClearDuiJuBoxSf();
			scoreBoard.gameObject.SetActive(value: false);
			return;
		}
		findFriendDuiJuBox.SetActive(value: false);
		scoreBoard.gameObject.SetActive(value: true);
		// During settlement, the popup labels are reset to 1 and the popup button is disabled.
		if (psd.GameStatus == GAME_STATUS.GS_SETTLE)
		{
			lab_TotalMultiple.text = 1 + string.Empty;
			lab_MineMultiple.text = 1 + string.Empty;
			lab_RivalMultiple.text = 1 + string.Empty;
			lab_TotalMultiple.text = 1 + string.Empty;
			tip_MultipleDetail.gameObject.SetActive(false);
			btn_MultipleDetail.GetComponent<UIButton>().enabled = false;
		}
		else
		{
			btn_MultipleDetail.GetComponent<UIButton>().enabled = true;
			lab_TotalMultiple.text = psd.MultipleNow.ToString();
			lab_MineMultiple.text = psd.MultipleNumList[1].ToString();
			lab_RivalMultiple.text = "(" + psd.MultipleNumList[0] + "+" + psd.MultipleNumList[2] + ")/2";
			float totalMultiple = psd.publicMultiple * (float)psd.MultipleNumList[1] * (psd.MultipleNumList[0] + (float)psd.MultipleNumList[2]) / 2f;
			lab_TotalMultiple.text = totalMultiple.ToString();
		}
		// The gradient highlights the labels of the banker's side. When whoIsBanker is None,
		// neither side is highlighted.
		bool bankerOnOurSide = LocalSeatHelper.IsOurSide(psd.whoIsBanker);
		bool[] array = new bool[2]
		{
			(psd.whoIsBanker != Relationship.None) ? bankerOnOurSide : false,
			psd.whoIsBanker != Relationship.None && !bankerOnOurSide
		};
		for (int i = 0; i < 2; i++)
		{
			sidesLabel[i].applyGradient = array[i];
			sidesLevelLabel[i].applyGradient = array[i];
		}
		if (shouldPlayScoreAndMultipleAnimation)
		{
			if (lastScore != psd.TotalScore)
			{
				ShowScoreChange(isResultScore: false, lastScore, psd.TotalScore);
			}
			Logger.Log("[DrawScoreBoard] lastMultiple={0},psd.MultipleNow={1}", lastMultiple, psd.MultipleNow);
			// A zero baseline is skipped, which also keeps the division below from dividing by
			// zero.
			if (lastMultiple != 0f && lastMultiple != (float)psd.MultipleNow)
			{
				Vector3 vector = new Vector3(0f, 121f, 0f);
				// During the cross phase, the floating label starts at -54 instead of 121 on the y
				// axis.
				if (psd.GameStatus == GAME_STATUS.GS_CROSS)
				{
					vector = new Vector3(0f, -54f, 0f);
				}
				// The ratio is printed whole when it has no fraction and with one decimal
				// otherwise. For example, 8/4 gives "×2" and 6/4 gives "×1.5".
				float ratio = (float)psd.MultipleNow / lastMultiple;
				string str = ((int)ratio != ratio) ? ratio.ToString("0.0") : ratio.ToString();
				ShowScoreOrMultipleChange(multipleSection, "×" + str, psd.MultipleNow + string.Empty, vector);
			}
		}
		else
		{
			Logger.Log(string.Concat("DrawScoreBoard() psd.GameStatus = ", psd.GameStatus, " psd.TotalScore = ", psd.TotalScore, " psd.ResultTotal = ", psd.ResultTotal));
			// In the null and settle phases, the board shows the larger of TotalScore and
			// ResultTotal.
			if (psd.GameStatus == GAME_STATUS.GS_NULL || psd.GameStatus == GAME_STATUS.GS_SETTLE || psd.GameStatus == GAME_STATUS.GS_SETTLE_SF)
			{
				scoreSection.GetComponent<UILabel>().text = ((psd.TotalScore >= psd.ResultTotal) ? psd.TotalScore.ToString() : psd.ResultTotal.ToString());
			}
			else
			{
				scoreSection.GetComponent<UILabel>().text = psd.TotalScore.ToString();
			}
			Logger.Log("multipleSection.text=" + psd.MultipleNow);
			multipleSection.GetComponent<UILabel>().text = psd.MultipleNow.ToString();
			multipleSection.Find("douzi_jia").gameObject.SetActive(value: true);
			Logger.Log("Level wofang={0}, duifang={1}, bankerTrumpNumber={2}, otherTrumpNumber={3}, whoIsBanker={4}", psd.OurLevel, psd.OtherLevel, psd.bankerTrumpNumber, psd.otherTrumpNumber, psd.whoIsBanker);
		}
		lastScore = psd.TotalScore;
		lastMultiple = psd.MultipleNow;
		sidesLevelLabel[0].text = NumberToCard(psd.OurLevel);
		sidesLevelLabel[1].text = NumberToCard(psd.OtherLevel);
		sidesMainSuitPattern[0].gameObject.SetActive(value: false);
		sidesMainSuitPattern[1].gameObject.SetActive(value: false);
		Logger.Log("[DrawScoreBoard] psd.GameStatus = " + psd.GameStatus);
		// The trump suit sprite goes on the banker's side only when m_OrderValue is not -1 and the
		// order phase has ended. Value 14 uses its own sprite; otherwise m_OrderShape must be a
		// valid index into spriteNameArray.
		if (psd.m_OrderValue != -1 && psd.GameStatus != GAME_STATUS.GS_ORDER)
		{
			string spriteName = ((psd.m_OrderValue == 14) ? "NT_rights" : spriteNameArray[psd.m_OrderShape]);
			int bankerSlot = (!bankerOnOurSide) ? 1 : 0;
			sidesMainSuitPattern[bankerSlot].gameObject.SetActive(value: true);
			sidesMainSuitPattern[bankerSlot].spriteName = spriteName;
		}
	}

	/// <summary>
	/// Shows the gain as a floating "+N" label. For example, from 20 to 35 shows "+15分", and the
	/// label ends at 35. The score sound plays only for in-game changes outside the last turn and
	/// when no po animation is due.
	/// </summary>
	private void ShowScoreChange(bool isResultScore, int from, int to)
	{
		int num = to - from;
		Vector3 pos = (!isResultScore) ? new Vector3(0f, 121f, 0f) : new Vector3(0f, 163f, 0f);
		if (num != 0)
		{
			ShowScoreOrMultipleChange(scoreSection, "+" + num + "分", to.ToString(), pos);
			if (!isResultScore && !psd.GetIsLastTurn() && !ShouldShowPoAnimation)
			{
				GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Score);
			}
		}
	}

	/// <summary>
	/// Spawns a floating label at pos and tweens it onto the target label. When the tween ends, the
	/// target's douzi_jia child is shown, the effect object is destroyed, and the target text
	/// changes half a second later. The target label must have a douzi_jia child.
	/// </summary>
	private void ShowScoreOrMultipleChange(Transform label, string str, string number, Vector3 pos)
	{
		Logger.Log("ShowScoreOrMultipleChange  begin");
		GameObject gameObject = NGUITools.AddChild(base.gameObject, GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/jiafen_Label"));
		gameObject.transform.localPosition = pos;
		gameObject.transform.localScale = Vector3.one;
		gameObject.GetComponent<TweenTransform>().to = label;
		gameObject.transform.Find("GameObject/jiafen_Label").GetComponent<UILabel>().text = str;
		TweenTransform component = gameObject.GetComponent<TweenTransform>();
		// EventDelegate.Set replaces any existing onFinished handlers on this fresh instance with
		// this single callback.
		EventDelegate.Set(component.onFinished, delegate
		{
			label.Find("douzi_jia").gameObject.SetActive(value: true);
			StartCoroutine(ChangeScoreOrMultiple(label, number));
			UnityEngine.Object.Destroy(gameObject);
			gameObject = null;
		});
		Logger.Log("ShowScoreOrMultipleChange  end");
	}

	private IEnumerator ChangeScoreOrMultiple(Transform label, string number)
	{
		yield return new WaitForSeconds(0.5f);
		label.GetComponent<UILabel>().text = number;
		Logger.Log("[ChangeScoreOrMultiple] multipleSection.text=" + number);
	}

	/// <summary>
	/// Creates one raised-hand marker per seat from the Continue prefab, all starting hidden.
	/// </summary>
	private void InitHands()
	{
		GameObject original = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Continue");
		hands = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			hands[i] = NGUITools.AddChild(base.gameObject, original);
		}
		ResetHands();
	}

	private void ResetHands()
	{
		Logger.Log("ResetHands");
		for (int i = 0; i < 4; i++)
		{
			hands[i].SetActive(value: false);
		}
		if (psd.isBreakthroughRoom)
		{
			DrawTips();
		}
	}

	/// <summary>
	/// Shows each marker straight from isHandUp, with no phase or exit checks. The seat 1 marker
	/// sits 180 units below that player's centre.
	/// </summary>
	public void ShowHandUp()
	{
		for (int i = 0; i < 4; i++)
		{
			hands[i].SetActive(psd.isHandUp[i]);
			Vector3 vector = (i != 1) ? new Vector3(0f, 0f, 0f) : new Vector3(0f, -180f, 0f);
			hands[i].transform.localPosition = vector + GetPlayerElementCenter(i);
		}
		if (psd.isBreakthroughRoom)
		{
			DrawTips();
		}
	}

	/// <summary>
	/// When the local player raises a hand in a match room, the match balance and any leftover
	/// match or speed-promotion roots are removed first.
	/// </summary>
	private void DrawHands()
	{
		Logger.Log("DrawHands");
		if (psd.isHandUp[1] && psd.isMatchRoom)
		{
			RemoveMatchBalance(true);
			GameObject gameObject = GameObject.Find("MakeAmatchRoot");
			if (gameObject != null)
			{
				UnityEngine.Object.Destroy(gameObject);
				gameObject = null;
			}
			GameObject gameObject2 = GameObject.Find("SpeedPromotionRoot");
			if (gameObject2 != null)
			{
				UnityEngine.Object.Destroy(gameObject2);
				gameObject2 = null;
			}
		}
		if (psd.IsFindFriendRoom)
		{
			startButton.gameObject.SetActive(!psd.isHandUp[1] && !psd.ClockActive);
			Logger.Log("DrawHands ---psd.isHandUp[1]:" + psd.isHandUp[1] + "---startButton:" + startButton.gameObject.activeSelf + ", psd.ClockActive:" + psd.ClockActive);
		}
		// Hands are shown only in the settle or null phase. In a lian da room, they are also
		// hidden while the player is on the table and the level has not been reached.
		if (psd.GameStatus != GAME_STATUS.GS_SETTLE && psd.GameStatus != 0)
		{
			ResetHands();
		}
		else if (InLianDaRoom() && psd.OnTable && !psd.IsReachLianDaLever)
		{
			ResetHands();
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				// A marker shows when its player is present and has raised a hand, and only while
				// seats 1 and 3 are both present.
				hands[i].SetActive(!psd.isUserExit[i] && psd.isHandUp[i] && !psd.isUserExit[1] && !psd.isUserExit[3]);
				Vector3 vector = (i != 1) ? new Vector3(0f, 0f, 0f) : new Vector3(0f, -180f, 0f);
				hands[i].transform.localPosition = vector + GetPlayerElementCenter(i);
			}
			// Tips are drawn when seats 1 and 3 are present and raised and seats 0 and 2 have both
			// left.
			if (psd.isHandUp[1] && psd.isHandUp[3] && !psd.isUserExit[1] && !psd.isUserExit[3] && psd.isUserExit[0] && psd.isUserExit[2])
			{
				DrawTips();
			}
		}
	}

	/// <summary>
	/// Caches the banker, friend and score icons under each Zhuang0–Zhuang3 child, along with the
	/// mask, ticket, clock and balance objects. It also starts a clock refresh that runs
	/// immediately and then every second.
	/// </summary>
	private void InitOtherElements()
	{
		bankerIconObjs = new GameObject[4];
		friendIconObjs = new GameObject[4];
		scoreIconObjs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			bankerIconObjs[i] = base.transform.Find("Zhuang" + i + "/zhuangjia").gameObject;
			friendIconObjs[i] = base.transform.Find("Zhuang" + i + "/pengjia").gameObject;
			scoreIconObjs[i] = base.transform.Find("Zhuang" + i + "/zhuangjiajiaofen").gameObject;
		}
		fullScreenMask = base.transform.Find("FullScreenMasker").gameObject;
		ticketSection = base.transform.Find("Sprite(Ticket)");
		timeLabel = base.transform.Find("topleft/Time/TimeLabel").GetComponent<UILabel>();
		InvokeRepeating("UpdateTimeDisplay", 0f, 1f);
		balanceMultipleSection = base.transform.Find("BeishuSprite");
		balanceMultipleLabel = balanceMultipleSection.Find("BeishuLabel").GetComponent<UILabel>();
		base.transform.Find("Background").GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBackgroundClicked));
	}

	private void InitTicketAndSceneInfo()
	{
		base.transform.Find("topleft/Time/SceneLabel").GetComponent<UILabel>().text = SceneInfo.GetSceneName();
		// The ticket panel appears only in normal rooms with a SceneId other than 0 and 9243, and
		// only for a configured scene whose IsNoShuffle flag is off.
		if (LocalStorage.SceneId != 0 && LocalStorage.SceneId != 9243 && psd.isNormalRoom)
		{
			NewSceneDetailItem scene = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetScene(LocalStorage.SceneId);
			if (scene != null && !scene.IsNoShuffle)
			{
				ticketSection.gameObject.SetActive(value: true);
				ticketSection.Find("Label(Ticket)").GetComponent<UILabel>().text = "对局门票：" + scene.Ticket + "豆";
				ticketSection.Find("Label(Max)").GetComponent<UILabel>().text = "输赢封顶：" + GetBeanString(scene.ResultMaxBean) + "豆";
			}
		}
	}

	private void DrawFullScreenMask()
	{
		// The full-screen mask covers the table only in the two get-beneath phases, and only when
		// ActiveLocalSeatId is 1.
		fullScreenMask.gameObject.SetActive(((psd.GameStatus == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH || psd.GameStatus == GAME_STATUS.GS_ORDER_GETBENEATH) && ActiveLocalSeatId == 1) ? true : false);
	}

	/// <summary>
	/// The ticket is hidden as soon as a game phase starts. Nothing here shows it again, so only
	/// InitTicketAndSceneInfo can reveal it.
	/// </summary>
	private void DrawTicket()
	{
		if (psd.GameStatus != 0)
		{
			ticketSection.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// In find-friend rooms, the banker gets both its icon and a score icon at the find-friend
	/// positions, from GS_ORDER_GETBENEATH onward or when isFindFriendOrderEnd is set. In other
	/// rooms, score icons are always hidden and only the banker icon is placed.
	/// </summary>
	public void DrawBankerIcon(int score = 0, bool isFindFriendOrderEnd = false)
	{
		Logger.Log("[DrawBankerIcon]");
		if (psd.IsFindFriendRoom)
		{
			for (int i = 0; i < 4; i++)
			{
				if (psd.OnTable && i == psd.whoIsBanker && (psd.GameStatus >= GAME_STATUS.GS_ORDER_GETBENEATH || isFindFriendOrderEnd))
				{
					bankerIconObjs[i].transform.localPosition = sfBankerIconPos[i];
					bankerIconObjs[i].SetActive(value: true);
					scoreIconObjs[i].transform.localPosition = sfScoreIconPos[i];
					scoreIconObjs[i].SetActive(value: true);
					string text = score + "分";
					// A score equal to m_nOrderScoreDouble takes priority over one equal to
					// m_nOrderScoreQuad. Any other score is shown as the number followed by "分".
					if (score == psd.m_nOrderScoreDouble)
					{
						text = "100爆";
					}
					else if (score == psd.m_nOrderScoreQuad)
					{
						text = "100钩";
					}
					scoreIconObjs[i].GetComponentInChildren<UILabel>().text = text;
				}
				else
				{
					bankerIconObjs[i].SetActive(value: false);
					scoreIconObjs[i].SetActive(value: false);
				}
			}
			return;
		}
		for (int j = 0; j < 4; j++)
		{
			scoreIconObjs[j].SetActive(value: false);
			if (psd.OnTable && j == psd.whoIsBanker)
			{
				bankerIconObjs[j].SetActive(value: true);
				bankerIconObjs[j].transform.localPosition = bankerIconPos[j];
			}
			else
			{
				bankerIconObjs[j].SetActive(value: false);
			}
		}
	}
}
