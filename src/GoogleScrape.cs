using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using HtmlAgilityPack;

namespace Website_Finder
{
    /// <summary>
    /// Reads the search engine's results for one query, a page of ten results each call, and keeps
    /// the sites worth crawling from that page.
    /// </summary>
    public class GoogleScrape
    {
        public string keyword;
        /// <summary>
        /// The number of the next results page, counting from 1.
        /// </summary>
        public int PageResultCounter = 1;
        /// <summary>
        /// The sites of the last page fetched only.
        /// </summary>
        public List<string> ListOfWebsites = new List<string>();
        public bool NoMoreWebsitesToReturn;
        public bool ErrorHasOccured;
        public bool IPBlocked;

        /// <summary>
        /// Waits for the search engine pause, then fetches the next results page. Returns at once,
        /// with nothing fetched, when the crawl is cancelled while waiting.
        /// </summary>
        public void GoogleStartGrab(CancellationTokenSource cts)
        {
            ListOfWebsites = new List<string>();

            while (!SearchEngineConnectionManager.CanWeSentRequestYet())
            {
                if (cts.IsCancellationRequested)
                {
                    return;
                }
                Thread.Sleep(200);
            }

            Checker checker = new Checker();
            string SearchURL = Properties.Settings.Default.GoogleSearchURL + "?q=" + HttpUtility.UrlEncode(keyword) + "&start=" + ((PageResultCounter - 1) * 10);
            PageResultCounter++;

            URLDownloadResult ResultsPage = checker.downloadFullURL(SearchURL);

            // The search engine refuses queries it takes as automated with 429 or 503, or by
            // sending the request on to its /sorry/ page.
            bool Refused = ResultsPage.httpCode == "429" || ResultsPage.httpCode == "503" || (ResultsPage.directedTo != null && ResultsPage.directedTo.Contains("/sorry/"));
            if (ResultsPage.error || Refused)
            {
                ErrorHasOccured = true;
                IPBlocked = Refused;
                return;
            }

            string SearchHost = new Uri(ResultsPage.directedTo).Authority;
            HomePageChecker HomePageChecker = new HomePageChecker();
            bool ResultLinkFound = false;

            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(ResultsPage.html);
            HtmlNodeCollection anchors = document.DocumentNode.SelectNodes("//a[@href]");

            foreach (HtmlNode anchor in anchors ?? Enumerable.Empty<HtmlNode>())
            {
                // Without JavaScript each result links through /url?q=<address>&...
                string href = anchor.GetAttributeValue("href", "");
                if (!href.StartsWith("/url?"))
                {
                    continue;
                }

                string address = HttpUtility.ParseQueryString(href.Substring(5))["q"];
                Uri uri;
                if (address == null || !Uri.TryCreate(address, UriKind.Absolute, out uri)
                    || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) || uri.Authority == SearchHost)
                {
                    continue;
                }
                ResultLinkFound = true;

                if (Properties.Settings.Default.SearchQueryCrawlSkipIfInMajesticMillion && MajesticMillionCheck.IsDomainInTopMillion(checker.RemoveAnySubdomains(uri.Host)))
                {
                    continue;
                }

                if (Properties.Settings.Default.SearchQueryCrawlSkipIfMatchesSkipList && Properties.Settings.Default.SearchQueryCrawlSkipDomainList != null
                    && Properties.Settings.Default.SearchQueryCrawlSkipDomainList.Cast<string>().Any(skip => skip.Trim().Length > 0 && address.ToLower().Contains(skip.Trim())))
                {
                    continue;
                }

                ListOfWebsites.Add(Properties.Settings.Default.CheckDomainHompageNotURL ? HomePageChecker.TrimToHost(address) : address);
            }

            if (!ResultLinkFound)
            {
                NoMoreWebsitesToReturn = true;
            }
        }
    }
}
