/*
 * Runs a prize-wheel window: a pointer spins over twelve 30-degree prize slots, and a strip of
 * five daily login rewards sits beside it. InitWindowOnAwake caches the child widgets and effects,
 * and ShowWindow calls InitWheelUI to fill and skin them from the static LuckyWheelData. The Go
 * button calls StartLuckyWheel, which randomises the spin, sends the result request and sets
 * rotateSwitch so that Update turns the pointer every frame. The response handler writes
 * rewardIndex, and Update waits for both that and minRotateTime before braking onto the chosen
 * slot. StartRewardAnimation then plays the end effects and opens the receive panel, whose Confirm
 * button calls ReceiveReward to reset the wheel. A failed request goes through StopLuckyWheelSpin
 * instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class LuckyWheel : UIBaseWindow
{
    /// <summary>
    /// Five login-reward slots, bound by index to the children "bg/daily/0" to "bg/daily/4";
    /// ShowLuckyWheelResultUI and ReceiveReward index them with iLoginRewardIndex.
    /// </summary>
    private LuckyWheelItem[] dailyMissionDatas = new LuckyWheelItem[5];
    private UILabel ContinuousDay;
    /// <summary>
    /// Twelve wheel slots, bound by index to "wheel/wheel/0" to "11"; slot i sits at 360 - 30*i
    /// degrees of pointer rotation.
    /// </summary>
    private LuckyWheelItem[] wheelDatas = new LuckyWheelItem[12];
    /// <summary>
    /// Slot index from the server reply; ShowLuckyWheelResultUI reads the prize label and icon from
    /// wheelDatas at this index.
    /// </summary>
    private int iLuckyRewardIndex = 0;
    /// <summary>
    /// Index into dailyMissionDatas of the login reward granted with this spin; any value outside 0
    /// to 4, the -1 default included, means no login reward is shown or marked.
    /// </summary>
    private int iLoginRewardIndex = -1;
    private int iExRewardReason = 0;
    private int iExRewardNum = 0;
    private int iExLoginRewardNum = 0;
    /// <summary>
    /// Boundary counter of the pointer's angle on the previous frame; 11 matches a pointer at zero,
    /// so loopAni moves only when the pointer crosses into a new 30-degree band.
    /// </summary>
    private int tempRotateAngles = 11;
    private float startRotateTime = 0f;
    private float endRotateTime = 0f;
    /// <summary>
    /// Assumed step length in seconds, used to turn smoothTime into a count of braking steps.
    /// </summary>
    private float deltaTime = 0f;
    private float targetAngle = 0f;
    private float minRotateTime = 0f;
    /// <summary>
    /// Target slot as a float; -2 means no server result yet, and every rotation routine keeps
    /// spinning at full speed while it holds that value.
    /// </summary>
    private float rewardIndex = 0f;
    private float smoothTime = 0f;
    private float remainRepeatTime = 0f;
    private float remainAddAngle = 0f;
    private float slowDownCount = 0f;
    private float slowDownAngle = 0f;
	private float rotateSpeed = 0f;
	private bool isEndRotate = false;
	private bool rotateSwitch = false;

    private Transform rotatePointer = null;
    private Transform receiveTran = null;
    private Transform luckyWheelTran = null;
    private UIButton BtnGo = null;
    private GameObject loadingObj = null;

    private UISprite _texture1;
    private UISprite _texture2;
    private UIButton _btnGo;
    private UILabel _goLabel;

    private IOSPrivateConfig iosPrivateConfig;
    private GameObject readyAni = null;
    private GameObject lightAni = null;
    private GameObject loopAni = null;
    private GameObject focusLightAni = null;
    private GameObject endAni = null;
    
    private GameObject changeAni = null;
    private Texture freeLight;
    private Texture diamondLight;
    private UITexture[] effectLight;
    private GameObject effectli;
    private UILabel wheelLabel;
    private UITexture[] uts1;
    private UITexture[] uts2;
    private Texture greenRay;
    private Texture yellowRay;

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_LuckyWheel;

        _texture1 = this.transform.FindChild("Content/LuckyWheel/wheel/wheel/Texture1").GetComponent<UISprite>();
        _texture2 = this.transform.FindChild("Content/LuckyWheel/wheel/wheel/Texture2").GetComponent<UISprite>();

        _btnGo = this.transform.FindChild("Content/LuckyWheel/wheel/go").GetComponent<UIButton>();
        _goLabel = this.transform.FindChild("Content/LuckyWheel/wheel/go/Label").GetComponent<UILabel>();

        this.iosPrivateConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        LuckyWheelData.popupController = GameObject.FindObjectOfType<Lobby.DailyBonus.PopupController>();

        this.luckyWheelTran = this.transform.FindChild("Content/LuckyWheel");
        
        for (int i = 0; i < dailyMissionDatas.Length; i++)
        {
            LuckyWheelItem item = new LuckyWheelItem();
            Transform dailyMissionTran = this.luckyWheelTran.FindChild("bg/daily");
            item.ItemNameLabel = dailyMissionTran.FindChild(i + "/icon/Label").GetComponent<UILabel>();
            item.ItemTexture = dailyMissionTran.FindChild(i + "/icon/Texture").GetComponent<UITexture>();
            item.CurrentDayLabel = dailyMissionTran.FindChild(i + "/icon/Sprite/Label").GetComponent<UILabel>();
            item.Getted = dailyMissionTran.Find(string.Format("{0}/getted", i)).gameObject;
            this.dailyMissionDatas[i] = item;
        }
        this.ContinuousDay = this.luckyWheelTran.FindChild("bg/ContinuousDay").GetComponent<UILabel>();

        for (int i = 0; i < this.wheelDatas.Length; i++)
        {
            LuckyWheelItem item = new LuckyWheelItem();
            Transform wheelTran = this.luckyWheelTran.FindChild("wheel/wheel");
            item.ItemNameLabel = wheelTran.FindChild(i + "/Label").GetComponent<UILabel>();
            item.ItemTexture = wheelTran.FindChild(i + "/Texture").GetComponent<UITexture>();
            this.wheelDatas[i] = item;
        }

        // The Go button stays disabled for the whole spin, so closing is refused with a two-second
        // prompt until a result or failure turns it back on.
        this.luckyWheelTran.FindChild("bg/close").GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            if (this.BtnGo.isEnabled)
            {
                UIManager.GetInstance().HideWindow(windowID);
            }
            else
            {
                Prompt.Show("稍等，正在为您抽奖哟！",Prompt.PromptPosition.CENTER,false,2.0f);
            }
            }));
        
        this.BtnGo = this.luckyWheelTran.FindChild("wheel/go").GetComponent<UIButton>();
        this.BtnGo.onClick.Add(new EventDelegate(this.StartLuckyWheel));

        // The pointer transform is what actually rotates; the wheel itself stays still.
        this.rotatePointer = this.BtnGo.transform.FindChild("pointer");

        this.receiveTran = this.transform.FindChild("Content/Receive");
        // Confirm on the receive panel is the only path that resets the wheel after a finished
        // spin.
        this.receiveTran.FindChild("Confirm").GetComponent<UIButton>().onClick.Add(new EventDelegate(this.ReceiveReward));
        this.loadingObj = this.transform.FindChild("Content/loading").gameObject;

        // 特效
        Transform effectTran = this.luckyWheelTran.FindChild("wheel/Effect");
        this.readyAni = effectTran.FindChild("Ready").gameObject;
        this.lightAni = effectTran.FindChild("Light").gameObject;
        this.loopAni = effectTran.FindChild("Loop").gameObject;
        this.focusLightAni = effectTran.FindChild("FocusLight").gameObject;
        this.changeAni = effectTran.FindChild("Change").gameObject;
        // Ray textures of the two ready groups, swapped between green and yellow by InitWheelUI
        // according to the wheel type.
        uts1 = readyAni.transform.FindChild("ready_g1").GetComponentsInChildren<UITexture>();
        uts2 = readyAni.transform.FindChild("ready_g2").GetComponentsInChildren<UITexture>();
        effectLight = (this.luckyWheelTran).transform.FindChild("wheel/wheel/light/effectLight").GetComponentsInChildren<UITexture>();
        effectli = (this.luckyWheelTran).transform.FindChild("wheel/wheel/light").gameObject;
        // The four light and ray textures are loaded once here and reused for each skin change and
        // each reward animation.
        greenRay = (Texture)GameManager.GetResManager().LoadResource("Textures/LuckyWheel/light_green_zhuanpan" );
        yellowRay = (Texture)GameManager.GetResManager().LoadResource("Textures/LuckyWheel/light_yellow_zhuanpan" );
        freeLight = (Texture)GameManager.GetResManager().LoadResource("Textures/LuckyWheel/light_yellow_zhuanpan2" );
        diamondLight = (Texture)GameManager.GetResManager().LoadResource("Textures/LuckyWheel/light_purple_zhuanpan");

    }

    /// <summary>
    /// No open or close animation type is set for this window.
    /// </summary>
    public override void InitWindowData()
    {

        windowData.AniType = UIWindowAnimationType.None;
    }

    public override void ShowWindow(params object[] data)
    {
        base.ShowWindow(data);
		// Clears any spin left over from an earlier showing before the UI is rebuilt.
		this.rotateSwitch = false;
        this.InitWheelUI();
    }

    private void RequestLuckyWheelResult()
    {
        // The handler is registered before the request is sent so the reply can be matched. The
        // first delegate handles a reply, the second is the failure path, and both end in either a
        // stored rewardIndex or StopLuckyWheelSpin.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgLuckyWheelResult>(RenviNor.TSDKToUnity.OnNotifyLuckyWheelResult, delegate(int msgID, RenviNor.T2UMsgLuckyWheelResult msgBody)
        {
            if (msgBody.iRet == 0)
            {
                this.iLuckyRewardIndex = msgBody.iLuckyRewardIndex;
                this.iLoginRewardIndex = msgBody.iLoginRewardIndex;
                this.iExRewardReason = msgBody.iExRewardReason;
                this.iExRewardNum = msgBody.iExRewardNum;
                this.iExLoginRewardNum = msgBody.iExLoginRewardNum;
                // A lucky index of -1 leaves rewardIndex at -2, so the slowdown never starts and
                // the spin is stopped instead. The same is done when iRet is non-zero or the
                // request times out.
                if (this.iLuckyRewardIndex != -1)
                {
                    this.rewardIndex = this.iLuckyRewardIndex;
                }
                else
                {
                    this.StopLuckyWheelSpin();
                }
                // The bag is refreshed for any successful reply, including the -1 case that stops
                // the spin.
                MyBag.Data.Refresh();
                Logger.Log("RequestLuckyWheelResult.iLuckyRewardIndex={0},iLoginRewardIndex={1},iExRewardReason={2},iExRewardNum={3},iExLoginRewardNum={4}", this.iLuckyRewardIndex, this.iLoginRewardIndex, this.iExRewardReason, this.iExRewardNum, this.iExLoginRewardNum);
            }
            else
            {
                // Return code 101 shows the expired-login alert; every other non-zero code goes
                // through LoadLuckyWheelFail. In both cases the spin is reset.
                if (msgBody.iRet == 101)
                {
                    Alert.ShowLoginTokenExpiredAlert();
                }
                else
                {
                    LuckyWheelData.LoadLuckyWheelFail();
                }
                this.StopLuckyWheelSpin();
                Logger.Log("RequestLuckyWheelResult Fail ! iRet={0}", msgBody.iRet);
            }

        }, delegate
        {
            LuckyWheelData.LoadLuckyWheelFail();
            this.StopLuckyWheelSpin();
        }, 8);

        RenviNor.U2TMsgLuckyWheelResult msg = default(RenviNor.U2TMsgLuckyWheelResult);
        msg.cmdId = (int)RenviNor.UnityToTSDK.ReqLLuckyWheelResult;
        msg.iConfigID = LuckyWheelData.luckyWheelConfigID;
		msg.iDiamondCost = LuckyWheelData.iDiamondCost;
        // Privilege is encoded as a flag: SQ or WX members send 1, QQGAME 2, QZONE 4, anything
        // else 0. userPrivilegeType is assigned in InitWheelUI from the login platform.
        switch (LuckyWheelData.userPrivilegeType)
		        {
	            case USER_PRIVILEGE_TYPE.SQ_MEMBER :
		            case USER_PRIVILEGE_TYPE.WX_MEMBER:
	                    msg.iReserver = 1;
	                    break;
	             case USER_PRIVILEGE_TYPE.QQGAME:
		             msg.iReserver = 2;
		                    break;
                 case USER_PRIVILEGE_TYPE.QZONE:
	                msg.iReserver = 4;
                        break;
                 default:
                     msg.iReserver = 0;
                     break;
             }
        msg.clientVersion = Ver0.Current.VersionCode;

        // The nickname goes through GetBytes with 64, and the length field is taken from the array
        // that comes back, not from the string.
        msg.nickName = TSDKWrapper.GetBytes(LocalStorage.NickString, 64);
        msg.nickNameLen = msg.nickName.Length;
	    msg.ruleID = LuckyWheelData.ruleID;
        GameManager.GetTsdkManager().OnRenviNor(msg);
        Logger.Log("******RequestLuckyWheelResult!******");
    }

    private void StartLuckyWheel()
    {

      // With no stored diamond balance the check is skipped and the spin goes ahead. Otherwise a
      // balance below the cost opens a message box whose second delegate opens the shop with
      // argument 1, and no spin starts.
      if (LocalStorage.Diamond != null)
        {
        if (LocalStorage.Diamond.Value < LuckyWheelData.iDiamondCost)
        {
            UIManager.GetInstance().ShowMessageBox("钻石不足了，立即去补充一些？", delegate()
            {
            }, delegate
            {
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[] { 1 });
            }, false, "quedingbutton", false);
            return;
        }
        }
        // Marks the target angle as not yet computed; the spin loop computes it once, on the first
        // frame where both the minimum time has passed and the result is known.
        this.isEndRotate = true;

        this.deltaTime = 0.015f;
        this.startRotateTime = Time.time + this.deltaTime;
        // -2 is the "not braking yet" sentinel for endRotateTime, and -2 for rewardIndex means no
        // result yet.
        this.endRotateTime = -2f;
        this.rewardIndex = -2f;
        // The pointer spins at least 1.7 to 2 seconds even when the reply comes back at once.
        this.minRotateTime = UnityEngine.Random.Range(1.7f, 2f);
        // Degrees per frame, not per second. Update applies it every frame without scaling by
        // frame time, so the visible speed depends on frame rate.
        this.rotateSpeed = UnityEngine.Random.Range(12.5f, 13f);
		this.smoothTime = UnityEngine.Random.Range(1f, 3f);
        this.targetAngle = 0f;

        // Number of braking steps, for example (1 / 0.015) * 2 = 133.3 when smoothTime is 2; only
        // RotateWheelPointer2 reads it.
        this.remainRepeatTime = (1f / this.deltaTime) * this.smoothTime;
        // Precomputed braking distance for RotateWheelPointer2; Update resets it to zero and
        // measures its own distance once the target is known.
        this.remainAddAngle = this.CalculateAnimRotateAngle();
        // The pointer starts each spin from zero, where tempRotateAngles is 11, so the first band
        // crossing is detected correctly.
        this.rotatePointer.localEulerAngles = Vector3.zero;

        // The request goes out before the button is disabled and the spin switched on; the reply
        // handler only writes fields, so the order just has to finish within this call.
        this.RequestLuckyWheelResult();
        this.BtnGo.isEnabled = false;
        this.StartRotateAnimation();
		this.rotateSwitch = true;
    }

    private void RotateWheelPointer1()
    {
        // While the result is pending or the minimum time has not passed, the pointer keeps
        // turning 5 degrees per call below.
        if (Time.time - this.startRotateTime >= this.minRotateTime && this.rewardIndex != -2f)
        {

            // Slot 0's target is 360 degrees, which localEulerAngles reports as near 0, so it is
            // caught by a window of less than 1 degree instead of the equality below.
            if (rewardIndex == 0f)
            {
                if (rotatePointer.localEulerAngles.z > -1f && rotatePointer.localEulerAngles.z < 1f)
                {
                    // CancelInvoke by name stops pending invokes of this method on this component
                    // before the reward animation starts.
                    this.CancelInvoke("RotateWheelPointer1");
                    StartCoroutine(this.StartRewardAnimation());
                    return;
                }
            }
            // targetAngle is 0 here as set by StartLuckyWheel, so the truncated angle must equal
            // 360 - 30*index, for example 270 for slot 3. Steps of 5 from zero land on such whole
            // values exactly.
            if (((int)rotatePointer.localEulerAngles.z) - this.targetAngle == 360f - this.rewardIndex * 30f)
            {
                this.CancelInvoke("RotateWheelPointer1");
                StartCoroutine(this.StartRewardAnimation());
                return;
            }
        }
        this.rotatePointer.Rotate(Vector3.forward, -5f);
        float eulerAngle = this.rotatePointer.localEulerAngles.z;
        // Band counter: angles below 15 count as 11, otherwise floor((z - 15) / 30). For example,
        // z = 100 gives 2, and loopAni snaps to 30 * floor(100 / 30) = 90.
        int anglesCount = (eulerAngle < 15f) ? 11 : ((int)((eulerAngle - 15f) / 30f));
        if (anglesCount != this.tempRotateAngles)
        {
            if (!this.loopAni.activeInHierarchy)
            {
                this.loopAni.SetActive(true);
            }
            this.loopAni.transform.localEulerAngles = new Vector3(0f, 0f, 30 * ((int)(eulerAngle / 30)));
        }
        this.tempRotateAngles = anglesCount;
    }

    private void RotateWheelPointer2()
    {
        float num = this.rotateSpeed;
        if (Time.time - this.startRotateTime >= this.minRotateTime && this.rewardIndex != -2f)
        {
            if (this.isEndRotate)
            {
                // The target is shifted by the precomputed braking distance. Because rotation
                // decreases the angle, braking from target by about remainAddAngle degrees ends on
                // the slot at 360 - 30*index.
                this.targetAngle = (360f - this.rewardIndex * 30f + this.remainAddAngle) % 360f;
                this.isEndRotate = false;
                this.slowDownCount = 0f;
            }
            float tempRotateSpeed = num;
            if (this.endRotateTime == -2f)
            {
                float modulus = rotatePointer.localEulerAngles.z;
                float tempAngle = Mathf.Abs(modulus - this.targetAngle);
                // Inside one step of the target, the step is cut to the remaining gap so the
                // pointer lands on the target instead of overshooting it.
                if (0.01f < tempAngle && tempAngle <= this.rotateSpeed)
                {
                    tempRotateSpeed = tempAngle;
                }
                else
                {
                    if (tempAngle <= 0.01f && this.endRotateTime == -2f)
                    {
                        this.endRotateTime = Time.time;
                    }
                }
            }
            if (this.endRotateTime != -2f)
            {
                // Speed falls linearly from rotateSpeed to 0 over remainRepeatTime steps, the same
                // ramp CalculateAnimRotateAngle summed.
                tempRotateSpeed = Mathf.Lerp(this.rotateSpeed, 0f, this.slowDownCount / this.remainRepeatTime);
                this.slowDownCount++;
                if (tempRotateSpeed <= 0f)
                {
                    this.CancelInvoke("RotateWheelPointer");
                    StartCoroutine(this.StartRewardAnimation());
                    return;
                }
            }
            this.rotatePointer.Rotate(Vector3.forward, -tempRotateSpeed);
        }
        else
        {
            this.rotatePointer.Rotate(Vector3.forward, -num);
        }
        float eulerAngle = this.rotatePointer.localEulerAngles.z;
        int anglesCount = (eulerAngle < 15f) ? 11 : ((int)((eulerAngle - 15f) / 30f));
        if (anglesCount != this.tempRotateAngles)
        {
            if (!this.loopAni.activeInHierarchy)
            {
                this.loopAni.SetActive(true);
            }
            this.loopAni.transform.localEulerAngles = new Vector3(0f, 0f, 30 * ((int)(eulerAngle / 30)));
        }
        this.tempRotateAngles = anglesCount;
    }

    private void RotateWheelPointer()
    {
        float num = this.rotateSpeed;
        // Works like Update, but eases all the way to 0 and returns without a final rotation once
        // the step is 0.01 degrees or less.
        if (Time.time - this.startRotateTime >= this.minRotateTime && this.rewardIndex != -2f)
        {
            if (this.isEndRotate)
            {
                this.targetAngle = 360f - this.rewardIndex * 30f;
                this.isEndRotate = false;
                this.remainAddAngle = 0f;
                this.slowDownAngle = 0f;
            }
            float tempRotateSpeed = num;
            float currentAngle = this.rotatePointer.localEulerAngles.z;
            float modulus = currentAngle - this.targetAngle;
            if (this.endRotateTime == -2f)
            {
                if ((modulus >= -150f && modulus <= -0.01f) || modulus >= 210f)
                {
                    this.endRotateTime = Time.time;
                    if (modulus >= -150f && modulus <= -0.01f)
                    {
                        this.remainAddAngle = 360f - this.targetAngle + this.rotatePointer.localEulerAngles.z;
                    }
                    else
                    {
                        this.remainAddAngle = modulus;
                    }
                }
            }
            if (this.endRotateTime != -2f)
            {
                // With the end value 0, each step is rotateSpeed * (1 - covered / distance), so
                // the covered angle only approaches the distance geometrically; the 0.01 threshold
                // is what ends it.
                tempRotateSpeed = Mathf.Lerp(this.rotateSpeed, 0.0f, (float)(this.slowDownAngle / this.remainAddAngle));
                this.slowDownAngle += tempRotateSpeed;
                if (tempRotateSpeed <= 0.01f)
                {
                    this.CancelInvoke("RotateWheelPointer");
                    StartCoroutine(this.StartRewardAnimation());
                    return;
                }
            }
            this.rotatePointer.Rotate(Vector3.forward, -tempRotateSpeed);
        }
        else
        {
            this.rotatePointer.Rotate(Vector3.forward, -num);
        }
        float eulerAngle = this.rotatePointer.localEulerAngles.z;
        int anglesCount = eulerAngle < 15f ? 11 : (int)((eulerAngle - 15f) / 30f);
        if (anglesCount != this.tempRotateAngles)
        {
            if (!this.loopAni.activeInHierarchy)
            {
                this.loopAni.SetActive(true);
            }
            this.loopAni.transform.localEulerAngles = new Vector3(0f, 0f, 30 * ((int)(eulerAngle / 30)));
        }
        this.tempRotateAngles = anglesCount;
    }
	private void Update(){
		// Drives the spin once per frame while rotateSwitch is set: full speed until the result
		// and minimum time are in, then one braking phase that lands on the result slot.
		if (rotateSwitch) {
			float num = this.rotateSpeed;
			if (Time.time - this.startRotateTime >= this.minRotateTime && this.rewardIndex != -2f) {
				if (this.isEndRotate) {
					// Slot i sits at 360 - 30*i: slot 3 gives 270, and slot 0 gives 360, which the
					// reported angle (0 to below 360) never equals; the range test below still
					// handles it.
					this.targetAngle = 360f - this.rewardIndex * 30f;
					this.isEndRotate = false;
					this.remainAddAngle = 0f;
					this.slowDownAngle = 0f;
				}
				float currentAngle = this.rotatePointer.localEulerAngles.z;
				float modulus = currentAngle - this.targetAngle;
				if (this.endRotateTime == -2f) {
					// Braking starts when the remaining clockwise travel to the target is between
					// 210 and 360 degrees. For a target of 270 and z = 260, the modulus is -10 and
					// the distance is 360 - 270 + 260 = 350. For a target of 30 and z = 250, the
					// modulus is 220 and that is the distance.
					if ((modulus >= -150f && modulus <= -0.01f) || modulus >= 210f) {
						this.endRotateTime = Time.time;
						if (modulus >= -150f && modulus <= -0.01f) {
							this.remainAddAngle = 360f - this.targetAngle + this.rotatePointer.localEulerAngles.z;
						} else {
							this.remainAddAngle = modulus;
						}
					}
				}
				if (this.endRotateTime != -2f) {
					// Speed falls linearly with the share of braking distance covered, from
					// rotateSpeed down to 1. Easing toward 1 rather than 0 keeps each step near a
					// degree, so the remaining gap closes in a finite number of frames.
					num = Mathf.Lerp (this.rotateSpeed, 1f, (float)(this.slowDownAngle / this.remainAddAngle));
					this.slowDownAngle += num;
					// Stops on a speed of about 1 or less, or on 0.5 degrees or less left. No
					// return follows, so this frame's step below is still applied, which
					// slowDownAngle already counted.
					if (num <= 1.01f || (this.remainAddAngle - this.slowDownAngle) <= 0.5f) {
						this.CancelInvoke ("RotateWheelPointer");
						StartCoroutine (this.StartRewardAnimation ());
						this.rotateSwitch = false;

					}
				}     
			}
			// The step is in degrees per frame; the negative sign turns the pointer clockwise, so
			// its reported angle decreases.
			this.rotatePointer.Rotate (Vector3.forward, -num);
			float eulerAngle = this.rotatePointer.localEulerAngles.z;
			int anglesCount = eulerAngle < 15f ? 11 : (int)((eulerAngle - 15f) / 30f);
			if (anglesCount != this.tempRotateAngles) {
				if (!this.loopAni.activeInHierarchy) {
					this.loopAni.SetActive (true);
				}
				this.loopAni.transform.localEulerAngles = new Vector3 (0f, 0f, 30 * ((int)(eulerAngle / 30)));
			}
			this.tempRotateAngles = anglesCount;
		}
	}

    /// <summary>
    /// Sums a linear ramp from rotateSpeed down to 0 over (1 / deltaTime) * smoothTime steps, which
    /// comes to about half of speed times steps. For speed 12.5 and smoothTime 1, the 67 iterations
    /// add up to about 423 degrees.
    /// </summary>
    private float CalculateAnimRotateAngle()
    {
        float angles = 0f;
        float count = (1f / this.deltaTime) * this.smoothTime;
        for (float i = 0f; i < count; i++)
        {
            angles += Mathf.Lerp(this.rotateSpeed, 0f, i / count);
        }
        return angles;
    }

    private void ShowLuckyWheelResultUI()
    {
        // Turning the Go button back on also lets the close button hide the window again.
        this.BtnGo.isEnabled = true;
        this.receiveTran.gameObject.SetActive(true);
        Transform luckyRewardTran = this.receiveTran.FindChild("IconBg/LuckyReward");
        // With a login reward, both icons sit side by side at x = -104 and 104; without one, the
        // lucky icon is centred and the login icon is hidden and cleared.
        if (this.iLoginRewardIndex >= 0 && this.iLoginRewardIndex != -1 && this.iLoginRewardIndex < this.dailyMissionDatas.Length)
        {
            luckyRewardTran.localPosition = new Vector3(-104f, 64f, 0f);
            Transform loginRewardTran = this.receiveTran.FindChild("IconBg/LoginReward");
            loginRewardTran.localPosition = new Vector3(104f, 64f, 0f);
            loginRewardTran.gameObject.SetActive(true);
            loginRewardTran.GetComponent<UITexture>().mainTexture = this.dailyMissionDatas[this.iLoginRewardIndex].ItemTexture.mainTexture;
            // The parentheses add the base count and the server's extra before the text is joined.
            // A name "Gold×" with count 100 and extra 20 shows "Gold×120", not "Gold×10020".
            loginRewardTran.FindChild("Label").GetComponent<UILabel>().text = this.dailyMissionDatas[this.iLoginRewardIndex].ReceiveRewardItemName + (this.dailyMissionDatas[this.iLoginRewardIndex].ReceiveRewardItemNum + this.iExLoginRewardNum);
        }
        else
        {
            luckyRewardTran.localPosition = new Vector3(0f, 64f, 0f);
            Transform loginRewardTran = this.receiveTran.FindChild("IconBg/LoginReward");
            loginRewardTran.gameObject.SetActive(false);
            loginRewardTran.GetComponent<UITexture>().mainTexture = null;
            loginRewardTran.FindChild("Label").GetComponent<UILabel>().text = string.Empty;

        }
        // Prize icon and label are copied from the wheel slot the server chose, with iExRewardNum
        // added to the configured count.
        luckyRewardTran.GetComponent<UITexture>().mainTexture = this.wheelDatas[this.iLuckyRewardIndex].ItemTexture.mainTexture;
        luckyRewardTran.FindChild("Label").GetComponent<UILabel>().text = this.wheelDatas[this.iLuckyRewardIndex].ReceiveRewardItemName + (this.wheelDatas[this.iLuckyRewardIndex].ReceiveRewardItemNum + this.iExRewardNum);
    }

    private void ReceiveReward()
    {
        if (this.iLoginRewardIndex >= 0 && this.iLoginRewardIndex != -1 && this.iLoginRewardIndex < this.dailyMissionDatas.Length)
        {
            this.dailyMissionDatas[this.iLoginRewardIndex].Getted.SetActive(true);
        }
        // Diamond and money are re-queried because the spin may have cost or awarded currency.
        CGIManager.GetDiamondNumber();
        GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);
        this.receiveTran.gameObject.SetActive(false);
        // Pointer and effects go back to their idle state before deciding whether the window stays
        // open.
        this.rotatePointer.localEulerAngles = Vector3.zero;
        this.InitAnimationGameObject();
        Logger.Log("ReceiveReward   LuckyWheelData.iFreeCount = {0}" , LuckyWheelData.iFreeCount);
        // On the last free spin, an active free-wheel activity of config type causes the activity
        // entry to be hidden and the window closed. Otherwise the wheel is hidden behind the
        // loading view while the status is fetched again. With more free spins left the count just
        // drops by one, and at zero or below nothing changes.
        if (LuckyWheelData.iFreeCount == 1)
        {
            for (int i = 0; LuckyWheelData.selectUIActivities != null && i < LuckyWheelData.selectUIActivities.Length; i++)
            {
                if (LuckyWheelData.selectUIActivities[i] != null && LuckyWheelData.selectUIActivities[i].btnType == (int)ACTIVITY_TYPE.config &&
                    LuckyWheelData.selectUIActivities[i].DiamondWheelSwitch == (int)LUCKY_WHEEL_TYPE.FREE)
                {
                    // The lookup and re-layout are wrapped so that any exception here is only
                    // logged and the window is still closed.
                    try
                    {
                        Transform button = UIManager.GetInstance().uiroot.gameObject.transform.Find("Activity/Activities/ActivitiesGrid/ActBtnLucky");
                        if (button != null)
                        {
                            button.gameObject.SetActive(false);
                            ActivitiesUI parent = button.parent.GetComponent<ActivitiesUI>();
                            if (parent)
                            {
                                parent.ArrangeActivityIcon();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("ReceiveReward() Exception:" + ex.Message);
                    }
                    UIManager.GetInstance().HideWindow(windowID);
                    return;
                }
            }
            this.loadingObj.SetActive(true);
            this.luckyWheelTran.gameObject.SetActive(false);
            LuckyWheelData.RequestLuckyWheelStatus();
        }
        else if (LuckyWheelData.iFreeCount > 1)
        {
            LuckyWheelData.iFreeCount--;
        }
    }

    private void SetDiamondAddinfo()
    {

    }
    public void InitWheelUI()
    {
        // Hides the loading view shown by ReceiveReward while the status was reloading.
        this.loadingObj.SetActive(false);

        this.ContinuousDay.text = LuckyWheelData.iSucLoginDay.ToString();
        // The change effect plays only when a previous type was recorded and differs from the
        // current one; the first showing just records the type.
        LUCKY_WHEEL_TYPE? lastwheel = LuckyWheelData.lastLuckyWheelType;
        if (lastwheel != null) {
                if (LuckyWheelData.lastLuckyWheelType.Value != LuckyWheelData.luckyWheelType) {
                    changeAni.SetActive(true);
                }
        }
        LuckyWheelData.lastLuckyWheelType = LuckyWheelData.luckyWheelType;
        Logger.Log("InitWheelUI LuckyWheelData.luckyWheelType = {0}",LuckyWheelData.luckyWheelType);
        
        effectli.SetActive( true );
        // The pay skin is applied only if some selected activity is a config-type pay wheel, while
        // the free skin is applied unconditionally. With neither type, the skin from the previous
        // showing stays.
        if(LuckyWheelData.luckyWheelType == LUCKY_WHEEL_TYPE.PAY ){
            for (int i = 0; LuckyWheelData.selectUIActivities != null && i < LuckyWheelData.selectUIActivities.Length; i++)
            {
                if (LuckyWheelData.selectUIActivities[i].btnType == (int)ACTIVITY_TYPE.config && LuckyWheelData.selectUIActivities[i].DiamondWheelSwitch == (int)LUCKY_WHEEL_TYPE.PAY)
                {
                    _texture1.spriteName = "shoufeizhuanpan";
                    _texture2.spriteName = "shoufeizhuanpan";
                    _btnGo.normalSprite = "BtnGo";
                    
                    for(int j = 0; j < effectLight.Length; j++)
                    {
                        effectLight[j].mainTexture = diamondLight;
                    }
                    for (int i1 = 0; i1 < wheelDatas.Length; i1++)
                    {
                        wheelDatas[i1].ItemNameLabel.color = new Color( 0.8f , 0.47058824f , 0.08627451f ,1f );
                    }
                    _goLabel.gameObject.SetActive(true);
                    for(int i1 =0 ; i1 < uts1.Length ; i1++){
                        uts1[i1].mainTexture = yellowRay;
                    }
                    for(int i1 =0 ; i1 < uts2.Length ; i1++){
                        uts2[i1].mainTexture = yellowRay;

                    }
                    for(int j = 0; j < effectLight.Length; j++)
                    {
                        effectLight[j].mainTexture = diamondLight;
                    }
                }
            }
        }else if(LuckyWheelData.luckyWheelType == LUCKY_WHEEL_TYPE.FREE )
        {
            _texture1.spriteName = "mianfeizhuanpan";
            _texture2.spriteName = "mianfeizhuanpan";
            _btnGo.normalSprite = "BtnStart";
            for(int i = 0; i < effectLight.Length; i++)
            {
                effectLight[i].mainTexture = freeLight;
            }
            for (int i1 = 0; i1 < wheelDatas.Length; i1++)
            {
                wheelDatas[i1].ItemNameLabel.color = new Color( 0.89411765f , 1f , 0.7607843f ,1f );
            }
            _goLabel.gameObject.SetActive(false);
            for(int i1 =0 ; i1 < uts1.Length ; i1++){
                uts1[i1].mainTexture = greenRay;
            }
            for(int i1 =0 ; i1 < uts2.Length ; i1++){
                uts2[i1].mainTexture = greenRay;
            }
        }



        // Only promotes the privilege type: QQ with an SQ membership, or Wechat when
        // WXMemberStatus is not 1. Nothing here clears an earlier value.
        if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.QQ)
		{     
                if (LocalStorage.SQMemberStatus)
                {
                    LuckyWheelData.userPrivilegeType = USER_PRIVILEGE_TYPE.SQ_MEMBER;
                }
		}
        else if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.Wechat)
		{
				    if (LocalStorage.WXMemberStatus != 1)
				    {
				        LuckyWheelData.userPrivilegeType = USER_PRIVILEGE_TYPE.WX_MEMBER;
				    }
		}
		else if(LoginManager.CurrentPlatform == Apollo.ApolloPlatform.PCLogin)
		{
		}

        // The privilege panel appears only when the config has VIP settings enabled and the player
        // allows privilege display. QQ shows a VIP or super-VIP row and a game-centre row, while
        // Wechat shows only the game-centre row; percentages come from the config.
        if (this.iosPrivateConfig != null && this.iosPrivateConfig.VipSetting != null && this.iosPrivateConfig.VipSetting.Enabled && LocalStorage.ShowPrivilege)
        {
            Transform privilegeTran = this.transform.FindChild("Content/LuckyWheel/privilege");
            if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.QQ)
            {
                privilegeTran.gameObject.SetActive(true);
                if (LocalStorage.VipStatus.Value.isSuperVip)
                {
                    Transform vipTransform = privilegeTran.FindChild("Vip");
                    vipTransform.FindChild("IconVip").gameObject.SetActive(false);// qqVip
                    vipTransform.FindChild("IconSvip").gameObject.SetActive(true);// qqsvip
                    vipTransform.GetComponent<UILabel>().text = "超级会员免费轮盘奖励";
                    vipTransform.FindChild("Label").GetComponent<UILabel>().text = "+" + this.iosPrivateConfig.VipSetting.QQSvipPercent;
                }
                else
                {
                    Transform vipTransform = privilegeTran.FindChild("Vip");
                    vipTransform.FindChild("IconVip").gameObject.SetActive(true);// qqVip
                    vipTransform.FindChild("IconSvip").gameObject.SetActive(false);// qqsvip
                    vipTransform.GetComponent<UILabel>().text = "QQ会员免费轮盘奖励";
                    vipTransform.FindChild("Label").GetComponent<UILabel>().text = "+" + this.iosPrivateConfig.VipSetting.QQVipPercent;
                }
                Transform gameCenterTransForm = privilegeTran.FindChild("GameCenter");
                gameCenterTransForm.gameObject.SetActive(true);
                gameCenterTransForm.GetComponent<UILabel>().text = "QQ游戏中心启动连续登录奖励";
                gameCenterTransForm.FindChild("icon").gameObject.SetActive(true);// aqq
                gameCenterTransForm.FindChild("WxIcon").gameObject.SetActive(false);// wx
                gameCenterTransForm.FindChild("Label").GetComponent<UILabel>().text = "+" + this.iosPrivateConfig.VipSetting.SQGameCenterPercent;
            }
            else if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.Wechat)
            {
                privilegeTran.gameObject.SetActive(true);
                privilegeTran.FindChild("Vip").gameObject.SetActive(false);
                Transform gameCenterTransForm = privilegeTran.FindChild("GameCenter");
                gameCenterTransForm.gameObject.SetActive(true);
                gameCenterTransForm.GetComponent<UILabel>().text = "微信游戏中心启动连续登录奖励";
                gameCenterTransForm.FindChild("icon").gameObject.SetActive(false);// aqq
                gameCenterTransForm.FindChild("WxIcon").gameObject.SetActive(true);// wx
                gameCenterTransForm.FindChild("Label").GetComponent<UILabel>().text = "+" + this.iosPrivateConfig.VipSetting.WXGameCenterPercent;
            }
        }

        if (LuckyWheelData.luckyWheelConfig != null)
        {
            Logger.Log("InitWheelUI LuckyWheelData.luckyWheelConfig");
			// The diamond price is taken from the config here, so StartLuckyWheel and the request
			// both use the value from the latest showing.
			LuckyWheelData.iDiamondCost = LuckyWheelData.luckyWheelConfig.DiamondPrice;
			this._goLabel.text = LuckyWheelData.iDiamondCost.ToString();

            // Fills at most MaxRouletteItem slots. A null entry is logged and skipped, leaving
            // that slot's earlier texts and counts in place.
            for (int i = 0; i < LuckyWheelData.luckyWheelConfig.MaxRouletteItem && LuckyWheelData.luckyWheelConfig.RouletteItems != null; i++)
            {
                Transform bigPrizeTran = this.wheelDatas[i].ItemNameLabel.transform.parent.FindChild("BigPrize");
                if (LuckyWheelData.luckyWheelConfig.RouletteItems[i] == null)
                {
                    Logger.Log(string.Format("[InitWheelUI] LuckyWheelData.luckyWheelConfig.RouletteItems[{0}] is null.",i));
                    continue;
                }
                // A non-empty extra description turns on the slot's BigPrize label; an empty one
                // hides it.
                if (LuckyWheelData.luckyWheelConfig.RouletteItems[i].strExtraDesc != string.Empty)
                {
                    bigPrizeTran.gameObject.SetActive(true);
                    bigPrizeTran.GetComponent<UILabel>().text = LuckyWheelData.luckyWheelConfig.RouletteItems[i].strExtraDesc;
                }
                else
                {
                    bigPrizeTran.gameObject.SetActive(false);
                }
                this.wheelDatas[i].ItemID = LuckyWheelData.luckyWheelConfig.RouletteItems[i].strItemID;
                // The "×" suffix is stored with the name so the result label reads name×count.
                this.wheelDatas[i].ReceiveRewardItemName = LuckyWheelData.luckyWheelConfig.RouletteItems[i].strItemName + "×";
                this.wheelDatas[i].ReceiveRewardItemNum = LuckyWheelData.luckyWheelConfig.RouletteItems[i].nItemNum;
                this.wheelDatas[i].ItemNameLabel.text = LuckyWheelData.luckyWheelConfig.RouletteItems[i].strItemNameOnWheel;
                // The old icon is cleared before the remote image is requested, so a stale picture
                // is not shown while it loads.
                this.wheelDatas[i].ItemTexture.mainTexture = null;
                ImageProvider.Instance.SetRemoteImage(this.wheelDatas[i].ItemTexture, LuckyWheelData.luckyWheelConfig.RouletteItems[i].strIconURL );
            }
        }

        if (LuckyWheelData.loginRewardsConfig != null)
        {
            Logger.Log("InitWheelUI LuckyWheelData.loginRewardsConfig");
            for (int i = 0; i < this.dailyMissionDatas.Length && LuckyWheelData.loginRewardsConfig.LoginRewardsItems != null; i++)
            {
                if (LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i] == null)
                {
                    Logger.Log(string.Format("[InitWheelUI] LuckyWheelData.loginRewardsConfig.LoginRewardsItems[{0}] is null.", i));
                    continue;
                }
                // Days already reached by the login streak are styled. On the day equal to the
                // streak, the slot shows IconBg while free spins remain, otherwise ReceiveBg with
                // the received mark. Earlier days are marked received and hand IconBg to the next
                // slot, which that slot's own turn may override.
                if (LuckyWheelData.iSucLoginDay >= LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].strDayIndex)
                {
                    if (i < 4)
                    {
                        if (LuckyWheelData.iSucLoginDay == LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].strDayIndex)
                        {

                            this.dailyMissionDatas[i].ItemNameLabel.transform.parent.GetComponent<UISprite>().spriteName = LuckyWheelData.iFreeCount > 0 ? "IconBg" : "ReceiveBg";
                            this.dailyMissionDatas[i].Getted.SetActive((LuckyWheelData.iFreeCount <= 0));
                        }
                        else
                        {
                            this.dailyMissionDatas[i].ItemNameLabel.transform.parent.GetComponent<UISprite>().spriteName = "ReceiveBg";
                            this.dailyMissionDatas[i].Getted.SetActive(true);
                            this.dailyMissionDatas[i + 1].ItemNameLabel.transform.parent.GetComponent<UISprite>().spriteName = "IconBg";
                        }
                    }
                    else
                    {
                        this.dailyMissionDatas[i].ItemNameLabel.transform.parent.GetComponent<UISprite>().spriteName = LuckyWheelData.iFreeCount > 0 ? "IconBg" : "ReceiveBg";
                        this.dailyMissionDatas[i].Getted.SetActive((LuckyWheelData.iFreeCount <= 0));
                    }
                }
                this.dailyMissionDatas[i].ItemID = LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].strItemID;
                this.dailyMissionDatas[i].ReceiveRewardItemName = LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].strItemName + "×";
                this.dailyMissionDatas[i].ReceiveRewardItemNum = LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].nItemNum;
                this.dailyMissionDatas[i].ItemNameLabel.text = LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].strItemNameOnWheel;
                // The day label is the configured day index followed by a day suffix.
                this.dailyMissionDatas[i].CurrentDayLabel.text = LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].strDayIndex + "天";
                this.dailyMissionDatas[i].ItemTexture.mainTexture = null;
                ImageProvider.Instance.SetRemoteImage(this.dailyMissionDatas[i].ItemTexture, LuckyWheelData.loginRewardsConfig.LoginRewardsItems[i].strIconURL );
            }

            // Before the first configured day is reached, slot 0 is forced back to an unreceived
            // IconBg.
            if (LuckyWheelData.loginRewardsConfig.LoginRewardsItems != null && LuckyWheelData.loginRewardsConfig.LoginRewardsItems.Length > 0 &&
                LuckyWheelData.loginRewardsConfig.LoginRewardsItems[0] != null && LuckyWheelData.iSucLoginDay < LuckyWheelData.loginRewardsConfig.LoginRewardsItems[0].strDayIndex)
            {
                this.dailyMissionDatas[0].Getted.SetActive(false);
                this.dailyMissionDatas[0].ItemNameLabel.transform.parent.GetComponent<UISprite>().spriteName = "IconBg";
            }
        }
        // Shows the wheel again after ReceiveReward hid it during a status reload.
        this.luckyWheelTran.gameObject.SetActive(true);
    }

    private void StartRotateAnimation()
    {
        this.readyAni.SetActive(false);
    }

    /// <summary>
    /// Failure reset: stops the per-frame spin, puts the pointer and band counter back at zero,
    /// restores the ready effect and re-enables Go, which also unblocks closing.
    /// </summary>
    private void StopLuckyWheelSpin()
    {
        this.rotateSwitch = false;
        this.rotatePointer.localEulerAngles = Vector3.zero;
        this.tempRotateAngles = 11;
        this.loopAni.SetActive(false);
        this.readyAni.SetActive(true);
        this.BtnGo.isEnabled = true;
    }

    /// <summary>
    /// The end effect is created as a sibling of the focus light and rotated together with it to
    /// -30 * rewardIndex, for example -90 for slot 3, matching the slot's pointer angle of 270.
    /// After about 2.2 seconds of staged effects the receive panel opens.
    /// </summary>
    private IEnumerator StartRewardAnimation()
    {
        this.loopAni.SetActive(false);
        Transform tranendAni = this.focusLightAni.transform;
        this.endAni = NGUITools.AddChild(this.focusLightAni.transform.parent.gameObject, GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/LuckyWheelEndEffect") as GameObject);
        Vector3 endAni = new Vector3(0f, 0f, -30f * this.rewardIndex);
        this.endAni.transform.localEulerAngles = endAni;
        tranendAni.localEulerAngles = endAni;
        yield return new WaitForSeconds(0.2f);
        this.endAni.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1f);
        this.lightAni.SetActive(true);
        this.effectli.SetActive(false);
        // Lights are re-textured by wheel type; with neither type they keep their last texture.
        if(LuckyWheelData.luckyWheelType == LUCKY_WHEEL_TYPE.FREE ){
            for(int i = 0; i < effectLight.Length; i++)
            {
                effectLight[i].mainTexture = freeLight;
            }
        }else if(LuckyWheelData.luckyWheelType == LUCKY_WHEEL_TYPE.PAY){
            for(int i = 0; i < effectLight.Length; i++)
            {
                effectLight[i].mainTexture = diamondLight;
            }
        }
        this.focusLightAni.SetActive(true);
        yield return new WaitForSeconds(1f);
        this.ShowLuckyWheelResultUI();
    }

    /// <summary>
    /// Restores the idle effect set and destroys the end-effect instance that StartRewardAnimation
    /// created, so each spin creates its own.
    /// </summary>
    private void InitAnimationGameObject()
    {
        this.tempRotateAngles = 11;
        this.readyAni.SetActive(true);
        this.lightAni.SetActive(false);
        this.effectli.SetActive( true );
        this.loopAni.SetActive(false);
        this.focusLightAni.SetActive(false);
        GameObject.Destroy(this.endAni);
    }

    /// <summary>
    /// Hiding also re-enables Go and destroys the popup controller found at awake, clearing the
    /// shared reference.
    /// </summary>
    public override void HideWindow(Action action = null)
    {
        base.HideWindow(action);
        this.BtnGo.isEnabled = true;

        if (LuckyWheelData.popupController != null)
        {
            GameObject.Destroy(LuckyWheelData.popupController.gameObject);
            LuckyWheelData.popupController = null;
        }
    }

    /// <summary>
    /// Widget and reward data for one slot; CurrentDayLabel and Getted are assigned only for the
    /// daily-login slots.
    /// </summary>
    private class LuckyWheelItem
    {
        public UILabel ItemNameLabel;
        public UITexture ItemTexture;
        public UILabel CurrentDayLabel;
        public GameObject Getted;
        /// <summary>
        /// Display name with the "×" suffix already added; the result panel appends the count to
        /// it.
        /// </summary>
        public string ReceiveRewardItemName;
        public int ReceiveRewardItemNum;
        public int ItemID;
    }
}
