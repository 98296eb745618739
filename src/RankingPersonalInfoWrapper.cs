/*
 * Opens the personal-info window for a player, from explicit fields or from in-game player data,
 * only when no PersonalInfo component is in the scene. Both entry points fill an InfoParameters
 * and hand it to the UI manager; FindExistingPanel returns the shown panel's object only when its
 * uin matches.
 */
using UnityEngine;

public static class RankingPersonalInfoWrapper
{
	public static void Instantiate(uint uin, string nickname, string avatar_url, bool vip = false, bool svip = false, bool sqmember = false, PlayerType type = PlayerType.NotSpecified, TSDKPlatform account = TSDKPlatform.NotSpecified)
	{
		try
		{
			// The thrown InvalidOperationException signals an existing panel, so the call returns
			// silently instead of opening a second window.
			ConfirmNoExistingInstance();
		}
		catch (System.InvalidOperationException)
		{
			return;
		}

		var param = new PersonalInfo.InfoParameters
		{
			uin = uin,
			nickname = nickname,
			avatarUrl = avatar_url,
			vip = vip,
			svip = svip,
			sqmember = sqmember,
			type = type,
			account = account,
			clientType = ValviDorPublicDefine.CLIENTTYPE,
		};
		UIManager.GetInstance().ShowWindow(WindowID.WindowID_PersonalInfo, param);
	}

	public static void InstantiateOtherPlayerInGame(PlayerDataVO playerData)
	{
		try
		{
			ConfirmNoExistingInstance();
		}
		catch (System.InvalidOperationException)
		{
			return;
		}

		// Unlike Instantiate, sqmember and type are left unset here, the account type is cast from
		// a number, and isInGame is set.
		var param = new PersonalInfo.InfoParameters
		{
			uin = playerData.playerUin,
			nickname = playerData.nickString,
			avatarUrl = playerData.avatarUrl,
			vip = playerData.isvip,
			svip = playerData.issvip,
			account = (TSDKPlatform)playerData.nAccountType,
			clientType = playerData.nClientType,
			isInGame = true
		};
		UIManager.GetInstance().ShowWindow(WindowID.WindowID_PersonalInfo, param);
	}

	private static void ConfirmNoExistingInstance()
	{
		// Scans the whole scene for PersonalInfo components, not only the window the UI manager
		// shows.
		var personalInfos = Object.FindObjectsOfType<PersonalInfo>();
		if (personalInfos != null && personalInfos.Length > 0)
		{
			throw new System.InvalidOperationException("A panel of the same kind has already been initialized.");
		}
	}

	private static GameObject InstantiatePrefab()
	{
		var prefab = GameManager.GetResManager().LoadResource("Prefabs/PersonalInfoPanel") as GameObject;

		var uiRoot = UIManager.GetInstance().uiroot;
		// Instantiate
		var obj = NGUITools.AddChild(uiRoot.transform.gameObject, prefab);
		obj.name = prefab.name;

		return obj;
	}

	public static GameObject FindExistingPanel(uint uin)
	{
		var baseWindow = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_PersonalInfo);
		if (!baseWindow)
		{
			return null;
		}
		// A shown window belonging to another uin counts as no match.
		if (!((baseWindow as PersonalInfo).CheckUin(uin)))
		{
			return null;
		}
		return baseWindow.gameObject;
	}
}
