using System;
using System.Collections.Generic;
using System.Windows;
using MahApps.Metro.Controls;

namespace Website_Finder {
    /// <summary>
    /// Interaction logic for GeneralCrawlSettings.xaml.
    /// </summary>
    public partial class CrawlSettings : MetroWindow {
        public MainWindow _mainWindow; // The main window that created this window.
        public bool SkipInitalLoad; // Whether to skip running the loading logic when the checkbox is checked. Needed because the "Checked" event is triggered once when the settings are loaded in.
        /// <summary>
        /// Initializes a new instance of the CrawlSettings class.
        /// </summary>
        public CrawlSettings(MainWindow mainWindow) {
            InitializeComponent();
            _mainWindow = mainWindow;

            RequestDelayTextbox.Text = Properties.Settings.Default.RequestDelayCount.ToString();
            ConcurrentWebsitesTextbox.Text = Properties.Settings.Default.ConcurrentWebsitesToCrawl.ToString();
            ConcurrentThreadsPerWebsiteTextbox.Text = Properties.Settings.Default.ConcurrentThreadsPerWebsiteCrawl.ToString();
            CrawlerBlockThresholdTextbox.Text = Properties.Settings.Default.CrawlerBlockThreshold.ToString();
            // Setting this to true raises the Checked event once during loading, which the
            // SkipInitalLoad flag absorbs. Loading is over after this line whether or not the
            // event was raised, so the user's first tick is not taken for it.
            LimitPagesToCrawlPerWebsiteCheckbox.IsChecked = Properties.Settings.Default.CrawlerLimitPagesToCrawl;
            SkipInitalLoad = true;

            ShowWebsiteBeingCrawledCheckbox.IsChecked = Properties.Settings.Default.RememberShowWebsiteBeingCrawled;
            WriteResultsIntoResultsTxtfile.IsChecked = Properties.Settings.Default.RememberWriteResultsIntoResultsTxtfile;
            NumberOfPagesToCrawlTextbox.Text = Properties.Settings.Default.CrawlerLimitPagesToCrawlCount.ToString();
            // The owner must be set before ShowDialog for CenterOwner to place the window over the
            // main window.
            Owner = Window.GetWindow(mainWindow);
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // ShowDialog runs inside the constructor, so creating a CrawlSettings shows it modally
            // and the constructor only returns once the window has closed.
            ShowDialog();
        }

        /// <summary>
        /// Fields are validated and saved one at a time, in order. If one fails, those before it
        /// stay persisted and the window stays open, so the errors list only ever holds one
        /// message.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e) {
            var errors = new List<string>();

            // First, validate the limit of pages to crawl per website (if enabled)
            if (LimitPagesToCrawlPerWebsiteCheckbox.IsChecked.Value) {
                try {
                    // int.Parse accepts surrounding whitespace and signs, so "-5" or " 10 " pass.
                    // There is no range check, and empty or too-large input fails.
                    var limitToCrawl = int.Parse(NumberOfPagesToCrawlTextbox.Text);
                    Properties.Settings.Default.CrawlerLimitPagesToCrawlCount = limitToCrawl;
                    Properties.Settings.Default.CrawlerLimitPagesToCrawl = true;
                    Properties.Settings.Default.Save();
                }
                    catch (Exception) {
                        errors.Add("Please enter a valid number of pages to crawl");
                        new ShowErrors(errors);
                        return;
                    }
            } else {
                // The page count is left untouched when limiting is off, so it comes back the next
                // time the box is checked.
                Properties.Settings.Default.CrawlerLimitPagesToCrawl = false;
            }

            try {
                // The block threshold is checked only after the page limit, so a bad page count is
                // reported first.
                var blockThreshold = int.Parse(CrawlerBlockThresholdTextbox.Text);
                Properties.Settings.Default.CrawlerBlockThreshold = blockThreshold;
                Properties.Settings.Default.Save();
            } catch (Exception) {
                errors.Add("Please enter a valid crawler block threshold");
                new ShowErrors(errors);
                return;
            }

            try {
                var requestDelay = int.Parse(RequestDelayTextbox.Text);
                Properties.Settings.Default.RequestDelayCount = requestDelay;
                Properties.Settings.Default.Save();
            }
            catch (Exception) {
                errors.Add("Please enter a valid delay");
                new ShowErrors(errors);
                return;
            }

            try {
                var concurrentWebsites = int.Parse(ConcurrentWebsitesTextbox.Text);
                Properties.Settings.Default.ConcurrentWebsitesToCrawl = concurrentWebsites;
                Properties.Settings.Default.Save();
            } catch (Exception) {
                errors.Add("Please enter a valid number for number of websites to crawl concurrently");
                new ShowErrors(errors);
                return;
            }

            try {
                var concurrentCrawlsCount = int.Parse(ConcurrentThreadsPerWebsiteTextbox.Text);
                Properties.Settings.Default.ConcurrentThreadsPerWebsiteCrawl = concurrentCrawlsCount;
                Properties.Settings.Default.Save();
            }
            catch (Exception) {
                errors.Add("Please enter a valid number of crawls to run at once per website");
                new ShowErrors(errors);
                return;
            }

            Properties.Settings.Default.RememberShowWebsiteBeingCrawled = ShowWebsiteBeingCrawledCheckbox.IsChecked.Value;
            Properties.Settings.Default.RememberWriteResultsIntoResultsTxtfile = WriteResultsIntoResultsTxtfile.IsChecked.Value;
            Properties.Settings.Default.Save();

            Close(); // Finally, close the window.
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void LimitPagesToCrawlPerWebsiteCheckbox_Checked(object sender, RoutedEventArgs e) {
            // The first Checked event comes from loading the saved value, not from the user. It
            // leaves the enabled state alone and only arms the flag.
            if (SkipInitalLoad) {
                NumberOfPagesToCrawlTextbox.IsEnabled = true;
                NumberOfPagesToCrawlLabel.IsEnabled = true;
            }
            SkipInitalLoad = true; // Means that the initial loading has occurred.
        }

        /// <summary>
        /// Unchecking disables the page-count input together with its label.
        /// </summary>
        private void LimitPagesToCrawlPerWebsiteCheckbox_Unchecked(object sender, RoutedEventArgs e) {
            NumberOfPagesToCrawlTextbox.IsEnabled = false;
            NumberOfPagesToCrawlLabel.IsEnabled = false;
        }
    }
}
