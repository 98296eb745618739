/*
 * Shows one zone's match entries in a scroll view and adds pull-down reloading. Render reuses
 * pooled MatchItemObject instances, creates new ones from the prefab only when the pool runs
 * short, and hides the surplus. Olympic and Tst provider updates and coin or diamond changes all
 * route to UpdateAllVolatile, which refreshes major buttons and entries. Update and DragRelease
 * drive the reload tip from the scroll's vertical offset; a release past -30 disables scrolling
 * and calls Panel.ReloadConfig, and the next Render clears the tip and turns scrolling back on.
 */
using System.Collections.Generic;
using Config.Match;
using Olympic;
using UnityEngine;
using System.Collections;

namespace Lobby.Match
{
	public class MatchListZone : MonoBehaviour
	{
		#region static 
		/// <summary>
		/// Negative local y means pulled down; the tip starts fading in below -5 and is fully shown
		/// at -30.
		/// </summary>
		const float RELOADTIP_DRAG_LBOUND = -5f ;
		/// <summary>
		/// The pull is clamped at this offset, and releasing at or beyond it triggers a reload.
		/// </summary>
		const float RELOADTIP_DRAG_UBOUND = -30f ;
		#endregion

		/// <summary>
		/// Must be assigned before a qualifying release, since DragRelease calls
		/// Panel.ReloadConfig.
		/// </summary>
		[HideInInspector]
		public MatchLobbyPanel Panel;
		int?		ID;
		UIGrid	Grid;
		UIScrollView Scroll ;

		public UILabel ReloadTipText;
		bool Dragging = false ;
		bool Reloading = false ;

		GameObject Match_Item = null ;

		/// <summary>
		/// The entry pool, indexed in render order; hidden entries stay in it for reuse.
		/// </summary>
		readonly List<MatchItemObject> _itemList = new List<MatchItemObject>();

		void Awake() {
			Match_Item = GameManager.GetResManager().LoadResource( "Prefabs/Lobby/Match/MatchListItem" ) as GameObject;
			Grid   = GetComponentInChildren<UIGrid>();
			Scroll = GetComponent<UIScrollView>() ;
			Scroll.onDragStarted  += delegate {Dragging     = true  ; } ;
			Scroll.onStoppedMoving+= delegate {Dragging     = false ; } ;
			Scroll.onDragFinished += DragRelease ;
            Olympic.VolatileProvider.OnUpdated += UpdateAllVolatile ;
            Tst.VolatileProvider.OnUpdated += UpdateAllVolatile ;
			LocalStorage.CoinChanged += UpdateAllVolatile ;
			LocalStorage.DiamondChanged += UpdateAllVolatile ;
		}
		void Start() {
			ReloadTipText.alpha = 0 ;
		}
		void OnDestroy() {
			Olympic.VolatileProvider.OnUpdated -= UpdateAllVolatile ;
            Tst.VolatileProvider.OnUpdated -= UpdateAllVolatile ;
            LocalStorage.CoinChanged -= UpdateAllVolatile ;
			LocalStorage.DiamondChanged -= UpdateAllVolatile ;
			Match_Item = null ;
			_itemList.Clear();
		}

		void Update() {
			float posY = Scroll.transform.localPosition.y;
			if (Reloading) {
				// While reloading, each frame pulls the list back to -30 so the tip stays visible.
				Vector3 reloading_move = new Vector3(0f, (RELOADTIP_DRAG_UBOUND - posY));
				Scroll.MoveRelative(reloading_move);
			}
			else if (Dragging) {
				if (posY <= RELOADTIP_DRAG_UBOUND) {
					ReloadTipText.alpha = 1f;
					Vector3 move = new Vector3(0f, RELOADTIP_DRAG_UBOUND - posY);
					Scroll.MoveRelative(move);
				}
				else if (RELOADTIP_DRAG_UBOUND < posY && posY < RELOADTIP_DRAG_LBOUND) {
					// Linear fade: at posY = -17.5, alpha = 1 - 12.5 / 25 = 0.5.
					ReloadTipText.alpha = 1f - (posY - RELOADTIP_DRAG_UBOUND) / (RELOADTIP_DRAG_LBOUND - RELOADTIP_DRAG_UBOUND);
				}
				else {
					ReloadTipText.alpha = 0f;
				}
			}
		}

		public void RemoveAllItems()
		{
			// Includes inactive entries, so pooled hidden ones are destroyed too before the pool
			// is emptied.
			IEnumerable<MatchItemObject> move_list = Grid.GetComponentsInChildren<MatchItemObject>(true) ;
			foreach(MatchItemObject item in move_list) {
				DestroyImmediate(item.gameObject) ;
			}
			_itemList.Clear();
		}
		public void Render(IEnumerable<MatchItem> matches)
		{
			ClearReloadingTip();
			Scroll.DisableSpring();
			// 切换分区时，位置需要重置
			Scroll.MoveRelative(-Scroll.transform.localPosition) ;
			Scroll.DisableSpring() ;
			Grid.transform.localPosition = new Vector3(-5, 21, 0) ;
			Dragging = false;

			IEnumerator<MatchItem> enumer = matches.GetEnumerator();
			int index = 0;
			while (enumer.MoveNext()) {
				MatchItem match = enumer.Current;
				AddNew(match, index);
				index++;
			}
			// Leftover entries are hidden rather than destroyed so a later Render can reuse them.
			for (int i = index; i < _itemList.Count; i++) {
				_itemList[i].gameObject.SetActive(false);
			}
			UpdateAllVolatile();
			Grid.repositionNow = true;
			// Scrolling is turned back on after 0.1 seconds, undoing the disable done by
			// DragRelease.
			Invoke("EnableScrollView", 0.1f);
		}

		public void UpdateAllVolatile()
		{
			Logger.Log("=============UpdateAllVolatile  ===========================");
			UpdateAllMajorButtons();
			UpdateAllMatchVolatileInfo();
		}

		void UpdateAllMajorButtons() {
			IEnumerable<MatchItemMajorButton> move_list = GetComponentsInChildren<MatchItemMajorButton>() ;
			foreach(MatchItemMajorButton buttonItem in move_list) {
				buttonItem.Refresh();
			}
		}

		void UpdateAllMatchVolatileInfo() {
			Logger.Log("[UpdateAllMatchVolatileInfo] MatchLobbyPanel.Type="+MatchLobbyPanel.Type);

			// The branch follows the panel-wide type; each entry's method also checks its own
			// type, so non-matching entries do nothing.
			if ( MatchLobbyPanel.Type == Lobby.Match.MatchType.Olympic  || MatchLobbyPanel.Type == MatchType.Tst) {
				// Only active entries are found, so hidden pooled entries are not refreshed.
				IEnumerable<MatchItemObject> move_list = GetComponentsInChildren<MatchItemObject>();
				foreach (MatchItemObject item in move_list) {
					item.UpdateOlympicVolatileInfo() ;
				}
			}
            else {
				IEnumerable<MatchItemObject> move_list = GetComponentsInChildren<MatchItemObject>();
				foreach (MatchItemObject item in move_list) {
					item.UpdateBreakthroughVolatileInfo() ;
				}
			}
		}

		void EnableScrollView() {
			Scroll.enabled = true;
		}

		void AddNew(MatchItem match, int index)
		{
			MatchItemObject m = null;
			if (index < _itemList.Count) {
				m = _itemList[index];
			}

			// Olympic 类型的赛事如果缺少相关波数据，不显示
			if ( match.Type == Lobby.Match.MatchType.Olympic  || match.Type == MatchType.Tst) {
                // Looks up the Olympic provider first and then Tst; an entry with no SeriesId or
                // no data for its series is not shown.
                Volatile volatile_data = match.SeriesId == null ? null : Olympic.VolatileProvider.Get( match.SeriesId.Value ) ?? Tst.VolatileProvider.Get( match.SeriesId.Value );
                
				if ( volatile_data != null ) {
					SetMatchInfo( m, match ) ;
				}
				else if (m) {
					m.gameObject.SetActive( false ) ;
				}
			}
            else {
				SetMatchInfo( m, match ) ;
            }
		}

		void SetMatchInfo(MatchItemObject matchItem, MatchItem match) {
			if (matchItem != null)
			{
				matchItem.gameObject.SetActive(true);
			}
			else
			{
				// A new entry is added under the grid from the prefab and appended to the pool.
				GameObject obj = NGUITools.AddChild(Grid.gameObject, Match_Item).gameObject;
				matchItem = obj.GetComponent<MatchItemObject>();
				_itemList.Add(matchItem);
			}

			matchItem.SetMatchInfo(match);
		}

		void DragRelease()
		{
			float posY = Scroll.transform.localPosition.y;
			// A release with no downward pull, or one shallower than -30, leaves the list to
			// spring back.
			if (posY >= 0) return;
			if (posY <= RELOADTIP_DRAG_UBOUND) {
				Scroll.DisableSpring();
				Scroll.enabled = false;
				SetReloadingTip();
				Logger.Log("MatchListZone  DragRelease  ReloadConfig");
				Panel.ReloadConfig();
			} 
		}

		void SetReloadingTip() {
			Reloading = true;
			ReloadTipText.alpha = 1f;
			ReloadTipText.text = "正在加载中，请稍候…";
		}

		void ClearReloadingTip() {
			Reloading = false;
			ReloadTipText.alpha = 0f;
			ReloadTipText.text = "下拉刷新";
		}
	}
}
