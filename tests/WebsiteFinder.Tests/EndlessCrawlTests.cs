using System.Linq;
using System.Threading;
using Website_Finder;
using Xunit;

namespace WebsiteFinder.Tests
{
    public class EndlessCrawlTests
    {
        public EndlessCrawlTests()
        {
            Website_Finder.Properties.Settings.Default.Reload();
            HttpClientStaticDownloader.SetClientProperties();
            MajesticMillionCheck.LoadOffDiskIntoMemory();
        }

        private static TestSite LinkedSite()
        {
            TestSite site = new TestSite();
            site.Pages["/"] = "<a href=\"" + site.Root + "/a.html\">a</a> <a href=\"" + site.Root + "/b.html\">b</a> <a href=\"" + site.Root + "/dir/c.html\">c</a>"
                + " <a href=\"http://www.alpha-widgets.com/x\">x</a> <a href=\"https://www.youtube.com/watch\">v</a> <a href=\"/\">home</a>";
            site.Pages["/a.html"] = "<a href=\"" + site.Root + "/b.html\">b</a> <a href=\"http://shop.alpha-widgets.com/\">s</a> <a href=\"http://gamma.org/\">g</a>";
            site.Pages["/b.html"] = "<a href=\"http://beta-widgets.net/\">b</a>";
            site.Pages["/dir/c.html"] = "<a href=\"d.html\">d</a>";
            site.Pages["/dir/d.html"] = "<a href=\"http://delta.org/\">d</a>";
            return site;
        }

        private static CrawlingDetailsObject Crawl(TestSite site, CrawlingDataObject data)
        {
            CrawlingDetailsObject details = new CrawlingDetailsObject { CrawlType = "EndlessCrawl" };
            new DomainCrawler().StartCrawlOfDomain("127.0.0.1:" + site.Port, details, data, CancellationToken.None);
            return details;
        }

        [Fact]
        public void CrawlsTheSiteAndQueuesEachExternalDomainOnce()
        {
            Website_Finder.Properties.Settings.Default.CrawlerLimitPagesToCrawl = false;
            using (TestSite site = LinkedSite())
            {
                CrawlingDataObject data = new CrawlingDataObject();
                CrawlingDetailsObject details = Crawl(site, data);

                Assert.Equal(5, details.PagesCrawled);
                Assert.Equal(1, details.WebsiteCrawled);
                // youtube.com is in the Majestic Million and EndlessCrawlSkipIfInMajesticMillion is on.
                Assert.Equal(new[] { "alpha-widgets.com", "beta-widgets.net", "delta.org", "gamma.org" }, data.ExternalWebsitesWeNeedToCrawl.OrderBy(domain => domain).ToArray());

                Website_Finder.Properties.Settings.Default.EndlessCrawlSkipIfInMajesticMillion = false;
                CrawlingDataObject withTopDomains = new CrawlingDataObject();
                Crawl(site, withTopDomains);
                Assert.Contains("youtube.com", withTopDomains.ExternalWebsitesWeNeedToCrawl);
            }
        }

        [Fact]
        public void PageLimitBoundsThePagesCrawled()
        {
            Website_Finder.Properties.Settings.Default.CrawlerLimitPagesToCrawl = true;
            Website_Finder.Properties.Settings.Default.CrawlerLimitPagesToCrawlCount = 2;
            using (TestSite site = LinkedSite())
            {
                Assert.Equal(2, Crawl(site, new CrawlingDataObject()).PagesCrawled);
            }
        }
    }
}
