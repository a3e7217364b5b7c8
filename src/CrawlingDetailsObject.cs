/*
 * Carries one crawl's counters, pending grid rows and match conditions; crawl workers and the GUI
 * loop change its counters and lists while locking the instance itself.
 */
using System.Collections.Generic;

namespace Website_Finder
{
    public class CrawlingDetailsObject
    {
        public int WebsitesLeftToCrawl=0;
        public int PagesCrawled=0;
        public int WebsiteCrawled=0;
        public int ExternalDomainsFound;
        public int MatchingDomainsFound;
        public int WebsitesBlockingCrawls;
        public int WebsiteDataGridIDCounter;
        /// <summary>
        /// Crawler threads queue matches here; the GUI loop numbers them, adds them to the data
        /// grid and clears the list.
        /// </summary>
        public List<MatchingDomain> MatchingDomainsToAddToDataGrid = new List<MatchingDomain>();
        public List<ConditionToCheckFor> ConditionsToCheckFor = new List<ConditionToCheckFor>();
        public int GoogleBlocks;
        public int GoogleScrapeErrors;
        public int RegistrarErrors;
        public string CrawlType;
    }
}
