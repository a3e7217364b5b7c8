/*
 * Shows a modal dialog whose one checkbox mirrors the EndlessCrawlSkipIfInMajesticMillion user
 * setting. The checkbox is filled from the setting before the dialog shows. Save writes the
 * checkbox back and persists the setting; Cancel closes without saving.
 */
using System.Windows;
using MahApps.Metro.Controls;
namespace Website_Finder
{public partial class EndlessCrawlSettings : MetroWindow
{
public MainWindow _mainWindow;
public EndlessCrawlSettings(MainWindow mainWindow)
{InitializeComponent ();
this._mainWindow = mainWindow;
SkipMajesticMillionCheckbox.IsChecked = Properties.Settings.Default.EndlessCrawlSkipIfInMajesticMillion;
this.Owner = Window.GetWindow (mainWindow);
this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
// Blocks until the dialog closes, so the constructor returns only afterwards.
ShowDialog ();
}
private void SaveButton_Click (object sender,RoutedEventArgs e)
{if (SkipMajesticMillionCheckbox.IsChecked.Value)
{Properties.Settings.Default.EndlessCrawlSkipIfInMajesticMillion = true ;
Properties.Settings.Default.Save ();
}
else
{Properties.Settings.Default.EndlessCrawlSkipIfInMajesticMillion = false ;
Properties.Settings.Default.Save ();
}
Close ();}    private void CancelButton_Click (object sender,RoutedEventArgs e) 
{Close ();}
}}
