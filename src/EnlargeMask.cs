/*
 * Holds shared enums and game constants, plus EnlargeMask, which on Start stretches its own NGUI
 * sprite or widget over the UI root with a 5-unit margin on every side.
 */
using UnityEngine;

public enum AlertType
{
	NORMAL,
	LOCKED,
}

public enum AudioLayers
{
	Oneshot,         // 播完就扔
	Background,      // 背景层，与各种环境相关 
	Foreground       // 最外层，button点击，等状态
}
public enum AwardType
{
	None = 0,
	Money = 1,
	Diamond = 2,
}

public enum CGIType
{
	Normal = 0,
	Exchange = 1,
	NONE = 2,
	/// <summary>
	/// CGI_303 has the same value, 0, as Normal, so turning 0 back into a name may give either.
	/// </summary>
	CGI_303 = Normal,
}

public static class CurrentBundleVersion
{
    public const string VERSION = "3.9.33";
}

public enum ChatType
{
	TEXT = 1,
	EXPRESSION,
	COMMONLANGUAGE,//常用语
	/// <summary>
	/// The explicit 5 skips a value after COMMONLANGUAGE (3), so no member is 4.
	/// </summary>
	NEW_VOICE = 5,
}

public enum ClientPlayerStatus
{
	ValidStatus = 0,
	Sit,
	Ready,
	Play,
	Exit
}

public static class ValviDorPublicDefine
{
	public const string QQAPPID = "YOUR_QQ_APP_ID";
	public const string GUESTAPPID = "G_YOUR_QQ_APP_ID";
	public const string WXAPPID = "YOUR_WX_APP_ID";//收银台微信游客ID 
	public const short GAMEID = 243;
	public const short CLIENTTYPE = 64;
	public const short MAX_PLAYER_NUM = 4;
	public const short POKERSETS_NUM = 2;
	public const short UPCARDS_NUM_OF_PLAYER = 25;
	public const short UPCARDS_NUM_OF_BENEATH = 8;
}
public class EnlargeMask : MonoBehaviour {
    void  Start() {
        UIRoot root = UIManager.GetInstance().uiroot;
        if(root == null)
            return;

        UISprite sprite = gameObject.GetComponent<UISprite>();
        if (sprite) {
            // The offsets move the left and bottom edges out by 5 and the right and top edges out
            // by 5, so the sprite ends up 10 units wider and taller than the root.
            sprite.SetAnchor(root.gameObject, -5, -5, 5, 5);
        } else {
            UIWidget objUIWidget = gameObject.GetComponent<UIWidget>();
            if (objUIWidget == null)
                return;
			
            objUIWidget.SetAnchor(root.gameObject, -5, -5, 5, 5);
        }
	}
}
