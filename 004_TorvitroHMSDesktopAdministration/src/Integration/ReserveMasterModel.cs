/*
 * Reads and writes the ReserveMaster integration settings in a caller-supplied list of key/value
 * rows. Each key is the prefix plus the property name, for example
 * "ResMaster.Settings.GuaranteeKindId". Getters parse the stored text and fall back to false or
 * null when a row is missing or unreadable. Setters go through Set, which updates the first
 * matching row or appends a new row to the same list.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Integration.ReserveMaster.Shared
{
    /// <summary>
    /// Typed view of the ReserveMaster settings, kept as key/value rows under the
    /// "ResMaster.Settings." prefix; a setting without a row gets one on first write.
    /// </summary>
    public class ReserveMasterModel
    {
        private const string Prefix = "ResMaster.Settings.";
        private readonly List<KeyValueStorage> _storage;

        public ReserveMasterModel(List<KeyValueStorage> storage)
        {
            // The list is kept by reference, not copied, so rows added by Set appear in the
            // caller's list.
            _storage = storage;
        }

        public bool IsEnabled
        {
            get { return bool.TryParse(Get(nameof(IsEnabled)), out var value) && value; }
            set { Set(nameof(IsEnabled), value.ToString()); }
        }

        public long? GuaranteeKindId
        {
            get { return GetId(nameof(GuaranteeKindId)); }
            set { Set(nameof(GuaranteeKindId), value?.ToString(CultureInfo.InvariantCulture)); }
        }

        public long? TransactionCodeId
        {
            get { return GetId(nameof(TransactionCodeId)); }
            set { Set(nameof(TransactionCodeId), value?.ToString(CultureInfo.InvariantCulture)); }
        }

        public string CompanyProfileGenericNo
        {
            get { return Get(nameof(CompanyProfileGenericNo)); }
            set { Set(nameof(CompanyProfileGenericNo), value); }
        }

        private long? GetId(string name)
        {
            // Parsed with the invariant culture: stored "42" reads as 42, while a missing row, a
            // null value or non-numeric text reads as null.
            return long.TryParse(Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : (long?) null;
        }

        private string Get(string name)
        {
            return _storage.FirstOrDefault(kv => kv.Key == Prefix + name)?.Value;
        }

        private void Set(string name, string value)
        {
            var row = _storage.FirstOrDefault(kv => kv.Key == Prefix + name);
            if (row == null)
                _storage.Add(row = new KeyValueStorage { Key = Prefix + name });
            row.Value = value;
        }
    }
}
