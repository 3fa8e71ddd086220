/*
 * Persists per-user desktop settings through the .NET ApplicationSettingsBase store, reading and
 * writing each value by the key passed to the indexer. Besides an upgrade flag, it keeps three
 * nested dictionaries for grid column layout (visibility, width and order), which it exposes as an
 * IRadGridViewSettingsStorage.
 */
using System.Configuration;
using JetBrains.Annotations;
using Quirco.Common.Infrastructure;
using Quirco.Common.WPF.TelerikExtensions;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    public sealed class TorvitroApplicationSettings : ApplicationSettingsBase, IRadGridViewSettingsStorage
    {


        /// <summary>
        /// Показывает, была ли миграция настроек с предыдущей версии.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("true")]
        public bool UpgradeRequired
        {
            // The indexer key must match the property name exactly. DefaultSettingValue makes this
            // true until code stores false.
            get { return (bool) this["UpgradeRequired"]; }
            set { this["UpgradeRequired"] = value; }
        }

        [UserScopedSetting]
        public SerializableDictionary<string, SerializableDictionary<string, bool>> ColumnVisibilityStorage
        {
            // The as cast returns null whenever the stored value is absent or of another type. No
            // default is declared here, so callers must cope with null, as with the width and
            // order storages below.
            get { return this["ColumnVisibilityStorage"] as SerializableDictionary<string, SerializableDictionary<string, bool>>; }
            set { this["ColumnVisibilityStorage"] = value; }
        }

        [UserScopedSetting]
        public SerializableDictionary<string, SerializableDictionary<string, double>> ColumnWidthStorage
        {
            get { return this["ColumnWidthStorage"] as SerializableDictionary<string, SerializableDictionary<string, double>>; }
            set { this["ColumnWidthStorage"] = value; }
        }

        [UserScopedSetting]
        public SerializableDictionary<string, SerializableDictionary<string, int>> ColumnOrderStorage
        {
            get { return this["ColumnOrderStorage"] as SerializableDictionary<string, SerializableDictionary<string, int>>; }
            set { this["ColumnOrderStorage"] = value; }
        }
    }
}
