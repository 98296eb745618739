namespace Lobby
{
	using UnityEngine;
	using System;

	/// <summary>
	/// Controller for popups.
	/// </summary>
	public class PopupsController : MonoBehaviour
	{
		const string LOGPREFIX = "Popups, Controller: ";
		const float DELAY = 0.5f;

		/// <summary>
		/// Prefabs to instantiate. Pop up in the order of designation.
		/// </summary>
		[Header("指定各个弹窗的 Prefab.")]
		/// <summary>
		/// 有关弹窗的游戏对象
		/// 在Unity中赋值
		/// </summary>
		public GameObject[] PopupPrefabs;

		/// <summary>
		/// The current index in <see cref="PopupPrefabs"/>.
		/// </summary>

		/// <summary>
		/// 当前索引
		/// </summary>
		uint Current;

		/// <summary>
		/// Whether having received <see cref="Terminate()"/>.
		/// </summary>
		bool Terminated;

		/// <summary>
		/// The current popup prefab instantiated.
		/// </summary>
		GameObject CurrentPopupObject;

		/// <summary>
		/// 防止别的动作
		/// </summary>
		private GameObject dummyMask;


		delegate void DerAction(Action ac);

		// 依次弹窗定义
		// 几个弹窗依次弹出，把下一个执行的方法和参数放在action数组
		// 当前执行第几个
		uint BGCurrent;

		readonly DerAction[] BGDataCurrent = new DerAction[]
		{
			TSDKWrapper.LoadActivityUI,
			TSDKWrapper.BrokeShopRequest
		};

		/// <summary>
		/// Find a <see cref="PopupsController"/> instance in the scene.
		/// </summary>
		/// <returns>The popups controller found. Might be <c>null</c> if there is no
		/// controller instance in the scene.</returns>
		public static PopupsController Find()
		{
			return FindObjectOfType<PopupsController>();
		}

		/// <summary>
		/// Terminate the popups displaying.
		/// </summary>
		public void Terminate()
		{
			Logger.Log(LOGPREFIX + "Popups displaying is terminated.");
			Terminated = true;

            // Destroying the current popup fires its destroy event, which calls ShowNext; with
            // Terminated set that goes straight to the end branch.
            if (CurrentPopupObject != null)
            {
                Destroy(CurrentPopupObject);
                CurrentPopupObject = null;
            }
		}

		void Awake()
		{
			Current = 0;
			CurrentPopupObject = null;
			Terminated = false;
		}

		// Use this for initialization
		void Start()
		{

		}

		/// <summary>
		/// 开始弹出链的处理，把依次弹出的窗口控制器放到之前定义的数组里
		/// 
		/// Begin displaying popups.
		/// </summary>
		public void Begin()
		{
			if (PopupPrefabs == null || PopupPrefabs.Length == 0)
			{
				Logger.Log(LOGPREFIX + "No popups to display.");
				return;
			}

			Logger.Log(LOGPREFIX + "Start displaying {0} popups.", PopupPrefabs.Length);

			// 将弹窗设置到场景的根节点上，叠在最上端. Launcher运行结束 -> Lobby -> Popups Controller
			GameObject go = GameManager.GetResManager().LoadResource("Prefabs/Popup/DummyMask") as GameObject;
			this.dummyMask = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, go);

			// 实例化奖励和商店弹框
			Invoke("ShowNext", 0.1f);
		}

		void ShowNext()
		{
			// Guards against an Invoke or destroy callback arriving after this controller was
			// destroyed.
			if (this == null || this.gameObject == null)
			{
				return;
			}

			if (!Terminated && Current >= 0 && Current < PopupPrefabs.Length)
			{
				CurrentPopupObject = null;

				Logger.Log(LOGPREFIX + "Displaying popup #{0}.", Current);

				try
				{
					// Current is advanced before the checks below, so a null or failing prefab is
					// skipped rather than retried forever.
					GameObject go = PopupPrefabs[Current++];
					if (go == null)
					{
						throw new InvalidOperationException("Prefab is null");
					}

					UIRoot root = UIManager.GetInstance().uiroot;
					if (root == null)
					{
						throw new InvalidOperationException("No UI Root found");
					}

					GameObject g = NGUITools.AddChild(root.gameObject, go);
					if (g == null)
					{
						throw new InvalidOperationException("Instantiating failed");
					}

					WithEvents.Destroy destroyEvent = g.GetComponent<WithEvents.Destroy>();
					if (destroyEvent == null)
					{
						// A popup without the destroy hook could never advance the queue, so it is
						// removed at once.
						Destroy(g);
						throw new InvalidOperationException("No WithEvents.Destroy found (GameObject destroyed)");
					}

					// Each popup's destruction drives the chain: closing it calls ShowNext, which
					// shows the next prefab or finishes.
					destroyEvent.Event += ShowNext;
					CurrentPopupObject = g;
				} 
				catch (InvalidOperationException e)
				{
					Logger.Log(LOGPREFIX + "An error has just occured! ({0}) Displaying next popup.", e.Message);
					// On failure the chain continues after DELAY instead of stalling, since no
					// destroy event will fire.
					Invoke("ShowNext", DELAY);
				}
			}
			else
			{
				Logger.Log(" All Pop Con End");
                Logger.Log(LOGPREFIX + "End displaying popups.");
				// The mask blocks other input only while popups show; it is removed before the
				// follow-up requests run.
				if (this.dummyMask != null)
				{
					Destroy(this.dummyMask);
					this.dummyMask = null;
				}

				BGPopeNext();
			}
		}

		void BGPopeNext()
		{
			if (BGCurrent >= BGDataCurrent.Length)
			{
				Logger.Log("BGPopeNext    ##########################");
				if (this.gameObject != null)
				{
					// The controller removes itself once both follow-up requests have been
					// started.
					Destroy(this.gameObject);
				}

				return;
			}

			// The callback runs the next request; BGCurrent is only incremented after this call
			// returns, so a request that invokes its callback synchronously would re-run the same
			// entry.
			BGDataCurrent[BGCurrent]( BGPopeNext );

			BGCurrent++;
		}



	}
}
