/*
 * Schedules start-soon reminders for matches the player has joined, and refreshes match status
 * data in the background. Awake starts two coroutines. One polls every CHECK_INTERVAL seconds,
 * compares each joined match's start time with its alert offsets and calls ShowReminder. The other
 * re-fetches status every REFRESH_INTERVAL seconds while no MatchLobbyPanel exists. ShowReminder
 * may start a third coroutine that enters the match room by itself shortly before start.
 * TstReminder runs the same loops against the Tst provider and match list, and OlympicReminder
 * attaches it only when the config enables it.
 */
using LitJson;
using Olympic;
using System;
using System.Collections;
using UnityEngine;

namespace Lobby {
	namespace Match {

		public class OlympicReminder : MonoBehaviour {

			private const string LOG_PREFIX = "Olympic, Reminder: ";

			/// <summary>
			/// Seconds between checks, and also the width of the window in which an alert time
			/// counts as due.
			/// </summary>
			protected const int CHECK_INTERVAL = 5;

			/// <summary>
			/// Seconds between status fetches; ShowReminder also uses it as the number of seconds
			/// per minute.
			/// </summary>
			protected const int REFRESH_INTERVAL = 60;

			private IEnumerator checkCoroutine;

			private IEnumerator refreshCoroutine;

			private void Awake() {
				checkCoroutine = OnIntervalCheck();
				StartCoroutine(checkCoroutine);
				refreshCoroutine = OnIntervalRefresh();
				StartCoroutine(refreshCoroutine);
				// TstReminder is added only if the config exists, the current version lies in
				// [minVersion, maxVersion) and MatchListOpen is 1.
				IOSPrivateConfig.TstMatchConfig tstMatchConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().tstMatchConfig;
				if (tstMatchConfig != null && Ver0.Current >= new Ver0(tstMatchConfig.configItem.minVersion) && Ver0.Current < new Ver0(tstMatchConfig.configItem.maxVersion) && tstMatchConfig.configItem.MatchListOpen == 1) {
					gameObject.AddComponent<TstReminder>();
				}
			}
                
			/// <summary>
			/// Stopping here also cancels any pending forced-entry coroutine started by
			/// ShowReminder.
			/// </summary>
			private void OnDestroy() {
				StopAllCoroutines();
			}

			protected virtual IEnumerator OnIntervalCheck() {
				DateTime coroutineStartedAt = DateTime.Now;
				// Waits until the provider reports data updated after this coroutine began, so
				// alerts are not computed from status fetched before this component existed.
				while (Olympic.VolatileProvider.LastUpdated <= coroutineStartedAt) {
					yield return new WaitForSeconds(CHECK_INTERVAL);
				}
				while (true) {
					DateTime now = DateTime.Now;
					Config.Match.Root mcs = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
					if (mcs != null) {
						for (int i = 0; i < mcs.OlympicMatch.Length; ++i) {
							Config.Match.MatchItem item = mcs.OlympicMatch[i];
							global::Olympic.Volatile vo = item.SeriesId == null ? null : global::Olympic.VolatileProvider.Get(item.SeriesId.Value);
							if (!(vo == null) && vo.Joined) {
                                if (vo.StartTime > now) {
									for (int j = 0; j < vo.StartSoonAlerts.Length; ++j) {
										// An alert fires when its time (StartTime minus the
										// offset) lies 0 to CHECK_INTERVAL seconds ahead. Example:
										// start 20:00:00 with offset 300 gives 19:55:00, and a
										// tick at 19:54:57 sees 3 s and shows the reminder.
										DateTime date = vo.StartTime.AddSeconds(-vo.StartSoonAlerts[j]);
										TimeSpan diff = date - now;
										if (diff.TotalSeconds >= 0d && diff.TotalSeconds <= CHECK_INTERVAL) {
											Logger.Log(LOG_PREFIX + string.Format("Joined Match #{0} detected.", vo.seriesId));
											Logger.Log(LOG_PREFIX + string.Format("Now: {0}", now.ToString()));
											Logger.Log(LOG_PREFIX + string.Format("Start: {0}", vo.StartTime.ToString()));
											Logger.Log(LOG_PREFIX + string.Format("Alert #{0} at {1} triggered (difference: {2})", j, date.ToString(), diff.ToString()));
											// The last offset in StartSoonAlerts counts as the
											// final reminder, which arms forced entry in
											// ShowReminder.
											bool isLast = j + 1 == vo.StartSoonAlerts.Length;
											ShowReminder(item, vo, vo.StartSoonAlerts[j], isLast);
										}
									}
                                }
							}
						}
					}
					yield return new WaitForSeconds(CHECK_INTERVAL);
				}
			}

			protected void ShowReminder(global::Config.Match.MatchItem item, global::Olympic.Volatile v, int secondsBeforeStart, bool isLast) {
				string timeStr = String.Empty;
				// Splits the offset into minutes and seconds: 150 gives 2 minutes and 30 seconds,
				// 60 gives only minutes, and 45 gives only seconds.
				if (secondsBeforeStart >= REFRESH_INTERVAL) {
					timeStr += string.Format("{0}分钟", secondsBeforeStart / REFRESH_INTERVAL);
				}
				if (secondsBeforeStart % REFRESH_INTERVAL > 0) {
					timeStr += string.Format("{0}秒", secondsBeforeStart % REFRESH_INTERVAL);
				}
				string message = $"[834509]您报名的[-][E0731B]{item.Name}[-][834509]即将在[-][E0731B]{timeStr}[-][834509]后开赛哦！[-]";
				// The enter prompt and forced entry are offered only when the match is open for
				// entry and still joined; otherwise a plain notice is shown.
				if (v.Status == global::Olympic.Status.OpenForEnter && v.Joined) {
					message += $"[834509]是否立刻进入比赛房间？[-]";
					IEnumerator forceEnter = null;
					if (isLast) {
						// Forced entry waits half the seconds that remain: at 30 s before start it
						// fires after 15 s.
						int remainder = (int)(v.StartTime - DateTime.Now).TotalSeconds;
						forceEnter = OnForceEnterJustBeforeStarting(item, v, remainder / 2);
						StartCoroutine(forceEnter);
					}
					#pragma warning disable 618
					// Confirming cancels the pending forced entry, so the enter panel is not
					// opened a second time.
					UIManager.GetInstance().ShowMessageBox(message, () => { }, () => { if (forceEnter != null) StopCoroutine(forceEnter); DoEnter(item, v); }, false, "quedingbutton", true);
					#pragma warning restore 618
				} else {
					#pragma warning disable 618
					UIManager.GetInstance().ShowMessageBox(message, () => { }, false, true);
					#pragma warning restore 618
				}
			}

			protected void DoEnter(global::Config.Match.MatchItem item, global::Olympic.Volatile v) {
				UIRoot root = UIManager.GetInstance().uiroot;
				OlympicEnter enterPanel = NGUITools.AddChild<OlympicEnter>(root.gameObject);
				enterPanel.Invoke(item, v);
			}

			protected IEnumerator OnForceEnterJustBeforeStarting(global::Config.Match.MatchItem item, global::Olympic.Volatile v, int waitTime) {
				yield return new WaitForSeconds(waitTime);
				// Closes the open reminder box before entering.
				Alert.DestroyInstance();
				DoEnter(item, v);
			}

			protected virtual IEnumerator OnIntervalRefresh() {
				while (true) {
					// Fetches only while no MatchLobbyPanel is present in the scene; otherwise
					// this round's fetch is skipped.
					MatchLobbyPanel panel = GameObject.FindObjectOfType<MatchLobbyPanel>();
					if (panel == null) {
						global::Olympic.VolatileProvider.FetchOlympicVolatile(() => { }, null);
					}
					yield return new WaitForSeconds(REFRESH_INTERVAL);
				}
			}
		}

		/// <summary>
		/// Variant for Tst matches. It reads mcs.TstMatch and the Tst provider, but reuses
		/// ShowReminder and DoEnter from the base class.
		/// </summary>
		public class TstReminder : OlympicReminder {
			private const string LOG_PREFIX = "Tst, Reminder: ";

			private IEnumerator checkCoroutine;

			private IEnumerator refreshCoroutine;

			/// <summary>
			/// Starts this component's own coroutines, which run the overridden loops.
			/// </summary>
			private void Awake() {
				checkCoroutine = OnIntervalCheck();
				StartCoroutine(checkCoroutine);
				refreshCoroutine = OnIntervalRefresh();
				StartCoroutine(refreshCoroutine);
			}

			protected override IEnumerator OnIntervalCheck() {
				DateTime coroutineStartedAt = DateTime.Now;
                while (Tst.VolatileProvider.LastUpdated <= coroutineStartedAt) {
					yield return new WaitForSeconds(CHECK_INTERVAL);
				}
				while (true) {
					DateTime now = DateTime.Now;
					Config.Match.Root mcs = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
					if (mcs != null) {
						for (int i = 0; i < mcs.TstMatch.Length; ++i) {
							Config.Match.MatchItem item = mcs.TstMatch[i];
                            global::Olympic.Volatile vo = global::Tst.VolatileProvider.Get(item.SeriesId.Value);
							if (!(vo == null) && vo.Joined) {
                                if (vo.StartTime > now) {
									for (int j = 0; j < vo.StartSoonAlerts.Length; ++j) {
										DateTime date = vo.StartTime.AddSeconds(-vo.StartSoonAlerts[j]);
										TimeSpan diff = date - now;
										if (diff.TotalSeconds >= 0d && diff.TotalSeconds <= CHECK_INTERVAL) {
											Logger.Log(LOG_PREFIX + string.Format("Joined Match #{0} detected.", vo.seriesId));
											Logger.Log(LOG_PREFIX + string.Format("Now: {0}", now.ToString()));
											Logger.Log(LOG_PREFIX + string.Format("Start: {0}", vo.StartTime.ToString()));
											Logger.Log(LOG_PREFIX + string.Format("Alert #{0} at {1} triggered (difference: {2})", j, date.ToString(), diff.ToString()));
											bool isLast = j + 1 == vo.StartSoonAlerts.Length;
											ShowReminder(item, vo, vo.StartSoonAlerts[j], isLast);
										}
									}
                                }
							}
						}
					}
					yield return new WaitForSeconds(CHECK_INTERVAL);
				}
			}

			protected override IEnumerator OnIntervalRefresh() {
				while (true) {
					MatchLobbyPanel panel = GameObject.FindObjectOfType<MatchLobbyPanel>();
					if (panel == null) {
						// Delays the Tst fetch by about one frame's duration.
						yield return new WaitForSeconds(Time.deltaTime);
						global::Tst.VolatileProvider.FetchTstVolatile(() => { }, null);
					}
					yield return new WaitForSeconds(REFRESH_INTERVAL);
				}
			}
		}
	}
}
