/*
 * Maps each window id to the resource path of its prefab and, for two windows, to the name of the
 * component type to add when the prefab lacks one. UIManager reads both tables while building a
 * window: the path every time it loads a prefab, and the type name only when the new instance has
 * no UIBaseWindow.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiResourceDefine {

	/// <summary>
	/// Paths are relative and passed unchanged to the resource manager's LoadResource; an id
	/// without an entry leaves UIManager with no window and a log line. The keys match the ids
	/// UIManager registers in InitWindowControl, so a new window needs an entry here too. As a
	/// public static mutable field, an entry added at runtime applies to any window not yet built.
	/// </summary>
	public static Dictionary<WindowID, string> WindowPrefabPath  =  new Dictionary<WindowID, string>

	{
		{WindowID.WindowID_Shop, "Prefabs/StoreNew"},
		{WindowID.WindowID_Set, "Prefabs/SetingPanel"},
		{WindowID.WindowID_About, "Prefabs/guanyuPanel"}, 
		{WindowID.WindowID_Help, "Prefabs/bangzhuPanel"},
		{WindowID.WindowID_Feedback, "Prefabs/fankuiPanel"},
		{WindowID.WindowID_Mail, "Prefabs/Lobby/Mail/MailPanel"},
		{WindowID.WindowID_GiveBean, "Prefabs/GiveBeanPrefab"},
		{ WindowID.WindowID_Missions, "Prefabs/MissionSystemGUI"},
		{ WindowID.WindowID_InGameSetting, "Prefabs/Game/InGameSettingPanel"},
		{ WindowID.WindowID_MyBag, "Prefabs/MyBagPopup"},
		{ WindowID.WindowID_Message, "Prefabs/Alert"},
		{ WindowID.WindowID_UserAgreement, "Prefabs/UserAgreement"},
		// Friend Room
		{ WindowID.WindowID_FriendRoomRule, "Prefabs/FriendRoom/FriendRoomRulePanel"},
		{ WindowID.WindowID_JoinRoom, "Prefabs/FriendRoom/JoinRoomPanel"},
		{ WindowID.WindowID_RecordRank, "Prefabs/FriendRoom/RecordRankPanel"},
		{ WindowID.WindowID_FriendCreatRoom, "Prefabs/FriendRoom/FriendCreatRoomPanel"},
		{ WindowID.WindowID_Dismiss, "Prefabs/FriendRoom/DismissPanel"},
		{ WindowID.WindowID_FriendShareRank, "Prefabs/FriendRoom/FriendRankSharePanel"},
		{ WindowID.WindowID_FriendRoomCardGiftInfo, "Prefabs/FriendRoom/FriendRoomCardGiftPanel"},
		// CallBack
		{ WindowID.WindowID_InviteReward, "Prefabs/CallBack/InviteRewardPanel"},
		{ WindowID.WindowID_RewardInfo, "Prefabs/CallBack/InviteRewardInfoPanel"},
		{ WindowID.WindowID_Receive, "Prefabs/Receive"},
		{ WindowID.WindowID_MailTextView, "Prefabs/Lobby/Mail/MailTextViewPanel"},
		{WindowID.WindowID_MammonPanle,"Prefabs/MammonPanle"},
		{ WindowID.WindowID_RechargeActivity,"Prefabs/Popup/RechargeActivity"},
		{ WindowID.WindowID_SfGameWin,"Prefabs/Prefabs_effects/SfGameWin"},
		{ WindowID.WindowID_SfGameLose,"Prefabs/Prefabs_effects/SfGameLose"},
		{ WindowID.WindowID_ReportPanle,"Prefabs/ReportPanle"},
		{ WindowID.WindowID_GameWin,"Prefabs/Prefabs_effects/GameWin"},
		{ WindowID.WindowID_Gamelose,"Prefabs/Prefabs_effects/GameLose"},
		{ WindowID.WindowID_MatchGameWin,"Prefabs/Prefabs_effects/MatchGameWin"},
		{ WindowID.WindowID_MatchGameLose,"Prefabs/Prefabs_effects/MatchGameLose"},
		{ WindowID.WindowID_MatchVS,"Prefabs/Match/vs"},
		{ WindowID.WindowID_TstRankPanel,"Prefabs/Match/TSTRankPanel"},
		{ WindowID.WindowID_LevelCardsPanel,"Prefabs/Match/LevelCardPanel"},
		{ WindowID.WindowID_BreakthroughMatchShare,"Prefabs/Match/BreakthroughMatchShare"},
		{ WindowID.WIndowID_MatchDetailsPanel,"Prefabs/MatchDetails"},
		{ WindowID.WIndowID_InMatchGameRankPanel,"Prefabs/Match/MatchInGameRankPanel"},
		{ WindowID.WindowID_InMatchTime,"Prefabs/CountDown"},
		{ WindowID.WindowID_PersonalInfo,"Prefabs/PersonalInfoPanel"},
        { WindowID.WindiwID_BrokeShop, "Prefabs/Game/brokeShop"},
 		{ WindowID.WindowID_SelectScene,"Prefabs/SelectScenePanel"},
        { WindowID.WindowID_ActivityUI,"Prefabs/Game/Activity"},
        { WindowID.WindowID_LuckyWheel, "Prefabs/Popup/LuckyWheelNew"},
	};

	/// <summary>
	/// Type names go to GameObject.AddComponent(string), so each must match a component class name.
	/// With only two entries, every other prefab must already carry a UIBaseWindow component, or
	/// the lookup throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<WindowID , string> WindowScript = new Dictionary<WindowID , string>
	{
		{WindowID.WindowID_LevelCardsPanel,"LevelPanel"},
		{WindowID.WIndowID_InMatchGameRankPanel,"InMatchGameRankPanel"},
	};

}
