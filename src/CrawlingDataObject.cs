/*
 * Holds three thread-safe bags of external domain names that crawl workers share; during endless
 * crawls DomainCrawler adds each newly seen external domain to two of them.
 */
namespace Website_Finder
{
    public class CrawlingDataObject
    {
        public System.Collections.Concurrent.ConcurrentBag<string> ExternalWebsitesWeHaveChecked = new System.Collections.Concurrent.ConcurrentBag<string>();
        public System.Collections.Concurrent.ConcurrentBag<string> ExternalWebsitesWeNeedToCrawl = new System.Collections.Concurrent.ConcurrentBag<string>();
        public System.Collections.Concurrent.ConcurrentBag<string> ExternalWebsitesHaveAlreadyCrawled = new System.Collections.Concurrent.ConcurrentBag<string>();
    }
}
