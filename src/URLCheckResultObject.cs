/*
 * Carries the result of checking one URL: its ID, address and host, the links found, the external
 * domains, a counter, and error and blocked flags.
 */
using System.Collections.Generic;

namespace Website_Finder
{
    public class URLCheckResultObject
    {
        public int URLID { get; set; }
        public string URLAddress { get; set; }
        public List<LinkObject> NewListOFURLSToCheck = new List<LinkObject>();

        public List<string> ListOfExternalDomainsFromURL = new List<string>();
        public string Host;

        public int Checkcounter = 0;
        public bool didErrorOccur = false;
        public bool CrawlerBlocked = false;
    }
}
