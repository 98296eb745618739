/*
 * Decides whether to show the tutorial entry popup. Start sends a query for mission 81 and
 * schedules OnQueryTimeOut ten seconds later; GetMissionStatus must then be called from outside
 * when the reply arrives, and it cancels that timer. If the "AcceptTutorialAwardComplete" pref is
 * "Suspended", no query is sent: SilentFail fires a CGI request and the controller ends right
 * away. The popup is shown only when both server flags are set, GameAmount is 0 and M81Stat is 2.
 * Every exit path goes through DestroyMyself, which removes the popup together with this
 * controller.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Lobby.Tutorial
{
public sealed class EntryPopupController : MonoBehaviour
{
    const string LOGPREFIX = "Tutorial Entry, Popup: ";
    /// <summary>
    /// Seconds until OnQueryTimeOut runs unless GetMissionStatus cancels it first.
    /// </summary>
    const float QUERY_MISSION_TIMEOUT = 10f;

    /// <summary>
    /// Kept so DestroyMyself can remove the popup along with this controller.
    /// </summary>
    GameObject popup_obj;
    static Action<string> bfc;
    static Action bfd;

    void Start()
    {
        RequestMissionStatus();
    }

    void RequestMissionStatus()
    {
        var ms = PlayerPrefsHelper.GetString("AcceptTutorialAwardComplete", "N/A");
        if (ms.Equals("Suspended"))
        {
            Logger.Log(LOGPREFIX + "Config value 'AcceptTutorialAwardComplete' is 'Suspended' - Should NOT display.");
            // OnEnd runs straight after the request is sent without waiting for the reply; this is
            // fine because the callback uses only static members, not this instance.
            SilentFail();
            OnEnd();
        }
        else // N/A or Done or other No-Longer-In-Use values are considered as to 'Value Not Set'
        {
            GameManager.GetTsdkManager().QueryTutorialMissionStatus(
                1, new int[]{81});
            Logger.Log(LOGPREFIX + "Misson Status REQUEST has just sent.");
            // The timer is scheduled and cancelled by the string name "OnQueryTimeOut", so
            // renaming the method means changing both strings.
            Invoke("OnQueryTimeOut", QUERY_MISSION_TIMEOUT);
        }
    }

    void SilentFail()
    {
        // Any platform other than these three keeps eLoingTypeNone.
        var ltype = ActivityCenter.LOGINTYPE.eLoingTypeNone;
        switch (LoginManager.CurrentPlatform)
        {
            case Apollo.ApolloPlatform.Wechat:
                ltype = ActivityCenter.LOGINTYPE.eLoginTypeWeixin;
                break;
            case Apollo.ApolloPlatform.QQ:
                ltype = ActivityCenter.LOGINTYPE.eLoginTypeQQ_OpenId;
                break;
            case Apollo.ApolloPlatform.Guest:
                ltype = ActivityCenter.LOGINTYPE.eLoginTypeWeixinGuest;
                break;
        }

        var channelId = -1;
        channelId = ValviDorPublicDefine.CLIENTTYPE;
        var mid_str = "81";
        var sgNum_str = "1";
        // Enum values are written by name, e.g. a Wechat login gives
        // "accounttype=eLoginTypeWeixin".
        var queryParams_str = string.Format(
            "cmd={0}&uin={1}&accounttype={2}&clienttype={3}&gameid={4}&missionid={5}&sendgoods={6}",
            "finish", LocalStorage.Uin.ToString(), ltype.ToString(), channelId.ToString(), "243", mid_str, sgNum_str
        );
        CGIManager.RequestCgi(CGIType.Normal, "/cgi-bin/CommonMobileCGI/Common_Mission?", queryParams_str,
                              RenviNor.UnityToTSDK.ReportTutorialComplete,
                              RenviNor.TSDKToUnity.NotifyTutorialCompleteReport,
                              (x) =>
            {
                try
                {
                    var p = Json.Deserialize(x) as Dictionary<string, object>;
                    var v_i32_0 = Convert.ToInt32(p["result"]);
                    var v_i32_1 = Convert.ToInt32(p["CgiRet"]);
                    var v_i32_2 = Convert.ToInt32(p["RPCRet"]);
                    var v_i32_3 = Convert.ToInt32(p["ServiceRet"]);
                    // If any code is nonzero, the callback returns and the pref stays "Suspended".
                    // A reply that is not a JSON object, or has a missing key, throws and is
                    // caught by the empty handler with the same result.
                    if (v_i32_0 != 0 || v_i32_1 != 0 || v_i32_2 != 0 || v_i32_3 != 0)
                    {
                        return;
                    }
                    GameManager.GetTsdkManager()
                        .QueryPlayerMoney(LocalStorage.Uin, 1);
                    // Only a fully successful reply sets "Done", and RequestMissionStatus treats
                    // that like any other non-"Suspended" value, so the next Start sends a query.
                    PlayerPrefsHelper.SetString("AcceptTutorialAwardComplete", "Done");
                }
                catch (System.Exception)
                {
                }
            },
                              () =>
            {
            });
    }

    /// <summary>
    /// Takes no arguments and reads its inputs from LocalStorage, so those values must be set
    /// before this is called.
    /// </summary>
    public void GetMissionStatus()
    {
        Logger.Log(LOGPREFIX + "Misson Status RESPONSE has just arrived.");
        // Without this, the timeout would still fire and destroy a popup that had just been shown.
        CancelInvoke("OnQueryTimeOut");

        Logger.Log(LOGPREFIX + String.Format(
            "IsStatSetBySvr:{0}, IsAmountSetBySvr={1}, GameAmount={2}, M81Stat={3}",
            LocalStorage.IsStatSetBySvr.ToString(),
            LocalStorage.IsAmountSetBySvr.ToString(),
            LocalStorage.GameAmount.ToString(),
            LocalStorage.M81Stat.ToString()));

        var h = false;
        // Example: with both flags true, GameAmount 0 and M81Stat 2, the popup shows; GameAmount 5
        // with the same status, or either flag false, ends without it.
        if (LocalStorage.IsStatSetBySvr && LocalStorage.IsAmountSetBySvr)
        {
            if (LocalStorage.GameAmount == 0 && LocalStorage.M81Stat == 2)
            {
                h = true;
            }
            else if (LocalStorage.M81Stat == 3)
            {
                //EDGE CASE: As long as you do not send an item during accepting, this shouldn't happen.
                Logger.Log(LOGPREFIX + "Unreachable: Mission 81 has a status of 3.");
            }
        }

        if (h)
        {
            try
            {
                Logger.Log(LOGPREFIX + "Should show.");

                GameObject o;
                LeadingTutorial.Head(out o);

                this.popup_obj = o;
                var e = o.GetComponent<WithEvents.Destroy>();
                if (e == null)
                {
                    UnityEngine.Object.Destroy(o);
                    throw new InvalidOperationException("WithEvents.Destroy is absent!");
                }
                Logger.Log(LOGPREFIX + "Popup OK.");
                // Closing the popup then runs DestroyMyself, which removes this controller as
                // well.
                e.Event += DestroyMyself;
            }
            catch (InvalidOperationException ex)
            {
                Logger.Log(LOGPREFIX + ex.Message);
                OnFailure();
            }
        }
        else
        {
            Logger.Log(LOGPREFIX + "Should NOT show.");
            OnEnd();
        }
    }

    void OnQueryTimeOut()
    {
        Logger.Log(LOGPREFIX + "Query timeout!");
        OnFailure();
    }

    void OnFailure()
    {
        DestroyMyself();
    }

    void OnEnd()
    {
        DestroyMyself();
    }

    void DestroyMyself()
    {
        // popup_obj is still null on the suspended, timeout and no-show paths.
        if (popup_obj != null)
        {
            UnityEngine.Object.Destroy(popup_obj);
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
}
