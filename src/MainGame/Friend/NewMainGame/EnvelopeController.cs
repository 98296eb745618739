/*
 * Shows an envelope icon flying between player avatars when a friend request is received or sent.
 * Start loads the icon prefab, finds the UI root and its PlaySceneData, and subscribes OnReceive
 * and OnSent to the friend manager's events; OnDestroy removes them. Each handler maps a player
 * uin to an avatar widget and spawns a prefab copy under the UI root. A two-stage coroutine then
 * fades the icon in, moves it, waits, fades it out and destroys it. A received envelope can be
 * clicked to open the friend requests window.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using ValviDor.Model;

namespace MainGame.Friend.NewMainGame
{
	public class EnvelopeController : MonoBehaviour
	{

		/// <summary>
		/// Avatar widgets assigned in the inspector; the animation reads their positions and
		/// matches them by reference to pick an icon offset.
		/// </summary>
		[System.Serializable]
		public class UIElements
		{
			[Header("指定对家头像.")]
			public UIWidget TopAvatar;

			[Header("指定右侧玩家头像.")]
			public UIWidget RightAvatar;

			[Header("指定左侧玩家头像.")]
			public UIWidget LeftAvatar;

			[Header("指定玩家自己的头像.")]
			public UIWidget MyAvatar;
		}

		[Header("指定所需的 UI 元素.")]
		public UIElements Elements;

		PlaySceneData psd;
		UIRoot uiroot;

		GameObject prefab;				// The envelope icon prefab
		
		/// <summary>
		/// Set true only after every lookup in Start succeeds.
		/// </summary>
		bool initializeOK;


		// --------------------------------------------------------------------------------
		// Initialization
		// --------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="MainGame.Friend.NewMainGame.EnvelopeController"/> class.
		/// </summary>
		public EnvelopeController()
		{
		}


		void Start()
		{
			initializeOK = false;

			try
			{
				prefab = GameManager.GetResManager().LoadResource("Prefabs/FriendRequestEnvelopeIcon") as GameObject;

				uiroot = UIManager.GetInstance().uiroot;
				if (uiroot != null)
					psd = (uiroot.gameObject).GetComponent<PlaySceneData>();
				else
					throw new System.InvalidOperationException();

				// Handlers are attached before the null check below, so they remain attached even
				// if that check then fails.
				GameManager.GetFriendManager().Events.OnNotificationOfNewRequestArrived += OnReceive;
				GameManager.GetFriendManager().Events.OnRequestSent += OnSent;

				// A throw from here or earlier is caught and logged, and initializeOK stays false.
				if (prefab == null || uiroot == null || psd == null)
					throw new System.InvalidOperationException();

				Logger.Log("Friend, envelope icon: initialization OK.");
				initializeOK = true;
			}
			catch
			{
				Logger.Log("Friend, envelope icon: initialization failed!");
			}
		}


		void OnDestroy()
		{
			try
			{
				GameManager.GetFriendManager().Events.OnNotificationOfNewRequestArrived -= OnReceive;
				GameManager.GetFriendManager().Events.OnRequestSent -= OnSent;
			}
			catch (System.Exception)
			{
				Logger.Log("Friend, envelope icon: destroy raised exception.");
			}
		}



		// --------------------------------------------------------------------------------
		// Code
		// --------------------------------------------------------------------------------
		void OnReceive(uint from)
		{
			// A uin not seated at the table yields null, and no icon is spawned.
			var fromWidget = MatchObjectByUin(from);
			if (fromWidget == null)
				return;

			GameObject obj = NGUITools.AddChild(uiroot.gameObject, prefab);

			// Click the envelope and the friend request window gets opened
			UIButton button = obj.GetComponent<UIButton>();
			if (button != null)
			{
				// Each click creates a new requests window under the UI root and stretches its
				// Mask sprite to the root with zero margins.
				button.onClick.Add(new EventDelegate(delegate()
				{
					GameObject windowObject = GameManager.GetResManager().LoadResource("Prefabs/FriendRequests") as GameObject;
					UIRoot root = UIManager.GetInstance().uiroot;
					GameObject container = NGUITools.AddChild(root.transform.gameObject, windowObject);
					UISprite mask_spr = container.transform.Find("Mask").gameObject.GetComponent<UISprite>();
					mask_spr.SetAnchor(root.gameObject, 0,0,0,0);
				}));
			}
			
			StartCoroutine(Animate(fromWidget, Elements.MyAvatar, obj));
		}


		void OnSent(uint to)
		{
			var toWidget = MatchObjectByUin(to);
			if (toWidget == null)
				return;

			GameObject obj = NGUITools.AddChild(uiroot.gameObject, prefab);

			// Sent requests fly the other way, from the local avatar to the recipient, and have no
			// click handler.
			StartCoroutine(Animate(Elements.MyAvatar, toWidget, obj));
		}


		IEnumerator Animate(UIWidget from, UIWidget to, GameObject obj)
		{
			// Positions are converted into the UI root's local space because the icon is a child
			// of the root and placed by localPosition. For example, a top avatar at local (100,
			// 200) starts the icon at (49, 162).
			Vector3 v3from = uiroot.transform.InverseTransformPoint(from.transform.position) + GetEnvelopeIconOffsetByAvatar(from);
			Vector3 v3to = uiroot.transform.InverseTransformPoint(to.transform.position) + GetEnvelopeIconOffsetByAvatar(to);

			obj.transform.localPosition = v3from;

			var tweenalpha = obj.AddComponent<TweenAlpha>();
			tweenalpha.from = 0f;
			tweenalpha.to = 1f;
			tweenalpha.duration = 0.2f;
			tweenalpha.PlayForward();

			// The 0.2 s fade-in ends inside this 0.7 s pause, so the icon is fully visible before
			// it moves.
			yield return new WaitForSeconds(0.7f);

			TweenPosition tween = obj.AddComponent<TweenPosition>();
			tween.from = v3from;
			tween.to = v3to;
			tween.duration = 0.7f;
			// Stage 2 starts after the move ends, giving each icon a life of about 5.7 s: 0.7 s
			// pause, 0.7 s move, 4 s rest and 0.3 s fade.
			tween.SetOnFinished(delegate()
	      	{
				StartCoroutine(Animate_Stage2(obj));
			});

			tween.PlayForward();
		}


		IEnumerator Animate_Stage2(GameObject obj)
		{
			yield return new WaitForSeconds(4f);

			var tweenalpha = obj.AddComponent<TweenAlpha>();
			tweenalpha.from = 1f;
			tweenalpha.to = 0f;
			tweenalpha.duration = 0.3f;
			// Destroying the icon in the finish callback removes it only once it is fully
			// transparent.
			tweenalpha.SetOnFinished(delegate()
			{
				Object.Destroy(obj);
			});

			tweenalpha.PlayForward();
		}


		// Match a UI position by UIN of a player
		UIWidget MatchObjectByUin(uint uin)
		{
			int? selectedPlayer = null; 
			for (int i = 0; i < 4; i++)
			{
				// Seats whose user has exited are skipped, so a departed player's uin finds no
				// widget.
				if (!psd.isUserExit[i])
				{
					PlayerDataVO p = PlayerDataMgr.Instance.M_PlayerData[i];
					if (p != null && p.playerUin == uin)
					{
						selectedPlayer = i;
						break;
					}
				}
			}

			if (selectedPlayer != null)
			{
				// Seat indexes map to screen positions: 0 right, 1 the local player, 2 left, 3
				// top.
				switch (selectedPlayer)
				{
					case 0: return Elements.RightAvatar;
					case 1: return Elements.MyAvatar;
					case 2: return Elements.LeftAvatar;
					case 3: return Elements.TopAvatar;			
				}
				// The loop can only select 0 to 3, so this throw is not reached.
				throw new System.InvalidOperationException("unreachable branch reached");
			}
	
			return null;		// Not found
		}


		// Each avatar's peculiarity is accounted
		Vector3 GetEnvelopeIconOffsetByAvatar(UIWidget widget)
		{
			// ReferenceEquals compares object identity only and bypasses Unity's overloaded
			// equality.
			if (object.ReferenceEquals(widget, Elements.MyAvatar))
				return new Vector3(39, 0);
			else if (object.ReferenceEquals(widget, Elements.TopAvatar))
				return new Vector3(-51, -38);
			else if (object.ReferenceEquals(widget, Elements.LeftAvatar))
				return new Vector3(64, 43);
			else if (object.ReferenceEquals(widget, Elements.RightAvatar))
				return new Vector3(-51, 43);

			// A widget that is none of the four gets no offset.
			return default(Vector3);
		}

	}
}
