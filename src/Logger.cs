using System;
using System.Windows;

namespace Website_Finder
{
    /// <summary>
    /// Shows the latest activity of a crawl in its tab's current-activity label. It is called from
    /// crawl threads, so the label is written through the application's Dispatcher, without waiting
    /// for it.
    /// </summary>
    public static class Logger
    {
        public static bool LoggerOn = true;

        /// <summary>
        /// functionName is the crawl type: "WebsiteListCrawl", "SearchQueryCrawl" or "EndlessCrawl".
        /// </summary>
        public static void AddToActivityLog(string message, string functionName)
        {
            if (!LoggerOn)
            {
                return;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
                string text = "Current activity: " + message;

                switch (functionName)
                {
                    case "WebsiteListCrawl":
                        mainWindow.WebsiteListCurrentActivityLabel.Content = text;
                        break;
                    case "SearchQueryCrawl":
                        mainWindow.SearchQueryCrawlCurrentActivityLabel.Content = text;
                        break;
                    case "EndlessCrawl":
                        mainWindow.EndlessCrawlCrawlCurrentActivity.Content = text;
                        break;
                }
            }));
        }
    }
}
