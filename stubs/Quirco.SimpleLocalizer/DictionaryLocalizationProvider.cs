// Stand-in for Quirco.SimpleLocalizer: translations kept in memory per culture. The texts in
// the code are the invariant ("source") language, so the invariant culture is always available.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Quirco.SimpleLocalizer
{
    public class DictionaryLocalizationProvider : ILocalizationProvider
    {
        private readonly Dictionary<string, Dictionary<string, string>> _translations =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                lock (_translations)
                    return new[] { CultureInfo.InvariantCulture }.Concat(_translations.Keys.Select(CultureInfo.GetCultureInfo)).ToList();
            }
        }

        /// <summary>Looks in the culture, then in its parent cultures.</summary>
        public string GetValue(string key, CultureInfo culture, Assembly assembly)
        {
            lock (_translations)
            {
                for (var c = culture; c != null && !string.IsNullOrEmpty(c.Name); c = c.Parent)
                {
                    Dictionary<string, string> texts;
                    string value;
                    if (_translations.TryGetValue(c.Name, out texts) && texts.TryGetValue(key, out value))
                        return value;
                }
            }
            return null;
        }
    }
}
