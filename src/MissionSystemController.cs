/*
 * Keeps the player's mission list as a lazily created singleton and moves it through the TSDK
 * round trips. GetAllMissions clears state and pulls the list, and NotifyAllMissions builds models
 * from MissionConfig and queries their statuses. NotifyMissionStatus fills the statuses and sets
 * isMissionsAndStatusCompleted, which ShowView polls each frame before building the window's rows.
 * Progress and award notifications update models in place and fire missionCompletedDelegate for
 * the red dot, while timeout notifications set isTimeOut to end ShowView's wait. Follow-up
 * missions returned with an award wait in newMissionDic until a status reply lets the window swap
 * them into the old row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenviNor;
using UnityEngine;

public class MissionSystemController
{
    public List<MissionModel> MissionList = new List<MissionModel>();
    /// <summary>
    /// Follow-up missions keyed by ID, each remembering the list index of the mission it replaces,
    /// waiting for their status reply.
    /// </summary>
    public Dictionary<int, NewMissionCache> newMissionDic = new Dictionary<int, NewMissionCache>();
    private static MissionSystemController instance;
    private MissionConfig config;

    /// <summary>
    /// MissionItem ignores award clicks while this is true.
    /// </summary>
    public bool bDoGetAward; 
    private MissionSystemController()
    {
        bDoGetAward = false;
    }

    public delegate void MissionCompletedDelegate(bool isCompleted, MissionModel model = null);

    private MissionCompletedDelegate _missionCompletedDelegate;

    /// <summary>
    /// Custom accessors over a private field let outside code subscribe and unsubscribe while only
    /// this class invokes the handlers.
    /// </summary>
    public event MissionCompletedDelegate missionCompletedDelegate
    {
        add { _missionCompletedDelegate += value; }
        remove { _missionCompletedDelegate -= value; }
    }


    /// <summary>
    /// Created on first access; Logout drops it, so the next access starts with an empty list and
    /// cleared flags.
    /// </summary>
    public static MissionSystemController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MissionSystemController();
            }

            return instance;
        }
    }

    public MissionSystemGUI UI { get; private set; }

    /// <summary>
    /// True when at least one mission is CanAward; an empty list gives false.
    /// </summary>
    public bool bShowRedDot
    {
        get
        {
            if (MissionList != null && MissionList.Count > 0)
            {
                for(int i = 0; i < MissionList.Count; i++)
                {
                    if (MissionList[i].Status == TaskLinkStatus.CanAward)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public bool hasShowtips { get; set; }

    public Coroutine ShowViewCoroutine { get; set; }

    public IEnumerator ShowView()
    {
        // An open window is reused; otherwise UIManager opens one, and a window of another type
        // leaves UI unchanged.
        if (UI == null || !UI.gameObject.activeSelf)
        {
            MissionSystemGUI view = UIManager.GetInstance().ShowWindow(WindowID.WindowID_Missions) as MissionSystemGUI;
            if (view)
            {
                UI = view;
            }
        }

        if (UI == null)
        {
            Logger.Log("ShowView Filed! Can't find MissionSystemGUI.");
            yield break;
        }
	     

        // Clearing the list and flags before the pull makes the wait below depend only on this
        // fetch's replies.
        GetAllMissions();

        UI.ShowLoading();

        // Polls once per frame until a status reply or an empty list sets the completed flag, or
        // until a timeout notification sets isTimeOut and the loop shows the timeout view.
        while (!isMissionsAndStatusCompleted)
        {
            if (isTimeOut)
            {
                UI.ShowTimeOut();

                yield break;
            }          
            yield return null;
        }

        Logger.Log("Completed | frameCount" + Time.frameCount);
        UI.HideLoading();

        List<MissionModel> filteredList = new List<MissionModel>();
        // Rows are built only for missions with complete data and a known status; the list is
        // refilled in place so other holders of MissionList see the filtered set.
        filteredList = MissionList.FindAll(m =>
            {
                return (m.isDataComplete() && m.Status != TaskLinkStatus.Unknown);
            });
        MissionList.Clear();
        MissionList.AddRange(filteredList);
        // Started through CoroutineManager because this class is not a MonoBehaviour.
        CoroutineManager.StartCoroutine(UI.BuildMissionItems(MissionList));
    }

    public void Init()
    {
        Logger.Log("++++++Init MissionSystemController++++++");
        GetAllMissions();
        // Coin and diamond purchases re-query every mission's status; Destory removes these
        // handlers.
        RegisterCompletedMissionNotification();
        EventCenter.AddEventHandler(EventID.Event_BuyCoinSucceed, RequestMissionsStats);
        EventCenter.AddEventHandler(EventID.Event_BuyDiamondSucceed, RequestMissionsStats);
        
    }


    public void GetAllMissions()
    {
        MissionList.Clear();
        newMissionDic.Clear();
        isMissionsAndStatusCompleted = false;
        isTimeOut = false;
        Logger.Log("Mission System call GetAllMissions");
        GameManager.GetTsdkManager().PullAllMissions();
    }

    private void RegisterCompletedMissionNotification()
    {
        Logger.Log("Mission System call RegisterCompletedMissionNotification");
        GameManager.GetTsdkManager().RegisterMissionStatusSubject();
    }


    public void AcceptMissionAward(int id, int type)
    {
        Logger.Log("Mission System call AcceptMissionAward id = "  + id);
        Logger.Log("Mission System call AcceptMissionAward type = " + type);
        GameManager.GetTsdkManager().AcceptMissionAward(id, type);
    }

    public void NotifyMissionStatusTimeout()
    {
        isTimeOut = true;
        Logger.Log("NotifyMissionStatusTimeout");
    }

    public void NotifyAllMissionsTimeout()
    {
        isTimeOut = true;
        Logger.Log("NotifyAllMissionsTimeout | frameCount" + Time.frameCount);
    }

    public void NotifyMissionAwardTimeout()
    {
        RefreshMissionState();
        isTimeOut = true;
        // With the window closed only a prompt appears; otherwise the window shows its
        // award-timeout state.
        if (!UI.gameObject.activeSelf)
        {
            Prompt.Show("网络错误，领取失败！");
            return;
        }
        UI.ShowMissionAwardTimeout();
        Logger.Log("NotifyMissionAwardExpired");
    }

    public void NotifyAllMissions(RenviNor.T2UMissions all)
    {
        Logger.Log("Mission System call NotifyAllMissions");

        MissionList.Clear();
        newMissionDic.Clear();

        // A missing config or a nonzero result sets isTimeOut, which ends ShowView's wait with the
        // timeout view.
        config = GameManager.GetConfigManager().GetConfig<MissionConfig>();
        if (config == null)
        {
            isTimeOut = true;
            return;
        }

        if (all.result != 0)
        {
            isTimeOut = true;
            return;
        }
        // Read by PassOneDayGetAllMission to decide the next daily fetch.
        LocalStorage.LastGetMissionTime = System.DateTime.Now;
        int i = 0;
        int totalCount = all.missionNum;
        int[] idList = new int[totalCount];


        for (i = 0; i < totalCount; i++)
        {
            idList[i] = all.missionInfo[i].missionID;
            MissionModel missionModel = new MissionModel();
            missionModel.ID = idList[i];
            missionModel.Type = all.missionInfo[i].missionType;
            int rawStatus = all.missionInfo[i].missionStat;

            // Only codes 1, 5 and 6 are mapped here; everything else starts Unknown and gets its
            // status from the status query that follows.
            switch (rawStatus)
            {
                case 1:
                    missionModel.Status = TaskLinkStatus.Received;
                    break;
                case 5:
                    missionModel.Status = TaskLinkStatus.Over;
                    break;
                case 6:
                    missionModel.Status = TaskLinkStatus.Ended;
                    break;
                default:
                    missionModel.Status = TaskLinkStatus.Unknown;
                    break;
            }
            try
            {
                // The first config entry matching both ID and type fills the model. An empty title
                // or description is skipped, and reType 1 means Money while any other value means
                // Diamond. A null inside the config is logged and the model is still added, to be
                // dropped later by ShowView's isDataComplete filter if it is incomplete.
                foreach (MissionDsp mission in config.MissionDetailList)
                {
                    if (mission.missionID == missionModel.ID && missionModel.Type == mission.missionType)
                    {
                        if (!String.IsNullOrEmpty(mission.title))
                            missionModel.Name = mission.title;
                        if (!String.IsNullOrEmpty(mission.description))
                            missionModel.Description = mission.description;
                        missionModel.TotalProgress = mission.count;
                        if (mission.reward != null)
                        {
                            missionModel.RewardItem = (mission.reward.reType == 1) ? AwardType.Money : AwardType.Diamond;
                            missionModel.RewardAmount = mission.reward.value;
                        }
                        break;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                Logger.Log("MissionDescription Exp :" + e.ToString());
            }
            MissionList.Add(missionModel);
        }

        if (totalCount > 0)
        {
            // With zero missions no query goes out, so the completed flag is set below and
            // ShowView shows an empty list.
            GameManager.GetTsdkManager().QueryMissionStatus(totalCount, idList);
        }
        else
        {
            isMissionsAndStatusCompleted = true;
        }
    }

    public void NotifyMissionStatus(RenviNor.T2UMsgMissionStatusMgr stat)
    {
        bool findMission = false;
        // A failed reply or an empty list leaves the completed flag false, so ShowView keeps
        // waiting until a timeout notification arrives.
        if (stat.resultID == 0 && MissionList.Count > 0)
        {
            int totalCount = stat.missionNum;
            int i;
            for (i = 0; i < totalCount; i++)
            {
                findMission = false;
                int id = stat.missionStatus[i].missionID;
                int new_missionStatus = stat.missionStatus[i].missionStatus;
                Logger.Log("NotifyMissionStatus  id = {0} missionStatus = {1}", id, new_missionStatus);
                foreach (MissionModel missionModel in MissionList)
                {
                    if (missionModel.ID == id)
                    {
						findMission = true;
                        // Progress resets with each reply and is only taken from the first
                        // countValue for code 2 (Doing); code 3 gives CanAward, and code 4 gives
                        // AwardSuccess unless the mission is already Ended or Over.
                        missionModel.CurrentProgress = 0;
                        if (new_missionStatus == 2)
                        {
                            missionModel.CurrentProgress = (int)stat.missionStatus[i].countValue[0];
                            missionModel.Status = TaskLinkStatus.Doing;
                        }
                        else if (new_missionStatus == 3)
                        {
                            missionModel.Status = TaskLinkStatus.CanAward;
                        }
                        else if (new_missionStatus == 4)
                        {
                            if (missionModel.Status != TaskLinkStatus.Ended && missionModel.Status != TaskLinkStatus.Over)
                            {
                                missionModel.Status = TaskLinkStatus.AwardSuccess;
                            }
                        }
                        break;
                    }
                }

                // An ID absent from the list may be a follow-up mission cached by
                // NotifyMissionAward; its cached model is updated the same way and the window
                // swaps it into the row it replaces.
                if (!findMission)
                {
                    //Mission need to move
                    NewMissionCache nmc = null;
                    bool f = newMissionDic.TryGetValue(id, out nmc);
                    if (f)
                    { 
                        if ((nmc.isOccupied) && (nmc.oldIndex != -1) && (nmc.mm.ID == id))
                        {
                            nmc.mm.CurrentProgress = 0;
                            if (new_missionStatus == 2)
                            {
                                nmc.mm.CurrentProgress = (int)stat.missionStatus[i].countValue[0];
                                nmc.mm.Status = TaskLinkStatus.Doing;
                            }
                            else if (new_missionStatus == 3)
                            {
                                nmc.mm.Status = TaskLinkStatus.CanAward;
                            }
                            else if (new_missionStatus == 4)
                            {
                                if (nmc.mm.Status != TaskLinkStatus.Ended || nmc.mm.Status != TaskLinkStatus.Over)
                                {
                                    nmc.mm.Status = TaskLinkStatus.AwardSuccess;
                                }
                            }
                            int oldIndex = nmc.oldIndex;
                           
                            UI.RemoveAndInsertItem(id, oldIndex);
                        }
                    }
                }
            }

            

            // Called without a model, so MissionInGame toggles only the red dot, on when any
            // mission is still CanAward.
            if (bShowRedDot)
            {
                if (_missionCompletedDelegate != null)
                {
                    _missionCompletedDelegate(true);
                }
            }
            else
            {
                if (_missionCompletedDelegate != null)
                {
                    _missionCompletedDelegate(false);
                }
            }
            // Set after every entry is applied, releasing ShowView's wait.
            isMissionsAndStatusCompleted = true;
        }
        else
        {
            Logger.Log(stat.resultID + " | " + MissionList.Count);
            isMissionsAndStatusCompleted = false;
        }
    }



    public void NotifyMissionProgressUpdate(RenviNor.T2UMissionProgress ms)
    {
        int id = ms.m_shMissionID;

        // Updates for missions not in the list are ignored.
        MissionModel target = MissionList.Find(m => m.ID == id);
        if (target != null)
        {
            if (ms.m_shMissionStatus == 2)//TSDK_E_MISSION_STAT_DOING
            {
                target.Status = TaskLinkStatus.Doing;
                target.CurrentProgress = (int)ms.m_i64ConditionValue;
            }
            else if (ms.m_shMissionStatus == 3)//TSDK_E_MISSION_STAT_FINISHED
            {
                target.Status = TaskLinkStatus.CanAward;
                Logger.Log("Mission System Mission(" + id +") Done!");
                if (_missionCompletedDelegate != null)
                {
                    // Clearing hasShowtips lets MissionInGame show a tip for this completion,
                    // using the model passed along.
                    hasShowtips = false;
                    _missionCompletedDelegate(true, target);
                }
            }
        }

        
    }

    public void NotifyMissionAward(RenviNor.T2UMissionAward award)
    {
        Logger.Log("award.resultID: " + award.resultID);
        if (award.resultID == 0)
        {
            // With the window closed only a prompt appears, and no model is updated.
            if (!UI.gameObject.activeSelf)
            {
                Prompt.Show("领取成功！");
                return;
            }
            int id = 0;
            // The mission ID is rebuilt from the transparent bytes, least significant first, since
            // 16 to the power 2i equals 256 to the power i: bytes 0x2A, 0x01 give 42 + 1 × 256 =
            // 298.
            for (int i = 0; i < award.transparentLen; i++)
            {
                id = id + (int)(award.transparent[i] * Math.Pow(16.0F, i * 2));
                Logger.Log("Mission System transparent" + award.transparent[i]);
            }

            Logger.Log("Mission System Award id = " + id);
            MissionModel reward_mission = MissionList.Find(m => m.ID == id);
            if (reward_mission != null)
            {
                // Missions already Ended or Over are left as they are, with no animation.
                if (reward_mission.Status == TaskLinkStatus.Ended || reward_mission.Status == TaskLinkStatus.Over)
                    return;
                else if (reward_mission.Status == TaskLinkStatus.CanAward)
                {
                    reward_mission.Status = TaskLinkStatus.AwardSuccess;
                    UI.Animation_Receive(reward_mission.RewardAmount, reward_mission.RewardItem);
					Logger.Log("NotifyMissionAward  missionStat = {0}", award.missionInfo.missionStat);

                    // The reply's code 6 sets Ended and code 5 sets Over; both then fire a false
                    // call without a model, which clears the red dot.
                    if (award.missionInfo.missionStat == 6)//TSDK_E_MISSION_STAT_ENDED  done
                    {

                        reward_mission.Status = TaskLinkStatus.Ended;
                        if (_missionCompletedDelegate != null)
                        {
                            _missionCompletedDelegate(false);
                        }
                    }
                    else if (award.missionInfo.missionStat == 5)//TSDK_E_MISSION_STAT_OVER	done
                    {
                        reward_mission.Status = TaskLinkStatus.Over;
                        if (_missionCompletedDelegate != null)
                        {
                            _missionCompletedDelegate(false);
                        }
                    }
					else
					{
						// Any other code treats the reply's missionInfo as a follow-up mission,
						// built into a cache entry that remembers the claimed mission's list
						// index.
						NewMissionCache mc = new NewMissionCache ();
						int [] idList = new int[1];

						//find
						mc.oldIndex = MissionList.IndexOf (reward_mission);
						mc.isOccupied = true;
						mc.mm.ID = award.missionInfo.missionID;
						idList[0] = mc.mm.ID;
						mc.mm.Type = award.missionInfo.missionType;

						switch (award.missionInfo.missionStat)
						{
						case 1:
							mc.mm.Status = TaskLinkStatus.Received;
							break;
						default :
							mc.mm.Status = TaskLinkStatus.Unknown;
							break;
						}
						// The entry is kept only when a config entry with matching ID and type has
						// a title, a description and a reward; any missing piece or a null in the
						// config discards it.
						bool isMatch =  false;
						try
						{
							foreach (MissionDsp mission in config.MissionDetailList)
							{
								if (mission.missionID == mc.mm.ID && mc.mm.Type == mission.missionType)
								{
									if (!String.IsNullOrEmpty(mission.title))
									{
										mc.mm.Name = mission.title;
									}
									else
										break;
									if (!String.IsNullOrEmpty(mission.description))
									{
										mc.mm.Description = mission.description;
									}
									else
										break;
									mc.mm.TotalProgress = mission.count;
									if (mission.reward != null)
									{
										mc.mm.RewardItem = (mission.reward.reType == 1) ? AwardType.Money : AwardType.Diamond;
										mc.mm.RewardAmount = mission.reward.value;
									}
									else
										break;
									isMatch = true;
									break;

								}

							}
						}
						catch (NullReferenceException)
						{
							isMatch = false;
						}
						if (!isMatch) {
							mc = null;
						}
						else
						{
							//push
							NewMissionCache oldCacheTemp = null;
							bool oldCache = newMissionDic.TryGetValue(mc.mm.ID, out oldCacheTemp);
							if(oldCache)
							{
								// A newer entry for the same ID replaces the old one.
								newMissionDic[mc.mm.ID]= mc;
							}
							else
							{
								newMissionDic.Add(mc.mm.ID,mc);
							}



							// A single-ID status query; NotifyMissionStatus then finds this ID in
							// the cache and asks the window to swap the row.
							GameManager.GetTsdkManager().QueryMissionStatus(1,idList);
						}
					}
                }
                else
                {
                    Logger.Log("Mission System Accept Reward :Something goes WRONG!!");
                }
            }
        }
        else
        {
            Logger.Log("Mission System 1 resultID = {0}", award.resultID);
            // Only result 126 refreshes states and shows a message box; other failures are just
            // logged.
            if (award.resultID == 126)
            {
                RefreshMissionState();
                UIManager.GetInstance().ShowMessageBox("网络错误，领取失败请稍后重试。", () => { }, false, false);
            }

        }
    }

    /// <summary>
    /// Defaults mark an entry unused with index -1; NotifyMissionStatus acts only on entries that
    /// are occupied, have an index and whose model ID matches.
    /// </summary>
    public class NewMissionCache
    {
        public MissionModel mm;
        public int oldIndex;
        public bool isOccupied;

        public NewMissionCache()
        {
            isOccupied = false;
            oldIndex = -1;
            mm = new MissionModel();
        }
    }


    /// <summary>
    /// Asks each model to update its own status through MissionModel.UpdateStatus.
    /// </summary>
    private void RefreshMissionState()
    {
        for (int i = 0; i < MissionList.Count; i++)
        {
            MissionModel mm = MissionList[i];
            mm.UpdateStatus();
        }
    }
    public bool isMissionsAndStatusCompleted { get;private set; }

    public static void Logout()
    {
        instance = null;

    }

    public bool isTimeOut { get; private set; }

    public void PassOneDayGetAllMission()
    {
        // Both times are converted with LocalStorage.ToServerTime before comparing.
        DateTime now = LocalStorage.ToServerTime(DateTime.Now);

        // Fetches on first run, or once server time is at least one day and two minutes past
        // midnight of the last fetch's day: a fetch at 23:50 allows the next one from 00:02 the
        // following day.
        if ( LocalStorage.LastGetMissionTime == DateTime.MinValue ||
            now - LocalStorage.ToServerTime(LocalStorage.LastGetMissionTime).Date >= new TimeSpan(1, 0, 2, 0))
        {
            GetAllMissions();
            Logger.Log("PassOneDayGetAllMission");
        }
    }

    /// <summary>
    /// params object[] matches the EventCenter handler shape; the arguments are ignored and every
    /// listed mission ID goes into one status query.
    /// </summary>
    private void RequestMissionsStats(params object[] arg1)
    {
        if (MissionList.Count == 0)
        {
            return;
        }
        int[] idList = new int[MissionList.Count];
        for (int i = 0; i < MissionList.Count; i++)
        {
            idList[i] = MissionList[i].ID;
        }
        GameManager.GetTsdkManager().QueryMissionStatus(MissionList.Count,idList);
    }

    /// <summary>
    /// Clears the list and removes the purchase handlers; newMissionDic, the flags and the
    /// singleton itself stay.
    /// </summary>
    public void Destory()
    {
        MissionList.Clear();      
        EventCenter.RemoveEventHandler(EventID.Event_BuyCoinSucceed, RequestMissionsStats);
        EventCenter.RemoveEventHandler(EventID.Event_BuyDiamondSucceed, RequestMissionsStats);
    }



}
