/*
 * Shows the lobby's pending notices one popup at a time, when a player enters the lobby under a
 * different Uin than last time. Start loads the notice list from the Apollo notice service into a
 * queue. Iterate then dequeues notices, skips any that fail VerifyNotice, and hands text or image
 * notices to their board classes. Each shown board's destroy event calls Iterate again, so the
 * next notice appears only after the current one closes. When the queue runs dry the controller
 * destroys itself, unless ClearQueue ran after a goto action; in that case it asks
 * PopupsController to terminate instead.
 */
using UnityEngine;

using System.Collections.Generic;

using Apollo;


namespace Lobby.NoticeBoard
{
	public sealed class PopupController : MonoBehaviour
	{
		#region Constructor and Finalizer

		static PopupController()
		{
		}

		#endregion /Constructor and Finalizer

		#region MonoBehaviour Event Handlers

		/// <summary>
		/// Load must run before Iterate, because Iterate reads the queue that Load builds. If Load
		/// ends early, the queue stays null and Iterate ends the controller as well. ClearQueue is
		/// assigned to GotoClearNotice, not added, so only the most recently started controller is
		/// cleared after a goto.
		/// </summary>
		void Start()
		{
			Load();
			Iterate();

            NoticeGotoController.Instance.GotoClearNotice = ClearQueue;
		}

        void OnEnd()
        {
            DestroyMyself();
        }

		#endregion /MonoBehaviour Event Handlers

        #region Actions

        void DestroyMyself()
        {
            Destroy(gameObject);
        }

        #endregion /Actions

        #region Internal Core Logics

        /// <summary>
        /// The static lastUin means notices show only on the first lobby entry per Uin in this
        /// process. Re-entering with the same Uin destroys the controller before anything is
        /// requested. The "2" passed to GetNoticeData is the same scene string VerifyNotice later
        /// requires. An empty result leaves noticeQueue null rather than empty.
        /// </summary>
        void Load()
        {
            Logger.Log(LOGPREFIX + "Uin: Last = {0}, Current = {1}"
                , lastUin, LocalStorage.Uin
            );
            if (lastUin != LocalStorage.Uin)
            {
                lastUin = LocalStorage.Uin;
            }
            else
            {
                Logger.Log(LOGPREFIX + "Same Uin to last time entering lobby"
                    + " - don't show notice board."
                );
                OnEnd();
                return;
            }

            INotice noticeService =
				IApollo.Instance.GetService((ApolloServiceType)APOLLO_SERVICE_TYPE.APOLLO_SERVICE_NOTICE) as INotice;
			ApolloNoticeInfo notices = new ApolloNoticeInfo();
			noticeService.GetNoticeData(APOLLO_NOTICETYPE.APO_NOTICETYPE_ALL, "2", ref notices);
			if (notices.DataList.Count > 0)
			{
				noticeQueue = new Queue<ApolloNoticeData>(notices.DataList);
			}
		}

        /// <summary>
        /// Null until Load finds at least one notice; Iterate treats null and empty alike.
        /// </summary>
        Queue<ApolloNoticeData> noticeQueue;

		/// <summary>
		/// Handles exactly one notice per call and never loops. An invalid notice or a failed
		/// instantiation recurses straight into Iterate, while a successful one hooks Iterate to
		/// the board's destroy event and returns. Example: with three queued notices where the
		/// first has the wrong scene, the first call logs the mismatch, recurses and shows the
		/// second; closing that board fires Iterate, which shows the third.
		/// </summary>
		void Iterate()
		{
			if (noticeQueue != null && noticeQueue.Count > 0)
			{
				Logger.Log(LOGPREFIX + "Iteration: {0} notice(s) pending.", noticeQueue.Count);

				ApolloNoticeData data = noticeQueue.Dequeue();
				if (VerifyNotice(data))
				{
					Logger.Log(LOGPREFIX + "Notice valid.");

                    try
                    {
                        GameObject objNotice = null;
                        bool instantiationSucceeded = false;
                        // A content type other than text or image leaves instantiationSucceeded
                        // false, and the check below turns that into a skip.
                        switch (data.ContentType)
                        {
                            case APOLLO_NOTICE_CONTENTTYPE.APO_CONTENTTYPE_TEXT:
                                {
                                    instantiationSucceeded = global::NoticeBoard.ShowNotice(data, out objNotice);
                                }
                                break;

                            case APOLLO_NOTICE_CONTENTTYPE.APO_CONTENTTYPE_IMAGE:
                                {
                                    instantiationSucceeded = NoticePicBoard.ShowNotice(data, out objNotice);
                                }
                                break;

                            default:
                                // This case won't happen.
                                break;
                        }

                        // Board classes report failure by returning false or a null object, for
                        // example when the lobby scene isn't loaded. Both cases become one
                        // exception, so the catch moves on to the next notice.
                        if (!instantiationSucceeded || objNotice == null)
                        {
                            throw new System.InvalidOperationException("Instantiate failed!");
                        }

                        // Without this component there is no event to report when the popup
                        // closes. The board is therefore destroyed and the notice skipped, rather
                        // than leaving the queue stalled.
                        var withEvents = objNotice.GetComponent<WithEvents.Destroy>();
                        if (withEvents == null)
                        {
                            Destroy(objNotice);
                            throw new System.InvalidOperationException(
                                "WithEvents.Destroy is absent!"
                            );
                        }

                        // A newly shown notice cancels any earlier terminate request, so only a
                        // ClearQueue issued while this board is open changes how the queue ends.
                        m_Terminate = false;

                        withEvents.Event += Iterate;
                    }
                    catch (System.InvalidOperationException ex)
                    {
                        Logger.Log(LOGPREFIX + ex.Message);
                        Iterate();
                    }
				}
				else
				{
					Logger.Log(LOGPREFIX + "Notice invalid - showing next notice.");
					Iterate();
				}
			}
			else
			{
				Logger.Log(LOGPREFIX + "Iteration: No notice pending"
					+ " - destroying controller."
				);

				// m_Terminate is set only by ClearQueue, which NoticeGotoController triggers after
				// a goto. In that case PopupsController.Terminate is called if one is found, and
				// this controller is not destroyed here.
				if (m_Terminate)
				{
					var popupsController = PopupsController.Find();
					if (popupsController) popupsController.Terminate();
				}
				else
				{
					// Duty as before
					OnEnd();
				}
			}
		}

        /// <summary>
        /// Emptying the queue means the next Iterate call, fired when the open board is destroyed,
        /// takes the terminate path instead of showing more notices.
        /// </summary>
        void ClearQueue()
        {
            noticeQueue.Clear();
            m_Terminate = true;
        }

        bool m_Terminate;

        /// <summary>
        /// Static, so it outlives each controller instance for the life of the process.
        /// </summary>
        static uint lastUin;

		/// <summary>
		/// Accepts a notice only if its scene string is "2", its content type is text or image, and
		/// the current timestamp lies within its start and end times, both ends inclusive.
		/// </summary>
		bool VerifyNotice(ApolloNoticeData notice)
		{
			// wx main menu
			if (notice.MsgScene == "2")
			{
                // APO_CONTENTTYPE_TEXT 文本模版
                // APO_CONTENTTYPE_IMAGE 图片模版
				if (   notice.ContentType == APOLLO_NOTICE_CONTENTTYPE.APO_CONTENTTYPE_TEXT
                    || notice.ContentType == APOLLO_NOTICE_CONTENTTYPE.APO_CONTENTTYPE_IMAGE
                )
					{
						long now = GetCurrentTimestamp();

						long start, end;
						// An unparsable time leaves the value at 0. For example, start "100" and
						// end "200" with now at 150 passes, while an unparsable end gives 0 and
						// fails for any positive now.
						long.TryParse(notice.StartTime, out start);
						long.TryParse(notice.EndTime, out end);
						Logger.Log(LOGPREFIX + "Notice is available from {0} to {1}."
							+ " (Current timestamp: {2})"
							, start, end, now
						);

						if (start <= now && now <= end)
						{
							return true;	// The only way to avail the notice.
						}
						else
						{
							Logger.Log(LOGPREFIX + "Notice is not in its available time range.");
							return false;
						}
					}
					else
					{
						Logger.Log(LOGPREFIX + "Notice type is not supported."
							+ " (Type: {0})"
							, System.Enum.GetName(typeof(APOLLO_NOTICE_CONTENTTYPE)
									, notice.ContentType
							)
						);
						return false;
					}
				}
				else
				{
					Logger.Log(LOGPREFIX + "Scene mismatch. (Scene: {0})"
						, notice.MsgScene
					);
					return false;
				}
		}

		/// <summary>
		/// Returns whole seconds since 1970-01-01 00:00. It uses the local clock converted to UTC,
		/// or the result of LocalStorage.ToServerTime once ServerTimeSpan is no longer
		/// TimeSpan.MinValue. The cast to long truncates fractions of a second.
		/// </summary>
		long GetCurrentTimestamp()
		{
			System.DateTime now = System.DateTime.Now;
			if (LocalStorage.ServerTimeSpan == System.TimeSpan.MinValue)
			{
				// Local time
				now = System.TimeZoneInfo.ConvertTimeToUtc(now);
				Logger.Log(LOGPREFIX + "Server time unavailable, using local time:" + now.ToString("yyyy\\/MM\\/dd HH:mm:ss"));
			}
			else
			{
				now = LocalStorage.ToServerTime(now);
				Logger.Log(LOGPREFIX + "Server time:" + now.ToString("yyyy\\/MM\\/dd HH:mm:ss"));
			}
			// This epoch has Unspecified kind, so Subtract compares raw ticks with no time zone
			// adjustment.
			System.DateTime unixTimestampZero = new System.DateTime(1970, 1, 1, 0, 0, 0);
			return (long)now.Subtract(unixTimestampZero).TotalSeconds;
		}

        #endregion /Internal Core Logics

		private const string LOGPREFIX = "Notice Board, Popup: ";
	}
}
