/*
 * Modal dialog that turns an entered HTML snippet into a "Contains HTML" condition on the main
 * window's shared condition list. The constructor wires up both windows and blocks in ShowDialog.
 * The first button validates the text, numbers the new entry, appends it and refreshes the
 * managing window's grid. The second button only closes the dialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Website_Finder
{
    public partial class ConditionConfigContainsHTML : MahApps.Metro.Controls.MetroWindow
    {
        public MainWindow _mainWindow;
        public ManageWhatToSearchFor _ConditionWindow;


        public ConditionConfigContainsHTML(ManageWhatToSearchFor ConditionWindow, MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            _ConditionWindow = ConditionWindow;
            InitializeComponent();
            this.Owner = System.Windows.Window.GetWindow(mainWindow);
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // ShowDialog blocks until the dialog closes, so both fields must already be set here
            // for the click handlers to use them.
            this.ShowDialog();  
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.HTMLToCheckfor.Text.Length == 0)
            {
                new ShowErrors(new List<string> { "Please enter the HTML to check for" });
                return;
            }

            // The match is exact and case-sensitive against the escaped sample text, so any edit
            // to it, even one character, passes.
            if (this.HTMLToCheckfor.Text == "&lt;a href='test.php'&gt;test&lt;/a&gt;")
            {
                new ShowErrors(new List<string> { "You have entered the default HTML" });
                return;
            }

            List<System.Collections.Generic.KeyValuePair<string, string>> ConditionConfig = new List<System.Collections.Generic.KeyValuePair<string, string>>();
            ConditionConfig.Add(new System.Collections.Generic.KeyValuePair<string, string>("HTML", this.HTMLToCheckfor.Text));


            // The new ID is one above what Helpers.GetHighestIDInDataGrid returns for the grid's
            // rows; for example, 3 gives 4.
            int HighestID = Helpers.GetHighestIDInDataGrid(this._ConditionWindow.ConditionsToCheckDataGrid.Items) + 1;


            this._mainWindow.ConditionsToCheckFor.Add(new ConditionToCheckFor { ID = HighestID, ConditionName = "Contains HTML", ConditionConfig = ConditionConfig, ConditionWhichWay = this._ConditionWindow.whichway.SelectedValue.ToString() });
            // Rebinding the grid to the main window's list and refreshing it makes the entry added
            // above appear.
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
