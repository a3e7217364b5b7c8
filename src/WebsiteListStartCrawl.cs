/*
 * Runs a website list crawl from the main window: it reads and validates the seed textbox, then
 * checks each listed site with DomainCrawler in parallel, up to ConcurrentWebsitesToCrawl at a
 * time. StartMe returns right after starting two background tasks, which share
 * CrawlingDetailsObject, a GeneralLockingObject guarding the two site counters, and an EndOfCheck
 * flag. The crawl task sets EndOfCheck when Parallel.ForEach finishes or is cancelled. The monitor
 * task refreshes the window's labels and data grid about every 500 ms and re-enables the GUI on
 * cancellation, or once the crawl has ended and no matches are waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Web;
using TaskScheduler = System.Threading.Tasks.TaskScheduler;
using ThreadState = System.Threading.ThreadState;
using System.Collections.Concurrent;
using System.Net.Http.Headers;

namespace Website_Finder
{
    public class WebsiteListStartCrawl
    {
        public MainWindow _MainWindow;
        public CancellationTokenSource cts = new CancellationTokenSource();
        public CrawlingDetailsObject CrawlingDetailsObject;
        public CrawlingDataObject CrawlingDataObject;
        public int WebsitesToCrawl;

        public int WebsitesCrawled;


        public void StartMe()
        {

            _MainWindow = (MainWindow) Application.Current.MainWindow;
            bool EndOfCheck = false;

            //Parse the incoming list of websites
            var WebsiteListDomains = _MainWindow.WebsiteListDomainSeedTextbox.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);


            WebsiteListDomains = InputChecker.CleanWebsiteList(WebsiteListDomains);

            //If input domains are not valid we can exit
            if (!InputChecker.CheckInputDomainsAreValid(WebsiteListDomains))
            {
                // An invalid list stops here, before the GUI is disabled or any crawl state is
                // created, so the window stays usable.
                new ShowErrors(new List<string>() { "It appears you have entered some invalid domains" });
                return;
            }
            
            var po = new ParallelOptions();
            // A new source for each run; po, both tasks and every DomainCrawler share its token,
            // so cancelling cts affects only the run started last.
            cts = new CancellationTokenSource();
            po.CancellationToken = cts.Token;
            // Caps how many sites Parallel.ForEach checks at once.
            po.MaxDegreeOfParallelism = Properties.Settings.Default.ConcurrentWebsitesToCrawl;
            //CreateObject to pass between classes with details of this crawl.
            CrawlingDetailsObject = new CrawlingDetailsObject();
            // With this CrawlType, DomainCrawler checks only each site's start page and does not
            // follow links.
            CrawlingDetailsObject.CrawlType = "WebsiteListCrawl";
            // Assigns the window's own list reference, so matching uses the conditions as they are
            // in the window when each check runs.
            CrawlingDetailsObject.ConditionsToCheckFor = _MainWindow.ConditionsToCheckFor;


            //CreateObject to pass between classes with shared omains.
            CrawlingDataObject = new CrawlingDataObject();

            //Lockingobject
            object GeneralLockingObject = new object();

            //Set counters
            WebsitesToCrawl = WebsiteListDomains.Count();
            WebsitesCrawled = 0;
            
            // The crawl task reads this setting rather than the checkbox, so the choice is stored
            // before the task starts; Save also keeps it for later sessions.
            if (_MainWindow.WebsiteListCheckDomainHomepagesNotFullURLsCheckbox.IsChecked.Value == true)
            {
Properties.Settings.Default.CheckDomainHompageNotURL = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.CheckDomainHompageNotURL = false;
                Properties.Settings.Default.Save();
            }


            Logger.AddToActivityLog("Crawling...", "WebsiteListCrawl");
            GUIManager.DisableGUIForWebsiteListCrawl(_MainWindow);

            // Runs the parallel crawl off the UI thread, so StartMe returns and the window stays
            // responsive.
            Task CrawlerTask = Task.Run(() =>
            {

                
                    try
                {
                      
                        // Once cts is cancelled, Parallel.ForEach throws
                        // OperationCanceledException, which is caught below so that EndOfCheck is
                        // still set.
                        Parallel.ForEach(WebsiteListDomains, po, (string WebsiteToCrawl) =>
                        {

                            HomePageChecker HomePageChecker = new HomePageChecker();
                            var DomainSpider = new DomainCrawler();

                            // In homepage mode, TrimToHost cuts the entry to its host, which is
                            // passed both as the site to check and as the name to report;
                            // otherwise the entry is reported as typed.
                            if (Properties.Settings.Default.CheckDomainHompageNotURL == true)
                            {
                                 WebsiteToCrawl =HomePageChecker.TrimToHost(WebsiteToCrawl);
                                DomainSpider.StartCrawlOfDomain(WebsiteToCrawl, this.CrawlingDetailsObject, this.CrawlingDataObject, po.CancellationToken,WebsiteToCrawl);
                            }
                            else
                            {
                                DomainSpider.StartCrawlOfDomain(WebsiteToCrawl, this.CrawlingDetailsObject, this.CrawlingDataObject, po.CancellationToken); 
                            }
                            // Both counters change under GeneralLockingObject, which the monitor
                            // also locks to read them; e.g. with 10 sites, after 3 are done the
                            // labels show 7 left and 3 crawled.
                            lock (GeneralLockingObject)
                                this.WebsitesToCrawl--;
                            lock (GeneralLockingObject)
                                this.WebsitesCrawled++;
                        });
                    }
                    catch (OperationCanceledException e)
                    {
                        Console.WriteLine(e.Message);
                    }


                EndOfCheck = true;


            }, po.CancellationToken);
            Task.Run(() =>
            {

                // UtcNow is used at both ends, so a daylight-saving shift on the local clock
                // cannot change the shown duration.
                DateTime WhenStarted = DateTime.UtcNow;
                int basePagePerMinCount = 0; //used for pages per min
                int totalOverOneMin = 0;

                while (true)
                {
                    //GUI Update
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        //StartTime
                        TimeSpan Runningtime = DateTime.UtcNow - WhenStarted;
                        // Each part is padded to two digits, e.g. 1 h 5 min 9 s shows as 01:05:09;
                        // Hours leaves out whole days, so a 25-hour run shows 01.
                        string Displayhours, Displayminutes, Displayseconds;
                        Displayhours = Runningtime.Hours.ToString();
                        Displayminutes = Runningtime.Minutes.ToString();
                        Displayseconds = Runningtime.Seconds.ToString();
                        if (Displayhours.Length == 1)
                            Displayhours = "0" + Displayhours;
                        if (Displayminutes.Length == 1)
                            Displayminutes = "0" + Displayminutes;
                        if (Displayseconds.Length == 1)
                            Displayseconds = "0" + Displayseconds;
                        _MainWindow.WebsiteListCrawlCrawlDuration.Content = "Run duration: " + Displayhours + ":" + Displayminutes + ":" + Displayseconds;




                        //Pages crawled per minute
                        if (Displayseconds == "00")
                        {
                            // The count at second 00 of run time is the baseline, and the
                            // difference is shown at second 59, e.g. 120 then 180 shows 60; the
                            // label changes only on ticks that land on second 59.
                            basePagePerMinCount = this.CrawlingDetailsObject.PagesCrawled;
                        }

                        if (Displayseconds == "59")
                        {

                            totalOverOneMin = (this.CrawlingDetailsObject.PagesCrawled - basePagePerMinCount);
                            _MainWindow.WebsiteListPagesCrawledPerMinute.Content = "Pages crawled per minute: " + totalOverOneMin.ToString();
                        }





                        //Pages crawled
                        lock (this.CrawlingDetailsObject)
                            _MainWindow.WebsiteListCrawlPagesCrawled.Content = "Pages crawled: " + this.CrawlingDetailsObject.PagesCrawled.ToString();


                        //matchingDomainsFound
                        lock (this.CrawlingDetailsObject)
                        {
                            // Queued rows get sequential IDs from WebsiteDataGridIDCounter and are
                            // added on the UI thread; the list is cleared while still locked, so
                            // no row is added twice.
                            if (this.CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Count > 0)
                            {

                                foreach (MatchingDomain ObjectToAdd in this.CrawlingDetailsObject.MatchingDomainsToAddToDataGrid)
                                {

                                    //Add row to data grid
                                    this.CrawlingDetailsObject.WebsiteDataGridIDCounter++;
                                    ObjectToAdd.ID = this.CrawlingDetailsObject.WebsiteDataGridIDCounter;
                                    _MainWindow.WebsiteListDomainsFound.Items.Add(ObjectToAdd);
                                    _MainWindow.WebsiteListDomainsFound.Items.Refresh();
                                }
                                this.CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Clear();
                            }
                        }
                        lock (this.CrawlingDetailsObject)
                            _MainWindow.WebsiteListCrawlExpiredDomiansFound.Content = "Matching domains found: " + this.CrawlingDetailsObject.MatchingDomainsFound.ToString();

                        //WebsitesLeftToCrawl

                        lock (GeneralLockingObject)
                            _MainWindow.WebsiteListCrawlWebsitesLeftToCrawl.Content = "Websites left to crawl: " + this.WebsitesToCrawl.ToString();

                        lock (GeneralLockingObject)
                            _MainWindow.WebsiteListCrawlWebsitesWebsitesCrawled.Content = "Websites crawled: " + this.WebsitesCrawled.ToString();


                        //WebsitesBlockingCrawl
                        lock (this.CrawlingDetailsObject)
                            _MainWindow.WebsiteListCrawlWebsitesBlockingCrawl.Content = "Websites blocking crawl: " + this.CrawlingDetailsObject.WebsitesBlockingCrawls.ToString();

                    });

                    // Cancellation ends the monitor right after this tick's refresh, without the
                    // completion wait below.
                    if (po.CancellationToken.IsCancellationRequested)
                    {
                        Logger.AddToActivityLog("Tasks stopped by user", "WebsiteListCrawl");

                        GUIManager.EnableGUIForWebsiteListCrawl(_MainWindow);
                        return;
                    }


                    if (EndOfCheck)
                    {
                        Thread.Sleep(3000);
                        lock (CrawlingDetailsObject)
                        {
                            
                            // Completion is declared only when no matched rows are still waiting,
                            // so every match reaches the grid before the GUI is re-enabled;
                            // otherwise the loop runs another refresh.
                            if (CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Count == 0)
                            {
                                
                                Logger.AddToActivityLog("Crawl complete.", "WebsiteListCrawl");
                                GUIManager.EnableGUIForWebsiteListCrawl(_MainWindow);
                                break;
                            }
                        }
                    }

                    // Together with the time the dispatcher call takes, this sets the refresh
                    // interval to a little over 500 ms.
                    Thread.Sleep(500);
                }



            }, po.CancellationToken);




        }
    }

}
