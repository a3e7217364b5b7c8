/*
 * Modal dialog that edits the Moz settings. The constructor fills the controls from the stored
 * application settings, then blocks in ShowDialog, so creating the window shows it and returns
 * only after it closes. Saving assigns each value, checks the access ID and secret key by length
 * and reports a failure through ShowErrors while leaving the dialog open.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;

namespace Website_Finder
{
    /// <summary>
    /// Interaction logic for MozSettings.xaml
    /// </summary>
    public partial class MozSettings : MetroWindow
    {
        public MainWindow _mainWindow;
        public MozSettings(MainWindow mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;

            UseMozCheckBox.IsChecked = Properties.Settings.Default.UseMoz;
            MozAccessIDTextBox.Text = Properties.Settings.Default.MozAccessID;
            MozSecretKeyTextbox.Text = Properties.Settings.Default.MozSecretKey;
            MozPauseTextbox.Text = Properties.Settings.Default.mozPause.ToString();

            this.Owner = Window.GetWindow(mainWindow);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowDialog();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errorsFound = new List<string>();

            Properties.Settings.Default.UseMoz = UseMozCheckBox.IsChecked.Value;

            try
            {
                Properties.Settings.Default.mozPause = int.Parse(MozPauseTextbox.Text);
            }
            catch (Exception ex)
            {
                new ShowErrors(new List<string> { "Moz pause must be valid number" });
            }

            try
            {
                // Only lengths of 11 or more pass, so a 10-character ID is rejected; throwing
                // jumps to the catch that reports it.
                if (MozAccessIDTextBox.Text.Length <= 10)
                {
                    throw new Exception();
                }
                Properties.Settings.Default.MozAccessID = MozAccessIDTextBox.Text;
                // This first Save also persists UseMoz and mozPause, which were only assigned in
                // memory above.
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                errorsFound.Add("Please enter a valid Moz access ID");
                new ShowErrors(errorsFound);
                // Returning here leaves the dialog open and skips the secret key check and save
                // below.
                return;
            }

            try
            {
                // The secret key follows the same length rule as the access ID: 11 characters or
                // more.
                if (MozSecretKeyTextbox.Text.Length <= 10)
                {
                    throw new Exception();
                }
                Properties.Settings.Default.MozSecretKey = MozSecretKeyTextbox.Text;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                errorsFound.Add("Please enter a valid Moz secret key");
                new ShowErrors(errorsFound);
                return;
            }

            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
