// Stand-in for the Quirco WPF library: a visual theme, a resource dictionary merged into the
// application resources.
using System;

namespace Quirco.Common.Theming
{
    public class Theme
    {
        public Theme(string name, Uri source)
        {
            Name = name;
            Source = source;
        }

        public string Name { get; }

        /// <summary>
        /// Resource dictionary of the theme; null for the built-in look.
        /// </summary>
        public Uri Source { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
