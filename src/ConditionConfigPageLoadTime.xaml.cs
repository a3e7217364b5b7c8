/*
 * Modal dialog that creates a "Page load time is over X seconds" condition from a number typed in
 * a text box. The constructor centres the dialog on the main window and blocks in ShowDialog. The
 * first button requires non-empty text that parses as a double, stores the original text under
 * "LoadTime", and appends the condition with the next ID. It then refreshes the managing grid. The
 * second button only closes the dialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Website_Finder
{
    public partial class ConditionConfigPageLoadTime : MahApps.Metro.Controls.MetroWindow
    {
        public MainWindow _mainWindow;
        public ManageWhatToSearchFor _ConditionWindow;


        public ConditionConfigPageLoadTime(ManageWhatToSearchFor ConditionWindow, MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            _ConditionWindow = ConditionWindow;
            InitializeComponent();
            this.Owner = System.Windows.Window.GetWindow(mainWindow);
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // The fields are set before this call because the constructor waits here until the
            // dialog closes.
            this.ShowDialog();  
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.PageLoadtime.Text.Length == 0)
            {
                new ShowErrors(new List<string> { "Please enter number of seconds" });
                return;
            }

            try
            {
                // The parse only validates the input, and its result is discarded. double.Parse
                // uses the current culture and tolerates surrounding spaces, so " 3 " passes.
                // "4.2" passes where the dot is the decimal separator, while "abc" throws and is
                // reported.
                double.Parse(this.PageLoadtime.Text);    
            } catch
            {
                new ShowErrors(new List<string> { "Please enter number of seconds, e.g 4.2 or 3" });
                return;
            }
            
            

            List<System.Collections.Generic.KeyValuePair<string, string>> ConditionConfig = new List<System.Collections.Generic.KeyValuePair<string, string>>();
            // The raw text is saved, not the parsed number, so any spaces or formatting the user
            // typed are kept.
            ConditionConfig.Add(new System.Collections.Generic.KeyValuePair<string, string>("LoadTime", this.PageLoadtime.Text));

            // The ID comes from the grid's highest plus one; for example, 6 gives 7.
            int HighestID = Helpers.GetHighestIDInDataGrid(this._ConditionWindow.ConditionsToCheckDataGrid.Items) + 1;

            this._mainWindow.ConditionsToCheckFor.Add(new ConditionToCheckFor { ID = HighestID, ConditionName = "Page load time is over X seconds", ConditionConfig = ConditionConfig, ConditionWhichWay = this._ConditionWindow.whichway.SelectedValue.ToString() });
            // The grid is rebound and refreshed to show the condition appended to the main
            // window's list.
            this._ConditionWindow.ConditionsToCheckDataGrid.ItemsSource = this._mainWindow.ConditionsToCheckFor;
            this._ConditionWindow.ConditionsToCheckDataGrid.Items.Refresh();
            this.Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
