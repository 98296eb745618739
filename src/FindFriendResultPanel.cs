/*
 * Shows the end-of-round result panel for a four-seat game with a banker and an optional friend
 * seat, filled from PlaySceneData and PlayerDataMgr. InitWindowOnAwake looks up every label and
 * tip object once and wires the buttons. ShowWindow registers the panel with
 * MainGameViewController and then calls ShowResult. ShowResult orders the seats with seat 1,
 * treated as the local player's seat, first, writes one row per seat and moves the banker and
 * friend markers onto the matching rows. The point-level detail button reads _bankerScore, which
 * only ShowResult sets, so it picks the right tip only after a result has been shown.
 */
using UnityEngine;
using EInstruct_Theme;
using System;
using ValviDor.Model;
using System.Collections.Generic;

public class FindFriendResultPanel : UIBaseWindow
{

    UnityEngine.GameObject _bankerObj;
    /// <summary>
    /// _friendBaseX keeps the friend marker's starting x, so the 26-unit left shift used when the
    /// banker is also the friend is always measured from it and does not build up across shows.
    /// </summary>
    UnityEngine.GameObject _friendObj;
    float _friendBaseX;

    UnityEngine.GameObject _btnDetail1;
    UnityEngine.GameObject _tipDetail1;

    UnityEngine.GameObject _btnDetail2;
    UnityEngine.GameObject _tipDetail2;
    UnityEngine.GameObject _tip2Detail2;

    protected UnityEngine.GameObject _jixuObj;
    UnityEngine.GameObject _tuichuObj;
    UnityEngine.GameObject _baoChangIcon;

    UnityEngine.GameObject _reportButton;

    /// <summary>
    /// Holds the local position of each result row, read once at awake. Only the y is used, to line
    /// the banker and friend markers up with a row.
    /// </summary>
    UnityEngine.Vector3[] itemPos = new UnityEngine.Vector3[maxPlayerNum];
    readonly UnityEngine.GameObject[] _poTips = new UnityEngine.GameObject[maxPlayerNum];

    readonly UnityEngine.GameObject[] _btnDetail = new UnityEngine.GameObject[maxPlayerNum];
    readonly UnityEngine.GameObject[] _tipDetail = new UnityEngine.GameObject[maxPlayerNum];

    readonly UILabel[] _nickLabels = new UILabel[maxPlayerNum];
    readonly UILabel[] _scoreToMoneyLabels = new UILabel[maxPlayerNum];
    readonly UILabel[] _doubleLabels = new UILabel[maxPlayerNum];
    readonly UILabel[] _scoreRationLabels = new UILabel[maxPlayerNum];
    readonly UILabel[] _donerChangeLabels = new UILabel[maxPlayerNum];

    readonly UILabel[] _detailNickLabels = new UILabel[maxPlayerNum];
    readonly UILabel[] _publicMultiple = new UILabel[maxPlayerNum];
    readonly UILabel[] _mineMultiple = new UILabel[maxPlayerNum];
    readonly UILabel[] _totalMultiple = new UILabel[maxPlayerNum];

    UILabel _scoreLabel;
    UILabel _scoreOrMoneyLabel;

    UILabel _labBankerPoint;
    UILabel _labNonBankerScore;

    UILabel _tip1ScoreRatio;
    UILabel _tip2ScoreRatio;
    UILabel _lastMultipleLabel;

    UILabel _shavenMultiple;

    /// <summary>
    /// Taken from nOrderScoreRatio in ShowResult and shared by every row as the base of its
    /// multiple.
    /// </summary>
    float _lastMultiple = 0;

    PlaySceneData _psd;

    MainGameViewController _mgc;

    /// <summary>
    /// The banker's m_nScore capped at 100. ShowResult sets it and the point-level detail handler
    /// reads it to choose which tip to open.
    /// </summary>
    int _bankerScore;

    /// <summary>
    /// Sizes every per-row array. Rows and seats are both indexed 0 to 3.
    /// </summary>
    const short maxPlayerNum = 4;

    /// <summary>
    /// Maps row index to item path, so row 0 is PlayerResultItem1 and row 1 is PlayerResultItem3.
    /// Row 0 gets the first seat in the sorted order and is the only item that carries the multiple
    /// and point-level detail buttons.
    /// </summary>
    private readonly string[] _resultItemsName = new string[] { "SfResultItem/PlayerResultItem1", "SfResultItem/PlayerResultItem3", "SfResultItem/PlayerResultItem0", "SfResultItem/PlayerResultItem2" };

    bool weWin;

    public FindFriendResultPanel() {}

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        _psd = PlaySceneData.Instance;
        _mgc = UIManager.GetInstance().uiroot.transform.GetComponent<MainGameViewController>();
        // weWin is read only here, so the window id, sound and share elements all use the result
        // as it stood at awake.
        weWin = _psd.IsWinner(1);
        windowID = weWin ? WindowID.WindowID_BalanceAccmount_FriendWin : WindowID.WindowID_BalanceAccmount_FriendLose;
        for(int i = 0; i < maxPlayerNum; i++)
        {
            _nickLabels[i] = base.transform.Find(string.Format("{0}/Lab_Name",_resultItemsName[i])).GetComponent<UILabel>();
            _scoreToMoneyLabels[i] = base.transform.Find(string.Format("{0}/Lab_Point",_resultItemsName[i])).GetComponent<UILabel>();
            _doubleLabels[i] = base.transform.Find(string.Format("{0}/Lab_MultipleNum",_resultItemsName[i])).GetComponent<UILabel>();
            _scoreRationLabels[i] = base.transform.Find(string.Format("{0}/Lab_PointLevel",_resultItemsName[i])).GetComponent<UILabel>();
            _donerChangeLabels[i] = base.transform.Find(string.Format("{0}/Lab_Dou",_resultItemsName[i])).GetComponent<UILabel>();

            _poTips[i] = base.transform.Find(string.Format("{0}/Tip", _resultItemsName[i])).gameObject;
            itemPos[i] = base.transform.Find(string.Format("{0}",_resultItemsName[i])).transform.localPosition;

            _btnDetail[i] = base.transform.Find(string.Format("{0}/Dou/Btn_Tip", _resultItemsName[i])).gameObject;
            _tipDetail[i] = base.transform.Find(string.Format("{0}/Dou/DetailTip2", _resultItemsName[i])).gameObject;
            // The row index is passed as the listener parameter and read back from param[0], so
            // each handler toggles only its own row's tip. An open tip shows the resultTip1 sprite
            // and a closed one shows resultTip0.
            UIBtnListener.Get(_btnDetail[i]).SetClickListener((go, param) =>
                {
                    int seatidx = (int)param[0];
                    _tipDetail[seatidx].SetActive(!_tipDetail[seatidx].activeSelf);
                    if (_tipDetail[seatidx].activeSelf)
                    {
                        _btnDetail[seatidx].GetComponent<UIButton>().normalSprite = "resultTip1";
                        _btnDetail[seatidx].GetComponent<UISprite>().spriteName = "resultTip1";
                    }
                    else
                    {
                        _btnDetail[seatidx].GetComponent<UIButton>().normalSprite = "resultTip0";
                        _btnDetail[seatidx].GetComponent<UISprite>().spriteName = "resultTip0";
                    }
                }, i);
        }

        _bankerObj = base.transform.Find("SfResultItem/Banker").gameObject;
        _friendObj = base.transform.Find("SfResultItem/Friend").gameObject;
        _friendBaseX = _friendObj.transform.localPosition.x;

        // These detail buttons and tips are looked up under row 0's item only.
        _btnDetail1 = base.transform.Find(string.Format("{0}/MultipleNum/Btn_MultipleDetail",_resultItemsName[0])).gameObject;
        _tipDetail1 = base.transform.Find(string.Format("{0}/MultipleNum/DetailTip0",_resultItemsName[0])).gameObject;

        _btnDetail2 = base.transform.Find(string.Format("{0}/PointLevel/Btn_PotinLevelDetail",_resultItemsName[0])).gameObject;
        _tipDetail2 = base.transform.Find(string.Format("{0}/PointLevel/DetailTip1", _resultItemsName[0])).gameObject;
        _tip2Detail2 = base.transform.Find(string.Format("{0}/PointLevel/DetailTip2", _resultItemsName[0])).gameObject;
        _tip1ScoreRatio = _tipDetail2.transform.Find("Label").GetComponent<UILabel>();
        _tip2ScoreRatio = _tip2Detail2.transform.Find("Lab_ScoreRatio").GetComponent<UILabel>();
        _labBankerPoint = _tip2Detail2.transform.Find("Lab_BankerPoint").GetComponent<UILabel>();
        _labNonBankerScore = _tip2Detail2.transform.Find("Lab_NonBankerScore").GetComponent<UILabel>();

        _lastMultipleLabel = _tipDetail1.transform.Find("titile/lastMultiple/num").GetComponent<UILabel>();
        _shavenMultiple = _tipDetail1.transform.Find("titile/shavenMultiple/num").GetComponent<UILabel>();
        for(int i = 0; i < maxPlayerNum; i++)
        {
            _detailNickLabels[i] = _tipDetail1.transform.Find(string.Format("item{0}/name",i + 1)).GetComponent<UILabel>();
            _publicMultiple[i] = _tipDetail1.transform.Find(string.Format("item{0}/Lab_PublicMultiple",i + 1)).GetComponent<UILabel>();
            _mineMultiple[i] = _tipDetail1.transform.Find(string.Format("item{0}/Lab_MineMultiple",i + 1)).GetComponent<UILabel>();
            _totalMultiple[i] = _tipDetail1.transform.Find(string.Format("item{0}/Lab_TotalMultiple",i + 1)).GetComponent<UILabel>();
        }

        _scoreLabel = base.transform.Find("tiaofuSprite/ScoreLabel").GetComponent<UILabel>();
        _scoreOrMoneyLabel = base.transform.Find("tiaofuSprite/money_scoreLabel").GetComponent<UILabel>();
        _baoChangIcon = base.transform.Find("tiaofuSprite/baoChangIcon").gameObject;

        // Toggles the multiple breakdown and always closes both point-level tips and resets their
        // button sprite, so at most one of the two detail areas is open.
        UIEventListener.Get(_btnDetail1).onClick = a =>
            {
                _tipDetail1.SetActive(!_tipDetail1.activeSelf);
            	_tipDetail2.SetActive(false);
                _tip2Detail2.SetActive (false);

                _btnDetail2.GetComponent<UISprite>().spriteName = "resultTip0";
                _btnDetail2.GetComponent<UIButton>().normalSprite = "resultTip0";
              
                if (_tipDetail1.activeSelf)
                {
                    _btnDetail1.GetComponent<UISprite>().spriteName = "resultTip1";
                    _btnDetail1.GetComponent<UIButton>().normalSprite = "resultTip1";
                }
                else
                {
                    _btnDetail1.GetComponent<UISprite>().spriteName = "resultTip0";
                    _btnDetail1.GetComponent<UIButton>().normalSprite = "resultTip0";
                }
            };
            
        // Opens the single-sentence tip (_tipDetail2) when the banker bid 100 and the non-banker
        // total is 0, or when the banker bid is under 100 and the two add to 100. For example, 80
        // plus 20 picks _tipDetail2, while 80 plus 30 picks the labelled breakdown in
        // _tip2Detail2. These conditions match the ones ShowResult uses to fill _tip1ScoreRatio.
        UIEventListener.Get(_btnDetail2).onClick = a =>
        {
            _tipDetail1.SetActive(false);
            _btnDetail1.GetComponent<UISprite>().spriteName = "resultTip0";
            _btnDetail1.GetComponent<UIButton>().normalSprite = "resultTip0";

            var detail = _tip2Detail2;
            if((_bankerScore == 100 && _psd.m_nNonBankerTotalScore == 0) ||
                (_bankerScore != 100 && (_bankerScore + _psd.m_nNonBankerTotalScore) == 100))
            {
                detail = _tipDetail2;
            }
            detail.SetActive(!detail.activeSelf);
            if (detail.activeSelf)
            {
                _btnDetail2.GetComponent<UISprite>().spriteName = "resultTip1";
                _btnDetail2.GetComponent<UIButton>().normalSprite = "resultTip1";
            }
            else
            {
                _btnDetail2.GetComponent<UISprite>().spriteName = "resultTip0";
                _btnDetail2.GetComponent<UIButton>().normalSprite = "resultTip0";
            }
        };
        
        _jixuObj = base.transform.Find("jixuBtn").gameObject;
        _tuichuObj = base.transform.Find("tuichuButton").gameObject;
        
        // The event is raised before the window hides, so listeners run while the panel is still
        // registered as shown.
        UIEventListener.Get(_tuichuObj).onClick = a =>
            {
                EventCenter.RaiseEvent(EventID.Event_CloseResultPanel);
                UIManager.GetInstance().HideWindow(windowID);
            };
            
        UIEventListener.Get(_jixuObj).onClick = a =>
            {
                EventCenter.RaiseEvent(EventID.Event_Continue);
                UIManager.GetInstance().HideWindow(windowID);
            };

        _reportButton = base.transform.FindChild("ReportButton").gameObject;

        UIEventListener.Get(_reportButton).onClick = a =>
            {
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_ReportPanle);
            };
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);

        // Registers the panel as the controller's balance panel before filling it.
        _mgc.gameBalancePanel = this;
        ShowResult();
    }

    private void ShowResult()
    {
        // Any exception is only logged, and the fields after the failing step keep the values from
        // the last show.
        try
        {
            TSoundType typ = weWin ? TSoundType.GameFriendWinEffect : TSoundType.GameFriendLoseEffect;
            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, typ);

            if (weWin)
            {
                _mgc.ShowShareElements();
            }
        
            _scoreLabel.text = _psd.m_sfResultData.nNonBankerScore.ToString();
            // The local seat's bean change gets an explicit sign with a space. For example, -300
            // gives "- 300", and 0 gives "+ 0".
            string strscore = _psd.m_DonerChange[1] < 0 ? "- " + System.Math.Abs(_psd.m_DonerChange[1]).ToString() : "+ " + _psd.m_DonerChange[1].ToString();
            _scoreOrMoneyLabel.text = strscore;
        
            // The icon is shown only when nBankerLoseDouble is above 0.
            _baoChangIcon.SetActive(_psd.m_sfResultData.nBankerLoseDouble > 0);
        
            PlayerDataVO[] players = PlayerDataMgr.Instance.M_PlayerData;
            _friendObj.SetActive(_psd.m_bFriendAppear);

            // Caps the bid at 100. For example, 120 is shown as 100, and the cap also feeds the
            // tip conditions below.
            _bankerScore = _psd.m_nScore > 100 ? 100 : _psd.m_nScore;
            // When neither condition holds, _tip1ScoreRatio keeps its earlier text. In that case
            // the point-level handler opens _tip2Detail2 instead.
            if(_bankerScore == 100 && _psd.m_nNonBankerTotalScore == 0)
            {
                _tip1ScoreRatio.text = string.Format("[805d3a]庄家叫[e43613]{0}[805d3a]分，闲家光头，得分基数[e43613] {1}", _bankerScore, _psd.m_sfResultData.nScoreRatio);
            }
            else if(_bankerScore != 100 && (_bankerScore + _psd.m_nNonBankerTotalScore) == 100)
            {
                _tip1ScoreRatio.text = string.Format("[805d3a]庄家叫[e43613]{0}[805d3a]分，闲家得[e43613]{1}[805d3a]分，得分基数[e43613] {2}", _bankerScore, _psd.m_nNonBankerTotalScore, _psd.m_sfResultData.nScoreRatio);
            }
            _tip2ScoreRatio.text = _psd.m_sfResultData.nScoreRatio.ToString();
            _labBankerPoint.text = _bankerScore.ToString();
            _labNonBankerScore.text = _psd.m_nNonBankerTotalScore.ToString();
            _lastMultiple = _psd.m_sfResultData.nOrderScoreRatio;
            _lastMultipleLabel.text = _lastMultiple.ToString();
            // The shared multiple factor stays 1 unless the non-banker side scored 0, in which
            // case it becomes nScoreZeroRatio.
            int shaven_multiple = 1;
            if(_psd.m_nNonBankerTotalScore == 0)
            {
                _shavenMultiple.text = "2";
                shaven_multiple = _psd.m_sfResultData.nScoreZeroRatio;
            }
            else
            {
                _shavenMultiple.text = "--";
            }

            // Builds the row order with seat 1 first, and each branch ends with break once it has
            // appended the remaining seats. With seat 1 as banker and no friend, the order is 1,
            // 0, 2, 3. With seat 1 as banker and friend seat 3, the loop passes seats 0 and 2
            // without adding them, then adds 3 followed by 0 and 2, giving 1, 3, 0, 2.
            List<int> sortedSeat = new List<int>();
            sortedSeat.Add(1);
            for(int i = 0; i < players.Length; i++)
            {
                if(i == 1)
                    continue;
                
                if(_psd.whoIsBanker == 1 && !_psd.m_bFriendAppear)
                {
                    sortedSeat.Add(i);
                }
                else if(_psd.whoIsBanker == 1 && _psd.m_bFriendAppear)
                {
                    if(_psd.whoIsBanker == _psd.GetLocalSeatFrom(_psd.m_nFriendSeatID))//庄家与好友
                    {
                        sortedSeat.Add(i);
                    }
                    else if(i == _psd.GetLocalSeatFrom(_psd.m_nFriendSeatID))//闲家与好友
                    {
                        sortedSeat.Add(i);
                        // Appends every seat other than the local one and the friend, in index
                        // order, after the friend.
                        for(int j = 0; j < maxPlayerNum; j++)
                        {
                            if(j != i && j != 1)
                            {
                                sortedSeat.Add(j);
                            }
                        }
                        break;
                    }
                }
                else if(_psd.whoIsBanker != 1 && !_psd.m_bFriendAppear)//暗队
                {
                    // The banker is not seat 1 and no friend has appeared. The other non-banker
                    // seats come next and the banker goes last, so banker 0 gives 1, 2, 3, 0.
                    for(int j = 0; j < maxPlayerNum; j++)
                    {
                        if(j != _psd.whoIsBanker && j != 1)
                        {
                            sortedSeat.Add(j);
                        }
                    }
                    sortedSeat.Add(_psd.whoIsBanker);
                    break;
                }
                else if(_psd.whoIsBanker != 1 && _psd.m_bFriendAppear)
                {
                    // The friend is seat 1, so the banker follows it directly and the two others
                    // follow in index order.
                    if(_psd.GetLocalSeatFrom(_psd.m_nFriendSeatID) == 1)//自己与好友
                    {
                        sortedSeat.Add(_psd.whoIsBanker);
                        for(int j = 0; j < maxPlayerNum; j++)
                        {
                            if(j != _psd.whoIsBanker && j != 1)
                            {
                                sortedSeat.Add(j);
                            }
                        }
                        break;
                    }
                    else if(_psd.whoIsBanker == _psd.GetLocalSeatFrom(_psd.m_nFriendSeatID))//庄家与好友
                    {
                        for(int j = 0; j < maxPlayerNum; j++)
                        {
                            if(j != _psd.whoIsBanker && j != 1)
                            {
                                sortedSeat.Add(j);
                            }
                        }
                        sortedSeat.Add(_psd.whoIsBanker);
                        break;
                    }
                    else if(_psd.GetLocalSeatFrom(_psd.m_nFriendSeatID) != 1 && _psd.whoIsBanker != 1)//以上都不是
                    {
                        // The loop skips past the banker and friend to the first other seat. For
                        // example, banker 0 and friend 2 give 1, 3, 0, 2.
                        if(i == _psd.whoIsBanker || i == _psd.GetLocalSeatFrom(_psd.m_nFriendSeatID))
                            continue;
                        sortedSeat.Add(i);
                        sortedSeat.Add(_psd.whoIsBanker);
                        sortedSeat.Add(_psd.GetLocalSeatFrom(_psd.m_nFriendSeatID));
                        break;
                    }
                }
            }

            // The count check stops short when fewer than four seats were collected, and the rows
            // past that count keep their old contents.
            for(int i = 0; i < maxPlayerNum && i < sortedSeat.Count; i++)
            {
                int idx = sortedSeat[i];
                // A seat above 3 is logged and drawn as seat 3 so the array reads stay in range.
                if(idx > 3)
                {
                    Logger.Log("[FindFriendResultPanel.ShowResult] index = {0}", idx);
                    idx = 3;
                }

                // The row multiple is the shared multiple times the seat's own LoseDoubleRatio.
                // For example, 3 times 2 times 2 gives 12, and the public column shows 6.
                float multiple = _lastMultiple * shaven_multiple * _psd.m_LoseDoubleRatio[idx];

                _nickLabels[i].text = players[idx].nickString;
                _scoreToMoneyLabels[i].text = _psd.m_sfResultData.iScoreToMoney.ToString();
                _doubleLabels[i].text = multiple.ToString();
                _scoreRationLabels[i].text = _psd.m_sfResultData.nScoreRatio.ToString();
                _donerChangeLabels[i].text = _psd.m_DonerChange[idx].ToString();
            
                _detailNickLabels[i].text = players[idx].nickString;
                _publicMultiple[i].text = (_lastMultiple * shaven_multiple).ToString();
                _mineMultiple[i].text = _psd.m_LoseDoubleRatio[idx].ToString();
                _totalMultiple[i].text = multiple.ToString();

                _poTips[i].SetActive(false);
                string strtip = string.Empty;
                // At the carry limit, the tip text is set only for a gain, and the _poTips marker
                // is shown only for a loss. A zero change shows neither.
                if(_psd.SettleReason[idx] == eFinalResultType.eCarryOverLimit)
                {
                    strtip = _psd.m_DonerChange[idx] <= 0 ? string.Empty : "达到携带豆子上限";
                    _poTips[i].SetActive(_psd.m_DonerChange[idx] < 0);
                }
                else if(_psd.SettleReason[idx] == eFinalResultType.eBankerTwo)
                {
                    // The text is chosen by the sign of the change. With no change there is no
                    // tip.
                    if(_psd.m_DonerChange[idx] != 0)
                    {
                        strtip = _psd.m_DonerChange[idx] <= 0 ? "达到本场输豆上限" : "达到本场赢豆上限";
                    }
                }

                if(_psd.whoIsBanker == idx)
                {
                    // Only the y follows the row, and the banker marker keeps its current x.
                    _bankerObj.transform.localPosition = new Vector3(_bankerObj.transform.localPosition.x, itemPos[i].y, 0);
                }

                if(_psd.GetLocalSeatFrom(_psd.m_nFriendSeatID) == idx)
                {
                    _friendObj.transform.localPosition = new Vector3(_friendBaseX, itemPos[i].y, 0);
                }

                // When the banker is also the friend, the friend marker moves 26 units left of its
                // base so it sits beside the banker marker on the same row.
                if(_psd.whoIsBanker == idx && _psd.whoIsBanker == _psd.GetLocalSeatFrom(_psd.m_nFriendSeatID))
                {
                    _friendObj.transform.localPosition = new Vector3(_friendBaseX - 26, itemPos[i].y, 0);
                }

                _btnDetail[i].SetActive(false);
                // A row with tip text shows its button and tip already open. Any other row hides
                // both.
                if(strtip.Equals(string.Empty))
                {
                    _btnDetail[i].SetActive(false);
                    _tipDetail[i].SetActive(false);
                }
                else
                {
                    _btnDetail[i].SetActive(true);
                    _tipDetail[i].SetActive(true);
                    _btnDetail[i].GetComponent<UISprite>().spriteName = "resultTip1";
                    _btnDetail[i].GetComponent<UIButton>().normalSprite = "resultTip1";
                    _tipDetail[i].GetComponentInChildren<UILabel>().text = strtip;
                }
            
                // The gradient is on only for rows whose bean change is above 0.
                _donerChangeLabels[i].applyGradient =
                    _scoreRationLabels[i].applyGradient =
                        _doubleLabels[i].applyGradient =
                            _scoreToMoneyLabels[i].applyGradient =
                                _nickLabels[i].applyGradient = _psd.m_DonerChange[idx] > 0 ? true : false;
            }
        
            SetBalanceContinueButtonEvent();

            // The report button starts hidden and is shown only through the coroutine when the
            // controller's check passes.
            _reportButton.SetActive(false);
            if(MainGameViewController.CheckShowReportButton())
            {
                StartCoroutine(MainGameViewController.WaitShowReport(_reportButton));
            }
        }
        catch(Exception e)
        {
            Logger.Log("[FindFriendResultPanel.ShowResult] Exception:" + e.Message);
        }
    }

    /// <summary>
    /// Only friend rooms are affected. When the last round is reached or the room end reason equals
    /// RecordTyp_Party, the continue button is hidden.
    /// </summary>
    public void SetBalanceContinueButtonEvent()
    {
        if (_psd.isFriendRoom)
        {
            if (LocalStorage.FriendRecordRankInfo.roundNum == LocalStorage.FriendRecordRankInfo.maxRound ||
                LocalStorage.FriendRecordRankInfo.roomEndReson == (int)EInstruct_Theme.FinalResultType.RecordTyp_Party)   //房间已解散
            {
                _jixuObj.SetActive(false); //留着退出按钮
            }
        }
    }
}
