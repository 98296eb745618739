/*
 * Renders one mission row from a MissionModel and keeps it current. Assigning Mission subscribes
 * to the model's status-change notification and redraws, and enable and disable add and remove
 * that subscription. Each redraw fills title, description and reward, hides the progress bar,
 * button and completion marker, then turns on what the status needs. The button is a
 * MissionCommonButton component on a child object. It is swapped for an ExchangeButton or
 * AwardButton as the status changes, with click handlers that call back into
 * MissionSystemController.
 */
using System;
using UnityEngine;

public class MissionItem : MonoBehaviour
{
    public UILabel missionTitleLable;
    public UILabel missionDescriptionLabel;
    public UISprite AwardTypeSprite;
    public UILabel MissionRewardNumLabel;
    public GameObject MissionCompleteGo;
    public UISlider TaskProgressBar;
    public GameObject MissionCommonButtonGo;

    private MissionModel _mission;
	
	/// <summary>
	/// Missions of this Type show an exchange button instead of a progress bar while Doing.
	/// </summary>
	private const int ExchargeMissionType =30;


    public MissionModel Mission
    {
        get
        {
            return _mission;
        }
        set
        {
            _mission = value;
            _mission.NotityStatusChanged += UpdateItem;
            UpdateItem();
        }
    }


    void Start()
    {
        Init();
        // A Mission assigned before Start was drawn before Init resolved the widgets, and that
        // draw's exceptions were caught and logged; this repeats the draw.
        if (Mission != null)
        {
            UpdateItem();
        }
    }

    /// <summary>
    /// Only fields left empty in the inspector are looked up, by fixed child names.
    /// </summary>
    void Init()
    {
        if (missionTitleLable == null)
        {
            missionTitleLable = transform.Find("Name").GetComponent<UILabel>();
        }
        if (missionDescriptionLabel == null)
        {
            missionDescriptionLabel = transform.Find("Description").GetComponent<UILabel>();
        }
        if (AwardTypeSprite == null)
        {
            AwardTypeSprite = transform.Find("AwardTypeSprite").GetComponent<UISprite>();
        }
        if (MissionRewardNumLabel == null)
        {
            MissionRewardNumLabel = transform.Find("MissionRewardNum").GetComponent<UILabel>();
        }
        if (MissionCompleteGo == null)
        {
            MissionCompleteGo = transform.Find("MissionComplete").gameObject;
        }
        if (TaskProgressBar == null)
        {
            TaskProgressBar = transform.Find("TaskProgressBar").GetComponent<UISlider>();
        }
        if (MissionCommonButtonGo == null)
        {
            MissionCommonButtonGo = transform.Find("MissionCommonButton").gameObject;
        }
    }

    void OnEnable()
    {
        if (Mission != null)
        {
            // Removing before adding leaves exactly one subscription however often the row is
            // enabled.
            Mission.NotityStatusChanged -= UpdateItem;
            Mission.NotityStatusChanged += UpdateItem;
        }
    }

    void OnDisable()
    {
        if (Mission != null)
        {
            Mission.NotityStatusChanged -= UpdateItem;
        }
    }

    void UpdateItem()
    {
        try
        {
            if (Mission != null)
            {
                missionTitleLable.text = Mission.Name;

                // With no description the draw stops here, so reward, progress and button keep
                // what the last draw showed.
                if (Mission.Description == null)
                    return;
                if (Mission.Description.Contains("%d"))
                {
                    missionDescriptionLabel.text = Mission.Description.Replace("%d", Mission.TotalProgress.ToString());
                }
                else
                {
                    missionDescriptionLabel.text = Mission.Description;
                }

                // None and any other value leave the sprite from the previous draw.
                switch (Mission.RewardItem)
                {
                    case AwardType.Money:
                        AwardTypeSprite.spriteName = "douzi";
                        break;
                    case AwardType.Diamond:
                        AwardTypeSprite.spriteName = "zuanshi";
                        break;
                    case AwardType.None:
                        break;
                    default:
                        break;
                }

                // RewardAmount 50 shows X50.
                MissionRewardNumLabel.text = string.Format("X{0}", Mission.RewardAmount);
                // Every draw starts with the progress bar, button and completion marker hidden, so
                // each status case only turns on its own parts.
                TaskProgressBar.gameObject.SetActive(false);
                MissionCommonButton common = MissionCommonButtonGo.GetComponent<MissionCommonButton>();
                if (common != null)
                {
                    common.Hide();
                }
                MissionCompleteGo.SetActive(false);
                switch (Mission.Status)
                {
                    case TaskLinkStatus.Received:
                        break;
                    case TaskLinkStatus.Doing:
                        //For EXchange
                        if (Mission.Type == ExchargeMissionType)
                        {
                            // The old button component is removed so its Clicked handlers from an
                            // earlier state don't stay on the object.
                            if (common)
                                Destroy(common);
                            common = MissionCommonButtonGo.AddComponent<ExchangeButton>();
                            // Closing the mission window and opening the shop happen first;
                            // hooking the store's messages to the main view is attempted after
                            // that, and any exception there is only logged.
                            common.Clicked += () =>
                            {
                                MissionSystemController.Instance.UI.HideWindow(null);

                                UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop,0);
                                try
                                {
                                    MainGameViewController mainView = FindObjectOfType<MainGameViewController>();
                                    StoreNew store = FindObjectOfType<StoreNew>();
                                    store.OnStoreMessage += mainView.OnStoreMessage;
                                }
                                catch (Exception ex)
                                {
                                    Logger.Log("Exception:" + ex.Message);
                                }
                                Logger.Log("Exchange Mission Clicked.");
                            };
                            // Show activates and enables the button; the base class disables it on
                            // the first click, so each Show allows one Clicked call.
                            common.Show();
                        }

                        else
                        {
                            TaskProgressBar.gameObject.SetActive(true);
                            // 3 of 10 gives a slider value of 0.3 and the label 3/10.
                            TaskProgressBar.value = Mission.CurrentProgress / (float)Mission.TotalProgress;
                            TaskProgressBar.transform.Find("ProgressLabel").GetComponent<UILabel>().text
                                    = Mission.CurrentProgress + "/" + Mission.TotalProgress;
                        }

                        break;
                    case TaskLinkStatus.CanAward:
                        if (common)
                            Destroy(common);
                        common = MissionCommonButtonGo.AddComponent<AwardButton>();
                        common.Clicked += () =>
                        {

                            // Clicks are ignored while the controller's bDoGetAward flag is set.
                            if (MissionSystemController.Instance.bDoGetAward == true)
                            {
                                Logger.Log("ERROR: mission.CanAward    bDoGetAward");
                                return;
                            }

                            // The claim result comes back through
                            // MissionSystemController.NotifyMissionAward, which updates this
                            // model.
                            if (Mission.RewardItem != AwardType.None)
                            {
                                MissionSystemController.Instance.AcceptMissionAward(Mission.ID, Mission.Type);
                            }
                            else
                            {
                                Logger.Log("ERROR: mission.RewardItem == AwardType.None");
                            }
                        }; 
                        common.Show();
                        
                        break;
                    case TaskLinkStatus.AwardSuccess:
                        // Reuses whatever button component is present and only adds an AwardButton
                        // when none exists, then shows it in its done state.
                        if (common == null)
                            common = MissionCommonButtonGo.AddComponent<AwardButton>();
                        
                        common.Done();
                        break;
                    case TaskLinkStatus.Refresh:
                        break;
                    // Both final statuses show the done button plus the completion marker.
                    case TaskLinkStatus.Ended:
                    case TaskLinkStatus.Over:
                        if (common == null)
                            common = MissionCommonButtonGo.AddComponent<AwardButton>();
      
                        common.Done();
                        MissionCompleteGo.SetActive(true);
                        Logger.Log("Missions End..");
                        break;
                    case TaskLinkStatus.Unknown:
                        break;
                    default:
                        break;

                }
            }
            else
            {
                Logger.Log("%%%%%%%%%%%%%%%%% UpdateItem()    Mission == null");
            }

        }
        catch (Exception e)
        {
            // Any failure during a draw is logged with the mission ID instead of reaching the
            // caller, which may be the controller's status notification.
            Logger.Log("MissionItem Exception:" + e.Message);
            if (Mission != null)
                Logger.Log("Mission ID:" + Mission.ID);
        }
    }

}
