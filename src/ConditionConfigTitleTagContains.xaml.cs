/*
 * Modal dialog that builds a "Title tag contains" condition from entered text. The constructor
 * links the managing window and the main window, then shows the dialog modally. The first button
 * refuses empty text or the placeholder, stores the text under "TitleTag", gives it the next ID
 * and appends it to the main window's list. It then refreshes the grid of conditions. The second
 * button only closes the dialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Website_Finder
{
    public partial class ConditionConfigTitleTagContains : MahApps.Metro.Controls.MetroWindow
    {
        public MainWindow _mainWindow;
        public ManageWhatToSearchFor _ConditionWindow;


        public ConditionConfigTitleTagContains(ManageWhatToSearchFor ConditionWindow, MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            _ConditionWindow = ConditionWindow;
            InitializeComponent();
            this.Owner = System.Windows.Window.GetWindow(mainWindow);
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // Click handlers run while this call blocks the constructor, so both fields are
            // assigned before it.
            this.ShowDialog();  
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.TextCheckfor.Text.Length == 0)
            {
                new ShowErrors(new List<string> { "Please enter title tag text to check for" });
                return;
            }

            // The comparison is exact; placeholder text with extra spaces or different case
            // passes.
            if (this.TextCheckfor.Text == "replace this text")
            {
                new ShowErrors(new List<string> { "You have entered the default value" });
                return;
            }

            List<System.Collections.Generic.KeyValuePair<string, string>> ConditionConfig = new List<System.Collections.Generic.KeyValuePair<string, string>>();
            ConditionConfig.Add(new System.Collections.Generic.KeyValuePair<string, string>("TitleTag", this.TextCheckfor.Text));


            // The new ID is one above the highest that Helpers finds in the grid; for example, 8
            // becomes 9.
            int HighestID = Helpers.GetHighestIDInDataGrid(this._ConditionWindow.ConditionsToCheckDataGrid.Items) + 1;

            this._mainWindow.ConditionsToCheckFor.Add(new ConditionToCheckFor { ID = HighestID, ConditionName = "Title tag contains", ConditionConfig = ConditionConfig, ConditionWhichWay = this._ConditionWindow.whichway.SelectedValue.ToString() });
            // The grid is rebound to the shared list and refreshed so the new title-tag condition
            // appears.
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
