// Stand-in for the DevExpress WPF ThemeManager (commercial control): the name of the theme a
// control asks for. The stand-in has no themes, so the name is only kept.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty =
            DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetThemeName(DependencyObject obj, string value)
        {
            obj.SetValue(ThemeNameProperty, value);
        }
    }
}
