/*
 * Builds a horizontal carousel of banners from the configured banner items, adds one toggle dot
 * per banner, and slides the carousel with a TweenPosition. Awake reads the banner count from
 * config. Start creates the banners and dots, then schedules startAtuoPlay every 4.8 seconds.
 * Auto-play moves one slot at a time and bounces back at each end, while a dot click jumps
 * straight to its banner and restarts the timer. Each banner sits 332 units right of the previous
 * one, so showing banner i means tweening the content to x = -332 * i.
 */
using UnityEngine;
using ValviDor;
using ValviDor.PC;
using Config;

public class Bannermanager : MonoBehaviour
{
    /// <summary>
    /// Starting value only; Awake replaces it on every path before Start uses it.
    /// </summary>
    private int _bannerCount = 2;        //banner的默认个数
    private int _nowBannerIndex;        //当前banner的index
    /// <summary>
    /// Auto-play direction: true while stepping toward index 0, false while stepping toward the
    /// last banner.
    /// </summary>
    private bool _leftRun;
    /// <summary>
    /// One toggle per banner, indexed like the banners; filled by InitToggleDot.
    /// </summary>
    private UIToggle[] _listtoggle;

    private TweenPosition _bannerTweenPos;
    private CommonConfig _commonConfig;

    void Awake()
    {
        _commonConfig = GameManager.GetConfigManager().GetConfig<CommonConfig>();
        if (_commonConfig == null || _commonConfig.PCConfig == null || _commonConfig.PCConfig.BannerItems == null)
        {
            _bannerCount = 0;
            return;
        }
        // Banner and dot counts follow the configured items; if any config level is missing no
        // banners are created.
        _bannerCount = _commonConfig.PCConfig.BannerItems.Length;
    }

    // Use this for initialization
    void Start()
    {
        InitBannerTexture();
        InitToggleDot();
        if (_bannerTweenPos == null)
        {
            // Looked up only when no tween is assigned in the inspector; the content node must
            // exist and carry a TweenPosition.
            _bannerTweenPos = transform.Find("content").GetComponent<TweenPosition>();
        }
        transform.Find("ChangeButton").gameObject.SetActive(true);
        // The first advance happens 4.8 s after Start; OnClickBannerIndex cancels and reschedules
        // this same timer.
        InvokeRepeating("startAtuoPlay", 4.8f, 4.8f);                           //Invoke函数的使用方式
    }
    /// <summary>
    /// 初始化运营活动BANNER的贴图
    /// </summary>
    void InitBannerTexture()
    {
        GameObject m_bannerPrefab = transform.Find("BannerPrefab").gameObject;        // BannerPrefab
        Transform m_bannertrans = transform.Find("content");
        GameObject viceobj = null;
        string strJumpType = string.Empty;
        Link jumpUrl = new Link();
        for (int i = 0; i < _bannerCount; i++)
        {
            viceobj = Instantiate(m_bannerPrefab) as GameObject;
            viceobj.name = "banner" + i;
            viceobj.transform.SetParent(m_bannertrans);
            viceobj.transform.localScale = Vector3.one;
            // Banner i sits at x = i*332, so the third banner (i=2) is at 664 and is brought into
            // view by tweening the content to -664.
            viceobj.transform.localPosition = new Vector3(i * 332, 0, 0);

            ImageProvider.Instance.SetRemoteImage(viceobj.transform.GetComponent<UITexture>(), _commonConfig.PCConfig.BannerItems[i].textureUrl, false);

            // Parses the configured jump string into a Link, which is passed to the click listener
            // and comes back in OnBannerClick as param[0].
            JumpLinkController.AnalysisJumpDescribe(_commonConfig.PCConfig.BannerItems[i].jumpUrl, out strJumpType, out jumpUrl);

            UIBtnListener.Get(viceobj).SetClickListener(OnBannerClick, jumpUrl);
            viceobj.SetActive(true);
        }
    }
    /// <summary>
    /// 初始化atbannertoggle的数量
    /// </summary>
    void InitToggleDot()
    {
        GameObject DotPrefab = transform.Find("DotPrefab").gameObject;
        UIGrid _grid = transform.Find("ChangeButton/Grid").GetComponent<UIGrid>();
        GameObject viceobj = null;
        _listtoggle = new UIToggle[_bannerCount];
        for (int i = 0; i < _bannerCount; i++)
        {
            viceobj = Instantiate(DotPrefab) as GameObject;
            // The dot's name is its index; OnClickBannerIndex parses it back with int.Parse to
            // pick the banner.
            viceobj.name = i.ToString();
            viceobj.transform.SetParent(_grid.transform);
            viceobj.transform.localScale = Vector3.one;
            viceobj.SetActive(true);

            _listtoggle[i] = viceobj.transform.GetComponent<UIToggle>();
        }
        _grid.enabled = true;
        _grid.Reposition();
    }
    /// <summary>
    /// 点击banner选择的事件
    /// </summary>
    /// <param name="obj"></param>
    public void OnClickBannerIndex(GameObject obj)
    {
        // The name is the index set by InitToggleDot, so dot "2" gives index 2 and a target x of
        // -664.
        int index = int.Parse(obj.transform.name);
        if (index == _nowBannerIndex)
        {
            return;
        }
        // Stopping the timer keeps auto-play from firing during the jump; it restarts below with a
        // fresh 4.8 s delay.
        CancelInvoke("startAtuoPlay");
        _bannerTweenPos.onFinished.Clear();
        // Starting from the current position lets the jump begin where the content is, even if an
        // earlier tween has not finished.
        _bannerTweenPos.from.x = _bannerTweenPos.transform.localPosition.x;
        _bannerTweenPos.to.x = -332 * index;
        _bannerTweenPos.delay = 0;
        _bannerTweenPos.ResetToBeginning();
        _bannerTweenPos.PlayForward();
        _nowBannerIndex = index;
        InvokeRepeating("startAtuoPlay", 4.8f, 4.8f);                           //Invoke函数的使用方式
    }
    /// <summary>
    /// banner的自动轮换播放函数
    /// </summary>
    public void startAtuoPlay()
    {
        // With zero or one banner there is nowhere to move.
        if (_bannerCount <= 1)
        {
            return;
        }
        if (_leftRun)
        {
            // Past the left end: turn around and go to index 1, tweening from x = 0.
            if (_nowBannerIndex <= 0)
            {
                _nowBannerIndex = 1;
                _leftRun = false;
                _bannerTweenPos.from.x = 0;
                _bannerTweenPos.to.x = -332 * _nowBannerIndex;
                _bannerTweenPos.ResetToBeginning();
                _bannerTweenPos.PlayForward();
            }
            else
            {
                _nowBannerIndex--;
                _bannerTweenPos.from.x = _bannerTweenPos.transform.localPosition.x;
                _bannerTweenPos.to.x = -332 * _nowBannerIndex;
                _bannerTweenPos.ResetToBeginning();
                _bannerTweenPos.PlayForward();
            }
        }
        else
        {
            // At the right end: turn around and step to the second-to-last banner. With 3 banners
            // the indices run 0, 1, 2, 1, 0, 1 and so on.
            if (_nowBannerIndex >= _bannerCount - 1)
            {
                _leftRun = true;
                _nowBannerIndex = _bannerCount - 2;
                _bannerTweenPos.from.x = (_bannerCount - 1) * -332;
                _bannerTweenPos.to.x = -332 * _nowBannerIndex;
                _bannerTweenPos.ResetToBeginning();
                _bannerTweenPos.PlayForward();
            }
            else
            {
                _nowBannerIndex++;
                _bannerTweenPos.from.x = _bannerTweenPos.transform.localPosition.x;
                _bannerTweenPos.to.x = -332 * _nowBannerIndex;
                _bannerTweenPos.ResetToBeginning();
                _bannerTweenPos.PlayForward();
            }
        }
        SetUItoggle();
    }
    /// <summary>
    /// 设置自动换面板时候的圆点状态
    /// </summary>
    public void SetUItoggle()
    {
        // The bounds check skips the dot update when the index has no matching dot, for example
        // when no dots were created.
        if (_nowBannerIndex >= 0 && _listtoggle != null && _nowBannerIndex < _listtoggle.Length)
        {
            _listtoggle[_nowBannerIndex].Set(true);
        }
    }
    public void OnClickAcvity()
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Feedback, new object[] { false });
    }

    public void OnClickQQqun()
    {
        // Opens the group link URL held in the PC data of IOSPrivateConfig.
        Application.OpenURL(GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().PCdata.PC_QQGroupUrl.Value);
    }

    void OnBannerClick(GameObject obj, object[] param)
    {
        if (param != null && param.Length > 0)
        {
            // param[0] is the Link attached in InitBannerTexture.
            Link jumpUrl = param[0] as Link;
            JumpLinkController.OnJumpAction(jumpUrl, null);
        }
        else
        {
            Logger.Log("[OnBannerClick] param invalid.");
        }
    }
}
