// Stand-in for the MahApps.Metro package, which the package registry here does not serve. The
// program's windows derive from MetroWindow and use no member beyond those of Window, so this is a
// plain Window under the same name and XAML namespace.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
