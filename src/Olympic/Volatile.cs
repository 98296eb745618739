/*
 * Holds the live state of one match series as built by Tst.VolatileProvider: fees, status,
 * countdowns, alert times, join data and the current game's start time.
 */
using System;
using UnityEngine;

namespace Olympic
{
    public class Volatile
    {
        #region Raw data

        public DateTime StartTime { get; private set; }

        public DateTime StartTime_Accurate { get; private set; }

        public int seriesId;

        public Fee Fee;

        public Status Status;
        public int MinPlayer;
        public int StartSoonCountdown;
        public int EnterCountdown;
        public int[] StartSoonAlerts;
        public int CurrentJoinedCount;
        public bool Joined;
        public int GameID;

        #endregion

        /// <summary>
        /// Produces two start times, the server's own and one shifted onto the local clock.
        /// Example: a server time of 1000, a local time of 990 and a start of 1300 give
        /// StartTime_Accurate at 1300 and StartTime at 1290.
        /// </summary>
        public void SetStartTime(int startTimestamp, int currentServerTimeStamp)
        {
            int localTimeStamp = Helper.DateTimeToTimestamp(DateTime.Now);
            int intervalServerAndLocal = (currentServerTimeStamp - localTimeStamp);

            StartTime_Accurate = Helper.TimestampToDateTime(startTimestamp);
            StartTime = Helper.TimestampToDateTime(startTimestamp - intervalServerAndLocal);
        }
    }
}
