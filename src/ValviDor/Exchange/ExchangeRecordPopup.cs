/*
 * Pages through the player's exchange records, up to 30 at a time, in a scroll view with
 * pull-to-reload at both ends. Start asks for the first page. A drag past 40 units beyond the top
 * or bottom edge that is released there loads the previous or next page through ReloadData. Each
 * page replaces the displayed entries. Update fades the top and bottom tips in while the player
 * drags, clamps the pull at 40 units, and holds the list there while a reload is pending.
 * ReloadData's callbacks update the paging state, which DragStarted and DragRelease then read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ValviDor.Exchange
{
	public class ExchangeRecordPopup : MonoBehaviour
	{
		[HeaderAttribute("负责兑换记录条目滚动的 UIScrollView + UIPanel 的 GameObject")]
		public GameObject EntriesZoneContainer;

		[HeaderAttribute("兑换记录条目的UIScrollView")]
		public UIScrollView EntriesScrollView;

		[HeaderAttribute("放置兑换记录条目的UIGrid")]
		public UIGrid EntriesGrid;

		[HeaderAttribute("居中的错误提示标签")]
		public UILabel CenteredErrorTipLabel;

		[HeaderAttribute("顶端的下拉提示标签")]
		public UILabel TopReloadTipLabel;

		[HeaderAttribute("底端的上拉提示标签")]
		public UILabel BottomReloadTipLabel;

		[HeaderAttribute("没有兑换记录的提示")]
		public GameObject CenteredNoRecordTip;

		private const float RELOADTIP_DRAG_LBOUND = 10f;
		private const float RELOADTIP_DRAG_UBOUND = 40f;
		private const float SCROLLVIEW_HEIGHT = 400f;
		private const float ENTRY_HEIGHT = 60f;
		private const int ENTRIES_PER_PAGE = 30;
		/// <summary>
		/// Height of the laid-out entries, never less than the 400-unit viewport.
		/// </summary>
		private float contentHeight;
		/// <summary>
		/// How far the content extends below the viewport, which is 0 when it fits. It marks where
		/// the bottom pull zone starts.
		/// </summary>
		private float overflowHeight;

		private bool Dragging;
		private ReloadingStatus Reloading;

		private enum ReloadingStatus
		{
			None,
			Top,
			Bottom,
		}

		/// <summary>
		/// Start fetching data from this number.
		/// </summary>
		private int DataStartFrom;

		/// <summary>
		/// The total number of data on the server.
		/// </summary>
		private int DataTotalCount;

		/// <summary>
		/// How many data do we have now? Note: It's not a fixed value.
		/// </summary>
		private int DisplayingEntriesCount;

		/// <summary>
		/// Are we on the first page?
		/// </summary>
		private bool IsFirstPage;

		/// <summary>
		/// Are we on the last page?
		/// </summary>
		private bool IsLastPage;

		private List<ExchangeRecordPopupEntry> CachedEntry = new List<ExchangeRecordPopupEntry>(ENTRIES_PER_PAGE);

		private void Awake()
		{
			EntriesScrollView.onDragStarted += DragStarted;
			// Update reads Dragging, so the pull clamp and tip fading stop only once the scroll
			// view has come to rest, not at release.
			EntriesScrollView.onStoppedMoving += () => { Dragging = false; };
			EntriesScrollView.onDragFinished += DragRelease;

			CenteredNoRecordTip.GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>jump()));
		}

		private void Start()
		{
			ToggleAllStylesInacive();
			ShowCenteredErrorTip("正在努力加载中…");

			// Then start reloading the data.
			ReloadData(0);
		}

		private void Update()
		{
			float localy = this.EntriesScrollView.transform.localPosition.y;
			// Top tip: a local y of -25 lies between -40 and -10, giving alpha 1 - 15/30 = 0.5. At
			// -40 or below the alpha is 1, and the view is pushed back to exactly -40.
			if (Dragging == true)
			{
				if (localy <= -RELOADTIP_DRAG_UBOUND)
				{
					TopReloadTipLabel.alpha = 1f;
					var vec = new Vector3(0, -RELOADTIP_DRAG_UBOUND - localy);
					EntriesScrollView.MoveRelative(vec);
				}
				else if (-RELOADTIP_DRAG_UBOUND < localy && localy < -RELOADTIP_DRAG_LBOUND)
				{
					TopReloadTipLabel.alpha = 1f - (localy - -RELOADTIP_DRAG_UBOUND) / 30f;
				}
				else
				{
					TopReloadTipLabel.alpha = 0f;
				}


				// Bottom tip works the same way, measured from overflowHeight. With overflowHeight
				// 1400, a y of 1425 gives alpha 1 - 15/30 = 0.5.
				if (localy >= overflowHeight + RELOADTIP_DRAG_UBOUND)
				{
					BottomReloadTipLabel.alpha = 1f;
					var vec = new Vector3(0, overflowHeight + RELOADTIP_DRAG_UBOUND - localy);
					EntriesScrollView.MoveRelative(vec);
				}
				else if (overflowHeight + RELOADTIP_DRAG_LBOUND < localy && localy < overflowHeight + RELOADTIP_DRAG_UBOUND)
				{
					BottomReloadTipLabel.alpha = 1f - (overflowHeight + RELOADTIP_DRAG_UBOUND - localy) / 30f;
				}
				else
				{
					BottomReloadTipLabel.alpha = 0f;
				}
			}
			else
			{
				// After release with a load pending, this keeps the list pinned at the pull edge
				// so the loading text stays visible until the finished callback clears Reloading.
				if (Reloading != ReloadingStatus.None)
				{
					Vector3 posVector;
					if (this.Reloading == ReloadingStatus.Top)
					{
						posVector = new Vector3(0, -RELOADTIP_DRAG_UBOUND - localy);
					}
					else
					{
						posVector = new Vector3(0, overflowHeight + RELOADTIP_DRAG_UBOUND - localy);
					}
					EntriesScrollView.MoveRelative(posVector);
					return;
				}

				TopReloadTipLabel.alpha = 0f;
				BottomReloadTipLabel.alpha = 0f;
			}
		}

		public void Close()
		{
			Destroy(this.gameObject);
		}

		/// <summary>
		/// 开始加载数据（重新刷新界面）
		/// </summary>
		/// <param name="startFrom">开始加载的地方。</param>
		private void ReloadData(int startFrom = 0)
		{
			int loadCount;

			// Remember.
			// 0 <= startFrom < DataTotalCount.
			if(DataTotalCount > 0)
			{
				// Clamping uses the total from the last response. For example, with 75 records a
				// start of 90 becomes 74, and then 74 + 30 > 75 gives a load count of 1.
				if (startFrom < 0)
				{
					startFrom = 0;
				}
				else if (startFrom >= DataTotalCount)
				{
					startFrom = DataTotalCount - 1;
				}
			}
			else
			{
				startFrom = 0;
			}

			if(DataTotalCount > 0) {
				loadCount = (startFrom + ENTRIES_PER_PAGE > DataTotalCount) ? (DataTotalCount - startFrom) : ENTRIES_PER_PAGE;
			} else {
				// Before the first response the total is unknown, so a full page is requested from
				// 0.
				loadCount = ENTRIES_PER_PAGE;
			}

			Adapter.ItemExchangeGetRecord(
				startFrom,
				loadCount,
				// 2) Success callback.
				message =>
				{
					// The user might left this window.
					if(object.Equals(this, null) || this.gameObject == null) {
						return;
					}

					// Destroy the existing prefabs.
					for (int i = 0; i < CachedEntry.Count; i++)
						Destroy(CachedEntry[i].gameObject);
					// Old entries are destroyed before the new ones are built, so exactly one page
					// is shown at a time.
					CachedEntry.Clear();

					if(message.nTotalRecordNum > 0)
					{
						// (Re-)Initialize display.
						CenteredNoRecordTip.SetActive(false);
						ShowEntriesZone();

						for (int i = 0; i < message.nRecordNum; i++)
						{
							// Grab the new entries.
							var prefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangeRecordPopupEntry");
							var entry = NGUITools.AddChild(EntriesGrid.gameObject, prefab).GetComponent<ExchangeRecordPopupEntry>();
							entry.SetData(message.astExchangeRecord[i]);
							// The first row has no separator line above it.
							if (i == 0) entry.DestroyLine();
							entry.transform.localPosition = new Vector3(0f, -ENTRY_HEIGHT * i);
							CachedEntry.Add(entry);
						}

						// With 30 records the content is 1800 units tall and overflowHeight is
						// 1400. With 5 records the height is raised to 400 and overflowHeight is
						// 0.
						var calcContentHeight = ENTRY_HEIGHT * message.nRecordNum;
						this.contentHeight = (calcContentHeight > SCROLLVIEW_HEIGHT) ? calcContentHeight : SCROLLVIEW_HEIGHT;
						this.overflowHeight = this.contentHeight - SCROLLVIEW_HEIGHT;
					}
					else
					{
						HideEntriesZone();
						CenteredNoRecordTip.SetActive(true);
					}

					// So as not to mess around with copy / paste.
					DisplayingEntriesCount = message.nRecordNum;
					
					// Remember for next action.
 					DataStartFrom = startFrom;
 					DataTotalCount = message.nTotalRecordNum;
 
 					IsFirstPage = (DataStartFrom == 0);
 					// Uses the count that was requested, checked against the newly returned total.
 					IsLastPage = (startFrom + loadCount >= DataTotalCount);
				},
				// Failure callback.
				(errNo, errMsg) =>
				{
					// The user might left this window.
					if(object.Equals(this, null) || this.gameObject == null) {
						return;
					}

					// A missing error number is shown as a timeout. The centered tip is kept only
					// when no entries are displayed, so a page already on screen stays visible.
					var anotherErrMsg = (errNo.HasValue == false) ? ("网络超时，请稍后再试")
						: (string.Format("发生错误，请稍后再试\n（{0} {1}）", errNo.Value, errMsg));
					UIManager.GetInstance().ShowMessageBox(anotherErrMsg, () => { }, false, false);

					if (DisplayingEntriesCount == 0)
					{
						ShowCenteredErrorTip(anotherErrMsg);
					}
				},
				// Finished callback.
				() =>
				{
					// The user might left this window.
					if(object.Equals(this, null) || this.gameObject == null) {
						return;
					}

					// Clearing Reloading releases the pin in Update.
					Reloading = ReloadingStatus.None;
					HideCenteredErrorTip();

					if (DisplayingEntriesCount > 0)
					{
						EntriesGrid.repositionNow = true;
						// Re-enables the scroll view that DragRelease disabled, then moves the
						// list back to y = 0, the top of the new page.
						EntriesScrollView.enabled = true;
						// 3) Set position.
						var localY = EntriesScrollView.transform.localPosition.y;
						var posVector = new Vector3(0, -localY);
						EntriesScrollView.MoveRelative(posVector);
					}
				}
			);
		}

		private void ToggleAllStylesInacive()
		{
			EntriesZoneContainer.SetActive(false);
			CenteredErrorTipLabel.gameObject.SetActive(false);
		}

		// Close the store interface, then jump to match.
		public void jump()
		{
			// Runs when the no-record tip is clicked, as wired in Awake.
			Close();

			UIManager.GetInstance().HideWindow(WindowID.WindowID_Shop, () =>
				{
					Singleton<UIEventManager>.Instance.XuanChangToMatch();
				}
			);

		}

		private void ShowEntriesZone()
		{
			EntriesZoneContainer.SetActive(true);
		}

		private void HideEntriesZone()
		{
			EntriesZoneContainer.SetActive(false);
		}

		private void ShowCenteredErrorTip(string errMsg)
		{
			CenteredErrorTipLabel.gameObject.SetActive(true);
			CenteredErrorTipLabel.text = errMsg;
		}

		private void HideCenteredErrorTip()
		{
			CenteredErrorTipLabel.gameObject.SetActive(false);
		}

		private void DragStarted()
		{
			this.Dragging = true;
			this.TopReloadTipLabel.text = (IsFirstPage == false) ?
				"下拉获取更多" : "已经是第一页啦";
			this.BottomReloadTipLabel.text = (IsLastPage == false) ?
				"上拉获取更多" : "已经是最后一页啦";
		}

		private void DragRelease()
		{
			float localY = EntriesScrollView.transform.localPosition.y;
			// A top pull loads the page before the current one, and ReloadData clamps a negative
			// start to 0. Disabling the spring and the scroll view stops the list from bouncing
			// back while the request runs.
			if (IsFirstPage == false && localY <= -RELOADTIP_DRAG_UBOUND)
			{
				EntriesScrollView.DisableSpring();
				EntriesScrollView.enabled = false;
				TopReloadTipLabel.text = "正在加载中，请稍候...";
				Reloading = ReloadingStatus.Top;
				ReloadData(DataStartFrom - ENTRIES_PER_PAGE);
			}
			else if (IsLastPage == false && localY >= overflowHeight + RELOADTIP_DRAG_UBOUND)
			{
				EntriesScrollView.DisableSpring();
				EntriesScrollView.enabled = false;
				BottomReloadTipLabel.text = "正在加载中，请稍候...";
				Reloading = ReloadingStatus.Bottom;
				ReloadData(DataStartFrom + ENTRIES_PER_PAGE);
			}
		}
	}
}
