using System.ComponentModel;
using System.Windows;
using MahApps.Metro.Controls;

namespace Website_Finder
{
    /// <summary>
    /// Lists the conditions a website is checked for, and adds and removes them. The condition
    /// windows it opens add to the main window's list and refresh this window's grid.
    /// </summary>
    public partial class ManageWhatToSearchFor : MetroWindow
    {
        public MainWindow _mainWindow;

        /// <summary>
        /// Shows itself modally from the constructor; on closing the list and the settings are
        /// saved.
        /// </summary>
        public ManageWhatToSearchFor(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            InitializeComponent();
            ConditionsToCheckDataGrid.ItemsSource = _mainWindow.ConditionsToCheckFor;
            AllConditionsMustBeMetRadioButton.IsChecked = Properties.Settings.Default.AllConditionsMustBeMet;
            OneConditionMustBeMetRadioButton.IsChecked = Properties.Settings.Default.OneConditionMustBeMet;
            this.Owner = Window.GetWindow(mainWindow);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowDialog();
        }

        private void AddConditionButton_Click(object sender, RoutedEventArgs e)
        {
            string ConditionName = ConditionChoice.SelectedValue.ToString();

            switch (ConditionName)
            {
                case "Contains HTML":
                    new ConditionConfigContainsHTML(this, _mainWindow);
                    break;
                case "Returns specific HTTP code":
                    new ConditionConfigSpecificHTTPCode(this, _mainWindow);
                    break;
                case "Returns HTTP code type":
                    new ConditionConfigHTTPCodeType(this, _mainWindow);
                    break;
                case "Meta data contains":
                    new ConditionConfigMetaDataContains(this, _mainWindow);
                    break;
                case "Title tag contains":
                    new ConditionConfigTitleTagContains(this, _mainWindow);
                    break;
                case "Domain contains":
                    new ConditionConfigDomainContains(this, _mainWindow);
                    break;
                case "URL contains":
                    new ConditionConfigURLContains(this, _mainWindow);
                    break;
                case "Outbound link to domain":
                    new ConditionConfigOutboundLink(this, _mainWindow);
                    break;
                case "Page load time is over X seconds":
                    new ConditionConfigPageLoadTime(this, _mainWindow);
                    break;
                case "HTTP header contains":
                    new ConditionConfigHTTPHeaderContains(this, _mainWindow);
                    break;
                default:
                    // The conditions without settings are added at once, the way the condition
                    // windows add theirs.
                    int HighestID = Helpers.GetHighestIDInDataGrid(ConditionsToCheckDataGrid.Items) + 1;
                    _mainWindow.ConditionsToCheckFor.Add(new ConditionToCheckFor { ID = HighestID, ConditionName = ConditionName, ConditionWhichWay = whichway.SelectedValue.ToString() });
                    ConditionsToCheckDataGrid.ItemsSource = _mainWindow.ConditionsToCheckFor;
                    ConditionsToCheckDataGrid.Items.Refresh();
                    break;
            }
        }

        private void RemoveConditionButton_Click(object sender, RoutedEventArgs e)
        {
            ConditionToCheckFor SelectedCondition = ConditionsToCheckDataGrid.SelectedItem as ConditionToCheckFor;
            if (SelectedCondition == null)
            {
                return;
            }
            _mainWindow.ConditionsToCheckFor.Remove(SelectedCondition);
            ConditionsToCheckDataGrid.Items.Refresh();
        }

        private void ManageWhatToSearchFor_Closing(object sender, CancelEventArgs e)
        {
            Properties.Settings.Default.AllConditionsMustBeMet = AllConditionsMustBeMetRadioButton.IsChecked.Value;
            Properties.Settings.Default.OneConditionMustBeMet = !AllConditionsMustBeMetRadioButton.IsChecked.Value;
            DataFileManager.SaveWhatToLookFor();
            Properties.Settings.Default.Save();
        }
    }
}
