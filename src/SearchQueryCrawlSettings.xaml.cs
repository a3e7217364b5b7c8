/*
 * Modal dialog that edits the search query crawl settings: the Google pause, the per-query result
 * limit and the skip options with their domain list. The constructor fills the controls from
 * stored settings and blocks in ShowDialog until the window closes. Saving handles each group in
 * order and calls Save after each one. When a later check fails and returns, the groups before it
 * are already stored and the dialog stays open.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;

namespace Website_Finder
{
    /// <summary>
    /// Interaction logic for SearchQueryCrawlSettings.xaml
    /// </summary>
    public partial class SearchQueryCrawlSettings : MetroWindow
    {
        public MainWindow _mainWindow;
        public SearchQueryCrawlSettings(MainWindow mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;

            LimitResultsToCrawlPerSearchQuery.IsChecked = Properties.Settings.Default.LimitResultsToCrawlPerSearchQuery;
            // The stored limit is shown even when limiting is off, so re-enabling starts from the
            // previous amount.
            LimitResultsToCrawlPerSearchQueryTextBox.Text = Properties.Settings.Default.AmountToLimitTo.ToString();

            SkipMajesticMillionCheckbox.IsChecked = Properties.Settings.Default.SearchQueryCrawlSkipIfInMajesticMillion;
            SkipIfMatchesSkipListCheckbox.IsChecked = Properties.Settings.Default.SearchQueryCrawlSkipIfMatchesSkipList;

            GooglePauseTextbox.Text = Properties.Settings.Default.GooglePause.ToString();

            // The stored StringCollection can be null when no list was ever saved, and the text
            // box then keeps whatever it starts with.
            if(Properties.Settings.Default.SearchQueryCrawlSkipDomainList != null)
            {
                // StringCollection is not a generic string sequence, so it is copied into an array
                // for string.Join.
                string[] searchQueryCrawlSkipDomainList = new string[Properties.Settings.Default.SearchQueryCrawlSkipDomainList.Count];

                Properties.Settings.Default.SearchQueryCrawlSkipDomainList.CopyTo(searchQueryCrawlSkipDomainList, 0);

                SkipDomainListTextBox.Text = string.Join(Environment.NewLine, searchQueryCrawlSkipDomainList);
            }

            this.Owner = Window.GetWindow(mainWindow);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowDialog();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errorsFound = new List<string>();

            try
            {
                // GooglePause is the minimum gap in seconds that ProxyManager and
                // SearchEngineConnectionManager wait between requests.
                int googlePause = int.Parse(GooglePauseTextbox.Text);
                Properties.Settings.Default.GooglePause = googlePause;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                errorsFound.Add("Please enter a valid amount of seconds for Google pause");
                new ShowErrors(errorsFound);
                return;
            }

            // When unchecked, only the flag is cleared, and AmountToLimitTo keeps its previous
            // value.
            if(LimitResultsToCrawlPerSearchQuery.IsChecked.Value){

                try
                {
                    int AmountOfResultsToCrawlPerQuery = int.Parse(LimitResultsToCrawlPerSearchQueryTextBox.Text);
                    Properties.Settings.Default.AmountToLimitTo = AmountOfResultsToCrawlPerQuery;
                    Properties.Settings.Default.LimitResultsToCrawlPerSearchQuery = true;
                    Properties.Settings.Default.Save();
                }
                catch (Exception ex)
                {
                    errorsFound.Add("Please enter a valid amount to limit search results to");
                    new ShowErrors(errorsFound);
                    return;
                }
            }
            else
            {
                Properties.Settings.Default.LimitResultsToCrawlPerSearchQuery = false;
                Properties.Settings.Default.Save();
            }

            if (SkipMajesticMillionCheckbox.IsChecked.Value)
            {
                Properties.Settings.Default.SearchQueryCrawlSkipIfInMajesticMillion = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.SearchQueryCrawlSkipIfInMajesticMillion = false;
                Properties.Settings.Default.Save();
            }

            if (SkipIfMatchesSkipListCheckbox.IsChecked.Value)
            {
                // This counts characters of the whole text, not domains: a.b (3 characters) is
                // rejected and ab.c (4 characters) passes.
                if(SkipDomainListTextBox.Text.Length <= 3)
                {
                    errorsFound.Add("Please one of more domains to skip");
                    new ShowErrors(errorsFound);
                    return;
                }

                StringCollection collection = new StringCollection();
                // Lines are lowercased and split on the platform newline with empty entries kept,
                // so A.com, a blank line and b.com store a.com, an empty entry and b.com.
                collection.AddRange(SkipDomainListTextBox.Text.ToLower().Split(new string[] { Environment.NewLine }, StringSplitOptions.None));

                // The new collection replaces the stored list entirely rather than merging with
                // it.
                Properties.Settings.Default.SearchQueryCrawlSkipDomainList = collection;
                Properties.Settings.Default.SearchQueryCrawlSkipIfMatchesSkipList = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                // Turning the option off leaves the stored domain list in place, so it reappears
                // the next time the dialog opens.
                Properties.Settings.Default.SearchQueryCrawlSkipIfMatchesSkipList = false;
                Properties.Settings.Default.Save();
            }

            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
