// Stand-in for the Quirco WPF library: the available themes and the one applied.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Quirco.Common.Theming
{
    public class ThemeManager
    {
        private readonly List<Theme> _themes = new List<Theme> { new Theme("Default", null) };
        private ResourceDictionary _applied;

        public static ThemeManager Instance { get; } = new ThemeManager();

        public IEnumerable<Theme> AvailableThemes => _themes;

        public Theme CurrentTheme { get; private set; }

        /// <summary>
        /// Replaces the resources of the previous theme with those of the given one.
        /// </summary>
        public void ApplyTheme(Theme theme)
        {
            var resources = Application.Current?.Resources;
            if (resources != null)
            {
                if (_applied != null)
                    resources.MergedDictionaries.Remove(_applied);
                _applied = theme.Source != null ? new ResourceDictionary { Source = theme.Source } : null;
                if (_applied != null)
                    resources.MergedDictionaries.Add(_applied);
            }
            CurrentTheme = theme;
        }

        public Theme FindTheme(string name)
        {
            return _themes.FirstOrDefault(t => t.Name == name);
        }
    }
}
