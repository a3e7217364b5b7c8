using System;
using System.Threading;
namespace Website_Finder {public static class CrawlConnectionManager {
public static DateTime LastConnectionTimeForCrawl ;
private static readonly object ConnectionLockObject = new object ();
/// <summary>
/// Blocks the caller, checking every 200 ms, until RequestDelayCount seconds have passed since the
/// last request, then claims the slot; it always returns true. Callers wait their turn on a lock,
/// so the check and the claim are one step and only one request goes each time.
/// </summary>
public static bool CanWeSentRequestYet ()
{lock (ConnectionLockObject)
{while (LastConnectionTimeForCrawl.AddSeconds (Properties.Settings .Default .RequestDelayCount) >DateTime .UtcNow )
{Thread.Sleep (200);}
LastConnectionTimeForCrawl = DateTime.UtcNow;}
return true;
}
}
}
