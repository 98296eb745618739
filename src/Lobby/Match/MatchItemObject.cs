/*
 * Fills one match-list entry from a MatchItem and keeps its changing parts current. SetMatchInfo
 * stores ID, type and item first, because every later helper reads those stored values, and then
 * fills style, icon, name, tag, time, player count, info box and online count. Olympic and Tst
 * entries read per-series data from their VolatileProvider, and a coroutine keeps their start-time
 * label ticking. Challenge-style entries take online counts from SceneOnlineNum and, for
 * Breakthrough, the level and hearts from LocalStorage. The owning list calls the
 * Update...VolatileInfo methods whenever shared data changes.
 */
using UnityEngine;
using Config.Match;
using Olympic;
using System;
using System.Collections;

namespace Lobby.Match
{

	public class MatchItemObject : MonoBehaviour
	{
		#region static
		/// <summary>
		/// Seconds the countdown coroutine waits between refreshes while the start is still an hour
		/// or more away.
		/// </summary>
		const int OLYMPIC_STARTTIME_REFRESH_INTERVAL = 30 ;

		/// <summary>
		/// Once a match has started, provider data older than this many seconds is fetched again
		/// from inside the one-second countdown loop.
		/// </summary>
		const int OLYMPIC_VOLATILE_OBSOLETE_TIME     = 5 ;
		#endregion

		#region UI classes
		/// <summary>
		/// Inspector references; SetStyle shows only one of ChallengeStyle and OlympicStyle, and
		/// for any other match type it leaves both hidden.
		/// </summary>
		[System.Serializable]
		public class UIElements
		{
			#region UI class declaration
			[System.Serializable]
			public class ElementsForChallengeStyle
			{
				[Header("容器")] public GameObject Container ;
				[Header("开赛时间")] public UILabel MatchTime ;
				[Header("开赛人数")] public UILabel MinPlayerCount ;

				[Header("右侧（包裹底分和欢乐豆限制）的信息框")] public GameObject InfoBox ;
				[Header("底分")] public UILabel Difen ;
				[Header("欢乐豆限制")] public UILabel BeanLimit ;
				[Header("体力")] public GameObject Lifes ;
				/// <summary>
				/// SetLevel walks this whole array, so its length sets how many hearts can be
				/// drawn.
				/// </summary>
				[Header("体力值")] public UISprite[] HeartNumber = new UISprite[3] ;

			}


			[System.Serializable]
			public class ElementsForOlympicStyle
			{
				[System.Serializable]
				public class ElementsForInfoBox
				{
					[Header("容器")] public GameObject Container ;
					[Header("顶上文本")] public UILabel Top ;
					[Header("底端文本")] public UILabel Bottom ;
				}
				[System.Serializable]
				public class ElementsForStartTimeNormal
				{
					[Header("容器")] public GameObject Container ;
					[Header("描述")] public UILabel Description ;
					[Header("时间")] public UILabel Time ;
				}
				[System.Serializable]
				public class ElementsForStartTimeCountdown
				{
					[Header("容器")] public GameObject Container ;
					[Header("分钟数")] public UILabel Minute ;
					[Header("秒数")] public UILabel Second ;
				}
				[Header("容器")] public GameObject Container ;
				[Header("左侧（双排）文字框")] public ElementsForInfoBox InfoBox ;
				/// <summary>
				/// The coroutine shows this box while one hour or more remains and the countdown
				/// box below otherwise; the two are never shown together.
				/// </summary>
				[Header("一般（信息框式）的开赛时间")] public ElementsForStartTimeNormal StartTimeNormal ;
				[Header("即将开赛（倒计时牌式）的开赛时间")] public ElementsForStartTimeCountdown StartTimeCountdown ;
			}

			#endregion
			#region members
			[Header("标签")] public GameObject NewTag ;
			
			[Header("图标 - 内建图标")] public UISprite IconBuiltin ;
			[Header("图标 - 自定义（URL下载）图标")] public UITexture IconCustom ;

			[Header("赛事名称")] public UILabel Name ;

			[Header("在线人数")] public UILabel Online ;
			[Header("在线人数小图标")] public UISprite OnlineIcon ;

			[Header("挑战赛的 UI 元素及容器")] public ElementsForChallengeStyle ChallengeStyle ;

			[Header("Olympic的 UI 元素及容器")] public ElementsForOlympicStyle OlympicStyle ;
			#endregion
		}
		#endregion
		#region fields
			
		[Header("指定脚本所对应的 UI 元素")] public UIElements Elements ;
			
		// 用于控制开赛倒计时刷新的Coroutine
		Coroutine OlympicStartTimeCountdown_Refresh ;
		#endregion
		#region public properties
		/// <summary>
		/// Null until SetMatchInfo runs; ShowDetails throws while it is still null.
		/// </summary>
		[HideInInspector] public uint? ID  { get ; private set; }
		public MatchType               type{ get ; private set; }
		public MatchItem               item{ get ; private set; }

		/// <summary>
		/// Written only when SignupLimit is non-null, so an entry reused for a match without a
		/// limit keeps the previous match's values.
		/// </summary>
		public int minBean { get; private set; }
		public int maxBean { get; private set; }
		#endregion
		#region public methods
		public void SetMatchInfo(MatchItem item)
		{
			ID   = item.ID ;
			type = item.Type ;
			this.item = item;
			SetStyle(item.Type);
			SetIcon(item.Icon);

			SetName(item.Name);

			ShowNewTag(item.ShowLabel);
			SetMatchTime(item.Type);
			SetMinPlayerCount(item.Type);
			SetInfoBox();

			// A null SignupLimit skips these two assignments only; SetInfoBox above has already
			// read SignupLimit for challenge-style types.
			if (item.SignupLimit!=null)
			{
				minBean = item.SignupLimit.MinBean;
				maxBean = item.SignupLimit.MaxBean;
			}

			SetInitialOnlineNum();
			Logger.Log("SetMatchInfo Type = {0}  ID = {1} Name = {2}",item.Type,item.ID,item.Name);
		}

		/// <summary>
		/// 闯关时关卡变化
		/// </summary>
		void SetLevel(int level, int remainHearts)
		{
			// SetInfoBox calls this for Challenge and Speed as well, and those types return here
			// unchanged.
			if (type != MatchType.Breakthrough) return;
			Elements.ChallengeStyle.Lifes.SetActive(true);
			// Overwrites the "随时开赛" and player-count texts that SetMatchTime and SetMinPlayerCount
			// just wrote.
			Elements.ChallengeStyle.MatchTime.GetComponent<UILabel>().text = "当前级数: " + Helper.NumberToCard(level);
			Elements.ChallengeStyle.MinPlayerCount.GetComponent<UILabel>().text = "体力:";
			
			Logger.Log("----------------------heartNum=" + LocalStorage.chuangGuanPlayerInfo.myLifeStar);
			// With three sprites and remainHearts = 2, the sprites become energy, energy, energy2;
			// a negative count makes all three energy2.
			for (int i = 0; i < Elements.ChallengeStyle.HeartNumber.Length; ++i)
			{
				if (i < remainHearts)
				{
					Elements.ChallengeStyle.HeartNumber[i].spriteName = "energy";
				}
				else
				{
					Elements.ChallengeStyle.HeartNumber[i].spriteName = "energy2";
				}
			}
		}

		public void UpdateOlympicVolatileInfo()
		{
			// Re-reads series data for labels and online count, then restarts the countdown; other
			// types ignore the call.
			if ( type == MatchType.Olympic || type == MatchType.Tst ) {
				SetMatchTime(type) ;
				SetMinPlayerCount(type) ;
				SetInitialOnlineNum();
				
				// Stopping the previous loop first keeps a single countdown coroutine per entry.
				if (OlympicStartTimeCountdown_Refresh != null) {
					StopCoroutine(OlympicStartTimeCountdown_Refresh) ;
				}
				OlympicStartTimeCountdown_Refresh = StartCoroutine(Coroutine_OlympicStartTimeCountdown_Refresh()) ;
			}
		}

		public void UpdateBreakthroughVolatileInfo()
		{
			if (type == MatchType.Breakthrough)
			{
				SetLevel(LocalStorage.chuangGuanPlayerInfo.myCardLevel, LocalStorage.chuangGuanPlayerInfo.myLifeStar);
			}
		}
		
		/// <summary>
		/// Opens the details window with [ID, this]; it logs and returns without opening when the
		/// Match config or this ID's entry is missing.
		/// </summary>
		public void ShowDetails( ) {
			if (ID == null) {
				throw new InvalidOperationException("id is null") ;
			}
			#region 未配置时，不允许调起，并输出错误信息
			Root mc = GameManager.GetConfigManager().GetConfig<Root>();
			if ( mc == null || mc.Match == null ) {
				Logger.Log("[ShowMatchDetails] Error mc.Match is null.") ;
				return ;
			}
			Logger.Log("mc.Match.length:"+mc.Match.Length);
			MatchItem item = mc.GetMatch(ID.Value) ;
			if ( item == null ) {
				Logger.Log("ShowMatchDetails 未找到相关配置:  {0}",ID.Value ) ;
				return;
			}
			#endregion

			object[] param = new object[2] ;
			param[0] = ID.Value ;
			param[1] = this ;

			UIManager.GetInstance().ShowWindow(WindowID.WIndowID_MatchDetailsPanel,param) ;
		}
		#endregion
		#region MonoBehaviour impl
		void Awake() {
			// The handler is removed in OnDestroy so the static event does not keep calling a
			// destroyed entry.
			SceneOnlineNum.OnOnlineNumberUpdate += OnOnlineNumRefreshed ;
		}
		void OnDestroy() {
			SceneOnlineNum.OnOnlineNumberUpdate -= OnOnlineNumRefreshed ;
			// Ends the countdown coroutine together with the object.
			StopAllCoroutines() ;
		}
		#endregion
		#region helper methods
		void SetStyle(MatchType type)
		{
			// Both containers are hidden first so a reused entry drops the previous match's style.
			Elements.ChallengeStyle.Container.SetActive(false);
			Elements.OlympicStyle.Container.SetActive(false);

			switch ( type ) {
				case MatchType.Challenge:
				case MatchType.Breakthrough:
				case MatchType.Speed:
					Elements.ChallengeStyle.Container.SetActive(true);
					break;

				case MatchType.Olympic:
				case MatchType.Tst:
					Elements.OlympicStyle.Container.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// Resolves the series data once and ends at once if there is none; the start time is
		/// captured here, so a changed start only appears after UpdateOlympicVolatileInfo restarts
		/// the loop.
		/// </summary>
		IEnumerator Coroutine_OlympicStartTimeCountdown_Refresh() {
			Volatile v = null ;

			if (type == MatchType.Olympic) {
				v = Olympic.VolatileProvider.Get(item.SeriesId.Value) ;
			}
			else if(type == MatchType.Tst) {
				v = global::Tst.VolatileProvider.Get(item.SeriesId.Value) ;
			}
			
			if (v == null) {
				yield break ;
			}
			
			DateTime start = v.StartTime ;
			while(true) {
				DateTime now = DateTime.Now ;
				TimeSpan timespan = start - now ;
				// Example: 90 minutes before start this branch shows "HH:mm" with "今天" on the same
				// calendar day, or a month-day date otherwise, and sleeps 30 seconds.
				if ( timespan.TotalHours >= 1  ) {
					Elements.OlympicStyle.StartTimeNormal.Container.SetActive(true) ;
					Elements.OlympicStyle.StartTimeCountdown.Container.SetActive(false) ;

					Elements.OlympicStyle.StartTimeNormal.Time.text = start.ToString("HH:mm") ;
					if (now.Day == start.Day && now.Month == start.Month && now.Year == start.Year) {
						Elements.OlympicStyle.StartTimeNormal.Description.text = "今天" ;
					}
					else {
						Elements.OlympicStyle.StartTimeNormal.Description.text = start.ToString("M月d日") ;
					}

					yield return new WaitForSeconds(OLYMPIC_STARTTIME_REFRESH_INTERVAL) ;
				}
				else {
					Elements.OlympicStyle.StartTimeNormal.Container.SetActive(false) ;
					Elements.OlympicStyle.StartTimeCountdown.Container.SetActive(true) ;

					// Under one hour, Minutes and Seconds cover the whole remainder, so 12 min 5.4
					// s shows "12" and "05"; at or after the start both read "00".
					bool started = (timespan.TotalMilliseconds <= 0) ;

					int min = ( started ? 0 : timespan.Minutes ) ;
					int sec = ( started ? 0 : timespan.Seconds ) ;

					Elements.OlympicStyle.StartTimeCountdown.Minute.text = min.ToString("D2") ;
					Elements.OlympicStyle.StartTimeCountdown.Second.text = sec.ToString("D2") ;
					
					// 已开赛且超过 OLYMPIC_VOLATILE_OBSOLETE_TIME 秒未刷新过数据，则复用倒计时刷新的机会重拉一次波数据
					if (started) {
                        // A completed fetch raises the provider's OnUpdated, which the list zone
                        // routes to UpdateOlympicVolatileInfo, restarting this loop with fresh
                        // data.
                        TimeSpan last_update_passed = now - ( type == MatchType.Olympic ? Olympic.VolatileProvider.LastUpdated : Tst.VolatileProvider.LastUpdated ) ;
						if ( last_update_passed.TotalSeconds >= OLYMPIC_VOLATILE_OBSOLETE_TIME ) {
                            if (type == MatchType.Olympic) {
                                Olympic.VolatileProvider.FetchOlympicVolatile(()=>{}, null) ;
                            }
                            else if (type == MatchType.Tst) {
								global::Tst.VolatileProvider.FetchTstVolatile(() => {}, null) ;
							}
						}
					}

					// One-second ticks keep the countdown and the staleness check current.
					yield return new WaitForSeconds(1) ;
				}
			}
		}

		/// <summary>
		/// Picks the count source by type: the SceneOnlineNum cache for challenge-style entries
		/// with an ID, otherwise the series' CurrentJoinedCount.
		/// </summary>
		void SetInitialOnlineNum() {
			int? num      = null ;
			if ( ( type == MatchType.Challenge || type == MatchType.Breakthrough || type == MatchType.Speed ) && ID != null ) {
				num = SceneOnlineNum.GetOnlineNumber(ID.Value) ;
			}
			else if (type == MatchType.Olympic) {
				Volatile occurrence = Olympic.VolatileProvider.Get( item.SeriesId.Value );
				if ( occurrence != null ) {
					// A count of zero is treated like missing data, so the online label is hidden.
					num = occurrence.CurrentJoinedCount > 0 ? occurrence.CurrentJoinedCount : null;
				}
				else {
					num = null ;
				}
			}
			else if ( type == MatchType.Tst ) {
				Volatile occurrence = Tst.VolatileProvider.Get( item.SeriesId.Value );
				if ( occurrence != null ) {
					num = occurrence.CurrentJoinedCount > 0 ? occurrence.CurrentJoinedCount : null;
				}
				else {
					num = null ;
				}
			}
			else {
				num = null ;
			}

			// Only a positive count is shown; zero, negative or null hides both the label and its
			// icon.
			if (num != null && num.Value > 0) {
				SetOnline(num.Value) ;
			}
			else {
				HideOnline();
			}
		}
		/// <summary>
		/// Live pushes reach only Challenge and Breakthrough entries with a matching ID; Speed
		/// keeps its initial value, and a pushed zero is shown as-is.
		/// </summary>
		void OnOnlineNumRefreshed(uint id, int value) {
			if (( type == MatchType.Challenge || type == MatchType.Breakthrough )
				&& ID != null && ID.Value == id)
			{
				SetOnline(value) ;
			}
		}
		
		void ShowOnline() {
			NGUITools.SetActive(Elements.Online.gameObject, true) ;
			NGUITools.SetActive(Elements.OnlineIcon.gameObject, true) ;
		}
		void HideOnline() {
			NGUITools.SetActive(Elements.Online.gameObject, false) ;
			NGUITools.SetActive(Elements.OnlineIcon.gameObject, false) ;
		}
		
		/// <summary>
		/// A null icon, an unknown icon type or an unknown built-in name each fall back to the
		/// built-in "bean" sprite.
		/// </summary>
		void SetIcon(Icon icon) {
			if (icon != null) {
				SetIcon(icon.Type, icon.Name);
			}
			else {
				SetIcon();
			}
		}
		void SetIcon(string type, string value) {
			// Both icon views are hidden first so only the chosen one ends up visible.
			NGUITools.SetActive(Elements.IconBuiltin.gameObject, false) ;
			NGUITools.SetActive(Elements.IconCustom.gameObject, false) ;
			
			switch (type.ToLower()) {		// 配置档里面以大小写形式混用，造成匹配问题，这里调低为小写后再做匹配
				case "built-in":
					SetBuiltinIcon(value);
					break;
				case "url":
					SetUrlIcon(value);
					break;
				default:
					SetIcon();
					break;
			}
		}

		void SetBuiltinIcon(string spritename) {
			NGUITools.SetActive(Elements.IconBuiltin.gameObject, true) ;
			
			switch( spritename ) {
			case "bean":				Elements.IconBuiltin.spriteName = "list_icon_bean" ; break ;
			case "diamond":				Elements.IconBuiltin.spriteName = "list_icon_diamond" ; break ;
			case "preliminary":			Elements.IconBuiltin.spriteName = "tickets_preliminary" ; break ;
			case "semifinal":			Elements.IconBuiltin.spriteName = "tickets_semifinal" ; break ;
			case "final":				Elements.IconBuiltin.spriteName = "tickets_final" ; break ;
			case "box":					Elements.IconBuiltin.spriteName = "list_icon_box" ; break ;
			default:
				// This fallback ends, because "bean" matches the first case above.
				SetIcon();
				break;
			}
		}
		void SetUrlIcon(string url) {
			NGUITools.SetActive(Elements.IconCustom.gameObject, true) ;
			// The texture is filled by ImageProvider from the URL; the view is shown before the
			// image arrives.
			ImageProvider.Instance.SetRemoteImage(Elements.IconCustom, url, false, false) ;
		}
		void SetIcon() {
			SetIcon("built-in", "bean");
		}

		void SetName(string name) {
			Elements.Name.text = name ;
		}

		void ShowNewTag(int show) {
			// Only the exact value 1 shows the tag; every other value hides it.
			Elements.NewTag.SetActive(show == 1);
		}

		void SetOnline(int online) {
			ShowOnline();

			Elements.Online.text = online.ToString();
		}

		void SetMatchTime(MatchType type) {
			switch( type ) {
				case MatchType.Challenge:
				case MatchType.Breakthrough:
				case MatchType.Speed:
					Elements.ChallengeStyle.MatchTime.text = "随时开赛" ;
					break ;
					
				// Olympic and Tst write the series' accurate start time, e.g. "3月5日 20:30", into
				// the top line, or an empty string when there is no series data.
				case MatchType.Olympic: {
					Volatile occurrence = Olympic.VolatileProvider.Get( item.SeriesId.Value );
					Elements.OlympicStyle.InfoBox.Top.text = ( occurrence == null ? string.Empty : occurrence.StartTime_Accurate.ToString( "M月d日 HH:mm" ) ) ;
				}
					break;

				case MatchType.Tst:
				{
					Volatile occurrence = Tst.VolatileProvider.Get( item.SeriesId.Value );
					Elements.OlympicStyle.InfoBox.Top.text = ( occurrence == null ? string.Empty : occurrence.StartTime_Accurate.ToString( "M月d日 HH:mm" ) ) ;
				}
					break;
			}
		}

		void SetMinPlayerCount(MatchType type) {
			string playerCount = string.Empty;

			switch( type ) {
				case MatchType.Challenge:
				case MatchType.Breakthrough:
				case MatchType.Speed:
					// Challenge-style entries use the configured minimum, while Olympic and Tst
					// below use the series' MinPlayer.
					playerCount = string.Format("满 {0} 人开", item.PlayerCount.Min) ;
					Elements.ChallengeStyle.MinPlayerCount.text = playerCount ;
					break;
					
				case MatchType.Olympic: {
					Volatile occurrence = Olympic.VolatileProvider.Get( item.SeriesId.Value );
					Elements.OlympicStyle.InfoBox.Bottom.text = ( occurrence == null ? string.Empty : string.Format( "满 {0} 人开", occurrence.MinPlayer ) ) ;
				}
					break;
					
				case MatchType.Tst:
				{
					Volatile occurrence = Tst.VolatileProvider.Get( item.SeriesId.Value );
					Elements.OlympicStyle.InfoBox.Bottom.text = ( occurrence == null ? string.Empty : string.Format( "满 {0} 人开", occurrence.MinPlayer ) ) ;
				}
					break;
				}
			}

		void SetInfoBox() {
			// SetLevel is called for all three challenge-style types but only changes Breakthrough
			// entries.
			if (type == MatchType.Challenge || type == MatchType.Breakthrough || type == MatchType.Speed) {
				NGUITools.SetActive(Elements.ChallengeStyle.InfoBox, true);

				SetDifen(item.BeanPerScore.Difen);
				SetBeanLimit(item.SignupLimit.MinBean, item.SignupLimit.MaxBean);
				SetLevel(LocalStorage.chuangGuanPlayerInfo.myCardLevel, LocalStorage.chuangGuanPlayerInfo.myLifeStar);
			}
			else if (type == MatchType.Olympic) {
				Volatile occurrence = global::Olympic.VolatileProvider.Get( item.SeriesId.Value );
				// Olympic and Tst show their info box only while series data exists.
				Elements.OlympicStyle.InfoBox.Container.SetActive(occurrence != null);
			}
			else if (type == MatchType.Tst) {
				Volatile occurrence = global::Tst.VolatileProvider.Get( item.SeriesId.Value );
				Elements.OlympicStyle.InfoBox.Container.SetActive(occurrence != null);
			}
		}

		void SetDifen(int difen) {
			if (type == MatchType.Challenge || type == MatchType.Breakthrough || type == MatchType.Speed) {
				Elements.ChallengeStyle.Difen.text = string.Format("底分 {0}", difen) ;
			}
		}

		/// <summary>
		/// Examples: (0, 50000) gives "5万豆以下", (10000, 0) gives "1万豆以上", (0, 0) gives "欢乐豆不限制",
		/// (1000, 25000) gives "1千-2万5千豆", and min greater than max throws.
		/// </summary>
		void SetBeanLimit(int min, int max) {
			if (type == MatchType.Challenge || type == MatchType.Breakthrough || type == MatchType.Speed) {
				string limit ;
				if (min <= 0 && max > 0) {
					limit = string.Format("{0}豆以下", NumberToText(max));
				}
				else if (min > 0 && max <= 0) {
					limit = string.Format("{0}豆以上", NumberToText(min));
				}
				else if (min <= 0 && max <= 0) {
					limit = string.Format("欢乐豆不限制");
				}
				else {
					if (min > max) {
						throw new ArgumentException("min is less than max");
					}
					limit = string.Format("{0}-{1}豆", NumberToText(min), NumberToText(max));
				}

				Elements.ChallengeStyle.BeanLimit.text = limit;
			}
		}

		/// <summary>
		/// Examples: 100000000 → "1亿", 150000 → "15万", 25000 → "2万5千", 30000 → "3万", 2500 → "2千5百",
		/// 3000 → "3千", 1234 → "1234"; integer division drops remainders, so 123456 → "12万".
		/// </summary>
		string NumberToText(int num) {
			if (num >= 100000000) {
				return string.Format("{0}亿", num / 100000000);
			}
			if (num >= 100000) {
				return string.Format("{0}万", num / 10000);
			}
			if (num >= 10000 && num % 1000 == 0) {
				if (num / 1000 % 10 == 0) {
					return string.Format("{0}万", num / 10000 % 10);
				}
				return string.Format("{0}万{1}千", num / 10000 % 10, num / 1000 % 10);
			}
			if (num >= 1000 && num % 100 == 0) {
				if (num / 100 % 10 == 0) {
					return string.Format("{0}千", num / 1000 % 10);
				}
				return string.Format("{0}千{1}百", num / 1000 % 10, num / 100 % 10);
			}
			return num.ToString();
		}

		#endregion
	}
}
