using System;
using System.Timers;

namespace Website_Finder
{
    public static class SearchEngineConnectionManager
    {
        public static DateTime LastConnectionTime;

        /// <summary>
        /// Returns true at most once per GooglePause seconds and records the time of that call. The
        /// default LastConnectionTime lets the first call through.
        /// </summary>
        public static bool CanWeSentRequestYet()
        {
            //If a request was made within the pause setting, then don't make the request
            if (LastConnectionTime.AddSeconds(Properties.Settings.Default.GooglePause) > DateTime.UtcNow)
            {
                return false;
            }

            LastConnectionTime = DateTime.UtcNow;

            return true;
        }
    }
}
