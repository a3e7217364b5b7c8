/*
 * Checks one website against the crawl's match conditions and, for endless crawls, spiders its
 * internal links with a pool of worker tasks. StartCrawlOfDomain first downloads the start URL; on
 * a match it appends the site to results.txt when that setting is on, counts it and queues a
 * MatchingDomain row for the GUI. Other crawl types stop there, after counting the site as
 * crawled. In endless mode the workers share a first-in first-out URL list, a bag of known URLs, a
 * consecutive-block counter and queued/processed totals, while the calling thread polls those
 * totals and raises KillThreads to end the workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Net.Http;
using ThreadState = System.Threading.ThreadState;
using HtmlAgilityPack;
using System.Collections.Concurrent;

namespace Website_Finder
{
    /// <summary>
    /// WebsiteListStartCrawl makes a new instance for each site; StartCrawlOfDomain keeps its crawl
    /// state in locals and in the two objects passed in.
    /// </summary>
    class DomainCrawler
    {
        public bool CrawlRunning = true;

        /// <summary>
        /// When SearchResultURLTOCrawl is given, it is the text written to results.txt and shown in
        /// the grid, while DomainToCrawl is still what gets downloaded; in endless mode the call
        /// blocks until the monitor loop below ends.
        /// </summary>
        public void StartCrawlOfDomain(string DomainToCrawl, CrawlingDetailsObject CrawlingDetailsObject, CrawlingDataObject CrawlingDataObject, CancellationToken cancellationToken, string SearchResultURLTOCrawl = null)
        {
            string OriginalDomainToCrawl = DomainToCrawl;

            if (!DomainToCrawl.ToLower().StartsWith("http://") && !DomainToCrawl.ToLower().StartsWith("https://"))
            {
                DomainToCrawl = "http://" + DomainToCrawl;
            }


            Checker DomainChecker = new Checker();

            URLDownloadResult PageCheckResult = DomainChecker.downloadFullURL(DomainToCrawl);


            MatchProcessor Processor = new MatchProcessor();
            // A fresh MatchDetails is passed each time, and only matchFound of the returned result
            // is used here.
            if (Processor.CheckForMatches(new MatchDetails(), CrawlingDetailsObject, PageCheckResult, DomainToCrawl).matchFound == true)
            {
                // The file append and the counter share this lock, so sites checked in parallel
                // cannot interleave their lines in results.txt.
                lock (CrawlingDetailsObject)
                {

                    // A failed write to results.txt does not stop the match from being counted and
                    // queued for the grid.
                    try
                    {
                        if (SearchResultURLTOCrawl != null)
                        {
                            if (Properties.Settings.Default.RememberWriteResultsIntoResultsTxtfile)
                            {
                                System.IO.File.AppendAllText("results.txt", SearchResultURLTOCrawl + Environment.NewLine);
                            }
                        }
                        else
                        {
                            if (Properties.Settings.Default.RememberWriteResultsIntoResultsTxtfile)
                            {
                                System.IO.File.AppendAllText("results.txt", OriginalDomainToCrawl + Environment.NewLine);
                            }
                        }

                    }catch(Exception e)
                    {

                    }
                    CrawlingDetailsObject.MatchingDomainsFound++;

                }

                // The row is queued instead of being added to the grid, because this runs on a
                // worker thread; the GUI loop in WebsiteListStartCrawl drains the list on the
                // dispatcher.
                lock (CrawlingDetailsObject)
                {

                    if (SearchResultURLTOCrawl != null)
                    {
                        CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Add(new MatchingDomain() { DomainName = SearchResultURLTOCrawl });
                    }
                    else
                    {
                        CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Add(new MatchingDomain() { DomainName = OriginalDomainToCrawl });
                    }
                }

            }

            // Only "EndlessCrawl" goes on to spider the site; for other types, such as
            // "WebsiteListCrawl", the single-page check above is the whole job.
            if (CrawlingDetailsObject.CrawlType != "EndlessCrawl")
            {
                lock (CrawlingDetailsObject)
                    CrawlingDetailsObject.WebsiteCrawled += 1;
                return;
            }

            try
            {
                //This is where all URLs we know about will be stored and we an keep checking against to determine if we have already checked a URL.
                var URLsWeKnowAbout = new ConcurrentBag<string>();

                if (!DomainToCrawl.ToLower().StartsWith("http://") && !DomainToCrawl.ToLower().StartsWith("https://"))
                {
                    DomainToCrawl = "http://" + DomainToCrawl;
                }
                //Strip down of full URL beginning
                Uri DomainHostURI = new Uri(DomainToCrawl);
                var DomainHost = DomainHostURI.Host;


                //Initializations
                bool KillThreads = false;
                // Counts blocked results in a row across all workers; after each page it is
                // compared with CrawlerBlockThreshold.
                int BlockCounter = 0;

                // Counts every new link found, whether or not the page limit lets it be queued,
                // plus the seed; the monitor loop ends the crawl when UrlsProcessed catches up
                // with it.
                int UrlsToProcess = 1; // we want to atleast check the first URL so set this to 1
                int UrlsProcessed = 0;
                // Set the first time the threshold is reached, so pages past it do not add to
                // WebsitesBlockingCrawls again.
                bool BlockManaged = false;
                var UrlsProcessedLockObject = new object();
                var UrlsToProcessLockObject = new object();

                // Read by the monitor loop, which ends the crawl once blocking has been confirmed.
                bool CrawlerBlocked = false;

                List<Task> TaskList = new List<Task>();

                //Collection of URLs we need to check beginning with the first argument passed into this function when Crawl::Startcrawl() called
                List<URLsToCheckObject> URLsToCheck = new List<URLsToCheckObject>();
                // The seed URL is the first entry and is already counted in UrlsToProcess's
                // starting value of 1.
                URLsToCheck.Add(new URLsToCheckObject { URLAddress = DomainToCrawl, Host = DomainHost });


                // Starts ConcurrentThreadsPerWebsiteCrawl long-running workers, which all take
                // URLs from the same URLsToCheck list.
                for (int i = 0; i < Properties.Settings.Default.ConcurrentThreadsPerWebsiteCrawl; i++)
                {
                    Task T = Task.Factory.StartNew(async () =>
                    {
                        // Set when the queue was found empty, so the next pass sleeps 500 ms
                        // instead of spinning; an idle worker keeps waiting until KillThreads or
                        // cancellation, because other workers may still add links.
                        Boolean foundEmpty = false;


                        while (true)
                        {
                            URLsToCheckObject URLForProcessing = null;
                            //First check if task is cancelled in GUI
                            if (cancellationToken.IsCancellationRequested)
                            {
                                break;
                            }

                            //Sleeep this task if we need to.
                            if (foundEmpty)
                            {
                                Thread.Sleep(500);
                            }

                            //Termina this task
                            if (KillThreads == true)
                            {
                                break;
                            }

                            //Lock our URLs to check collection
                            lock (URLsToCheck)
                            {

                                // continue leaves the lock block, which releases the lock, and
                                // returns to the cancellation and KillThreads checks.
                                if (URLsToCheck.Count == 0)
                                {
                                    foundEmpty = true;
                                    continue;
                                }
                                else
                                {
                                    // Taking index 0 makes the list first-in first-out, so pages
                                    // are visited in the order their links were queued.
                                    URLForProcessing = URLsToCheck.First();
                                    URLsToCheck.RemoveAt(0);
                                    foundEmpty = false;
                                }
                            }

                            //Create new Checker object for testing of URL
                            Checker checker = new Checker();

                            if (Properties.Settings.Default.RememberShowWebsiteBeingCrawled)
                            {
                                Logger.AddToActivityLog("Checking " + URLForProcessing.URLAddress + "....", CrawlingDetailsObject.CrawlType);
                            }
                            //Lock CrawlingDetailsObject and increment counters
                            lock (CrawlingDetailsObject)
                            {
                                // Counted before PerformCheckOnURL runs, so the figure includes
                                // pages still being fetched.
                                CrawlingDetailsObject.PagesCrawled++;
                            }


                            URLCheckResultObject Result = checker.PerformCheckOnURL(URLForProcessing);

                            //Check if we are being blocked by server
                            if (Result.CrawlerBlocked == true)
                            {
                                // BlockCounter is shared by all workers, so it is changed
                                // atomically; a single unblocked result resets the run to zero.
                                Interlocked.Increment(ref BlockCounter);
                            }
                            else
                            {
                                Interlocked.Exchange(ref BlockCounter, 0);
                            }



                            //Manage URLs to check
                            if (Result.NewListOFURLSToCheck != null)
                            {

                                foreach (LinkObject destourl in Result.NewListOFURLSToCheck)
                                {
                                    // URLsWeKnowAbout is shared by all workers, so a link seen
                                    // again on a later page is not queued again; it matches exact
                                    // strings, so "/a" and "/a/" count as different links.
                                    if (!URLsWeKnowAbout.Contains(destourl.destinationURL)) //Sanity check
                                    {
                                        URLsWeKnowAbout.Add(destourl.destinationURL);
                                        lock (UrlsToProcessLockObject)
                                            UrlsToProcess++;

                                        // Example with the limit on and
                                        // CrawlerLimitPagesToCrawlCount 10: if the seed yields 15
                                        // new links, UrlsToProcess climbs from 1 to 16, but only
                                        // the nine links that keep it at 10 or below are queued,
                                        // so no more than ten URLs are ever queued.
                                        if (Properties.Settings.Default.CrawlerLimitPagesToCrawl)
                                        {
                                            lock (UrlsToProcessLockObject)
                                            {
                                                if (UrlsToProcess <= Properties.Settings.Default.CrawlerLimitPagesToCrawlCount)
                                                {
                                                    lock (URLsToCheck)
                                                        URLsToCheck.Add(new URLsToCheckObject { URLAddress = destourl.destinationURL, Host = DomainHost });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            lock (URLsToCheck)
                                                URLsToCheck.Add(new URLsToCheckObject { URLAddress = destourl.destinationURL, Host = DomainHost });
                                        }

                                    }
                                }
                            }

                            //Manage external URLS
                            if (Result.ListOfExternalDomainsFromURL != null)
                            {
                                // Each external domain that is not yet in
                                // ExternalWebsitesHaveAlreadyCrawled is marked there and queued in
                                // ExternalWebsitesWeNeedToCrawl, so a domain found on many pages
                                // is not queued again later.
                                foreach (string ExternalDomain in Result.ListOfExternalDomainsFromURL)
                                {

                                    if (CrawlingDetailsObject.CrawlType == "EndlessCrawl")
                                    {
                                        // With EndlessCrawlSkipIfInMajesticMillion on, domains
                                        // that MajesticMillionCheck.IsDomainInTopMillion reports
                                        // are dropped before they can be queued.
                                        if (Properties.Settings.Default.EndlessCrawlSkipIfInMajesticMillion == true)
                                        {
                                            if (MajesticMillionCheck.IsDomainInTopMillion(ExternalDomain))
                                            {
                                                continue;
                                            }
                                        }


                                        if (!CrawlingDataObject.ExternalWebsitesHaveAlreadyCrawled.Contains(ExternalDomain))
                                        {
                                            CrawlingDataObject.ExternalWebsitesHaveAlreadyCrawled.Add(ExternalDomain);
                                            CrawlingDataObject.ExternalWebsitesWeNeedToCrawl.Add(ExternalDomain);
                                        }

                                    }

                                }


                            }




                            // Example with CrawlerBlockThreshold 5: five blocked results from any
                            // workers with no unblocked one between them mark the site as
                            // blocking, while one unblocked page resets the run.
                            if (BlockCounter >= Properties.Settings.Default.CrawlerBlockThreshold)
                            {


                                if (BlockManaged == false)
                                {

                                    lock (CrawlingDetailsObject)
                                    {
                                        CrawlingDetailsObject.WebsitesBlockingCrawls++;
                                        BlockManaged = true;
                                    }
                                    CrawlerBlocked = true;
                                }


                            }


                            // Incremented only after this page's new links were added to
                            // UrlsToProcess, so the monitor cannot see equal totals while those
                            // links are still uncounted.
                            lock (UrlsProcessedLockObject)
                                UrlsProcessed++;

                        }
                    }, TaskCreationOptions.LongRunning);

                    TaskList.Add(T);



                }

                // Polls every 100 ms on the calling thread; workers notice KillThreads on their
                // next pass, and this method returns without waiting for them.
                while (true)
                {
                    lock (UrlsProcessedLockObject)
                    {
                        // Equal totals mean every queued URL has been processed; e.g. if the seed
                        // yields three new links and those pages yield none, UrlsToProcess reaches
                        // 4 and the loop ends when the fourth page is done.
                        if (UrlsProcessed == UrlsToProcess || CrawlerBlocked == true)
                        {
                            KillThreads = true;
                            break;
                        }
                    }
                    if (Properties.Settings.Default.CrawlerLimitPagesToCrawl)
                    {
                        // Needed because UrlsToProcess keeps rising for links the limit kept out
                        // of the queue, so the equality test above may never be met.
                        if (UrlsProcessed >= Properties.Settings.Default.CrawlerLimitPagesToCrawlCount)
                        {
                            KillThreads = true;
                            break;
                        }
                    }

                    if (cancellationToken.IsCancellationRequested)
                    {
                        KillThreads = true;
                        break;
                    }
                    Thread.Sleep(100);
                }
                // Endless crawls count the site as crawled here; other types count it at the early
                // return above.
                lock (CrawlingDetailsObject)
                    CrawlingDetailsObject.WebsiteCrawled += 1;
            }


            catch
            {
            }
        }


    }
}
