// Stand-in for MahApps.Metro (MahApps.Metro.Controls.MetroWindow): a plain WPF window without the Metro look.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
