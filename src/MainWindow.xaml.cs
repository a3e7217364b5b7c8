/*
 * Main window of a WPF tool that runs three kinds of website crawl (website list, search query and
 * endless) against a shared list of conditions. The constructor sets process-wide HTTP settings,
 * builds the UI and restores saved text box contents. It loads data files, checks connectivity,
 * then shows an intro window and hides the main window. Each start button first requires at least
 * one condition, then creates a fresh crawl object; the matching stop button cancels that object's
 * cts and re-enables its part of the GUI. The four seed and query text boxes are written back to
 * user settings on every key or mouse release.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using MahApps.Metro.Controls;
    namespace Website_Finder
{
    public partial class MainWindow : MetroWindow
    {
      
        /// <summary>
        /// Conditions every crawl checks websites against; when the list is empty,
        /// CheckConditionsHaveBeenAdded blocks all three start buttons.
        /// </summary>
        public System.Collections.Generic.List<ConditionToCheckFor> ConditionsToCheckFor = new System.Collections.Generic.List<ConditionToCheckFor>();

        /// <summary>
        /// Assigned only by the matching start handler; the stop handlers read cts from these, so a
        /// crawl is expected to have been started before its stop button is used.
        /// </summary>
        public WebsiteListStartCrawl WebsiteListStartCrawl;
        public SearchQueryStartCrawl SearchQueryStartCrawl;
        public EndlessCrawlStartCrawl EndlessCrawlStartCrawl;

        public MainWindow()
        {
            // Raises the per-host concurrent connection limit so many parallel requests to one
            // host are not queued. ServicePointManager settings apply process-wide and mainly to
            // connections made after they are set, which is why they come first.
            System.Net.ServicePointManager.DefaultConnectionLimit = 1000;

            // Enables TLS 1.0, 1.1 and 1.2 together so HTTPS sites using any of these versions can
            // be reached.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                              | System.Net.SecurityProtocolType.Tls11
                                                              | System.Net.SecurityProtocolType.Tls12;

           

            // Called after the ServicePointManager settings so the shared client is configured in
            // that environment.
            HttpClientStaticDownloader.SetClientProperties();
            
            // Must run before LoadRemembers, because the text boxes it fills are created by the
            // XAML here.
            InitializeComponent();

            LoadRemembers();

            DataFileManager.LoadWhatToLookFor();

            MajesticMillionCheck.LoadOffDiskIntoMemory();

            // The returned bool is ignored: with no connection an error is shown, but the
            // constructor still continues and shows the intro.
            CheckForInternetConnection();

            IntroWindow intro = new IntroWindow();
            intro.IntroBrowser.Navigate("https://intro.example/free-software/intro-page?software=website-finder");
            intro.Show();

            // The main window stays hidden while the intro window is shown.
            Application.Current.MainWindow.Hide();

        }

      /// <summary>
      /// Opens a stream to a well-known site and closes it without reading. Any exception,
      /// including DNS, timeout or HTTP error, is treated as no connection, shows an error and
      /// returns false.
      /// </summary>
      public bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new System.Net.WebClient())
                using (var stream = client.OpenRead("http://www.google.com"))

                {
                     return true;
                }
            }
            catch
            {
                new ShowErrors(new List<string> {"Internet connection must be present"});

                return false;
                
            }
        }

        private void LoadRemembers()
        {
            EndlessCrawlSeedWebsitesTextbox.Text = Properties.Settings.Default.RememberEndlessCrawlSeedWebsitesTextbox;
            SearchQueryCrawlMetaTextBox.Text = Properties.Settings.Default.RememberSearchQueryCrawlMetaTextBox;
            SearchQueryCrawlQueryTextbox.Text = Properties.Settings.Default.RememberSearchQueryCrawlQueryTextbox;
            WebsiteListDomainSeedTextbox.Text = Properties.Settings.Default.RememberWebsiteListDomainSeedTextbox;
        }


     
        //start top menu
        private void exitThis(object sender, RoutedEventArgs e)
        {

            Close();
        }

     

      

        private void visitWebPage(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.vendor.example/website-finder");
        }


        
        //end top menu
        private void DG_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Assumes the click came from a Hyperlink in a data grid; any other source would make
            // this cast throw.
            Hyperlink hl = (Hyperlink) e.OriginalSource;

            string URLToOpen = "";


            if (hl.NavigateUri.ToString().Contains("http"))
            {
                URLToOpen = hl.NavigateUri.ToString();
            }
            else
            {
                URLToOpen = "http://" + hl.NavigateUri.ToString();
            }

            Process.Start(URLToOpen);
            // Clears the selection in all three result grids after the browser opens, the same
            // reset UnselectDataGrids performs.
            WebsiteListDomainsFound.UnselectAllCells();
            WebsiteListDomainsFound.Items.Refresh();

            SearchQueryCrawlMatchingDomainsFound.UnselectAllCells();
            SearchQueryCrawlMatchingDomainsFound.Items.Refresh();

            EndlessCrawlExpiredDomainsFound.UnselectAllCells();
            EndlessCrawlExpiredDomainsFound.Items.Refresh();
        }





       
        /// <summary>
        /// Shared guard for the three start handlers: shows an error and returns false when no
        /// condition has been added.
        /// </summary>
        private bool CheckConditionsHaveBeenAdded()
        {
            if (ConditionsToCheckFor.Count == 0)
            {
               
                new ShowErrors(new List<string> { "Please enter conditions to check websites for" });
                return false;
            }
            return true;
        }

        private void WebsiteListStartCrawlButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckConditionsHaveBeenAdded())
                return;

            // Each click replaces the previous crawl object, so the stop button afterwards cancels
            // only the crawl started most recently.
            WebsiteListStartCrawl = new WebsiteListStartCrawl();
            WebsiteListStartCrawl.StartMe();


        }

        private void SearchQueryCrawlStartCrawlButton_Click(object sender, RoutedEventArgs e)
        { 
            if (!CheckConditionsHaveBeenAdded())
                return;

            SearchQueryStartCrawl = new SearchQueryStartCrawl();
            SearchQueryStartCrawl.StartMe();
        }
        private void EndlessCrawlStartCrawlButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckConditionsHaveBeenAdded())
                return;

            EndlessCrawlStartCrawl = new EndlessCrawlStartCrawl();
            EndlessCrawlStartCrawl.StartMe();
        }

        private void EndlessCrawlStopCrawlButton_Click(object sender, RoutedEventArgs e)
        {
            // The stop message is logged before LoggerOn is cleared, so it is the last entry
            // written for this stop.
            Logger.AddToActivityLog("Tasks stopped by user", "EndlessCrawl");
            Logger.LoggerOn = false;
            // Cancels the running crawl through its token, then the endless crawl controls are
            // enabled again for a new run.
            EndlessCrawlStartCrawl.cts.Cancel();
            GUIManager.EnableGUIForEndlessCrawl(this);
        }

        private void showGeneralCrawlSettings(object sender, RoutedEventArgs e)
        {
            new CrawlSettings(this);
        }

        private void showWebsiteListCrawlSettings(object sender, RoutedEventArgs e)
        {
        }

        private void showSearchQueryCrawlSettings(object sender, RoutedEventArgs e)
        {
            new SearchQueryCrawlSettings(this);
        }

        private void showEndlessCrawlSettings(object sender, RoutedEventArgs e)
        {
            new EndlessCrawlSettings(this);
        }

        private void showMozSettings(object sender, RoutedEventArgs e)
		{
            new MozSettings(this);
		}






        private void WebsiteListStopCrawlButton_Click(object sender, RoutedEventArgs e)
        {
            Logger.AddToActivityLog("Tasks stopped by user", "WebsiteListCrawl");
            Logger.LoggerOn = false;
            // Cancels the website list crawl started most recently, then re-enables its controls.
            WebsiteListStartCrawl.cts.Cancel();
            GUIManager.EnableGUIForWebsiteListCrawl(this);
        }

        private void SearchQueryCrawlStopCrawlButton_Click(object sender, RoutedEventArgs e)
        {
            Logger.AddToActivityLog("Tasks stopped by user", "SearchQueryCrawl");
            Logger.LoggerOn = false;
            // Cancels the search query crawl started most recently, then re-enables its controls.
            SearchQueryStartCrawl.cts.Cancel();
            GUIManager.EnableGUIForSearchQueryCrawl(this);
        }

     

       
        /// <summary>
        /// Each export handler hands the whole window to ExportAsCSV, which chooses the grid for
        /// that crawl type.
        /// </summary>
        private void ExportEndlessCrawlCrawlAsCSV_Click(object sender, RoutedEventArgs e)
        {
            ExportAsCSV.ExportEndlessCrawlCrawlAsCSV(this);
        }

        private void ExportWebsiteListCrawlAsCSV_Click(object sender, RoutedEventArgs e)
        {
            ExportAsCSV.ExportWebsiteListCrawlAsCSV(this);
        }

        private void ExportSearchQueryCrawlCrawlAsCSV_Click(object sender, RoutedEventArgs e)
        {
            ExportAsCSV.ExportSearchQueryCrawlCrawlAsCSV(this);
        }





        /// <summary>
        /// Removes the selection from all three result grids and refreshes their items so the
        /// highlighting is redrawn.
        /// </summary>
        private void UnselectDataGrids(object sender, RoutedEventArgs e)
        {
           
            WebsiteListDomainsFound.UnselectAllCells();
            WebsiteListDomainsFound.Items.Refresh();

            SearchQueryCrawlMatchingDomainsFound.UnselectAllCells();
            SearchQueryCrawlMatchingDomainsFound.Items.Refresh();

            EndlessCrawlExpiredDomainsFound.UnselectAllCells();
            EndlessCrawlExpiredDomainsFound.Items.Refresh();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }



        private void EndlessCrawlSeedWebsitesTextbox_KeyUp(object sender, KeyEventArgs e)
        {
            SaveRememberEndlessCrawlSeedWebsitesTextbox();
        }

        /// <summary>
        /// Writes the text box to user settings and saves to disk at once; it runs on every key
        /// release, so each keystroke triggers a save.
        /// </summary>
        void SaveRememberEndlessCrawlSeedWebsitesTextbox()
        {
            Properties.Settings.Default.RememberEndlessCrawlSeedWebsitesTextbox = EndlessCrawlSeedWebsitesTextbox.Text;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saving on mouse release too keeps the stored text current when it changes without a key
        /// being released in the box.
        /// </summary>
        private void EndlessCrawlSeedWebsitesTextbox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SaveRememberEndlessCrawlSeedWebsitesTextbox();
        }

        private void SearchQueryCrawlMetaTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            SaveRememberSearchQueryCrawlMetaTextBox();
        }

        /// <summary>
        /// Same save pattern for the search query meta box, called from both its KeyUp and MouseUp
        /// handlers.
        /// </summary>
        void SaveRememberSearchQueryCrawlMetaTextBox()
        {
            Properties.Settings.Default.RememberSearchQueryCrawlMetaTextBox = SearchQueryCrawlMetaTextBox.Text;
            Properties.Settings.Default.Save();
        }

        private void SearchQueryCrawlMetaTextBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SaveRememberSearchQueryCrawlMetaTextBox();
        }

        private void SearchQueryCrawlQueryTextbox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SaveRememberSearchQueryCrawlQueryTextbox();
        }

        /// <summary>
        /// Same save pattern for the search query box; LoadRemembers reads this setting back at
        /// start-up.
        /// </summary>
        void SaveRememberSearchQueryCrawlQueryTextbox()
        {
            Properties.Settings.Default.RememberSearchQueryCrawlQueryTextbox = SearchQueryCrawlQueryTextbox.Text;
            Properties.Settings.Default.Save();
        }

        private void SearchQueryCrawlQueryTextbox_KeyUp(object sender, KeyEventArgs e)
        {
            SaveRememberSearchQueryCrawlQueryTextbox();
        }

        private void WebsiteListDomainSeedTextbox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SaveRememberWebsiteListDomainSeedTextbox();
        }

        /// <summary>
        /// Same save pattern for the website list seed box, called from both its MouseUp and KeyUp
        /// handlers.
        /// </summary>
        void SaveRememberWebsiteListDomainSeedTextbox()
        {
            Properties.Settings.Default.RememberWebsiteListDomainSeedTextbox = WebsiteListDomainSeedTextbox.Text;
            Properties.Settings.Default.Save();
        }

        private void WebsiteListDomainSeedTextbox_KeyUp(object sender, KeyEventArgs e)
        {
            SaveRememberWebsiteListDomainSeedTextbox();
        }

      
        private void showSubmitBug(object sender, RoutedEventArgs e)
        {
            // The dialog is created with this window as its argument, and no reference to it is
            // kept here.
            new SubmitBug(this);
        }

        private void showWhatToSearchFor(object sender, RoutedEventArgs e)
        {
            // Opens the editor for what to search for, passing this window as its argument.
            new ManageWhatToSearchFor(this);
        }
    }
}
