/*
 * Runs the friend room creation panel. It builds room type entries and option checkboxes from a
 * config, saves the selection on the device, and packs the chosen options into a byte buffer for
 * the room entry request. ShowWindow starts two asynchronous loads, one for free-time data and one
 * for the bag ticket count. Each load sets its own flag on success or failure, and the create
 * button appears only once both flags are set. A click re-reads every toggle, fills _reserve, then
 * enters the room at once or offers to buy the missing tickets through BuyTicket, which enters
 * after a successful purchase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//朋友开设房间界面
public class FriendCreatRoomPanel : UIBaseWindow
{
    /// <summary>
    /// Prefab added under the scroll view grid once per room type; when it is null, no type entries
    /// are added.
    /// </summary>
    public GameObject RoomObj;
    /// <summary>
    /// Filled in ShowWindow's bag refresh callback: id and price come from the config, the count is
    /// the owned amount found in the bag, and the unit label follows the config price type.
    /// </summary>
    public struct ticketInfo
    {
        public int ticketID;
        public int ticketNum;
        public int ticketPrice;
        public string ticketCostUnit;
    }
    /// <summary>
    /// Request payload passed to CreatePrivateRoom.Enter. Byte 0 holds the written length, bytes
    /// 2-3 the room type ID, option values follow two bytes each from byte 4, and byte 20 holds the
    /// one-key checkbox flag. The buffer is reused across clicks.
    /// </summary>
    private byte[] _reserve = new byte[30];

    GameObject mBtnClose;                  //关闭按钮
    GameObject mObjScrollView_PlayMode;        //可选房间类型展示区域
    GameObject mBtnCreateRoom;           //建房按钮
    GameObject mLabTicketNum;              //建房需要的门票数量
    /// <summary>
    /// Set only by option row 3 in ChangeColor and shown in the ticket label.
    /// </summary>
    int needTicketNum;                     //本次建房需要的门票数量

    FriendCreatRoomItem[] items;            //可选房间类型

    /// <summary>
    /// Both arrays come from the config and fall back to empty arrays, so every loop over them runs
    /// zero times when no options are configured.
    /// </summary>
    IOSPrivateConfig.FriendCreateRoomType[] item_Title;     //敏感词屏蔽房间类型
    IOSPrivateConfig.FriendCreateRoomOptions[] item_Options;//敏感词屏蔽房间类型

    /// <summary>
    /// Index of the selected room type; it is saved as the first entry of the stored selection
    /// string.
    /// </summary>
    int title_index = 0;
    /// <summary>
    /// Arg of the checked choice in the row whose RoomOptionsID is "3"; it is sent alongside the
    /// buffer on entry.
    /// </summary>
    int play_time = 0;

    /// <summary>
    /// The create button stays hidden until both of these flags are true; the failure handlers also
    /// set them, so the button still appears.
    /// </summary>
    bool loadGoodsInfoEnd = false;                          //门票数目信息加载是否完成
    bool loadFreeInfoEnd = false;                           //房间限免信息加载是否完成
    public ticketInfo _ticketInfo;                          //本次开房需要的门票id,门票价格,门票数量

    /* 友游房间限时免费相关 */
    RenviNor.FreeGameListInfo[] freeGamelist;
    /// <summary>
    /// Compared strictly against each free window; stays 0 until a reply with nRet 0 arrives.
    /// </summary>
    uint freeInfoServerTime;                                //服务器时间
    bool isFree = false;                                    //房间限时免费标识符

    /// <summary>
    /// Key for the saved selection, a comma list: the type index, then one entry per option holding
    /// its checked choice index or -1.
    /// </summary>
    static string _localDataKey = "_FriendCreateRoomOptions";//本地存储标识符
    /// <summary>
    /// Local position for the next option row; it is lowered after each row, so rows stack downward
    /// from y=120.
    /// </summary>
    Vector3 optionPosition = new Vector3(-110,120,0);       //预制体放置位置
    /// <summary>
    /// One list per config option, holding its visible checkboxes in choice order; index i matches
    /// item_Options[i].
    /// </summary>
    List<List<GameObject>> optionsObj = new List<List<GameObject>>();//界面上选项的列表
    /// <summary>
    /// Mirrors optionsObj with each checkbox value; rebuilt by RefresOptions and read by
    /// CreateRoomClick.
    /// </summary>
    List<List<bool>> optionsState = new List<List<bool>>(); //界面上选项的状态

    #region 窗口相关
    //窗口初始化，找到初始化时用到的对象
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_FriendCreatRoom;

        //找到按钮
        mBtnClose = GameObject.Find("GamePanel/Btn_Close");
        mObjScrollView_PlayMode = GameObject.Find("GamePanel/PlayModes/scrollview");
        mBtnCreateRoom = GameObject.Find("GamePanel/PlayModeOptions/Btn_Creat");
        // The button starts hidden; RefreshCreateButtonState shows it once both loads finish.
        mBtnCreateRoom.GetComponent<UIButton>().onClick.Add(new EventDelegate(new   EventDelegate.Callback(CreateRoomClick)));
        mBtnCreateRoom.SetActive(false);
        mLabTicketNum = GameObject.Find("GamePanel/PlayModeOptions/Lab_TicketNum");
        IOSPrivateConfig ios_config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        // Without friendCreateOption both arrays are empty, so no type entries or option rows are
        // built.
        if (ios_config.friendCreateOption != null)
        {
            item_Title = ios_config.friendCreateOption.friendCreateRoomType;
            item_Options = ios_config.friendCreateOption.friendCreateRoomOptions;
        }
        else 
        {
            item_Title = new IOSPrivateConfig.FriendCreateRoomType[0];
            item_Options = new IOSPrivateConfig.FriendCreateRoomOptions[0];
        }
        //绑定关闭按钮
        mBtnClose.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            HideWindow(Close);
        }));
        // Must run after item_Title and item_Options are assigned, since it builds the panel from
        // them.
        InitPlayMode();
    }
    //初始化窗口数据
    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale;
    }
    #endregion
    #region 开房相关
    //屏蔽类型选项初始化
    public void InitPlayMode()
    {
        bool hascacheData = PlayerPrefsHelper.HasKey(_localDataKey);
        // A key that holds an empty string counts as no saved selection.
        if (hascacheData)
        {
            if (PlayerPrefsHelper.GetString(_localDataKey, string.Empty).Equals(string.Empty))
            {
                hascacheData = false;
            }
        }
        string[] numStr;
        // One slot for the type index plus one per option; slots that a shorter saved string does
        // not reach stay 0.
        int[] numInt = new int[item_Options.Length + 1];
        if (hascacheData)
        {
            Logger.Log("FriendCreatRoomPanel:InitPlayMode:LocalDate:" + PlayerPrefsHelper.GetString(_localDataKey, string.Empty));
            numStr = PlayerPrefsHelper.GetString(_localDataKey, string.Empty).Split(',');
            // For example, a saved "1,0,-1" fills numInt with 1, 0, -1. int.Parse throws on
            // non-numeric saved text.
            for (int i = 0; i < numStr.Length && i < numInt.Length; i++)
            {
                numInt[i] = int.Parse(numStr[i]);
            }
        }
        //初始化可选房间类型
        items = new FriendCreatRoomItem[item_Title.Length];
        for (int i = 0; i < item_Title.Length; i++)
        {
            GameObject grid = mObjScrollView_PlayMode.transform.Find("grid").gameObject;
            if (RoomObj != null)
            {
                // Without saved data the first type is selected; with saved data, the type whose
                // index equals saved slot 0 is selected.
                bool defaultState = i == 0;
                if (hascacheData && numInt != null)
                {
                    defaultState = numInt[0] == i;
                }
                if (defaultState)
                {
                    title_index = i;
                }
                items[i] = NGUITools.AddChild(grid, RoomObj).GetComponent<FriendCreatRoomItem>();
                // RefreshPlayMethod is handed to each entry as its selection callback.
                items[i].ItemInit(i, item_Title[i].RoomTypeName, defaultState, RefreshPlayMethod);
                grid.GetComponent<UIGrid>().repositionNow = true;
            }
        }
        //玩法选项加载
        GameObject Option1 = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/FriendCreateOptionItem1");
        GameObject Option2 = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/FriendCreateOptionItem2");
        GameObject Option3 = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/FriendCreateOptionItem3");

        GameObject grid2 = GameObject.Find("GamePanel/PlayModeOptions/scrollview"); 

        int rows = 0;
        // The first type's OptionLimit, a comma list of the option row indices that type allows.
        string[] allOptions = item_Title.Length > 0 ? item_Title[0].OptionLimit.Split(',') : new string[0];
        //遍历Option list
        for (int i = 0; i < item_Options.Length; i++)
        {
            // relative controls whether the row's checkboxes accept clicks; the RefreshPlayMethod
            // call at the end recomputes it from the selected type's OptionLimit.
            bool relative = false;
            foreach (string num in allOptions)
            {
                if (int.Parse(num) != i)
                {
                    relative = true;
                }
            }
            List<GameObject> obj = new List<GameObject>();//单个选项中的所有对象
            // The style picks the prefab for multi-choice rows and sets the row spacing below.
            int styleIndex = int.Parse(item_Options[i].RoomOptionsStyle);

            // A single-choice option uses the one-checkbox prefab and is recorded as a list of
            // one; its value is packed as on/off rather than as an arg.
            if (item_Options[i].optionsInfo.Length == 1)
            {
                GameObject go = NGUITools.AddChild(grid2, Option1);
                go.transform.Find("Tips").GetComponent<UILabel>().text = item_Options[i].RoomOptionsName;
                GameObject toggleDefaultLeft = go.transform.Find("CheckBox1").gameObject;
                if (!relative)
                {
                    toggleDefaultLeft.GetComponent<UIToggle>().Set(false);
                }
                toggleDefaultLeft.GetComponent<BoxCollider>().enabled = relative;
                toggleDefaultLeft.transform.Find("Text").GetComponent<UILabel>().text = item_Options[i].optionsInfo[0].OptionsInfoLab;
                go.transform.localPosition = optionPosition;
                obj.Add(go.transform.Find("CheckBox1").gameObject);
                GameObject _toggle = toggleDefaultLeft;
                // The loop variables are copied into locals so each handler keeps its own row and
                // choice; a lambda capturing the for variable directly would see its final value.
                int _index1 = i;
                toggleDefaultLeft.GetComponent<UIToggle>().onChange.Add(new EventDelegate(delegate()
                {
                    ChangeColor(_toggle, _index1,0);
                }));
            }
            else
            {
                GameObject prefab;
                // Style 1 uses the Option2 prefab; any other style uses Option3.
                switch (styleIndex)
                {
                    case 1:
                        prefab = Option2;
                        break;
                    default:
                        prefab = Option3;
                        break;
                }
                GameObject go = NGUITools.AddChild(grid2, prefab);
                go.transform.Find("Tips").GetComponent<UILabel>().text = item_Options[i].RoomOptionsName;
                // Handles up to four checkboxes and stops at the first missing name. Boxes beyond
                // the option's choice count are hidden and not recorded, so index j in obj stays
                // equal to choice index j.
                for (int j = 0; j < 4; j++)
                {
                    if (go.transform.Find("CheckBox" + (j + 1)) == null)
                        break;
                    GameObject toggleDefaultLeft = go.transform.Find("CheckBox" + (j + 1)).gameObject;
                    if (j + 1 > item_Options[i].optionsInfo.Length)
                    {
                        toggleDefaultLeft.SetActive(false);
                        continue;
                    }
                    toggleDefaultLeft.SetActive(true);
                    toggleDefaultLeft.transform.Find("Text").GetComponent<UILabel>().text = item_Options[i].optionsInfo[j].OptionsInfoLab;
                    // The shared group 10+i makes a row's checkboxes mutually exclusive in NGUI
                    // while keeping each row independent of the others.
                    toggleDefaultLeft.transform.GetComponent<UIToggle>().group = 10 + i;
                    // The config default choice applies only when nothing is saved; saved choices
                    // are restored after the row is built.
                    if (item_Options[i].RoomDefaultOption.Equals(j.ToString()) && !hascacheData)
                    {
                        toggleDefaultLeft.transform.GetComponent<UIToggle>().Set(true);
                    }
                    //门票数目为空的时候禁用
                    if (item_Options[i].optionsInfo[j].OptionsInfoObjNum.Equals(string.Empty))
                    {
                        toggleDefaultLeft.transform.Find("Lab_RoomCardNum").gameObject.SetActive(false);
                    }
                    else
                    {
                        toggleDefaultLeft.transform.Find("Lab_RoomCardNum").gameObject.SetActive(true);
                        toggleDefaultLeft.transform.Find("Lab_RoomCardNum/Lab").GetComponent<UILabel>().text = "(        X" + item_Options[i].optionsInfo[j].OptionsInfoObjNum + ")";
                    }
                    if (!relative)
                    {
                        toggleDefaultLeft.transform.GetComponent<UIToggle>().Set(false);
                    }
                    toggleDefaultLeft.GetComponent<BoxCollider>().enabled = relative;
                    go.transform.localPosition = optionPosition;
                    obj.Add(go.transform.Find("CheckBox" + (j + 1)).gameObject);
                    GameObject _toggle = toggleDefaultLeft;
                    int _index1 = i;
                    int _index2 = j;
                    toggleDefaultLeft.GetComponent<UIToggle>().onChange.Add(new EventDelegate(delegate()
                    {
                        ChangeColor(_toggle, _index1,_index2);
                    }));
                }
            }
            // Style 2 rows take 120 units and the others 60. For example, two normal rows followed
            // by a style 2 row sit at y 120, 60 and 0, and the next row goes at -120.
            if (styleIndex == 2)//三人玩法选项
            {
                optionPosition -= new Vector3(0, 120, 0);
            }
            else
            {
                optionPosition -= new Vector3(0, 60, 0);//每个选项中的高度间距
            }
            rows += 1;
            optionsObj.Add(obj);
            // Restores the saved choice. A saved -1 on a single-checkbox row unchecks it, and any
            // other index checks that choice, so "1,0,-1" checks choice 0 of row 0 and leaves row
            // 1 unchanged when it has several choices.
            if (hascacheData && numInt != null ) 
            {
                int optionIndex = numInt[i+1];
                if (optionIndex == -1 && optionsObj[i].Count == 1)//只有一个选项时，选项状态禁用
                {
                    optionsObj[i][0].transform.GetComponent<UIToggle>().Set(false);
                }
                else if (optionIndex != -1)
                {
                    Logger.Log("ChangeOptions:_optionIndex:" + optionIndex);
                    optionsObj[i][optionIndex].GetComponent<UIToggle>().Set(true);
                }
            }
        }
        // Applies the selected type: it updates the entry states, enables only the allowed rows,
        // saves the selection and rechecks free status.
        RefreshPlayMethod(title_index);
    }
    //改变背景颜色
    public void ChangeColor(GameObject obj, int index1, int index2) 
    {
        // Called on every change of a checkbox. It switches the label between the highlight and
        // normal colours. Only a checked choice in option row 3 sets needTicketNum, from that
        // choice's OptionsInfoObjNum; an empty or non-numeric value makes int.Parse throw.
        UIToggle toggle = obj.GetComponent<UIToggle>();
        if (obj.transform.Find("Text") != null)
        {
            obj.transform.Find("Text").GetComponent<UILabel>().color = toggle.value ? new Color(236.0f/255.0f,109.0f/255.0f,77.0f/255.0f):new Color(181.0f/255.0f,127.0f/255.0f,92.0f/255.0f);
        }
        if (obj.GetComponent<UIToggle>().value && index1 == 3)
        {
            Logger.Log("item change!!OnChange Count:" + item_Options[3].optionsInfo[index2].OptionsInfoObjNum);
            needTicketNum = int.Parse(item_Options[3].optionsInfo[index2].OptionsInfoObjNum);
            RefreshCreateButtonState();
        }
    }
    //游戏类型刷新
    public void RefreshPlayMethod(int index)
    {
        // title_index is stored before the range check, so an out-of-range index is still kept
        // even though nothing is refreshed.
        title_index = index;
        Logger.Log("FriendCreatRoomPanel:RefreshOptions");
        if (index > items.Length - 1)
            return;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].StateChange(index);
        }

        // Rows listed in the type's OptionLimit are enabled. Unlisted rows are unchecked and lose
        // their collider so they cannot be clicked. For example, "0,2" enables only rows 0 and 2.
        string[] allOptions = item_Title[index].OptionLimit.Split(',');
        for (int i = 0; i < optionsObj.Count; i++) 
        {
            bool relative = false;
            foreach (string num in allOptions)
            {
                if (int.Parse(num) == i)
                {
                    relative = true;
                }
            }
            for (int j = 0; j < optionsObj[i].Count;j++ )
            {
                // Empty slots in a row are skipped.
                if (optionsObj[i][j] == null)
                    continue;
                if (!relative)
                {
                    optionsObj[i][j].GetComponent<UIToggle>().Set(false);
                }
                optionsObj[i][j].GetComponent<BoxCollider>().enabled = relative;
            }
        }
        // The selection is saved before the free status is rechecked for the new type.
        RefresOptions();
        RefreshFriendFreeDate();
    }

    //游戏选项刷新
    public void RefresOptions()
    {
        // Takes a snapshot of every toggle and saves it. In a multi-choice row the last checked
        // index wins, and -1 marks a row with nothing checked. For example, type 2 with row 0
        // checked, row 1 empty and choice 1 checked in row 2 saves "2,0,-1,1".
        optionsState.Clear();
        string currentOption = string.Empty;
        int[] optionstatus = new int[optionsObj.Count + 1];
        optionstatus[0] = title_index;
        for (int i = 0; i < optionsObj.Count; i++)
        {
            List<bool> obj = new List<bool>();//状态列表
            bool flag = false;
            for (int j = 0; j < optionsObj[i].Count; j++)
            {
                bool objState = optionsObj[i][j].GetComponent<UIToggle>().value;
                if (objState)
                {
                    flag = true;
                    optionstatus[i + 1] = j;
                }
                obj.Add(objState);
            }
            if (!flag)
            {
                optionstatus[i + 1] = -1;
            }
            optionsState.Add(obj);
        }
        for (int i = 0; i < optionstatus.Length; i++)
        {
            currentOption += optionstatus[i] + (i != optionstatus.Length - 1 ? "," : string.Empty);
        }
        PlayerPrefsHelper.SetString(_localDataKey, currentOption);
    }
    //刷新房间游戏限时免费数据
    public void RefreshFriendFreeDate()
    {
        // Needs a free game list, which is set only by a reply that lists games, and at least one
        // room type.
        if (freeGamelist == null || item_Title.Length == 0)
            return;
        // The ID is parsed from config text, so non-numeric text throws here.
        int _typeId = int.Parse(item_Title[title_index].RoomTypeID);
        isFree = false;
        for (int i = 0; i < freeGamelist.Length; i++)
        {
            // A type is free when its ID matches and the server time lies strictly inside the
            // window. For example, with window 100-200, time 150 is free but 200 is not. Any match
            // sets isFree.
            if (_typeId == freeGamelist[i].nGameType && freeInfoServerTime > freeGamelist[i].dwFreeStartTime && freeInfoServerTime < freeGamelist[i].dwFreeEndTime)
            {
                isFree = true;
                continue;
            }
        }
    }
    //开房按钮
    public void CreateRoomClick()
    {
        // Without a network the click only shows a prompt and the button stays enabled.
        if (!GameManager.GetTsdkManager().IsConnectNetwork())
        {
            Prompt.Show("无网络连接，请检查您的网络。", Prompt.PromptPosition.CENTER, false, 2);
            return;
        }
        UIRoot mRoot = UIManager.GetInstance().uiroot;
        // The button is disabled while the request is built and re-enabled at the end of this
        // method in every branch; a purchase finishes asynchronously after that.
        mBtnCreateRoom.GetComponent<UIButton>().enabled = false;
        // Brings optionsState up to date with the current toggles before packing.
        RefresOptions();

        int ticketNum = 0;
        int titleid = int.Parse(item_Title[title_index].RoomTypeID);
        // BitConverter uses the device byte order. On a little-endian device, ID 1001 (0x03E9)
        // gives byte 2 = 0xE9 and byte 3 = 0x03. Only the low 16 bits are written.
        byte[] idByte = BitConverter.GetBytes(titleid);
        _reserve[2] = idByte[0];
        _reserve[3] = idByte[1];
        int length = 4;
        string[] allOptions = item_Title[title_index].OptionLimit.Split(',');
        // Only rows enabled by the type's OptionLimit are written, in row order.
        for (int i = 0; i < optionsState.Count; i++)
        {
            bool relative = false;
            foreach (string num in allOptions)
            {
                if (int.Parse(num) == i)
                {
                    relative = true;
                }
            }

            if (!relative)
            {
                continue;
            }

            bool isthreePlayer = item_Options[i].RoomOptionsID.Equals("3");
            for (int j = 0; j < optionsState[i].Count; j++)
            {
                // Single-checkbox rows write 1 or 0 as two bytes. Multi-choice rows write only the
                // checked choice's OptionsInfoArg, so a row with nothing checked adds no bytes.
                // For example, row 0 checked and arg 5 in row 2 give bytes 4-7 = 1,0,5,0 and a
                // length of 8.
                if (optionsState[i].Count == 1)
                {
                    byte[] bufflen = BitConverter.GetBytes(optionsState[i][j] ? 1 : 0);
                    _reserve[length] = bufflen[0];
                    _reserve[++length] = bufflen[1];
                    length += 1;
                    continue;
                }
                if (optionsState[i][j])
                {
                    byte[] bufflen = BitConverter.GetBytes(int.Parse(item_Options[i].optionsInfo[j].OptionsInfoArg));
                    _reserve[length] = bufflen[0];
                    _reserve[++length] = bufflen[1];
                    length += 1;
                    // In the row whose RoomOptionsID is "3", the checked choice also sets
                    // play_time and the required ticket count; when nothing is checked there,
                    // ticketNum stays 0.
                    if (isthreePlayer)
                    {
                        play_time = int.Parse(item_Options[i].optionsInfo[j].OptionsInfoArg);
                        ticketNum = int.Parse(item_Options[i].optionsInfo[j].OptionsInfoObjNum);
                    }
                }
            }
        }

        UIToggle mBtn_SimpleDontAskChoose = GameObject.Find("GamePanel/PlayModeOptions/Option_OneKey/CheckBox1").GetComponent<UIToggle>();
        // The one-key flag always goes into byte 20, after the option bytes are written.
        _reserve[20] = mBtn_SimpleDontAskChoose.value == false ? (byte)0 : (byte)1;

        byte[] lenByte = BitConverter.GetBytes(length);
        // Only the low byte of the length is stored.
        _reserve[0] = lenByte[0];
        if (isFree)//免费
        {
            //进房请求
            CreatePrivateRoom.Enter(Convert.ToUInt32(item_Title[title_index].FriendSceneID), -1, -1, 0, this._reserve, play_time);
            Close();
        }
        else
        {
            // Owning at least the required number of tickets enters directly; a required count of
            // 0 always passes.
            if (_ticketInfo.ticketNum >= ticketNum)
            {
                //进房请求
                CreatePrivateRoom.Enter(Convert.ToUInt32(item_Title[title_index].FriendSceneID), -1, -1, 0, this._reserve, play_time);
                Close();
            }
            else 
            {
                // For example, needing 3 while owning 1 at price 10 buys 2 tickets for 20 units.
                int needCostNum = ticketNum - _ticketInfo.ticketNum;
                int juanNumber = _ticketInfo.ticketPrice * needCostNum;
                UIManager.GetInstance().ShowMessageBox("[834509]您的房卡不足，确定要消耗[-][E0731B]" + juanNumber + _ticketInfo.ticketCostUnit + "[-][834509]来开设房间么？[-]", delegate()
                {
                }, delegate()
                {
                    // The second callback starts the purchase; the first closes the box without
                    // doing anything.
                    BuyTicket(_ticketInfo.ticketID, needCostNum);
                }
                , false, "quedingbutton", true);
            }
        }
        mBtnCreateRoom.GetComponent<UIButton>().enabled = true;
    }
    //门票不足弹窗
    public void BuyTicket(int id,int needCostNum) 
    {
        UIRoot mRoot = UIManager.GetInstance().uiroot;
        // Without account info, a token-expired alert is shown and no request is sent.
        Apollo.ApolloAccountInfo mAccountInfo = LoginManager.GetAccountInfo(false);
        if (mAccountInfo == null)
        {
            Alert.ShowLoginTokenExpiredAlert();
            return;
        }
        // The query carries the access token, the platform values, the pay token, the ticket id as
        // the goods index and the count to buy.
        string request_string = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}&precisemarketing=0&customizeconfigid=0&diamondnum=0&goodsnum=0", mAccountInfo.GetToken(Apollo.ApolloTokenType.Access).Value, mAccountInfo.PfKey, mAccountInfo.Pf, Helper.GetPayToken(mAccountInfo), id, needCostNum);
        CGIManager.RequestCgi((CGIType)CGIWrapper.CGIType.CGI_PRIVATE, "/cgi-bin/CommonMobileCGI/MobilePay_BuyItemByDiamond", request_string, RenviNor.UnityToTSDK.ReqMiniLoginInfo, RenviNor.TSDKToUnity.RspMiniLoginInfo, delegate(string jsonResponse)
        {
            Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(jsonResponse);
            long retCode = (long)dict["ret"];
            // On success the coin and diamond balances from the reply are stored, the broke-shop
            // config is refreshed, and the room is entered with the _reserve and play_time filled
            // by the last click.
            if (retCode == 0)
            {
                LocalStorage.Coin = (long)dict["leftbean"];
                LocalStorage.Diamond = (long)dict["leftdiamond"];
                GameManager.GetTsdkManager().RequestBrokeShopConfig(true);//刷新破产礼包
                CreatePrivateRoom.Enter(Convert.ToUInt32(item_Title[title_index].FriendSceneID), -1, -1, 0, this._reserve, play_time);
                Close(); 
            }
            else if (retCode == 501018 || retCode == 1018)
            {
                Alert.ShowLoginTokenExpiredAlert();
            }
            //余额不足
            else if (retCode == 501004 || retCode == 1004)
            {
                UIManager.GetInstance().ShowMessageBox("余额不足，快去充值吧", delegate() { } , delegate()
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[] { 1 });
                    Close();
                }, false, "quedingbutton", false);
            }
            else
            {
                UIManager.GetInstance().ShowMessageBox(GetExchangeItemErrorString(retCode), delegate() { }, false, false);
            }
        }, delegate
        {
            // A failed request shows a timeout message.
            UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", delegate() { }, false, false);
        });
    }
    //刷新门票所需数量
    public void RefreshItem() 
    {
        //有网络&&当前界面为大厅界面
        if (!GameManager.GetTsdkManager().IsConnectNetwork())
        {
            Prompt.Show("无网络连接，请检查您的网络。", Prompt.PromptPosition.CENTER, false, 2);
            return;
        }
        // Reports the click and disables the create button; nothing in this method enables it
        // again.
        ValviDor.Report.UserBehavior.FriendRoomReport(ValviDor.Report.UserBehavior.FriendReportType.FRT_ClickCreateRoom);

        UIRoot mRoot = UIManager.GetInstance().uiroot;
        mBtnCreateRoom.GetComponent<UIButton>().enabled = false;
    }
    //获取信息请求失败
    private void FailReqItemInfo()
    {
        Logger.Log("FriendCreatRoomPanel:FailReqItemInfo:Get The ItemInfo Fail!");
        // Marks the bag load as finished so the button can still appear, then shows a connection
        // error and re-enables the button.
        loadGoodsInfoEnd = true;
        RefreshCreateButtonState();
        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate() { }, false, false);
        //释放不可点击
        mBtnCreateRoom.GetComponent<UIButton>().enabled = true;
    }
    //获取房间免费数据请求失败
    private void FailReqFreeInfo()
    {
        Logger.Log("FriendCreatRoomPanel:FailReqFreeInfo:Get The FreeInfo Fail!");
        // Same as the bag failure handler, but for the free-time request.
        loadFreeInfoEnd = true;
        RefreshCreateButtonState();
        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate() { }, false, false);
        //释放不可点击
        mBtnCreateRoom.GetComponent<UIButton>().enabled = true;
    }
    //关闭界面
    private void Close()
    {
        // Hides through UIManager using this window's ID.
        UIManager.GetInstance().HideWindow(windowID, null);
    }
    #endregion
    #region 窗口打开关闭
    //显示窗口
    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);
        // Both flags are reset and the button is hidden on every show, so stale data from an
        // earlier show cannot enable it.
        loadFreeInfoEnd = loadGoodsInfoEnd = false;
        mBtnCreateRoom.SetActive(false);
        mLabTicketNum.SetActive(false);
        //房间限免信息注册
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UFriendFreeDateInfo>(RenviNor.TSDKToUnity.RspFriendFreeDateInfo, SucceesReqFreeDateInfo, FailReqFreeInfo, 10);
        GameManager.GetTsdkManager().GetFriendFreeDateInfo();//获取友游限时免费数据
        //注册门票信息
        MyBag.Data.Refresh(() =>
        {
            IOSPrivateConfig ios_config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
            _ticketInfo.ticketPrice = int.Parse(ios_config.friendTicketInfo.itemPrice);
            _ticketInfo.ticketID = int.Parse(ios_config.friendTicketInfo.itemId);
            _ticketInfo.ticketCostUnit = ios_config.friendTicketInfo.priceType.Equals("diamond") ?  "钻石":"欢乐豆";
            _ticketInfo.ticketNum = 0;
            // If the ticket appears more than once in the bag, the last entry's count wins; if it
            // is absent the count stays 0.
            foreach (MyBag.Item bag in MyBag.Data.GetArray())
            {
                if (bag.ID == _ticketInfo.ticketID)
                {
                    _ticketInfo.ticketNum = bag.Count;
                }
            }
            loadGoodsInfoEnd = true;
            RefreshCreateButtonState();
        }, FailReqItemInfo);
    }
    //显示完成
    public override void ShowFinish()
    {

    }
    //获取房间免费数据回调
    private void SucceesReqFreeDateInfo(int ILen, RenviNor.T2UFriendFreeDateInfo message)
    {
        //房间限免数据有效,记录本地
        if (message.nRet == 0)
        {
            Logger.Log("Panel Friend Free Date Info:dwServerTime：{0},", message.dwServerTime);
            Logger.Log("Panel Friend Free Date Info:szFreeMsg：{0},dwMsgStartTime：{1}，dwMsgEndTime：{2}", TSDKWrapper.GetString(message.stFreeMsgInfo.szFreeMsg, 0), message.stFreeMsgInfo.dwMsgStartTime, message.stFreeMsgInfo.dwMsgEndTime);
            Logger.Log("Panel Friend Free Date Info:nFreeGameNum：{0}", message.stFreeGameList.nFreeGameNum);
            this.freeInfoServerTime = message.dwServerTime;
            if (message.dwServerTime > message.stFreeMsgInfo.dwMsgStartTime && message.dwServerTime < message.stFreeMsgInfo.dwMsgEndTime)
            {
                LocalStorage.FriendLimitFreeMsg = TSDKWrapper.GetString(message.stFreeMsgInfo.szFreeMsg, 0);
                LocalStorage.IsFriendLimitFree = true;
            }
            else
                LocalStorage.IsFriendLimitFree = false;
            
            UIRoot mRoot = UIManager.GetInstance().uiroot;
            Transform friendRoot = mRoot.transform.Find("FriendToPlayRoot");
            GameObject mObjFriendCreate = friendRoot != null ? friendRoot.gameObject : null;
            if (mObjFriendCreate != null)
                mObjFriendCreate.GetComponent<ValviDor.FriendsToPlay.OnlineFriendUI>().RefreshFriendLimitFree();

            // The free list is replaced only when the reply lists games; isFree is then recomputed
            // for the current type.
            int numItems = message.stFreeGameList.nFreeGameNum;
            if (numItems > 0)
            {
                this.freeGamelist = new RenviNor.FreeGameListInfo[numItems];
                for (int i = 0; i < numItems; i++)
                {
                    this.freeGamelist[i] = message.stFreeGameList.astFreeGameInfo[i];
                }
                RefreshFriendFreeDate();
            }
        }
        // Runs whatever nRet is. The rows whose RoomOptionsID is "3" get a grey ticket label, the
        // second card sprite and a visible strike line when the type is free, and the normal look
        // when it is not.
        for (int i = 0; i < item_Options.Length; i++)
        {
            if (!item_Options[i].RoomOptionsID.Equals("3"))
                continue;
            for (int j = 0; j < item_Options[i].optionsInfo.Length; j++)
            {
                if (optionsObj[i][j] == null)
                    continue;
                GameObject LabObj = null;
                LabObj = optionsObj[i][j].transform.Find("Lab_RoomCardNum/Lab").gameObject;
                GameObject CardSprObj = null;
                CardSprObj = optionsObj[i][j].transform.Find("Lab_RoomCardNum/Spr_RoomCard").gameObject;
                GameObject FreeSprObj = null;
                FreeSprObj = optionsObj[i][j].transform.Find("Lab_RoomCardNum/Spr_line").gameObject;
                if (LabObj != null)
                {
                    LabObj.GetComponent<UILabel>().color = !isFree ? new Color(181.0f / 255.0f, 127.0f / 255.0f, 92.0f / 255.0f) : new Color(145.0f / 255.0f, 140.0f / 255.0f, 135.0f / 255.0f);
                }
                if (CardSprObj != null)
                {
                    CardSprObj.GetComponent<UISprite>().spriteName = !isFree ? "img_roomcard1" : "img_roomcard2";
                }
                if (FreeSprObj != null)
                {
                    FreeSprObj.SetActive(isFree);
                }
            }
        }
        // The button reads "open for free" when isFree is set and "confirm" otherwise.
        mBtnCreateRoom.transform.Find("Spr_Text").GetComponent<UILabel>().text = !isFree? "确定开设" :"免费开设";
        // Setting the flag last lets RefreshCreateButtonState show the button with the updated
        // look.
        loadFreeInfoEnd = true;
        RefreshCreateButtonState();
    }
    //刷新门票显示信息
    public void RefreshCreateButtonState()
    {
        // The button needs both loads finished; the ticket label also requires the room not to be
        // free, and its text shows needTicketNum against the owned count.
        mBtnCreateRoom.SetActive(loadFreeInfoEnd && loadGoodsInfoEnd);
        mLabTicketNum.SetActive(loadFreeInfoEnd && loadGoodsInfoEnd && !isFree);
        if (loadFreeInfoEnd && loadGoodsInfoEnd)
        {
            mLabTicketNum.GetComponent<UILabel>().text = "需要" + needTicketNum + "张房卡,您有" + _ticketInfo.ticketNum + "张房卡";
        }
    }
    //隐藏窗口
    public override void HideWindow(System.Action onComplete)
    {
        // Only deactivates the panel object; onComplete is not called here.
        NGUITools.SetActive(gameObject, false);
    }
    #endregion
    /// <summary>
    /// Turns a purchase return code into a user message; unlisted codes get a generic "system busy"
    /// text.
    /// </summary>
    public string GetExchangeItemErrorString(long code)
    {
        switch (code)
        {
            case 0:
                return "购买成功";
            case 200:
                return "该商品不存在";
            case 204:
                return "已经够多啦，口袋撑满啦";
            case 205:
                return "无法获取VIP等级";
            case 1004:
            case 501004:
                return "余额不足，快去充值吧";
            case 1018:
            case 501018:
                return "网络出了点小问题，请重新登录一下试试看";
            case 301:
                return "您还不能够买它哦";
            case 208://本局需保留足够豆子用于结算的错误码
                return "本局需保留足够豆子用于结算，再买点豆子吧！";
            default:
                return "系统有些忙，请稍后再试";
        }
    }
}
