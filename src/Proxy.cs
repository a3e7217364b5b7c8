using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;

namespace Website_Finder
{
    public class Proxy
    {
        public int ProxyID;
        public string proxyIPAddress;
        public string proxyPort;
        public string userName;
        public string userPassword;
        public bool requiresAuth;
        public DateTime lastUsedForBing;
        public DateTime lastUsedForGoogle;
        public DateTime lastUsedForWeb20Check;
        public bool working = true;
    }

    /// <summary>
    /// Shared proxy pool. Proxies are handed out for Google queries least-recently-used first.
    /// </summary>
    public static class ProxyManager
    {
        public static bool UseProxies = false;

        public static List<Proxy> ListOfProxies = new List<Proxy>();
        public static void AddProxyToList(Proxy ProxyToAdd)
        {
            ProxyManager.ListOfProxies.Add(ProxyToAdd);
        }
        /// <summary>
        /// Loops until the least recently used proxy has rested for GooglePause seconds, then
        /// stamps it with the current time and returns it. An empty list makes the indexer throw.
        /// </summary>
        public static Proxy GrabWhichProxyWeShouldUseForGoogle()
        {
            while (true)
            {
                //Can only have one connection to this method at a time
                lock ("ListOfProxies")
                {

                    //Order list by when the proxy was last used
                    ListOfProxies = ListOfProxies.OrderBy(o => o.lastUsedForGoogle).ToList();

                    //If proxy was used within the amount of seconds in the setting, then just continue
                    if (ListOfProxies[0].lastUsedForGoogle.AddSeconds(Properties.Settings.Default.GooglePause) > DateTime.UtcNow)
                    {
                        continue;
                    }

                    ListOfProxies[0].lastUsedForGoogle = DateTime.UtcNow;

                    // A random 0 to 3000 ms delay spreads requests out. It runs while the lock is
                    // held, so other callers wait as well.
                    Thread.Sleep(new Random().Next(0, 3000));

                    return ListOfProxies[0];
                }
            }
        }

    }
}
