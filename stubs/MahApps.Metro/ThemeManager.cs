// Stand-in for ControlzEx (ControlzEx.Theming.ThemeManager): applies no theme.
using System.Windows;

namespace ControlzEx.Theming
{
    public class ThemeManager
    {
        public static ThemeManager Current { get; } = new ThemeManager();

        public void ChangeTheme(FrameworkElement frameworkElement, string themeName)
        {
        }
    }
}
