using System.Windows.Controls;

namespace Website_Finder
{
    /// <summary>
    /// Locks a tab's inputs while its crawl runs and frees them when it ends or is stopped. The
    /// crawls call it from background tasks too, so every change goes through the window's
    /// Dispatcher.
    /// </summary>
    public static class GUIManager
    {
        public static void DisableGUIForWebsiteListCrawl(MainWindow mainWindow)
        {
            SetCrawlRunning(mainWindow, true, mainWindow.WebsiteListStartCrawlButton, mainWindow.WebsiteListStopCrawlButton,
                mainWindow.WebsiteListDomainSeedTextbox, mainWindow.WebsiteListCheckDomainHomepagesNotFullURLsCheckbox);
        }

        public static void EnableGUIForWebsiteListCrawl(MainWindow mainWindow)
        {
            SetCrawlRunning(mainWindow, false, mainWindow.WebsiteListStartCrawlButton, mainWindow.WebsiteListStopCrawlButton,
                mainWindow.WebsiteListDomainSeedTextbox, mainWindow.WebsiteListCheckDomainHomepagesNotFullURLsCheckbox);
        }

        public static void DisableGUIForSearchQueryCrawl(MainWindow mainWindow)
        {
            SetCrawlRunning(mainWindow, true, mainWindow.SearchQueryCrawlStartCrawlButton, mainWindow.SearchQueryCrawlStopCrawlButton,
                mainWindow.SearchQueryCrawlQueryTextbox, mainWindow.SearchQueryCrawlMetaTextBox, mainWindow.SearchQueryCheckDomainHomepagesNotFullURLsCheckbox);
        }

        public static void EnableGUIForSearchQueryCrawl(MainWindow mainWindow)
        {
            SetCrawlRunning(mainWindow, false, mainWindow.SearchQueryCrawlStartCrawlButton, mainWindow.SearchQueryCrawlStopCrawlButton,
                mainWindow.SearchQueryCrawlQueryTextbox, mainWindow.SearchQueryCrawlMetaTextBox, mainWindow.SearchQueryCheckDomainHomepagesNotFullURLsCheckbox);
        }

        public static void DisableGUIForEndlessCrawl(MainWindow mainWindow)
        {
            SetCrawlRunning(mainWindow, true, mainWindow.EndlessCrawlStartCrawlButton, mainWindow.EndlessCrawlStopCrawlButton,
                mainWindow.EndlessCrawlSeedWebsitesTextbox, mainWindow.EndlessCheckDomainHomepagesNotFullURLsCheckbox);
        }

        public static void EnableGUIForEndlessCrawl(MainWindow mainWindow)
        {
            SetCrawlRunning(mainWindow, false, mainWindow.EndlessCrawlStartCrawlButton, mainWindow.EndlessCrawlStopCrawlButton,
                mainWindow.EndlessCrawlSeedWebsitesTextbox, mainWindow.EndlessCheckDomainHomepagesNotFullURLsCheckbox);
        }

        /// <summary>
        /// While a crawl runs only its Stop button is enabled; once it ends only Start and the
        /// inputs are. A starting crawl turns logging back on, which a Stop turns off.
        /// </summary>
        private static void SetCrawlRunning(MainWindow mainWindow, bool running, Button startButton, Button stopButton, params Control[] inputs)
        {
            if (running)
            {
                Logger.LoggerOn = true;
            }

            mainWindow.Dispatcher.Invoke(() =>
            {
                startButton.IsEnabled = !running;
                stopButton.IsEnabled = running;
                foreach (Control input in inputs)
                {
                    input.IsEnabled = !running;
                }
            });
        }
    }
}
