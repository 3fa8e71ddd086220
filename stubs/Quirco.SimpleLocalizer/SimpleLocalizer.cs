// Stand-in for Quirco.SimpleLocalizer: translates texts for the current UI culture; a text with
// no translation is shown as written.
using System.Globalization;
using System.Reflection;

namespace Quirco.SimpleLocalizer
{
    public class SimpleLocalizer
    {
        public static SimpleLocalizer Instance { get; } = new SimpleLocalizer();

        public ILocalizationProvider LocalizationProvider { get; set; } = new DictionaryLocalizationProvider();

        public string GetLocalizedValue(string key, Assembly assembly)
        {
            if (string.IsNullOrEmpty(key))
                return key;
            return LocalizationProvider?.GetValue(key, CultureInfo.CurrentUICulture, assembly) ?? key;
        }
    }
}
