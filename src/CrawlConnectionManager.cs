using System;
using System.Threading;
namespace Website_Finder {public static class CrawlConnectionManager {
public static DateTime LastConnectionTimeForCrawl ;
/// <summary>
/// Blocks the caller, checking every 200 ms, until RequestDelayCount seconds have passed since the
/// last request, then claims the slot; it always returns true.
/// </summary>
public static bool CanWeSentRequestYet ()
{while (LastConnectionTimeForCrawl.AddSeconds (Properties.Settings .Default .RequestDelayCount) >DateTime .UtcNow )
{Thread.Sleep (200);}
LastConnectionTimeForCrawl = DateTime.UtcNow;
return true;
}
}
}
