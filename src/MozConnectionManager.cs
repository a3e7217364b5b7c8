/*
 * Throttles requests through a shared static timestamp: a call returns true and restamps the time
 * only once mozPause seconds have passed since the last stamp.
 */
using System;

namespace Website_Finder
{
    public static class MozConnectionManager
    {
        public static DateTime LastConnectionTime;

        public static bool CanWeSentRequestYet()
        {
            // Year 1 marks an unset DateTime, so the first call passes at once.
            if (LastConnectionTime.Year == 1)
            {
                LastConnectionTime = DateTime.UtcNow;
                return true;
            }
            if (LastConnectionTime.AddSeconds(Website_Finder.Properties.Settings.Default.mozPause) > DateTime.UtcNow)
            {
                return false;
            }
            LastConnectionTime = DateTime.UtcNow;
            // Adds a random pause of under a second after stamping.
            System.Threading.Thread.Sleep(new Random().Next(0, 1000));
            return true;
        }
    }
}
