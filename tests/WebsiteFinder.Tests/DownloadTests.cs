using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Website_Finder;
using Xunit;

namespace WebsiteFinder.Tests
{
    public class DownloadTests
    {
        private readonly Checker Checker = new Checker();

        public DownloadTests()
        {
            Website_Finder.Properties.Settings.Default.Reload();
            HttpClientStaticDownloader.SetClientProperties();
        }

        [Fact]
        public void SuccessGivesTheDecodedPageAndTheFinalAddress()
        {
            using (TestSite site = new TestSite())
            {
                site.Pages["/new"] = "<p>fish &amp; chips</p>";
                site.Pages["/moved"] = "";
                site.Status["/moved"] = 301;
                site.Location["/moved"] = site.Root + "/new";

                URLDownloadResult result = Checker.downloadFullURL("127.0.0.1:" + site.Port + "/moved");

                Assert.False(result.error);
                Assert.Equal("200", result.httpCode);
                Assert.Equal("<p>fish & chips</p>", result.html);
                Assert.Equal(site.Root + "/new", result.directedTo);
                Assert.Equal("http://127.0.0.1:" + site.Port + "/moved", result.URLBeforeRedirect);
                Assert.Contains("X-Test-Site", result.HttpHeaderText);
            }
        }

        [Fact]
        public void NotFoundKeepsItsBodyAndMatchesItsCode()
        {
            using (TestSite site = new TestSite())
            {
                URLDownloadResult result = Checker.downloadFullURL(site.Root + "/missing");

                Assert.True(result.error);
                Assert.True(result.CrawlerBlocked);
                Assert.Equal("404", result.httpCode);
                Assert.Equal("not found", result.html);

                CrawlingDetailsObject details = new CrawlingDetailsObject();
                details.ConditionsToCheckFor.Add(new ConditionToCheckFor
                {
                    ConditionName = "Returns specific HTTP code", ConditionWhichWay = "Does match",
                    ConditionConfig = { new KeyValuePair<string, string>("HTTP Code", "404") }
                });
                Assert.True(new MatchProcessor().CheckForMatches(new MatchDetails(), details, result, site.Root).matchFound);
            }
        }

        [Fact]
        public void RedirectOutOfTheCrawledDomainIsAnError()
        {
            using (TestSite site = new TestSite())
            {
                site.Pages["/away"] = "";
                site.Status["/away"] = 302;
                site.Location["/away"] = "http://localhost:" + site.Port + "/elsewhere";

                URLDownloadResult result = Checker.downloadFullURL(site.Root + "/away");

                Assert.True(result.error);
                Assert.Equal("redirected out of crawled domain", result.errorType);
                Assert.Null(result.html);
            }
        }

        [Fact]
        public void RefusedConnectionIsAConnectionError()
        {
            URLDownloadResult result = Checker.downloadFullURL("http://127.0.0.1:" + TestSite.FreePort() + "/");

            Assert.True(result.error);
            Assert.Equal("connection", result.errorType);
            Assert.Equal("0", result.httpCode);
        }

        [Fact]
        public void CrawlRequestsWaitForTheRequestDelay()
        {
            Website_Finder.Properties.Settings.Default.RequestDelayCount = 1;
            CrawlConnectionManager.CanWeSentRequestYet();
            Stopwatch waited = Stopwatch.StartNew();

            Assert.True(CrawlConnectionManager.CanWeSentRequestYet());
            Assert.True(waited.Elapsed.TotalSeconds >= 0.8);
        }

        [Fact]
        public void SearchRequestsAreRefusedWithinTheGooglePause()
        {
            Website_Finder.Properties.Settings.Default.GooglePause = 1;
            SearchEngineConnectionManager.LastConnectionTime = default(DateTime);

            Assert.True(SearchEngineConnectionManager.CanWeSentRequestYet());
            Assert.False(SearchEngineConnectionManager.CanWeSentRequestYet());
            Thread.Sleep(1100);
            Assert.True(SearchEngineConnectionManager.CanWeSentRequestYet());
        }
    }
}
