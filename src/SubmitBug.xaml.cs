using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Net.Http;
using System.Net.Mime;

using MahApps.Metro.Controls;

namespace Website_Finder
{
    /// <summary>
    /// Interaction logic for SubmitBug.xaml
    /// </summary>
    public partial class SubmitBug : MetroWindow
    {
        public MainWindow _mainWindow = null;


        /// <summary>
        /// The dialog is shown modally.
        /// </summary>
        public SubmitBug(MainWindow mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;
            this.Owner = Window.GetWindow(mainWindow);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowDialog();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Posts the three text boxes as a URL-encoded form, with a fixed Application field.
        /// Reading .Result blocks the UI thread until the reply arrives. The thank-you message
        /// appears only when the server accepts the report; otherwise an error is shown and the
        /// window stays open.
        /// </summary>
        private void SubmitBugClick(object sender, RoutedEventArgs e)
        {
            using (var httpClient = new HttpClient())
            {
                var formContent = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("ExpectedOutcome", ExpectedOutcome.Text),
                    new KeyValuePair<string, string>("Application", "website-finder"),
                    new KeyValuePair<string, string>("DataEntered", DataEntered.Text),
                    new KeyValuePair<string, string>("ActualOutcome", ActualOutcome.Text),

                });

                try
                {
                    var response = httpClient.PostAsync(Properties.Settings.Default.SubmitBugURL, formContent).Result;
                    response.EnsureSuccessStatusCode();
                }
                catch (System.Exception)
                {
                    new ShowErrors(new List<string> { "Sorry, the report could not be sent" });
                    return;
                }
            }

            MessageBox.Show("Thanks, I'll take a look!", "Report sent");
            this.Close();
        }
    }
}
