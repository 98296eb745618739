/*
 * Shows the game-circle entry only when the login platform is Wechat and the "gamecircle" function
 * flag is enabled. Clicking the entry opens a fixed web page through the Apollo common service.
 */
using UnityEngine;
using Lobby;

public class GameCircle : MonoBehaviour
{
    void Start()
    {
        if (!ShouldDisplay())
        {
            NGUITools.SetActive(gameObject, false);
        }
    }

    public static bool ShouldDisplay()
    {
        return
            LoginManager.CurrentPlatform == Apollo.ApolloPlatform.Wechat &&
            IOSFunctionConfig.Enabled("gamecircle");
    }

    //显示游戏圈
    public void GameCircleShow()
    {
        // The service is looked up by numeric ID and cast with as.
        Apollo.IApolloCommonService commonService = Apollo.IApollo.Instance.GetService(8) as Apollo.IApolloCommonService;
        commonService.OpenUrl("https://game.weixin.qq.com/cgi-bin/h5/static/circle/index.html?jsapi=1&appid=YOUR_WECHAT_APP_ID&auth_type=2&ssid=12");
    }
}
