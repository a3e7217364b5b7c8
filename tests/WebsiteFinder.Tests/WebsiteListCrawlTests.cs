/*
 * Runs DomainCrawler.StartCrawlOfDomain for a website-list crawl against TestSites. The crawl has
 * a single "Contains HTML" condition looking for "buy now". The tests then check the crawl
 * details' match list, its counters and the results.txt file in the working directory. The
 * constructor reloads settings and prepares the shared HTTP client. It also deletes results.txt,
 * so the file holds only the current test's matches.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Website_Finder;
using Xunit;

namespace WebsiteFinder.Tests
{
    public class WebsiteListCrawlTests
    {
        public WebsiteListCrawlTests()
        {
            Website_Finder.Properties.Settings.Default.Reload();
            HttpClientStaticDownloader.SetClientProperties();
            File.Delete("results.txt");
        }

        /// <summary>
        /// The condition text is lowercase "buy now", while the page says "Buy now", so the HTML
        /// match ignores case.
        /// </summary>
        private static CrawlingDetailsObject WebsiteListCrawl()
        {
            return new CrawlingDetailsObject
            {
                CrawlType = "WebsiteListCrawl",
                ConditionsToCheckFor = new List<ConditionToCheckFor>
                {
                    new ConditionToCheckFor
                    {
                        ID = 1, ConditionName = "Contains HTML", ConditionWhichWay = "Does match",
                        ConditionConfig = { new KeyValuePair<string, string>("HTML", "buy now") }
                    }
                }
            };
        }

        [Fact]
        public void OnlyTheMatchingSiteIsRecorded()
        {
            using (TestSite matching = new TestSite())
            using (TestSite other = new TestSite())
            {
                matching.Pages["/shop"] = "<html><body>Buy now</body></html>";
                other.Pages["/shop"] = "<html><body>Sold out</body></html>";
                CrawlingDetailsObject details = WebsiteListCrawl();
                // The address has no scheme and keeps its path.
                string matchingSite = "127.0.0.1:" + matching.Port + "/shop";

                // Both crawls share one details object, so its counters add up across the two
                // calls.
                new DomainCrawler().StartCrawlOfDomain(matchingSite, details, new CrawlingDataObject(), CancellationToken.None);
                new DomainCrawler().StartCrawlOfDomain("127.0.0.1:" + other.Port + "/shop", details, new CrawlingDataObject(), CancellationToken.None);

                // Only the page containing "Buy now" is listed, under the address exactly as
                // passed in.
                Assert.Equal(new[] { matchingSite }, details.MatchingDomainsToAddToDataGrid.Select(found => found.DomainName).ToArray());
                Assert.Equal(1, details.MatchingDomainsFound);
                // Both sites count as crawled, matching or not.
                Assert.Equal(2, details.WebsiteCrawled);
                Assert.Equal(new[] { matchingSite }, File.ReadAllLines("results.txt"));
            }
        }

        [Fact]
        public void HomepageModeRecordsTheTrimmedHost()
        {
            using (TestSite site = new TestSite())
            {
                site.Pages["/"] = "<html><body>Buy now</body></html>";
                CrawlingDetailsObject details = WebsiteListCrawl();
                // As WebsiteListStartCrawl passes it in homepage mode.
                string host = new HomePageChecker().TrimToHost("http://127.0.0.1:" + site.Port + "/deep/page?x=1");

                // The trimmed host is passed both as the domain and as the last argument. Its "/"
                // page holds "Buy now".
                new DomainCrawler().StartCrawlOfDomain(host, details, new CrawlingDataObject(), CancellationToken.None, host);

                // The recorded name is the host with port only, without the deep path or query.
                Assert.Equal("127.0.0.1:" + site.Port, details.MatchingDomainsToAddToDataGrid.Single().DomainName);
                Assert.Equal(new[] { host }, File.ReadAllLines("results.txt"));
            }
        }
    }
}
