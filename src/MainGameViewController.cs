/*
 * Builds and drives the card-area part of the main game view. InitCardObject looks up child
 * widgets under this object's transform and then calls InitCardEvent, which wires button clicks
 * and calls InitCardData to hide the controls, so all three run in a fixed chain. InitGuide reads
 * stored per-guide counters and loads at most one guide prefab. ReconnectCard stops running
 * coroutines, clears cached out-cards and pools, and redraws the hand, call bar, cross UI or
 * multiple panel from psd.GameStatus. ReconnectMainServer reacts to psd.MainsvrStatus: a
 * five-second delayed ShowReconnectPrompt sets hasShowReconnectPrompt, which later decides whether
 * the in-game success prompt appears, while ContinueReconnect asks the user and loops on each
 * failure until they leave.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections;
using Apollo;
using ValviDor.MainGame;
using ValviDor.Model;
using UnityEngine;
using Ver;
using System.Text;
using ZalnoMex;

#endregion

public partial class MainGameViewController : MonoBehaviour
{
    #region 变量

    private const int ScoreMaxLength = 7;
    private const byte LINENUMBER = 26; // 一种花色的牌有几张
    private const byte ROWNUMBER = 13;
    private const byte HEITAOINDEX = 0; // 花色为黑桃的牌所在的起始位置(数组中的索引)
    /// <summary>
    /// The suit blocks follow one another in steps of LINENUMBER: 26 * 1 = 26 here, then 52 and 78,
    /// and JOKERINDEX is 26 * 4 = 104, which is still within byte range.
    /// </summary>
    private const byte HEIHUAINDEX = LINENUMBER * 1; // 花色为梅花的牌所在的起始位置(数组中的索引)
    private const byte HONGTAOINDEX = LINENUMBER * 2; // 花色为红桃的牌所在的起始位置(数组中的索引)
    private const byte FANGPIANINDEX = LINENUMBER * 3; // 方片牌所在的起始位置(数组中的索引)
    private const byte JOKERINDEX = LINENUMBER * 4;
    private const int TipsMaxLength = 4;

    #region 公共变量

    public UpCard[] myCards;

    #endregion

    #region 私有变量

    private Transform m_transform;

    /// <summary>
    /// Fixed at eight slots; the find-friend variant sfBeneathCards further down holds six.
    /// </summary>
    private UpCard[] beneathCards = new UpCard[8];

    private GameObject myCardObj;
    private GameObject callOrderBar;
    private GameObject giveUpObj;
    private GameObject liangZhuObj;
    private GameObject chaoDiObj;
    private GameObject dingzhuObj;

    private UIButton outCardBtn;
    private UILabel outCardBtnLabel;

    private UIButton kouDiBtn;
    private UILabel kouDiBtnLabel;
    private GameObject kouDiPrompt;

    private UIButton[] callOrderBtn;
    private UILabel[] callOrderShapeNumBehind;
    private UILabel[] callOrderShapeNumBefore;

    private UILabel kouDiSelectingNum;
    private UILabel kouDiNum;
    private int cardMargin = 33;
    private PlayerDataMgr playerDataMgr;

    private GameObject _duiziUI;
    private GameObject _duiziLabel;
    private bool isGuide;

    #endregion

    #endregion

    private int lastFrameCount;
    private bool hasShowReconnectPrompt;

    private float delayDealCardTime = 0.4f;
    private IEnumerator InitMyCardsCoroutine;
    private int Id;
    private IEnumerator DelayShowBeneathCardCoroutine;
    private UIButton btnCross;
    private UIButton btnConfirmCross;
    private GameObject fiveCrossObj;
    private GameObject noCrossObj;
    private GameObject reelectCrossObj;
    private GameObject crossGuideObj;
    /// <summary>
    /// Four masker objects, matching the four-entry arrays kept for the players.
    /// </summary>
    private GameObject[] crossGuideMaskerObj = new GameObject[4];
    private UILabel crossTips;
    private int ReelectCrossIndex;
    private IEnumerator PartnerCrossAnimCoroutine;
    private IEnumerator EnemyCrossAnimCoroutine;
    private UIButton surperMultiple;
    private UIButton normalMultiple;
    private UIButton noMultiple;
    private UILabel normalMultipleLabel;
    private Transform libertyMultiple;
    private Transform btnsMultiple;
    private Transform tip1sMultiple;
    private Transform tip2sMultiple;
    private UILabel multipleCardNum;
    private GameObject multipleScreenTip;
    private GameObject numBg1;
    private GameObject numBg2;
    private GameObject[] multipleTip1 = new GameObject[4];
    private List<List<UpCard>> totalTuolajiList = new List<List<UpCard>>();
    private UpCard[] realGiveCards;
    /// <summary>
    /// Cards currently played, keyed by an int; ReconnectCard clears it so nothing cached from
    /// before a disconnect is shown again.
    /// </summary>
    private Dictionary<int, UpCard[]> currentOutCards = new Dictionary<int, UpCard[]>();
    private int left_right_MaxCardNum = 12;
    private int top_MaxCardNum = 6;
    private Vector3 myCardPos;
    /// <summary>
    /// Both arrays hold 25 entries, so any index used with them must stay within 0..24.
    /// </summary>
    private float[] cardXArray = new float[25];
    private float[] MarginArray = new float[25];
    private int myCardScreenL = 1180;
    /// <summary>
    /// Index i holds the Chinese numeral for i + 2. For example, index 0 is "二" (two), index 8 is
    /// "十" (ten) and the last index, 10, is "十二" (twelve).
    /// </summary>
    private readonly string[] num = { "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二" };
    private GameObject bigShowSprite;
    private bool IsTips;
    /// <summary>
    /// Both arrays have 14 entries and are filled in InitGuide from the PlayerPrefs keys
    /// "GuideTimesBool" + i and "GuideTimes" + i. InitGuide itself checks indices 9, 11, 12 and 13.
    /// </summary>
    private bool[] IsGuideTimes = new bool[14];
    private int[] GuideTimes = new int[14];
    private int BackgroundW;
    private GameObject o_gamingTips;
    private GameObject o_killTips;
    private GameObject bubble_tip;
    private int selectKindStartIndex = -1;
    private int selectKindEndIndex = -1;
    private int selectKindCount;
    private int index_touch_start;
    private int index_touch_end;
    private bool isExpandAnimation;
    private SJPoolManager sjPoolManager;
    private List<GameObject> chaodilist = new List<GameObject>();

    /// <summary>
    /// Four offsets indexed 0..3. Entries 1 and 3 shift x by cardWidth + 22 and -cardWidth + 22.
    /// Entries 0 and 2 only drop y by 20.
    /// </summary>
    private readonly Vector3[] killOffsets =
    {
        new Vector3(0f, -20f, 0f),
        new Vector3(OutCardGameObject.cardWidth + 22, -20f, 0f),
        new Vector3(0f, -20f, 0f),
        new Vector3(-OutCardGameObject.cardWidth + 22, -20f, 0f)
    };

    /// <summary>
    /// Same as killOffsets except entry 3, which shifts x by -cardWidth - 11 instead of -cardWidth
    /// + 22.
    /// </summary>
    private readonly Vector3[] shuaiPaiOffsets =
    {
        new Vector3(0f, -20f, 0f),
        new Vector3(OutCardGameObject.cardWidth + 22, -20f, 0f),
        new Vector3(0f, -20f, 0f),
        new Vector3(-OutCardGameObject.cardWidth - 11, -20f, 0f)
    };

    private GameObject findFriendJiaoFenGroup;
    private UILabel[] scoreTextDisable;
    private UILabel[] scoreTextEnable;
    private GameObject[] scoreBtns;
    private UILabel[] scoreTips;
    private GameObject[] bujiaoTips;
    private GameObject buJiaoBtn;
    private GameObject findFriendDuiJuBox;
    private UILabel findFriendScoreValue;
    private GameObject orderShape;
    private GameObject friendCard;
    private GameObject findFriendDingZhuGroup;
    private UIButton[] dingzhuBtns;
    private UILabel[] dingzhuShapeNumBehind;
    private UILabel[] dingzhuShapeNumBefore;
    private SetFriendPanel setFriendUI;
    private GameObject friendPaiObj;
    private UILabel screenTipSf;
    private GameObject sCardEffObj;
    private UpCard[] sfBeneathCards = new UpCard[6];
    private PlaySceneData psd;
    private bool isShowBeneathCards;
    private bool isShowLastCards;
    private bool playedThrowCardFailedAnimation;
    private DataLayerMessage _messageType;
    private bool isShowFatiguePrompt;
    private string strFatiguePrompt = string.Empty;
    private bool isInterrupt;
    private UIToggle scrollMenu;
    private Transform scrollMenuGroup;
    private UIButton trustButton;
    private UIButton changeTableButton;
    private GameObject dismissObject;
    private UIButton dismissBtn;
    private UIButton remeberCardUIButton;
    private UIWidget backgroundWidget;
    private UIButton colorButton;
    private UISprite colorButtonSpriteSeclet;
    private UISprite colorButtonSpriteNotSeclet;
    private UIButton seatButton;
    private UISprite seatButtonSpriteSeclet;
    private UISprite seatButtonSpriteNotSeclet;
    private GameObject colorBackgroundSprite;
    private GameObject seatBackgroundSprite;
    private UIButton closeButton;
    private byte[] remberCardBase;
    private byte[][] giveCardBase;
    private GameObject[] colorCardObject;
    private GameObject[][] seatCardObject;
    private byte[] seatCardCompareBase;
    private byte[][] seatCardFlag;
    private bool ifRemeberCardVaild;
    private StoreNew store;
    /// <summary>
    /// Five sprite names; a lookup index must stay within 0..4.
    /// </summary>
    private readonly string[] spriteNameArray = { "NT_right", "heitao_right", "hongtao_right", "meihua_right", "fangkuai_right" };
    private bool giveCardFaild = true;
    private GameObject cancelTrustSection;
    private UIButton opponentCardButton;
    private UIButton lastTurnButton;
    private UIButton chatButton;
    private GameObject startButton;
    private Transform scoreBoard;
    private UILabel[] sidesLabel;
    private UILabel[] sidesLevelLabel;
    private UISprite[] sidesMainSuitPattern;
    private Transform scoreSection;
    private Transform multipleSection;
    private Transform btn_MultipleDetail;
    private Transform tip_MultipleDetail;
    private UILabel lab_PublicMultiple;
    private UILabel lab_MineMultiple;
    private UILabel lab_RivalMultiple;
    private UILabel lab_TotalMultiple;
    private float lastMultiple;
    private int lastScore;
    public GameObject[] hands;
    public GameObject[] bankerIconObjs;
    public GameObject[] friendIconObjs;
    public GameObject[] scoreIconObjs;

    private readonly Vector3[] bankerIconPos =
    {
        new Vector3(105f, 262f, 0f),
        new Vector3(115f, 262f, 0f),
        new Vector3(120f, 262f, 0f),
        new Vector3(105f, 262f, 0f)
    };

    /// <summary>
    /// Differs from bankerIconPos only in entries 0 and 3, where x is 15 instead of 105.
    /// </summary>
    private readonly Vector3[] sfBankerIconPos =
    {
        new Vector3(15f, 262f, 0f),
        new Vector3(115f, 262f, 0f),
        new Vector3(120f, 262f, 0f),
        new Vector3(15f, 262f, 0f)
    };

    private readonly Vector3[] sfScoreIconPos =
    {
        new Vector3(-42f, 0f, 0f),
        new Vector3(50f, 0f, 0f),
        new Vector3(62f, 0f, 0f),
        new Vector3(-42f, 0f, 0f)
    };

    private GameObject fullScreenMask;
    public Transform ticketSection;
    private UILabel timeLabel;
    private Transform balanceMultipleSection;
    private UILabel balanceMultipleLabel;
    private int lastApnState;
    private int lastNetworkStrength;
    private UIButton networkSign;
    private ulong lastnetworkDelayTime = 1ul;
    private string networkSpriteName = "wifi";
    public Texture2D guestTexture;
    public Texture2D defaultTexture;
    public Transform[] personalInfoRoots;
    /// <summary>
    /// These public per-player arrays are preallocated with four slots each, one per seat index
    /// 0..3.
    /// </summary>
    public UILabel[] nickNames = new UILabel[4];
    public UILabel[] beans = new UILabel[4];
    public UIButton[] avatarButtons = new UIButton[4];
    public UITexture[] avatars = new UITexture[4];
    public GameObject[] playerMultipleState = new GameObject[4];
    public UILabel[] score = new UILabel[4];
    private Transform clockSection;
    private Transform clock;
    private TweenRotation _clockRotation;
    private Animator _clockAni;
    private UILabel clockNumberLabel;
    private float lastClockNumber;

    private readonly Vector3[] clockOnDeskOffset =
    {
        new Vector3(-25f, -60f, 0f),
        new Vector3(0f, -60f, 0f),
        new Vector3(25f, -60f, 0f),
        new Vector3(65f, -60f, 0f)
    };

    private Transform tipSection;
    private UISprite tipDotLabel;
    private UILabel tipTimerNumberLabel;
    private Transform tipTimerUnitLabel;
    private int dots;
    private float lastTipNumber;
    private TipsType tipsType;
    public bool hasShowShareOnce;
    public UIBaseWindow gameBalancePanel;

    private readonly Vector3[] balanceBankerIconPosition =
    {
        new Vector3(432f, -33f, 0f),
        new Vector3(-4f, -33f, 0f),
        new Vector3(432f, -74f, 0f),
        new Vector3(-4f, -74f, 0f)
    };

    private readonly Vector3[] balanceBankerIconPosition2 =
    {
        new Vector3(-248f, 63f, 0f),
        new Vector3(-248f, 160f, 0f),
        new Vector3(-248f, 23f, 0f),
        new Vector3(-248f, 120f, 0f)
    };

    private readonly Vector3[] balanceScoreAnimationOffset =
    {
        new Vector3(-170f, 0f, 0f),
        new Vector3(-54f, -180f, 0f),
        new Vector3(14f, 0f, 0f),
        new Vector3(-81f, 0f, 0f)
    };

    private GameObject[] m_players = new GameObject[4];
    private int whoisbanker;
    private GameObject UTips;
    private GameObject cloudVoice;
    private GameObject micBtn;
    private GameObject micicon;
    private UISprite spriteFilled;
    private UISprite soundVolume;
    private float speakTime;
    private bool timeOver;
    private int maxMessageLength;

    /// <summary>
    /// Caches this object's transform and every widget the card UI needs, found by hierarchy path.
    /// A path that no longer matches the prefab makes FindChild return null, and the following
    /// .gameObject or GetComponent call then throws, so renaming children requires updating these
    /// strings.
    /// </summary>
    private void InitCardObject()
    {
        // Cached first because every lookup below goes through m_transform.
        m_transform = transform;
        myCardObj = m_transform.FindChild("MainGameController/MyCard").gameObject;
        // Records the hand container's starting local position before anything moves it.
        myCardPos = myCardObj.transform.localPosition;

        sjPoolManager = ValviDor.MainGame.SJPoolManager.Instance;

        playerDataMgr = PlayerDataMgr.Instance;

        kouDiSelectingNum = m_transform.FindChild("Label(KOUDIPAITEXT)").GetComponent<UILabel>();

        kouDiNum = m_transform.FindChild("Label(KOUDIPAITEXT)/Label8").GetComponent<UILabel>();

        kouDiPrompt = m_transform.FindChild("Label(KOUDIPAITEXT)/LabelScore").gameObject;

        // 出牌按钮
        outCardBtn = m_transform.FindChild("PlayCardBtn").GetComponent<UIButton>();
        outCardBtnLabel = outCardBtn.transform.FindChild("Label").GetComponent<UILabel>();

        kouDiBtn = m_transform.FindChild("KoudiBtn").GetComponent<UIButton>();
        kouDiBtnLabel = kouDiBtn.transform.FindChild("Label").GetComponent<UILabel>();
        // 抢主栏
        callOrderBar = m_transform.FindChild("QiangZhuGroup").gameObject;
        // The bar is switched on before GetComponentsInChildren, because that call skips inactive
        // objects and would return no buttons from a hidden bar. InitCardData hides it again
        // afterwards.
        callOrderBar.SetActive(true);
        callOrderBtn = callOrderBar.GetComponentsInChildren<UIButton>();
        callOrderShapeNumBehind = callOrderBar.transform.Find("shapeNum").GetComponentsInChildren<UILabel>();

        callOrderShapeNumBefore = new UILabel[4];
        // Assumes at least four call buttons were found; fewer would throw
        // IndexOutOfRangeException here. Each button's own "Label" child becomes the matching
        // callOrderShapeNumBefore entry.
        for (int i = 0; i < 4; i++)
        {
            callOrderShapeNumBefore[i] = callOrderBtn[i].transform.Find("Label").GetComponent<UILabel>();
        }

        liangZhuObj = m_transform.FindChild("QiangZhuGroup/liangzhu").gameObject;
        chaoDiObj = m_transform.FindChild("QiangZhuGroup/chaodi").gameObject;
        giveUpObj = m_transform.FindChild("chaodi/btnGiveUp").gameObject;

        bigShowSprite = m_transform.FindChild("bigShowSprite").gameObject;

        _duiziUI = m_transform.FindChild("DuiziLabel/DuiziUI").gameObject;
        _duiziLabel = m_transform.FindChild("DuiziLabel").gameObject;

#region 符牛解牌事件机制

        // Must stay after the lookups above, since InitCardEvent subscribes to outCardBtn,
        // kouDiBtn, callOrderBtn and giveUpObj and dereferences them immediately.
        InitCardEvent();

#endregion
    }

    /// <summary>
    /// Adds one click delegate per control and then resets visibility through InitCardData. Calling
    /// this twice would add a second delegate to each onClick list, so each click would fire twice.
    /// </summary>
    private void InitCardEvent()
    {
        outCardBtn.onClick.Add(new EventDelegate(delegate
        {
            ClickOutCard();
        }));

        kouDiBtn.onClick.Add(new EventDelegate(delegate
        {
            ClickKouDi(false);
        }));

        for (int index = 0; index < callOrderBtn.Length; index++)
        {
            // The copy is required. A C# for-loop variable is shared by every closure created in
            // the loop, so without indexCall every button would send the loop's final value
            // (callOrderBtn.Length) instead of its own position.
            var indexCall = index;
            callOrderBtn[index].onClick.Add(new EventDelegate(delegate
            {
                // Sends the button's zero-based position and the local player's seat. psd is read
                // when the click happens, so it only has to be assigned before the first click,
                // not before wiring.
                psd.GameExecuteOrder(indexCall, PlayerDataMgr.Instance.PlayerMe.seatId);
            }));
        }

        giveUpObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            ClickGiveUpChaoDi();
        }));

        InitCardData();
    }

    /// <summary>
    /// Hides the play, bury and call controls and each call button. ReconnectCard also calls it to
    /// return the UI to this baseline before redrawing.
    /// </summary>
    private void InitCardData()
    {
        outCardBtn.gameObject.SetActive(false);
        kouDiBtn.gameObject.SetActive(false);
        kouDiSelectingNum.gameObject.SetActive(false);

        callOrderBar.SetActive(false);
        giveUpObj.SetActive(false);
        for (int i = 0; i < callOrderBtn.Length; i++)
        {
            callOrderBtn[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Decides which one-time guide prefab to show, if any. Cross_Guide is picked first, then
    /// Pic_Guide and FindFriend_Guide only while no path is chosen, and NoShuffle_Guide overwrites
    /// whatever was chosen. For example, in a scene that is both five-cross and no-shuffle with
    /// neither guide seen, both SetGuideTimes(11) and SetGuideTimes(13) run but only
    /// NoShuffle_Guide is loaded.
    /// </summary>
    private void InitGuide()
    {
        BackgroundW = m_transform.FindChild("Background").GetComponent<UITexture>().width;

        for (int i = 0; i < GuideTimes.Length; i++)
        {
            GuideTimes[i] = PlayerPrefsHelper.GetInt("GuideTimes" + i, 0);
            // A missing key defaults to 1, so a flag reads true unless 0 was explicitly stored.
            IsGuideTimes[i] = PlayerPrefsHelper.GetInt("GuideTimesBool" + i, 1) == 0 ? false : true;
        }

        // The key is prefixed with LocalStorage.Uin, so each account has its own flag; a missing
        // key yields true.
        isGuide = PlayerPrefsHelper.GetInt(LocalStorage.Uin + "isGuide", 1) == 1 ? true : false;

        // No guide at all is considered while LocalStorage.IsInGame or IsQuickGame is set.
        if (!LocalStorage.IsInGame && !LocalStorage.IsQuickGame)
        {
            string uiPath = String.Empty;
            // A counter below 1 means this guide has not been counted yet. A null scene config
            // skips it silently.
            if (GuideTimes[11] < 1)
            {
                var sinfo = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetScene(LocalStorage.SceneId);
                if (sinfo != null)
                {
                    var isHalfJail = sinfo.IsFiveCross;
                    if(isHalfJail)
                    {
                        SetGuideTimes(11);
                        uiPath = "Prefabs/Game/Cross_Guide";
                    }
                }
            }
            // 判断只有大厅第二层才进行引导弹出(引导方面要求都要消息碎片，但是鉴于不是所有界面都有消息碎片，所以这里使用具体场景判断一次)
            if (GuideTimes[9] < 1 && SceneIsTip() && LocalStorage.SceneId != 10243)
            {
                SetGuideTimes(9);
                // Only fills the path if the cross guide above did not already claim it.
                if (uiPath == string.Empty)
                {
                    uiPath = "Prefabs/Game/Pic_Guide";
                }
            }
            // 找朋友独有的引导流程
            if (GuideTimes[12] < 1 && psd.IsFindFriendRoom)
            {
                SetGuideTimes(12);
                if (uiPath == string.Empty)
                {
                    uiPath = "Prefabs/Game/FindFriend_Guide";
                }
            }

            // Unlike the earlier checks, this one assigns uiPath without testing for an existing
            // choice, so it takes priority over all the others.
            if (GuideTimes[13] < 1)
            {
                var sinfo = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetScene(LocalStorage.SceneId);
                if (sinfo != null)
                {
                    var isSupport = sinfo.IsNoShuffle;
                    if (isSupport)
                    {
                        SetGuideTimes(13);
                        uiPath = "Prefabs/Game/NoShuffle_Guide";
                    }
                }
            }

            if (uiPath != String.Empty)
            {
                // Loads the chosen prefab and instantiates it as a child of this object through
                // NGUITools.AddChild.
                GameObject obj = (GameObject)GameManager.GetResManager().LoadResource(uiPath);
                NGUITools.AddChild(gameObject, obj);
            }
        }
    }

    /// <summary>
    /// Rebuilds the card UI from psd after a reconnect. The first half tears down whatever is
    /// running; the second half redraws according to GameStatus.
    /// </summary>
    private void ReconnectCard()
    {
        // Cancels a pending delayed OnGameStart so it cannot fire on top of the restored state.
        if (IsInvoking("OnGameStart"))
        {
            CancelInvoke("OnGameStart");
        }

        InitCardData();

        // 出牌缓存情况
        currentOutCards.Clear();

        // Hides the large centre sprite and the pair UI, and empties both card pools, so the
        // redraw starts from nothing.
        SetBigSpriteVisible(false);

        DuiziUIShow(false);
        sjPoolManager.ClearOutCardPool();
        sjPoolManager.ClearSCardPool();

        // Remembered-card data is rebuilt only when the server sent relay info.
        if (psd.m_RelayInfo!= null)
        {
            ReconnectRemeberCard(psd.m_RelayInfo);
        }

        // 发送底牌
        if (DelayShowBeneathCardCoroutine != null)
        {
            StopCoroutine(DelayShowBeneathCardCoroutine);
        }

        // 重连找回信息时 检测有人飞叉
        if (PartnerCrossAnimCoroutine != null)
        {
            StopCoroutine(PartnerCrossAnimCoroutine);
        }

        if (EnemyCrossAnimCoroutine != null)
        {
            StopCoroutine(EnemyCrossAnimCoroutine);
        }

        if (InitMyCardsCoroutine != null)
        {
            StopCoroutine(InitMyCardsCoroutine);
        }

        // 判断是否该进来时断线重连进来的
        if (psd.GameStatus == GAME_STATUS.GS_CROSS)
        {
            // 五张以上断线重连强制飞叉
            if (psd.CrossSkipReason != (short)CROSS_SKIP_REASON.NONE)
            {
                // 显示主界面断线重连飞牌后的UI提示
                ShowCrossTips();
                return;
            }

            InitCrossUI();
            DrawClock(false);
            DrawTips();
            DrawScoreBoard(true);
            // A value of -1 skips the per-seat update. Otherwise the crossing seat and the next
            // one are updated, wrapping with % 4, so seat 3 is followed by seat 0.
            if (psd.WhoIsCross != -1)
            {
                UpdateCrossUIAndCards(psd.WhoIsCross, true);
                UpdateCrossUIAndCards((psd.WhoIsCross + 1) % 4, true);
            }
        }
        else
        {
            // 更新飞叉UI
            UpdateCrossUIAndCards(1, false);

            // Beneath-card states redraw through the delayed coroutine, kept in its field so a
            // later reconnect can stop it; every other state shows the order card immediately.
            if (psd.GameStatus == GAME_STATUS.GS_ORDER_GETBENEATH ||
                psd.GameStatus == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
            {
                DelayShowBeneathCardCoroutine = DelayShowBeneathCard();
                StartCoroutine(DelayShowBeneathCardCoroutine);
            }
            else
            {
                ShowOrderCard();
            }

            // 优先检查是否进入反底牌的状态，若进入的话也是没有下面的一系列操作的
            if ((psd.GameStatus == GAME_STATUS.GS_ANTIBENEATH) && ActiveLocalSeatId == 1)
            {
                // 当前抢主的玩家的UI
                callOrderBar.SetActive(true);
                SetCallTpyeUI();
                // 显示放弃反底牌按钮
                giveUpObj.SetActive(true);

                PrepareFandiTip();
            }

            ShowOutCardBar(false);

            // During GS_ORDER the hand is dealt again through InitMyCards, using the remaining
            // time the server reported. Every other state draws the hand at once with
            // GiveCard(true).
            if (psd.GameStatus == GAME_STATUS.GS_ORDER)
            {
                callOrderBar.SetActive(true);

                InitMyCardsCoroutine = InitMyCards(psd.reconnectTimeLeft);
                StartCoroutine(InitMyCardsCoroutine);
            }
            else
            {
                GiveCard(true);
            }

            // Runs in addition to GiveCard, so the multiple panel appears over the redrawn hand.
            if (psd.GameStatus == GAME_STATUS.GS_DOUBLE)
            {
                MultipleShow();
            }
        }
    }

    /// <summary>
    /// Maps each reconnect status to a UI reaction; any status not listed shows an error box whose
    /// confirm action loads the XuanChang scene.
    /// </summary>
    private void ReconnectMainServer()
    {
        Logger.Log("Gaming reconnect " + psd.MainsvrStatus);

        switch (psd.MainsvrStatus)
        {
            case ReconnectMainsvrStatus.eStartRecon:
                // ShowReconnectPrompt is scheduled by its method name, so renaming that method
                // breaks this call and the CancelInvoke below without any compile error.
                Invoke("ShowReconnectPrompt", 5); // 大部分情况下 五秒由于弱网导致未连接上，此时提示网络不稳定信息
                break;
            case ReconnectMainsvrStatus.inteEndRecon:
                // Olympic and test rooms skip the retry dialog entirely.
                if (!psd.isOlympicRoom && !psd.isTstRoom)
                {
                    ContinueReconnect();
                }
                break;
            case ReconnectMainsvrStatus.eReconSuccess:
                // The find-friend room receives its own success message type.
                OnDataLayerMessage(psd.IsFindFriendRoom ? DataLayerMessage.MsgReconnect_GameSceneUI_Success_FindFriend : DataLayerMessage.MsgReconnect_GameSceneUI_Success);
                break;
            case ReconnectMainsvrStatus.eReconSuccessInGame:
                // Cancelling first means the "unstable" prompt never appears if success arrives
                // within five seconds. In that case hasShowReconnectPrompt stays false and the
                // early return below skips the refresh prompt.
                CancelInvoke("ShowReconnectPrompt");
                //确保断网情况下没有飞叉的对局不会受到影响
                if (!psd.IsInGame() || !hasShowReconnectPrompt)
				{
					Logger.Log("ReconnectMainsvrStatus.eReconSuccessInGame !psd.IsInGame () || !hasShowReconnectPrompt");
					return;
				}
				Prompt.Show("重连成功，正在刷新...",Prompt.PromptPosition.CENTER);
				// Reset so a later successful reconnect does not show the refresh prompt unless
				// the delay fires again.
				hasShowReconnectPrompt = false;
				break;
            default:
				Logger.Log("reconnect return exception");
                UIManager.GetInstance().ShowMessageBox("系统繁忙请稍后再试.", delegate
                {
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                });
				break;
        }
	}

    /// <summary>
    /// Shows a two-button box: the first delegate exits the game and returns to XuanChang, the
    /// second retries. Every failure path inside the retry calls this method again, so the loop
    /// ends only when the user quits or a reconnect succeeds.
    /// </summary>
    private void ContinueReconnect()
    {
        // 确定回掉
        UIManager.GetInstance().ShowMessageBox("网络已断开，是否继续尝试重连？",
            delegate
            {
                                psd.ExitGame();
                ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
            }, delegate
            {
                // Registered on each retry; an enter-room failure reopens this same dialog.
                GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UOnEnterRoomFailedResult>(
                RenviNor.TSDKToUnity.RspEnterRoomFailed, true,
                (argid, obj) =>
                {
                    Logger.Log("MainGameViewCard:RspEnterRoomFailed");
                    ContinueReconnect();
                });

                Logger.Log($"MainGameViewCard:LocalStorage.RoomType={LocalStorage.RoomType}");
                // A friend room is first checked by ID before reconnecting, so a room that has
                // closed sends the user back instead of retrying.
                if (LocalStorage.RoomType == ROOM_TYPE.FRIEND_ROOM)//好友房查询房间状态
                {
                    GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.CRspQueryDateByID>(RenviNor.TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID, (argid, d) =>
                    {
                        // A zero result with zero players and a nonzero result both mean the room
                        // is gone. Only a zero result with at least one player reconnects to the
                        // main server.
                        if (d.nResultID == 0)
                        {
                            if (d.iPlayerNum == 0)
                            {
                                UIManager.GetInstance().ShowMessageBox("该房间已经关闭，再找找其他房间吧！", () =>
                                {            
                                    psd.ExitGame();
                                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                                }, false);
                            }
                            else
                            {
                                Logger.Log("MainGameViewCard:OnNotifyOnGetDateToEnterRoomByID,y.nResultID == 0");
                                psd.GameExecuteReconnectMainsvr();
                            }
                        }
                        else
                        {
                            Logger.Log("MainGameViewCard:OnNotifyOnGetDateToEnterRoomByID,y.nResultID != 0");
                            UIManager.GetInstance().ShowMessageBox("该房间已经关闭，再找找其他房间吧！", () =>
                            {
                                psd.ExitGame();
                                ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                            }, false);
                        }
                    }, () =>
                    {
                        // This second callback is the time-limit path; it offers the retry dialog
                        // again.
                        Logger.Log("MainGameViewCard:LocalStorage.RoomType != ROOM_TYPE.FRIEND_ROOM");

                        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () =>
                        {
                            ContinueReconnect();
                        }, false);
                    }, 10);

                    // The request is sent only after both handlers are registered, so the reply
                    // cannot arrive unhandled. The room ID's length goes in nDateStrLen, and its
                    // bytes come from TSDKWrapper.GetBytes called with a size of 16.
                    var req = new RenviNor.ReqQueryDateInfoByID();
                    req.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryDateInfoByID;
                    req.nDateStrLen = (short)LocalStorage.FriendRoomInfo.RoomId.Length;
                    req.szDateStr = TSDKWrapper.GetBytes(LocalStorage.FriendRoomInfo.RoomId, 16);
                    GameManager.GetTsdkManager().OnRenviNor(req);
                }
                else
                {
                    // Rooms of other types reconnect directly, without the room check.
                    psd.GameExecuteReconnectMainsvr();
                }
            }
            , false, "quedingbutton");
    }

    /// <summary>
    /// Called only through Invoke by name. Setting the flag lets the eReconSuccessInGame case know
    /// the user saw this warning and should get the refresh prompt.
    /// </summary>
    void ShowReconnectPrompt()
    {
        hasShowReconnectPrompt = true;
        Prompt.Show("网络不稳定，正在努力连接中...", Prompt.PromptPosition.CENTER);
        Logger.Log("network is not stable,try to reconnect...");
    }
}
