// Stand-in for Prism 6 (Prism.Wpf): the name/value pairs of a navigation URI's query.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prism.Regions
{
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters(string query)
        {
            foreach (var pair in (query ?? string.Empty).TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var separator = pair.IndexOf('=');
                var key = Uri.UnescapeDataString(separator < 0 ? pair : pair.Substring(0, separator));
                // Prism drops a pair that has no '='; this stub keeps it as a key with an empty
                // string value.
                var value = separator < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(separator + 1));
                _entries.Add(new KeyValuePair<string, object>(key, value));
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
