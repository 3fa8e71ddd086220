/*
 * Reads and writes the call-charging integration settings as key/value rows in a caller-supplied
 * list, keyed by "Tarificator.Settings." plus the property name. Missing or unparseable values
 * read as false or null. Writing updates the first row with that key or appends one, even when the
 * written value is null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Integration.Tarificator.Shared
{
    /// <summary>
    /// Typed view of the call-charging (rater) settings, kept as key/value rows under the
    /// "Tarificator.Settings." prefix; a setting without a row gets one on first write.
    /// </summary>
    public class TarificatorModel
    {
        private const string Prefix = "Tarificator.Settings.";
        private readonly List<KeyValueStorage> _storage;

        public TarificatorModel(List<KeyValueStorage> storage)
        {
            _storage = storage;
        }

        public bool IsEnabled
        {
            get { return bool.TryParse(Get(nameof(IsEnabled)), out var value) && value; }
            // bool.ToString writes "True" or "False", which bool.TryParse reads back regardless of
            // case.
            set { Set(nameof(IsEnabled), value.ToString()); }
        }

        public string FolioGenericNo
        {
            get { return Get(nameof(FolioGenericNo)); }
            set { Set(nameof(FolioGenericNo), value); }
        }

        public long? TransactionCodeId
        {
            get { return long.TryParse(Get(nameof(TransactionCodeId)), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : (long?) null; }
            set { Set(nameof(TransactionCodeId), value?.ToString(CultureInfo.InvariantCulture)); }
        }

        private string Get(string name)
        {
            return _storage.FirstOrDefault(kv => kv.Key == Prefix + name)?.Value;
        }

        private void Set(string name, string value)
        {
            // Keys match exactly and case-sensitively; with duplicate keys, only the first row is
            // read and written.
            var row = _storage.FirstOrDefault(kv => kv.Key == Prefix + name);
            if (row == null)
                _storage.Add(row = new KeyValueStorage { Key = Prefix + name });
            row.Value = value;
        }
    }
}
