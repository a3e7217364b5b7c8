/*
 * Runs search-query crawling end to end against local servers. A SearchEngineServer answers from a
 * temporary index file, and two TestSites stand in for result sites. The constructor reloads
 * settings, prepares the shared HTTP client and Majestic list, writes the index, then starts the
 * engine on a free port. It also points GoogleSearchURL at the engine with no pause. Tests page
 * through GoogleScrape results under skip and homepage options, check HomePageChecker against page
 * metadata, and check how unreachable or refusing search addresses are reported.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using SearchEngine;
using Website_Finder;
using Xunit;

namespace WebsiteFinder.Tests
{
    /// <summary>
    /// xUnit calls Dispose after each test, so every test gets its own servers and index file.
    /// </summary>
    public sealed class SearchQueryCrawlTests : System.IDisposable
    {
        private readonly TestSite BlueSite = new TestSite();
        private readonly TestSite RedSite = new TestSite();
        private readonly SearchEngineServer Engine;
        /// <summary>
        /// GetTempFileName creates the file empty; the constructor then writes the index into it.
        /// </summary>
        private readonly string IndexFile = Path.GetTempFileName();

        public SearchQueryCrawlTests()
        {
            Website_Finder.Properties.Settings.Default.Reload();
            HttpClientStaticDownloader.SetClientProperties();
            MajesticMillionCheck.LoadOffDiskIntoMemory();

            BlueSite.Pages["/"] = "<html><head><title>Blue Widgets</title></head><body>home</body></html>";
            RedSite.Pages["/"] = "<html><head><meta name=\"description\" content=\"Red things\"><title>Red</title></head></html>";

            // Each index line pairs an address with its text, separated by a tab. The Gadgets
            // entry is the one line without "widgets" in its text.
            List<string> index = new List<string>
            {
                BlueSite.Root + "/widgets.html\tBlue widgets shop",
                RedSite.Root + "/page\tRed widgets",
                "https://www.youtube.com/watch?v=1\tWidgets video",
                "http://skipme.example.com/w\tWidgets to skip",
                BlueSite.Root + "/gadgets\tGadgets",
            };
            // These ten entries, each with a query string, bring the "widgets" results to
            // fourteen.
            index.AddRange(Enumerable.Range(1, 10).Select(i => "http://site" + i + ".example.com/widgets?a=1&b=2\tMore widgets"));
            File.WriteAllLines(IndexFile, index);

            int port = TestSite.FreePort();
            Engine = new SearchEngineServer(port, IndexFile);
            Engine.Start();
            // A pause of zero removes any wait between result pages.
            Website_Finder.Properties.Settings.Default.GoogleSearchURL = "http://127.0.0.1:" + port + "/search";
            Website_Finder.Properties.Settings.Default.GooglePause = 0;
        }

        /// <summary>
        /// Pages through the results as SearchQueryStartCrawl does, until the last page.
        /// </summary>
        private static List<string> SearchAll(GoogleScrape scrape)
        {
            List<string> found = new List<string>();
            // Each GoogleStartGrab call fetches the next page, and that page's ListOfWebsites is
            // appended. The loop ends after the last page or on the first error.
            while (!scrape.NoMoreWebsitesToReturn && !scrape.ErrorHasOccured)
            {
                scrape.GoogleStartGrab(new CancellationTokenSource());
                found.AddRange(scrape.ListOfWebsites);
            }
            return found;
        }

        [Fact]
        public void PagesThroughTheResultsLeavingOutSkippedSites()
        {
            // Both the blank skip entry and the space-padded one are given; skipme.example.com is
            // still absent from the results. Homepage mode reduces each result to its host, so the
            // query string and path vanish.
            Website_Finder.Properties.Settings.Default.SearchQueryCrawlSkipIfMatchesSkipList = true;
            Website_Finder.Properties.Settings.Default.SearchQueryCrawlSkipDomainList = new StringCollection { " ", " skipme.example.com " };
            Website_Finder.Properties.Settings.Default.CheckDomainHompageNotURL = true;
            GoogleScrape scrape = new GoogleScrape { keyword = "widgets" };

            List<string> found = SearchAll(scrape);

            // Fourteen results on two pages; the third page is empty.
            Assert.Equal(4, scrape.PageResultCounter);
            // Paging through every page must finish without the error flag set.
            Assert.False(scrape.ErrorHasOccured);
            // Results follow index order. The youtube.com result is also absent under these
            // reloaded defaults.
            Assert.Equal(new[] { "127.0.0.1:" + BlueSite.Port, "127.0.0.1:" + RedSite.Port }
                .Concat(Enumerable.Range(1, 10).Select(i => "site" + i + ".example.com")), found);
        }

        [Fact]
        public void FullAddressesWithoutHomepageMode()
        {
            // With the Majestic skip off, the youtube.com result comes back. Without homepage
            // mode, results keep their full address.
            Website_Finder.Properties.Settings.Default.SearchQueryCrawlSkipIfInMajesticMillion = false;

            // Of the index lines, only Blue's widgets page comes back for this query.
            Assert.Equal(new[] { BlueSite.Root + "/widgets.html" }, SearchAll(new GoogleScrape { keyword = "blue widgets" }));
            Assert.Equal("https://www.youtube.com/watch?v=1", SearchAll(new GoogleScrape { keyword = "video" }).Single());
        }

        [Fact]
        public void HomePageCheckKeepsSitesWhoseMetaDataHoldsAWord()
        {
            // Blue has no /widgets.html page, yet DoCheck passes with "BLUE" because Blue's home
            // page title is "Blue Widgets", compared without regard to case. Red passes on
            // "things", found in its meta description.
            HomePageChecker checker = new HomePageChecker();

            Assert.True(checker.DoCheck(BlueSite.Root + "/widgets.html", new[] { " ", "BLUE" }));
            Assert.True(checker.DoCheck(RedSite.Root + "/page", new[] { "green", "things" }));
            Assert.False(checker.DoCheck(RedSite.Root + "/page", new[] { "blue" }));
            // A free port with nothing listening gives false rather than an exception.
            Assert.False(checker.DoCheck("127.0.0.1:" + TestSite.FreePort(), new[] { "blue" }));
        }

        [Fact]
        public void UnreachableOrRefusingSearchAddressIsAnError()
        {
            // Nothing listens on this port, so the fetch fails: an error is set, but no IP block.
            Website_Finder.Properties.Settings.Default.GoogleSearchURL = "http://127.0.0.1:" + TestSite.FreePort() + "/search";
            GoogleScrape unreachable = new GoogleScrape { keyword = "widgets" };
            unreachable.GoogleStartGrab(new CancellationTokenSource());
            Assert.True(unreachable.ErrorHasOccured);
            Assert.False(unreachable.IPBlocked);

            // A search address answering with status 429 is reported as both an error and an IP
            // block.
            using (TestSite refusing = new TestSite())
            {
                refusing.Pages["/search"] = "unusual traffic";
                refusing.Status["/search"] = 429;
                Website_Finder.Properties.Settings.Default.GoogleSearchURL = refusing.Root + "/search";
                GoogleScrape blocked = new GoogleScrape { keyword = "widgets" };
                blocked.GoogleStartGrab(new CancellationTokenSource());
                Assert.True(blocked.ErrorHasOccured);
                Assert.True(blocked.IPBlocked);
            }
        }

        public void Dispose()
        {
            // Stops both kinds of server before deleting the index file they were built from.
            Engine.Dispose();
            BlueSite.Dispose();
            RedSite.Dispose();
            File.Delete(IndexFile);
        }
    }
}
