/*
 * Shows a modal dialog where the user enters text that a page URL must contain, and adds that text
 * as a "URL contains" condition. The constructor opens the dialog itself. On confirm, the text is
 * rejected if it is empty or still the placeholder. Otherwise it is stored under the key "URLText"
 * and added to the main window's shared condition list, which the condition window's grid then
 * shows.
 */
using System.Collections.Generic;
using System.Windows;
using MahApps.Metro.Controls;
namespace Website_Finder
{public partial class ConditionConfigURLContains : MetroWindow
{
public MainWindow _mainWindow;
public ManageWhatToSearchFor _ConditionWindow;
public ConditionConfigURLContains(ManageWhatToSearchFor ConditionWindow,MainWindow mainWindow)
{
this._mainWindow = mainWindow;
this._ConditionWindow = ConditionWindow;InitializeComponent ();
this.Owner = Window.GetWindow (mainWindow);
this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
// ShowDialog blocks, so constructing this window returns only after the user closes it.
ShowDialog ();}    private void Button_Click (object sender,RoutedEventArgs e)
{if (TextCheckfor.Text.Length ==0)
{new ShowErrors (new List <string > {"Please enter URL text to check for"});
return ;
}
if (TextCheckfor.Text =="replace this text")
{new ShowErrors (new List <string > {"You have entered the default value"});
return ;
}
List <KeyValuePair<string,string>> ConditionConfig = new List <KeyValuePair<string,string>>();
ConditionConfig.Add (new KeyValuePair <string,string > ("URLText" ,TextCheckfor.Text));
//add to the conditions data grid
int NewHighestID = Helpers.GetHighestIDInDataGrid (this._ConditionWindow.ConditionsToCheckDataGrid.Items) + 1;
// The new ID is one above the grid's highest, so a highest ID of 3 gives this condition ID 4.
_mainWindow.ConditionsToCheckFor.Add (new ConditionToCheckFor {ID =NewHighestID ,ConditionName ="URL contains" ,ConditionConfig =ConditionConfig ,ConditionWhichWay =this._ConditionWindow.whichway.SelectedValue.ToString ()});
this._ConditionWindow.ConditionsToCheckDataGrid.ItemsSource = _mainWindow.ConditionsToCheckFor;
// A plain List raises no change notifications, so the grid shows the added condition only after
// this refresh.
this._ConditionWindow.ConditionsToCheckDataGrid.Items.Refresh();
Close ();
}
private void Button_Click_1 (object sender,RoutedEventArgs e)
{Close ();}
}}
