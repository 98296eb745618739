/*
 * A lobby back button whose current BackPath decides what a click does. Setting CurrentPath also
 * swaps the button's sprite. OnClick, also reached through OnUIBack, switches on the path: most
 * cases tell the UIEventManager singleton to destroy one panel and show another, two load a scene,
 * and Login asks for confirmation before clearing session data. Some cases also move CurrentPath
 * one level back, so the next click goes one screen further back.
 */
using Lobby;
using UnityEngine;

public class UIBackButton : Singleton<UIBackButton>
{
    public enum BackPath
    {
        Login,                  //超界返回选择登录界面
        XuanWanfa,              //选畅登录界面进入选玩法的返回
        XuanChang,              //选玩法进入选场的返回         
        HaoYouTongWan,          //好友该玩界面的返回
        MatchLobby,             //选玩法进入大厅的返回
        XuanChangToMatch,       //选场进入大厅的返回
        MatchLobbyToTst,        //大厅点击匹配进入匹配界面的返回
        XuanChangToTst,         //选场点击匹配进入匹配界面的返回
        XuanChangToMatchToTst,  //选场→大厅→匹配三个界面的返回
        /// <summary>
        /// These aliases share values with existing members, so they need no case of their own;
        /// XuanChangTstMatch is handled by the XuanChangToMatchToTst branch.
        /// </summary>
        XuanChangTstMatch = XuanChangToMatchToTst,
        OnlyTstMatch = MatchLobbyToTst,
    }

    public BackPath CurrentPath
    {
        get
        {
            return _currentPath;
        }
        set
        {
            // The setter reapplies the sprite on every assignment, even when the value is
            // unchanged.
            _currentPath = value;
            SetSprite(_currentPath);
        }
    }

    void OnClick()
    {
        Logger.Log("UIBcakButton OnClick: CurrentPath = " + CurrentPath);

        switch (CurrentPath)
        {
            case BackPath.Login:
                {
                    // The first callback returns without doing anything; only the second one
                    // performs the exit.
                    UIManager.GetInstance().ShowMessageBox("您确定要退出到登录选择界面么？", () =>
                    {
                        return;
                    },
                    () =>
                    {
                        // 退出返回登录界面
                        GameManager.GetTsdkManager().ResetTSDK(false);
                        // Stored ids and the cached bag and mail data are reset before the Login
                        // scene loads, so the next login starts from zero values.
                        LocalStorage.SceneId = 0;
                        LocalStorage.PlayerId = 0;
                        MyBag.Data.Clear();
                        Mail2.Data.Clear();
                        ToolScene.LoadSceneAnsy(SceneNames.Login, false, 0);
                    }, false, "quedingbutton", false);
                    break;
                }
            case BackPath.XuanWanfa:
                {
                    Singleton<UIEventManager>.Instance.ShowXuanWanfa();     // 显示选玩法界面
                    // Once XuanWanfa is shown again, the next click takes the Login branch, and
                    // the sprite switches to leave_lobby.
                    CurrentPath = BackPath.Login;
                    break;
                }
            case BackPath.XuanChang:
                {
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                    break;
                }
            case BackPath.HaoYouTongWan:
                {
                    BottomNavigationBar btnBar = GameObject.FindObjectOfType<BottomNavigationBar>();
                    if (btnBar != null)
                    {
                        btnBar.Show();
                        Singleton<UIEventManager>.Instance.DestroyMatchLobby();
                    }
                    Singleton<UIEventManager>.Instance.DestroyMatchLobby();
                    Singleton<UIEventManager>.Instance.HideHaoYouTongWan();      
                    Singleton<UIEventManager>.Instance.ShowXuanWanfa();     
                    break;
                }
            case BackPath.MatchLobby:
                {
                    //销毁MatchLobby并退回XuanWanfa
                    Singleton<UIEventManager>.Instance.DestroyMatchLobby();
                    Singleton<UIEventManager>.Instance.ShowXuanWanfa();
                    break;
                }
            case BackPath.XuanChangToMatch:     //选场→玩法
                {
                    Singleton<UIEventManager>.Instance.DestroyMatchLobby();
                    // A scene type of 0 uses the plain ShowXuanChang; any other value goes to the
                    // tab variant with the same type.
                    if (Singleton<UIEventManager>.Instance.currentDisplayingSceneType == 0u)
                        Singleton<UIEventManager>.Instance.ShowXuanChang(Singleton<UIEventManager>.Instance.currentDisplayingSceneType);        
                    else Singleton<UIEventManager>.Instance.ShowXuanChangWithTap(Singleton<UIEventManager>.Instance.currentDisplayingSceneType);         
                    break;
                }
            case BackPath.MatchLobbyToTst:
                {
                    Singleton<UIEventManager>.Instance.DestroyTst();
                    Singleton<UIEventManager>.Instance.FromModeSelect_ToMatchLobby();
                    break;
                }
            case BackPath.XuanChangToTst:
                {
                    Singleton<UIEventManager>.Instance.DestroyTst();
                    Singleton<UIEventManager>.Instance.ShowXuanWanfa();     //返回到选玩法界面
                    break;
                }
            case BackPath.XuanChangToMatchToTst:
                {
                    Singleton<UIEventManager>.Instance.DestroyTst();
                    Singleton<UIEventManager>.Instance.ShowMatchLobby();    //返回到大厅界面
                    // Steps back one level, so the next click runs the XuanChangToMatch branch and
                    // returns from the lobby to XuanChang.
                    CurrentPath = BackPath.XuanChangToMatch;
                    break;
                }
        }
    }

    void SetSprite(BackPath path)
    {
        // Unity's overloaded == reports a destroyed component as null, so this skips sprite work
        // once the button's object is gone.
        if (this == null)
            return;
        if (_selfSprite == null)
            _selfSprite = transform.GetComponent<UISprite>();
        if (_selfButton == null)
            _selfButton = transform.GetComponent<UIButton>();

        // Only Login shows leave_lobby; every other path shows return_lobby. Both the sprite and
        // the button's normal sprite are set, so the button state does not restore an old image.
        string spriteName = path == BackPath.Login ? "leave_lobby" : "return_lobby";
        _selfSprite.spriteName = spriteName;
        _selfButton.normalSprite = spriteName;
    }

    /// <summary>
    /// Public entry for code-triggered back actions; it behaves exactly like a click.
    /// </summary>
    public void OnUIBack()
    {
        OnClick();
    }

    /// <summary>
    /// The field initializer does not call SetSprite, so the sprite only changes when CurrentPath
    /// is first assigned.
    /// </summary>
    BackPath _currentPath = BackPath.Login;
    UISprite _selfSprite = null;
    UIButton _selfButton = null;
}
