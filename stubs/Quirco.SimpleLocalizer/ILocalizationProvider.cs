// Stand-in for Quirco.SimpleLocalizer: source of translated strings.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Quirco.SimpleLocalizer
{
    public interface ILocalizationProvider
    {
        IEnumerable<CultureInfo> AvailableCultures { get; }

        /// <summary>The translation of <paramref name="key"/>, or null when there is none.</summary>
        string GetValue(string key, CultureInfo culture, Assembly assembly);
    }
}
