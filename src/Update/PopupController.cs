/*
 * Asks the SDK manager for version-update info and decides whether to show an update notice. Start
 * registers a timed response handler first and only then sends the request. When the reply
 * arrives, its text fields go into the shared UpdateVersionInfo singleton, and then UpdateGame
 * runs. UpdateGame either keeps this object alive until the notice is destroyed, or destroys it at
 * once.
 */
using System;
using UpdateNotice;
using UnityEngine;

namespace Update {
    public class PopupController : MonoBehaviour {
        const string LOGPREFIX = "Update Notice, Popup: ";
        
    void Start () {
        Logger.Log(LOGPREFIX + "start LocalStorage.bNeedVersionUpdate=" + LocalStorage.bNeedVersionUpdate);
        // The handler is registered before the request goes out on the lines below, so a quick
        // reply still finds it. The final argument, 10, is the time limit passed to the manager.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UDownloadContentInfo>(RenviNor.TSDKToUnity.RspVersionUpdateInfo, (int x, RenviNor.T2UDownloadContentInfo message) =>
        {
            Logger.Log(LOGPREFIX + "RspVersionUpdateInfo success.");
            //filter type
            UpdateVersionInfo.GetSigle().pUpdateType = (RenviNor.VersionUpdateType)message.eUpdateType;

            //filter page ifno
            string tempPageInfo = TSDKWrapper.GetString(message.strPageInfo, 0);
            if (tempPageInfo != null) {                
                // Turns each two-character backslash-n sequence into a real line break, so "A\nB"
                // shows as two lines. A field that comes back null leaves the singleton's earlier
                // value unchanged.
                UpdateVersionInfo.GetSigle().pStrPageInfo = tempPageInfo.Replace("\\n", "\n");
            }

            //filter page info title
            string tempPageInfoTitle = TSDKWrapper.GetString(message.strPageInfoTitle, 0);
            if (tempPageInfoTitle != null){                
                UpdateVersionInfo.GetSigle().pStrPageInfoTitle = tempPageInfoTitle.Replace("\\n", "\n");
            }

            //Filter tip info
            string tempTipInfo = TSDKWrapper.GetString(message.strTipInfo, 0);
            if (tempTipInfo != null){            
                UpdateVersionInfo.GetSigle().pStrTipInfo = tempTipInfo.Replace("\\n", "\n");
            }

            //filter tip info title
            string tempTipInfoTitle =TSDKWrapper.GetString(message.strTipInfoTitle, 0);
            if (tempTipInfoTitle != null) {
                UpdateVersionInfo.GetSigle().pStrTipInfoTitle = tempTipInfoTitle.Replace("\\n", "\n");
            }
            
            //Filter window info
            string tempWindowInfo = TSDKWrapper.GetString(message.strWindowInfo, 0);
            if (tempWindowInfo != null){        
                UpdateVersionInfo.GetSigle().pStrWindowInfo = tempWindowInfo.Replace("\\n", "\n");
            }

            //filter window info title
            string tempWindowInfoTitle = TSDKWrapper.GetString(message.strWindowInfoTitle, 0);
            if (tempWindowInfoTitle != null) {                
                UpdateVersionInfo.GetSigle().pStrWindowInfoTitle = tempWindowInfoTitle.Replace("\\n", "\n");
            }

            //Filter version url
            string tempVersionUrl = TSDKWrapper.GetString(message.strFullPath, 0);
            if(tempVersionUrl!=null){                
                UpdateVersionInfo.GetSigle().pFullDownloadPath = tempVersionUrl.Replace("\\n", "\n");
            }

                // Runs only after every field has been copied, because UpdateGame reads the values
                // back from the singleton.
                UpdateGame();
            },()=>{
                // Runs when no reply arrives within the limit. The controller then removes itself,
                // and no notice is shown.
                Logger.Log(LOGPREFIX + "RspVersionUpdateInfo Failed.");
                DestoryMyself();
            }, 10);
        RenviNor.U2TMsgCommon queryMessage;
        // Only cmdId is set. The command id alone selects the request.
        queryMessage.cmdId = (int)RenviNor.UnityToTSDK.ReqVersionUpdateInfo;
        GameManager.GetTsdkManager().OnRenviNor(queryMessage);
        }

        void UpdateGame()
        {
           Logger.Log( "VersionUpdateInfo eUpdateType : " + UpdateVersionInfo.GetSigle().pUpdateType);
           Logger.Log( "VersionUpdateInfo mStrWindowInfoTitle : " + UpdateVersionInfo.GetSigle().pStrWindowInfoTitle);
           Logger.Log( "VersionUpdateInfo pStrWindowInfo : " + UpdateVersionInfo.GetSigle().pStrWindowInfo);
           Logger.Log( "VersionUpdateInfo mStrFullDownloadPath : " + UpdateVersionInfo.GetSigle().pFullDownloadPath);

            //if needed ,show alternative version
            GameObject updateObj=null;

            WithEvents.Destroy destroyed;
            // Every type except VERSION_UPDATE_NOT_FORCE shows a notice. The not-forced type falls
            // through and ends at the self-destroy below.
            if ( UpdateVersionInfo.GetSigle().pUpdateType != RenviNor.VersionUpdateType.VERSION_UPDATE_NOT_FORCE ) {
                UpdateAlternative.ShowUpdateNotice( UpdateVersionInfo.GetSigle().pStrWindowInfo,UpdateVersionInfo.GetSigle().pStrWindowInfoTitle,UpdateVersionInfo.GetSigle().pFullDownloadPath,out updateObj);
                if(updateObj!=null) {
                    destroyed=updateObj.GetComponent<WithEvents.Destroy>();
                    if(destroyed!=null) {
                        Logger.Log("VersionUpdateInfo Update notice VALID");
                        // Ties this controller's lifetime to the notice: it is destroyed when the
                        // notice's Destroy event fires.
                        destroyed.Event+=DestoryMyself;
                    } else {
                        Logger.Log("VersionUpdateInfo Update notice invalid (No WithEvents.Destroy");
                        // Without the Destroy component there is nothing to signal closing, so the
                        // notice and this controller are both removed at once.
                        GameObject.Destroy(updateObj);
                        GameObject.Destroy(gameObject);
                    }
                    return ;
                }
            }
            // Reached when no notice was needed or ShowUpdateNotice produced no object.
            DestoryMyself();
        }
        private void DestoryMyself()
        {
            GameObject.Destroy(gameObject);
        }

    }
}
