using System;
using System.Windows;
using MahApps.Metro.Controls;

namespace Website_Finder
{
    /// <summary>
    /// Shows the intro page in place of the main window at start-up; MainWindow navigates it.
    /// </summary>
    public partial class IntroWindow : MetroWindow
    {
        public IntroWindow()
        {
            InitializeComponent();
        }

        private void IntroWindow_Closed(object sender, EventArgs e)
        {
            Application.Current.MainWindow.Show();
        }
    }
}
