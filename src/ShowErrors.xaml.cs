/*
 * A modal error dialog. It puts each error string on its own line, centres itself on the main
 * window when it can, and blocks the code that constructs it until the dialog is closed.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Website_Finder
{
    /// <summary>
    /// Interaction logic for ShowErrors.xaml
    /// </summary>
    public partial class ShowErrors : MetroWindow
    {
        public ShowErrors(List<String> ErrorsToShow)
        {
            InitializeComponent();


            ErrorToShowLabel.Text = string.Join(Environment.NewLine, ErrorsToShow);
            // If setting the owner fails, the exception is swallowed and the dialog still opens,
            // just not centred.
            try
            {
                Owner = Window.GetWindow(Application.Current.MainWindow);
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            catch { }

            // ShowDialog runs inside the constructor, so writing new ShowErrors(...) is enough to
            // show the dialog and wait for it.
            this.ShowDialog();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
