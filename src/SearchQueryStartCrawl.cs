/*
 * Runs a search-query crawl. It reads newline-separated queries and optional meta words from the
 * main window and fetches Google result pages for each query. Result sites are optionally filtered
 * by a homepage meta check and then handed to a pool of worker tasks that crawl each distinct site
 * string once. One producer task works through the queries in order and appends sites to a shared
 * queue, setting EndOfSearches after the last query. ConcurrentWebsitesToCrawl worker tasks take
 * sites from that queue, and the last one to find it empty after EndOfSearches sets EndOfCheck. A
 * monitor task refreshes the window's statistics every half second until EndOfCheck or
 * cancellation, then re-enables the GUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Website_Finder
{
    public class SearchQueryStartCrawl
    {
        /// <summary>
        /// Set at the start of StartMe. The monitor task touches its controls only inside
        /// Dispatcher.Invoke, because WPF controls belong to the UI thread.
        /// </summary>
        public MainWindow _MainWindow;

        /// <summary>
        /// Replaced on every StartMe. The same instance is passed to every DomainCrawler and read
        /// by the monitor, which locks on it while reading and draining pending matches.
        /// </summary>
        public CrawlingDetailsObject CrawlingDetailsObject;
        public CrawlingDataObject CrawlingDataObject;
        /// <summary>
        /// Starts at the number of queries and counts down, while SearchQueriesCrawled counts up.
        /// The producer changes both under GenericStatLockObject.
        /// </summary>
        public int SearchQueriesToCrawl;
        public int SearchQueriesCrawled;

        /// <summary>
        /// Both counters are raised once per Google page request, not once per query. The monitor
        /// shows them as blocked over sent, for example 3/40.
        /// </summary>
        public int BlockedSearchQueries;
        public int SearchQueriesSent;

        /// <summary>
        /// Raised just before each DomainCrawler call and lowered after it returns, so it counts
        /// the workers that are in the middle of a domain.
        /// </summary>
        public int DomainsCurrentlyCrawling;


        /// <summary>
        /// Replaced on every StartMe, so a cancel left over from an earlier run does not stop the
        /// new one. Passing the token to Task.Run only prevents a task from starting; the running
        /// loops poll cts themselves.
        /// </summary>
        public CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// Reads text boxes and Application.Current.MainWindow, so it has to be called on the UI
        /// thread. It returns as soon as the background tasks are started.
        /// </summary>
        public void StartMe()
        {


            _MainWindow = (MainWindow)Application.Current.MainWindow;

            // These locals are captured by the lambdas. EndOfSearches is set by the producer after
            // its last query, and EndOfCheck by the last worker to exit, which ends the monitor
            // loop.
            bool EndOfCheck = false;
            bool EndOfSearches = false;

            // Splits on Environment.NewLine and drops empty lines. A line that holds only spaces
            // is still kept as a query.
            string[] SearchQueryList = _MainWindow.SearchQueryCrawlQueryTextbox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            string[] MetaTagWordsToCheckFor = new string[0];
            // The meta filter is used only when the trimmed text has at least 2 characters. A
            // single character leaves the array empty, and every result site is then queued
            // unfiltered.
            if (_MainWindow.SearchQueryCrawlMetaTextBox.Text.Trim().Length >= 2)
            {
                MetaTagWordsToCheckFor = _MainWindow.SearchQueryCrawlMetaTextBox.Text.Trim().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            }


            // On failure a modal error is shown and the method returns before any setting is saved
            // or the GUI is disabled.
            if (!InputChecker.CheckSearchQueriesAreEntered(_MainWindow.SearchQueryCrawlQueryTextbox.Text))
            {

                new ShowErrors(new List<string>() { "Please enter your Google search queries to crawl from" });
                return;
            }

            //save the last used crawl option for reloads

            if (_MainWindow.SearchQueryCheckDomainHomepagesNotFullURLsCheckbox.IsChecked.Value)
            {
                Properties.Settings.Default.CheckDomainHompageNotURL = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.CheckDomainHompageNotURL = false;
                Properties.Settings.Default.Save();


            }

            // po carries this run's cancellation token to the producer, the monitor and each
            // DomainCrawler call.
            ParallelOptions po = new ParallelOptions();



            // Tasks from an earlier run still hold that run's token and are not affected here.
            cts = new CancellationTokenSource();
            po.CancellationToken = cts.Token;
            po.MaxDegreeOfParallelism = Website_Finder.Properties.Settings.Default.ConcurrentWebsitesToCrawl;       //number of threads to use on parrallel task

            CrawlingDetailsObject = new CrawlingDetailsObject();
            CrawlingDetailsObject.CrawlType = "SearchQueryCrawl";
            CrawlingDetailsObject.ConditionsToCheckFor = _MainWindow.ConditionsToCheckFor;


            CrawlingDataObject = new CrawlingDataObject();

            // Guards the query counters, WorkersRunning, DomainsCurrentlyCrawling and
            // WebsitesLeftToCrawl, which the producer, the workers and the monitor all share.
            Object GenericStatLockObject = new Object();
            this.SearchQueriesToCrawl = SearchQueryList.Count();
            this.SearchQueriesCrawled = 0;

            Logger.AddToActivityLog("Crawling...", functionName: "SearchQueryCrawl");

            // The GUI stays disabled until the monitor task re-enables it, either on cancellation
            // or on completion.
            GUIManager.DisableGUIForSearchQueryCrawl(_MainWindow);


            // This outer task starts the producer and then launches the workers straight away, so
            // crawling can begin as soon as the first page of results is queued.
            Task.Run(() =>
            {
                // Compared by exact string, so "a.com" and "a.com/" count as different entries.
                // Contains scans the whole list, so each check costs more as the run goes on.
                List<string> AlreadyCrawledDomainsOrURLS = new List<string>(); //used to stop duplicate domains being crawled

                // Shared FIFO queue that also serves as its own lock object: the producer appends
                // to it and the workers take from the front.
                List<String> WebsitesRemainingToCrawl = new List<string>();



                List<Task> CrawlTasks = new List<Task>();
                // Counts down as workers exit. When it reaches 0 the run is marked finished.
                int WorkersRunning = Website_Finder.Properties.Settings.Default.ConcurrentWebsitesToCrawl;
                Task.Run(() =>
                {

                    // Queries are processed one at a time, in the order they were entered.
                    foreach (String KeywordToCheck in SearchQueryList)
                    {
                        // A new scraper for each query, so the page counter and the status flags
                        // start fresh for every keyword.
                        GoogleScrape ggle_Serps_Scrape = new GoogleScrape();
                        ggle_Serps_Scrape.keyword = KeywordToCheck;



                        // Counts every site returned for this query across all pages, before any
                        // meta filtering.
                        int totalAmountCrawled = 0;
                        bool StoppedBeforeEnd = false;
                        // Fetches one Google page per iteration until cancellation, no more
                        // results, an error, or the result limit.
                        while (true)
                        {

                            if (cts.IsCancellationRequested)
                            {
                                StoppedBeforeEnd = true;
                                break;
                            }

                            Logger.AddToActivityLog("Sending query to Google for keyword " + KeywordToCheck + " page " + ggle_Serps_Scrape.PageResultCounter.ToString(), functionName: "SearchQueryCrawl");


                            // These flags are set by the previous GoogleStartGrab. The sites from
                            // the page that raised them have already been queued before this check
                            // ends the loop.
                            if (ggle_Serps_Scrape.NoMoreWebsitesToReturn || ggle_Serps_Scrape.ErrorHasOccured)
                            {
                                break; // we have no more results from Google break;
                            }

                            // ListOfWebsites is read right after this call returns and treated as
                            // the sites from that one page.
                            ggle_Serps_Scrape.GoogleStartGrab(cts);

                            // Counted for every blocked page request. GoogleBlocks below counts at
                            // most once per query.
                            if (ggle_Serps_Scrape.IPBlocked)
                            {
                                BlockedSearchQueries = BlockedSearchQueries + 1;
                            }

                            SearchQueriesSent = SearchQueriesSent + 1;

                            // A second cancellation check, so that results fetched while a cancel
                            // was in progress are not queued.
                            if (cts.IsCancellationRequested)
                            {
                                StoppedBeforeEnd = true;
                                break;
                            }


                            totalAmountCrawled = totalAmountCrawled + ggle_Serps_Scrape.ListOfWebsites.Count; //increase the total amount we have crawled so we can abide by the total websites to crawl for each keyword


                            if (ggle_Serps_Scrape.ListOfWebsites.Count > 0)
                            {

                                // Only sites whose homepage passes HomePageChecker.DoCheck for the
                                // meta words are queued; the others are dropped.
                                if (MetaTagWordsToCheckFor.Length > 0)
                                {
                                    HomePageChecker HomePageChecker = new HomePageChecker();


                                    // Up to 100 homepage checks run at once, and all of them share
                                    // one HomePageChecker instance.
                                    var maximumCurrentThreadsMeta = 100;

                                    var optionsMeta = new ParallelOptions { MaxDegreeOfParallelism = maximumCurrentThreadsMeta };


                                    // Parallel.ForEach blocks the producer until every check for
                                    // this page is done, so the next Google request waits for it.
                                    Parallel.ForEach(ggle_Serps_Scrape.ListOfWebsites, optionsMeta, (WebsiteToCheck) =>
                                        {



                                            if (HomePageChecker.DoCheck(WebsiteToCheck, MetaTagWordsToCheckFor) == true)
                                            {
                                                // Workers take from this list at the same time, so
                                                // every add has to hold its lock.
                                                lock (WebsitesRemainingToCrawl)
                                                {
                                                    WebsitesRemainingToCrawl.Add(WebsiteToCheck);
                                                }
                                                lock (GenericStatLockObject)
                                                {


                                                    CrawlingDetailsObject.WebsitesLeftToCrawl = WebsitesRemainingToCrawl.Count;
                                                }
                                            }

                                        });
                                }
                                else
                                {
                                    lock (WebsitesRemainingToCrawl)
                                    {
                                        WebsitesRemainingToCrawl.AddRange(ggle_Serps_Scrape.ListOfWebsites); //add websites to crawl 
                                    }
                                    lock (GenericStatLockObject)
                                    {
                                        CrawlingDetailsObject.WebsitesLeftToCrawl = WebsitesRemainingToCrawl.Count; // update list of websites remaining to crawl - same as above
                                    }
                                }

                            }

                            // Checked after the page's sites are queued, so the page that reaches
                            // the limit is still crawled. The per-query limit is only applied once
                            // at least 100 results have been collected. For example, with
                            // AmountToLimitTo 30, the check first fires after about 100 results,
                            // not 30.
                            if (totalAmountCrawled >= 100)
                            {
                                if (Properties.Settings.Default.LimitResultsToCrawlPerSearchQuery == true)
                                {
                                    // Example: with AmountToLimitTo 250 and 10 sites per page, the
                                    // loop stops after the page that brings the total to 250 or
                                    // more.
                                    if (totalAmountCrawled >= Properties.Settings.Default.AmountToLimitTo)
                                    {
                                        Logger.AddToActivityLog("Hit results limit of " + Properties.Settings.Default.AmountToLimitTo + " for search term " + KeywordToCheck + " on page " + ggle_Serps_Scrape.PageResultCounter.ToString(), functionName: "SearchQueryCrawl");

                                        StoppedBeforeEnd = true;
                                        break;
                                    }
                                }
                            }

                        }

                        // Block and error statistics are recorded only when the loop ended on its
                        // own, not when it was stopped by cancellation or by the limit.
                        if (!StoppedBeforeEnd)
                        {
                            if (ggle_Serps_Scrape.IPBlocked)
                            {
                                // Counted once per query, and only when the last page of that
                                // query was blocked.
                                CrawlingDetailsObject.GoogleBlocks = CrawlingDetailsObject.GoogleBlocks + 1;
                            }

                            if (ggle_Serps_Scrape.ErrorHasOccured)
                            {
                                CrawlingDetailsObject.GoogleScrapeErrors = CrawlingDetailsObject.GoogleScrapeErrors + 1;
                            }

                            if (ggle_Serps_Scrape.NoMoreWebsitesToReturn)
                            {
                                Logger.AddToActivityLog("No more results from Google for " + KeywordToCheck, functionName: "SearchQueryCrawl");

                            }
                            if (ggle_Serps_Scrape.ErrorHasOccured)
                            {
                                Logger.AddToActivityLog("Error with keyword " + KeywordToCheck + " page " + ggle_Serps_Scrape.PageResultCounter.ToString() + " on Google", functionName: "SearchQueryCrawl");
                            }
                        }



                        // Runs for every query, including stopped ones. After a cancel, each
                        // remaining query reaches this point straight away through the early
                        // break, without sending any request.
                        lock (GenericStatLockObject)
                        {
                            SearchQueriesToCrawl = SearchQueriesToCrawl - 1;


                        }

                        lock (GenericStatLockObject)
                        {
                            SearchQueriesCrawled = SearchQueriesCrawled + 1;


                        }



                    }
                    // Workers exit only once this is true and the queue is empty, so none of them
                    // stops while more results may still arrive.
                    EndOfSearches = true;

                }, po.CancellationToken);

                // One long-running worker per configured concurrent site. LongRunning is used
                // because each worker blocks in Sleep and in the domain crawl.
                for (int q = 0; q < Website_Finder.Properties.Settings.Default.ConcurrentWebsitesToCrawl; q++)
                {
                    Task tsk = Task.Factory.StartNew(() =>
                      {
                          // Set when the queue is empty but searching continues. The next
                          // iteration then sleeps 500 ms, so an idle worker checks the queue about
                          // twice a second.
                          bool SleepTask = false;
                          while (true)
                          {





                              string WebsiteToCrawl = null;
                              // A cancelled worker breaks without lowering WorkersRunning, so
                              // EndOfCheck stays false and the monitor ends through its own
                              // cancellation check instead.
                              if (cts.Token.IsCancellationRequested)
                              {
                                  break;
                              }

                              if (SleepTask == true)
                              {
                                  System.Threading.Thread.Sleep(500);


                              }
                              lock (WebsitesRemainingToCrawl)
                              {
                                  // Exit condition: the queue is empty and the producer has
                                  // finished every query.
                                  if (WebsitesRemainingToCrawl.Count == 0 & EndOfSearches == true)
                                  {
                                      // Only the last worker to leave marks the crawl complete, so
                                      // an idle worker does not end it while others still crawl.
                                      lock (GenericStatLockObject)
                                      {
                                          WorkersRunning = WorkersRunning - 1;
                                          if (WorkersRunning == 0)
                                          {
                                              EndOfCheck = true;
                                          }
                                      }
                                      break;
                                  }
                                  else if (WebsitesRemainingToCrawl.Count == 0)
                                  {
                                      SleepTask = true;
                                      // Leaving the lock block here releases the lock before the
                                      // sleep at the top of the loop.
                                      continue;

                                  }
                                  // Takes the oldest entry, so sites are crawled in the order they
                                  // were queued.
                                  WebsiteToCrawl = WebsitesRemainingToCrawl.First();
                                  WebsitesRemainingToCrawl.RemoveAt(0);

                                  SleepTask = false;


                              }

                              lock (GenericStatLockObject)
                              {
                                  CrawlingDetailsObject.WebsitesLeftToCrawl = WebsitesRemainingToCrawl.Count; //update list of websites remaining to crawl
                              }


                              lock (AlreadyCrawledDomainsOrURLS)
                              {
                                  // A duplicate is dropped, and the worker goes straight on to the
                                  // next entry without sleeping.
                                  if (AlreadyCrawledDomainsOrURLS.Contains(WebsiteToCrawl) == true)
                                  {
                                      continue;
                                  }
                                  else
                                  {
                                      AlreadyCrawledDomainsOrURLS.Add(WebsiteToCrawl);
                                  }
                              }

                              lock (GenericStatLockObject)
                              {
                                  DomainsCurrentlyCrawling = DomainsCurrentlyCrawling + 1;
                              }

                              DomainCrawler DomainSpider = new DomainCrawler();

                              // Blocks this worker for the whole crawl of the domain. Crawl
                              // statistics and matches are written into CrawlingDetailsObject and
                              // CrawlingDataObject.
                              DomainSpider.StartCrawlOfDomain(WebsiteToCrawl, CrawlingDetailsObject, CrawlingDataObject, po.CancellationToken);

                              lock (GenericStatLockObject)
                              {
                                  DomainsCurrentlyCrawling = DomainsCurrentlyCrawling - 1;
                              }





                          }

                      }, TaskCreationOptions.LongRunning);
                    CrawlTasks.Add(tsk);
                }

            }, po.CancellationToken);



            // Monitor task: polls every 500 ms and pushes the statistics onto the UI thread.
            Task.Run(() =>
             {
                 // UtcNow keeps the elapsed time unaffected by local clock shifts such as daylight
                 // saving changes.
                 DateTime WhenStarted = DateTime.UtcNow;

                 int basePagePerMinCount = 0;
                 int totalOverOneMin = 0;
                 do
                 {

                     // Sleeps first, so the first refresh comes after about half a second.
                     System.Threading.Thread.Sleep(500);






                     // Invoke is synchronous, so the monitor waits until the UI update has
                     // finished before it checks for cancellation.
                     Application.Current.Dispatcher.Invoke(new Action(() =>
                     {

                         var elapsed = DateTime.UtcNow - WhenStarted;

                         // TimeSpan.Hours is only the hours component, so after a full day the
                         // display wraps: a run of 25 hours shows 01.
                         string TimeString_hours = elapsed.Hours.ToString();
                         string TimeString_minutes = elapsed.Minutes.ToString();
                         string TimeString_seconds = elapsed.Seconds.ToString();
                         // Pads each part to two digits, for example 7 becomes "07", giving "Run
                         // duration: 00:03:07".
                         if (TimeString_hours.Length == 1)
                         {
                             TimeString_hours = "0" + TimeString_hours;
                         }
                         if (TimeString_minutes.Length == 1)
                         {
                             TimeString_minutes = "0" + TimeString_minutes;
                         }
                         if (TimeString_seconds.Length == 1)
                         {
                             TimeString_seconds = "0" + TimeString_seconds;
                         }

                         _MainWindow.SearchQueryCrawlCrawlWCrawlDuration.Content = string.Format("Run duration: {0}:{1}:{2}", TimeString_hours, TimeString_minutes, TimeString_seconds);


                         // Pages per minute: a snapshot is taken at second 00 and the difference
                         // at second 59. For example, 120 pages at 1:00 and 180 at 1:59 shows 60.
                         // A tick that skips either second leaves the shown value unchanged for
                         // that minute.
                         if (TimeString_seconds == "00")
                         {
                             //first loop of a minute
                             basePagePerMinCount = CrawlingDetailsObject.PagesCrawled;
                         }
                         if (TimeString_seconds == "59")
                         {
                             //last loop of a minute
                             totalOverOneMin = CrawlingDetailsObject.PagesCrawled - basePagePerMinCount;

                             _MainWindow.SearchQueryCrawledPerMinute.Content = "Pages crawled per minute: " + totalOverOneMin.ToString();
                         }



                         lock (CrawlingDetailsObject)
                         {
                             _MainWindow.SearchQueryCrawlCrawlPagesCrawled.Content = "Pages crawled: " + CrawlingDetailsObject.PagesCrawled.ToString();
                         }


                         lock (CrawlingDetailsObject)
                         {

                             // Drains pending matches into the list control. Each one gets the
                             // next WebsiteDataGridIDCounter value, so a counter at 4 with two
                             // pending matches gives IDs 5 and 6.
                             if (CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Count > 0)
                             {
                                 foreach (var MatchingDomain in CrawlingDetailsObject.MatchingDomainsToAddToDataGrid)
                                 {
                                     CrawlingDetailsObject.WebsiteDataGridIDCounter = CrawlingDetailsObject.WebsiteDataGridIDCounter + 1;
                                     MatchingDomain.ID = CrawlingDetailsObject.WebsiteDataGridIDCounter;



                                    this._MainWindow.SearchQueryCrawlMatchingDomainsFound.Items.Add(MatchingDomain);



                                 }
                                 // Cleared inside the same lock that was used for the drain, so no
                                 // entry is added to the list twice.
                                 CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Clear();
                             }
                         }
                         lock (CrawlingDetailsObject)
                         {
                             _MainWindow.SearchQueryCrawlCrawlMatchingDomiansFound.Content = "Matching domains found: " + CrawlingDetailsObject.MatchingDomainsFound.ToString();
                         }

                         lock (GenericStatLockObject)
                         {
                             _MainWindow.SearchQueryCrawlCrawlQueriesLeftToCrawl.Content = "Queries left to search: " + SearchQueriesToCrawl.ToString();
                         }

                         lock (GenericStatLockObject)
                         {
                             _MainWindow.SearchQueryCrawlSearchQueriesCompleted.Content = "Queries completed: " + SearchQueriesCrawled.ToString();
                         }

                         lock (CrawlingDetailsObject)
                         {
                             _MainWindow.SearchQueryCrawlCrawlWebsitesBlockingCrawl.Content = "Websites blocking crawl: " + CrawlingDetailsObject.WebsitesBlockingCrawls.ToString();
                         }

                         lock (CrawlingDetailsObject)
                         {
                             _MainWindow.SearchQueryCrawlCrawlWebsitesCrawled.Content = "Websites crawled: " + CrawlingDetailsObject.WebsiteCrawled.ToString();
                         }


                         _MainWindow.SearchQueryCrawlQueriesBlocked.Content = "Search queries blocked: " + this.BlockedSearchQueries.ToString() + "/" + this.SearchQueriesSent.ToString();






                     }));





                     // On cancellation the GUI is re-enabled and the monitor stops at once,
                     // without waiting for any worker still inside a domain crawl.
                     if (po.CancellationToken.IsCancellationRequested)
                     {
                         Logger.AddToActivityLog("Tasks stopped by user", functionName: "SearchQueryCrawl");
                         GUIManager.EnableGUIForSearchQueryCrawl(_MainWindow);

                         return;
                     }
                 }
                 while (EndOfCheck == false);


                 // Reached only after the last worker has set EndOfCheck.
                 Logger.AddToActivityLog("Crawl complete.", functionName: "SearchQueryCrawl");
                 GUIManager.EnableGUIForSearchQueryCrawl(_MainWindow);
             }, po.CancellationToken);



        }


    }
}
