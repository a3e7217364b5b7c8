using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Linq;
using System.Net.Http;
namespace Website_Finder
{public class EndlessCrawlStartCrawl
{
public MainWindow _MainWindow;
public CrawlingDetailsObject CrawlingDetailsObject;
public CrawlingDataObject CrawlingDataObject;
public int WebsitesToCrawl;
public int WebsitesCrawled;
public CancellationTokenSource cts = new CancellationTokenSource ();
/// <summary>
/// Runs an endless crawl: a feeder task moves newly found external domains into a shared queue,
/// ConcurrentWebsitesToCrawl workers pull and crawl them, and a separate task refreshes the
/// statistics every half second until cancelled or finished.
/// </summary>
public void StartMe ()
{_MainWindow = (MainWindow)Application.Current.MainWindow;
bool EndOfCheck = false ;
string [] SeedDomains = _MainWindow .EndlessCrawlSeedWebsitesTextbox .Text .Split (new string[] {Environment .NewLine },StringSplitOptions .RemoveEmptyEntries );
//Clean and check input
SeedDomains = InputChecker.CleanWebsiteList ( SeedDomains);
// Nothing is started or disabled when any seed is invalid.
if (! InputChecker.CheckInputDomainsAreValid (SeedDomains))
{new ShowErrors (new List <string > {"It appears you have entered some invalid domains"});
return ;}
//End clean and check input
ParallelOptions po = new ParallelOptions ();
// A fresh source each run, so cancelling an earlier crawl doesn't stop this one.
cts = new CancellationTokenSource ();
po.CancellationToken = cts.Token;
po.MaxDegreeOfParallelism = Properties.Settings .Default .ConcurrentWebsitesToCrawl ;
this.CrawlingDetailsObject = new CrawlingDetailsObject ();
this.CrawlingDetailsObject.CrawlType = "EndlessCrawl";
this.CrawlingDetailsObject.ConditionsToCheckFor = _MainWindow.ConditionsToCheckFor ;
this.CrawlingDataObject = new CrawlingDataObject();
WebsitesCrawled = 0;
//Disable GUI for the crawl
GUIManager.DisableGUIForEndlessCrawl(_MainWindow) ;
//Create object for locking while changing the crawl counters
object GenericStatLockObject = new object ();
// Shared by the workers, feeder and GUI task; written only under GenericStatLockObject.
int DomainsToProcess = SeedDomains.Length;
int DomainsProcessed = 0;
int DomainsCurrentlyCrawling = 0;
//Add to log
Logger.AddToActivityLog ("Crawling...","EndlessCrawl");
//Stop processing running if cancel button click
Task.Factory.StartNew (() => {
List <Task> workers = new List <Task>();
List <string > DomainsToCrawl = new List <string>();
DomainsToCrawl.AddRange (SeedDomains );
// One long-running worker per allowed concurrent website, so the crawl width is fixed at start.
for (int i = 0;i <Properties .Settings.Default.ConcurrentWebsitesToCrawl ; i ++)
{
var t = Task.Factory.StartNew (() => {
//bool to track checks while loop iterations
bool WaitCompleted = false ;
while (true)
{
string DomainToCheck = null;
// Workers leave when the crawl is cancelled or has finished, so none is left polling an empty queue.
if (cts.Token.IsCancellationRequested == true || EndOfCheck == true)
{break;
}//end if cancelled or finished
//wait if the website Q was empty on the last iteration
if (WaitCompleted == true)
{Thread.Sleep (500);
}
// The queue is a plain List, so every access must hold this lock.
lock (DomainsToCrawl)
{if (DomainsToCrawl.Count ==0)
{
//nothing left in the Q, wait before checking again
WaitCompleted = true;
// Skips to the cancel check, so idle workers still notice cancellation within about half a second.
continue;
}//end if nothing left in Q
DomainToCheck = DomainsToCrawl.First ();
DomainsToCrawl.RemoveAt (0);
WaitCompleted = false;
}//end Lock
//lock while changing count
lock (GenericStatLockObject)
{DomainsCurrentlyCrawling += 1;}
//Create object and do the crawl
DomainCrawler dc = new DomainCrawler();
// This call runs outside the locks, so other workers keep taking domains meanwhile.
dc.StartCrawlOfDomain (DomainToCheck,this.CrawlingDetailsObject ,CrawlingDataObject, po.CancellationToken, null );
//lock while changing domains processed
lock (GenericStatLockObject)
{DomainsProcessed += 1;}
//lock while changing domains crawling
lock (GenericStatLockObject)
{DomainsCurrentlyCrawling -= 1;}
}//end while true
}, TaskCreationOptions.LongRunning) ;
workers.Add (t);
}
// Drains one found domain per pass without sleeping until the bag is empty.
while (true)
{if (CrawlingDataObject .ExternalWebsitesWeNeedToCrawl .IsEmpty ==false)
{lock (DomainsToCrawl)
//Add any new findings from the crawl to the processing list
{try
{string NewDomainToProcess = "";
CrawlingDataObject .ExternalWebsitesWeNeedToCrawl .TryTake (out NewDomainToProcess);
DomainsToCrawl.Add (NewDomainToProcess );
// DomainsToProcess starts at the seed count, so the finish check below compares every queued
// domain with the processed ones.
DomainsToProcess += 1;
}
catch
{}}
continue;
}//end if not empty
// Requires at least one processed domain so the crawl doesn't end before any work starts.
if ( DomainsProcessed >0 && DomainsProcessed ==DomainsToProcess)
{break;//escape while
}//end if
if (cts.Token.IsCancellationRequested == true)
{break;//escape while
}//end if
//Sleep for a tenth of a second,during a busy crawl this will be called a lot so it keeps the loop from firing as much
Thread.Sleep (100);
}//End while
// Signals the GUI task and the workers that crawling has ended.
EndOfCheck = true;
}, po.CancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Current);
//End background continously checking domains task
//Updating user GUI in background
Task.Factory.StartNew ( () => {
DateTime WhenStarted = DateTime.UtcNow;
int basePagePerMinCount = 0;
int totalOverOneMin = 0;
while (true)
{System.Threading.Thread.Sleep (500);
Application.Current.Dispatcher.Invoke (( ) => {
//Update status here, have to use dispatcher invoke as separate thread
TimeSpan RunTime = DateTime.UtcNow - WhenStarted;
string RunTimeHours =RunTime .Hours .ToString ();
string RunTimeMinutes= RunTime .Minutes .ToString ();
string RunTimeSeconds= RunTime .Seconds .ToString ();
if (RunTimeHours .Length ==1)
{RunTimeHours ="0" + RunTimeHours;
}
if (RunTimeMinutes.Length ==1)
{RunTimeMinutes="0" + RunTimeMinutes;
}
if (RunTimeSeconds.Length ==1)
{RunTimeSeconds="0" + RunTimeSeconds;
}
_MainWindow.EndlessCrawlCrawlCrawlDuration.Content = "Run duration: " + string.Format("{0}:{1}:{2}" , RunTimeHours,RunTimeMinutes,RunTimeSeconds);
// The per-minute figure uses the page count at second 00 and second 59, so it measures 59 seconds
// and updates once a minute, provided those ticks are sampled.
if (RunTimeSeconds =="00")
{basePagePerMinCount = CrawlingDetailsObject .PagesCrawled ;
}
if (RunTimeSeconds =="59")
{totalOverOneMin = CrawlingDetailsObject .PagesCrawled - basePagePerMinCount;
_MainWindow.EndlessCrawlCrawlCrawledPerMinute.Content = "Pages crawled per minute: " +totalOverOneMin;
}

//update info
lock (this.CrawlingDetailsObject)
{
_MainWindow.EndlessCrawlCrawlPagesCrawled.Content = "Pages crawled: " +this.CrawlingDetailsObject.PagesCrawled;
if (this.CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Count > 0)
{
foreach (MatchingDomain md in this.CrawlingDetailsObject.MatchingDomainsToAddToDataGrid)
{this.CrawlingDetailsObject.WebsiteDataGridIDCounter = this.CrawlingDetailsObject.WebsiteDataGridIDCounter + 1;
md.ID = this.CrawlingDetailsObject.WebsiteDataGridIDCounter;
_MainWindow.EndlessCrawlExpiredDomainsFound.Items.Add(md);
}
this.CrawlingDetailsObject.MatchingDomainsToAddToDataGrid.Clear();
}
}

//rest of info
lock (this.CrawlingDetailsObject)
{_MainWindow .EndlessCrawlCrawlExpiredDomiansFound.Content ="Matching domains found: " +this.CrawlingDetailsObject.MatchingDomainsFound;}
lock (GenericStatLockObject)
{_MainWindow .EndlessCrawlCrawlWebsitesCrawled .Content ="Websites crawled: " +DomainsProcessed;}
lock (this.CrawlingDetailsObject)
{_MainWindow .EndlessCrawlCrawlWebsitesBlockingCrawl .Content ="Websites blocking crawl: " +this.CrawlingDetailsObject.WebsitesBlockingCrawls ;}
lock (GenericStatLockObject)
{_MainWindow .EndlessCrawlCrawlWebsitesCurrentlyCrawling .Content ="Websites crawling: " +DomainsCurrentlyCrawling;}
lock (GenericStatLockObject)
{_MainWindow .EndlessCrawlCrawlRegistrarErrors .Content ="Registrar errors: " +this.CrawlingDetailsObject.RegistrarErrors ;}
});
//See if cancellation token cancelled and if it is, exit while loop, this stops GUI thread
if (po.CancellationToken.IsCancellationRequested == true)
{Logger.AddToActivityLog ("Tasks stopped by user","EndlessCrawl");
GUIManager.EnableGUIForEndlessCrawl(_MainWindow);
break;
}
//Marked as complete and no tasks running, leave while
if (EndOfCheck == true)
{
//If we have nothing left to show, then close the while loop
lock (this.CrawlingDetailsObject)
{if (this.CrawlingDetailsObject .MatchingDomainsToAddToDataGrid.Count ==0)
{
Logger.AddToActivityLog ("Crawl complete.","EndlessCrawl");
GUIManager .EnableGUIForEndlessCrawl (_MainWindow );
break;
}}}}

//End GUI thread
}, po.CancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Current);

}}
}
