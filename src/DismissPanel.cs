/*
 * Runs a four-seat vote to dismiss a room. The window shows each seat's avatar with a voting or
 * voted marker. It sends the local player's choice through the game message center and hides
 * itself when a countdown runs out. ShowWindow resets the markers, loads avatars and marks the
 * seat that started the vote as agreed. Later votes arrive through VoteResult into UpdateButtons,
 * which maps each server seat to a local seat, with index 1 as the local player.
 */
using UnityEngine;
public class DismissPanel : UIBaseWindow
{
	public Texture2D defaultTexture;
	private GameObject _btnSure;
	private GameObject _btnRefuse;
	private GameObject _agreadLabel;
	private UILabel _name;
	private UILabel _time;
	private UILabel _time2;
	/// <summary>
	/// Seconds left on the countdown; Update decrements it once per elapsed second and hides the
	/// window when it reaches zero.
	/// </summary>
	private short _allTime;
	/// <summary>
	/// Time since the last tick; it is reset to zero rather than reduced by one, so any time beyond
	/// a full second is dropped.
	/// </summary>
	private float _deltaTime;
	private readonly UITexture[] _headImages = new UITexture[4];
	private readonly GameObject[] _Voteds = new GameObject[4];
	private readonly GameObject[] _Votings = new GameObject[4];
	/// <summary>
	/// Per-seat vote flags indexed by local seat; a true entry shows the voted sprite and hides the
	/// voting label.
	/// </summary>
	private readonly bool[] _Agree = new bool[4];

	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		this.windowID =WindowID.WindowID_Dismiss ;
		_btnSure=transform.FindChild("bottom/surebtn").gameObject;
		_btnRefuse=transform.FindChild("bottom/refusebtn").gameObject;
		_agreadLabel=transform.Find("bottom/Label").gameObject;
		_time2=transform.Find("bottom/Label/time").GetComponent<UILabel>();
		_name=transform.Find("name").GetComponent<UILabel>();
		_time=transform.Find("bottom/surebtn/Label").GetComponent<UILabel>();
		for(int i=0;i<4;i++)
		{
			_headImages[i]=transform.Find(string.Format("headimage/head{0}/Texture",i+1)).GetComponent<UITexture>();
			_Voteds[i]=transform.Find(string.Format("headimage/head{0}/Sprite",i+1)).gameObject;
			_Voteds[i].SetActive(false);
			_Votings[i]=transform.Find(string.Format("headimage/head{0}/Label",i+1)).gameObject;
			_Votings[i].SetActive(true);
		}
		UIEventListener.Get(_btnSure).onClick=delegate(GameObject obj)
        {
            ValviDor.Model.PlaySceneData.Instance.gameMsgCenter.RequestVoteByFriendRoom(1);  
        };
        UIEventListener.Get(_btnRefuse).onClick=delegate(GameObject obj)
        {
            ValviDor.Model.PlaySceneData.Instance.gameMsgCenter.RequestVoteByFriendRoom(0);  
        };
        // Subscribed once on awake and removed in OnDestroy; each notification carries a server
        // seat id that UpdateButtons maps to a local seat.
        LocalStorage.VoteResult+=UpdateButtons;
	}
	public override void InitWindowData()
	{
		this.windowData.AniType = UIWindowAnimationType.TwScale;
	}
	 #region 函数
    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);
        _deltaTime=0;
        // data[0] must be a boxed short, because unboxing a boxed int throws. With no data the
        // countdown starts at 30, shows 29 after one second and closes the window after 30.
        _allTime=data.Length>0?(short)data[0]:(short)30;
        PlayerDataVO[] pds=PlayerDataMgr.Instance.M_PlayerData;
        for(int i=0;i<4;i++)
        {
            _Voteds[i].SetActive(false);
            _Votings[i].SetActive(true);
            // Seat 1 is skipped because its avatar is loaded below from the locally stored URL;
            // seats with account type 3 keep whatever texture they already had.
            if(i!=1 && pds[i].nAccountType != 3)
            {
                // An empty URL or the bare "/96" suffix uses the default texture instead of a
                // remote request.
                if( pds[i].avatarUrl == string.Empty || pds[i].avatarUrl =="/96")
                {
                    _headImages[i].mainTexture=this.defaultTexture;
                }
                else
                {
                    ImageProvider.Instance.SetRemoteImage(_headImages[i],pds[i].avatarUrl,false,false);
                }
            }
            _Agree[i]=false;
        }
        // The vote starter counts as agreed from the start; its server seat is mapped to a local
        // index before use.
        var agreeSeatid=PlayerDataMgr.Instance.GetLocalSeatFrom(ValviDor.Model.PlaySceneData.Instance.nEndGameSeatID);
        _Agree[agreeSeatid]=true;
        _name.text=pds[agreeSeatid].nickString;
        _Voteds[agreeSeatid].SetActive(true);
        _Votings[agreeSeatid].SetActive(false);
        ImageProvider.Instance.SetRemoteImage(_headImages[1],LocalStorage.AvatarUrl,false,false);
        // Passes the server seat id again, so UpdateButtons remaps it itself and refreshes all
        // markers and buttons together.
        UpdateButtons(ValviDor.Model.PlaySceneData.Instance.nEndGameSeatID);
    }
    /// <summary>
    /// 定时关闭窗口
    /// </summary>
    void Update()
    {
        _deltaTime += Time.deltaTime;
        if (_deltaTime >= 1 &&  _allTime>0)//根据实际时间 隔一秒，减一秒
        {
            _deltaTime = 0;
            _allTime--;
            if(_allTime<=0)
            {
                UIManager.GetInstance().HideWindow(this.windowID, null);
                return ;
            }
            _time.text=_allTime.ToString();
            _time2.text=_allTime.ToString();
        }
    }
    private void UpdateButtons(int agreeSeatid)
    {
        // Flags only accumulate here; a seat stays marked until ShowWindow resets the array.
        _Agree[PlayerDataMgr.Instance.GetLocalSeatFrom(agreeSeatid)]=true;
        for(int i=0;i<_Agree.Length;i++)
        {
            _Voteds[i].SetActive(_Agree[i]);
            _Votings[i].SetActive(!_Agree[i]);
        }
        // Once the local seat has agreed, the agreed label replaces both buttons, so neither can
        // be pressed again.
        _agreadLabel.SetActive(_Agree[1]);
        _btnSure.SetActive(!_Agree[1]);
        _btnRefuse.SetActive(!_Agree[1]);
    }
    private void OnDestroy()
    {
        // Detaches the handler added on awake, so later vote notifications no longer reach this
        // destroyed window.
        LocalStorage.VoteResult -=UpdateButtons;
    }
	#endregion
}
