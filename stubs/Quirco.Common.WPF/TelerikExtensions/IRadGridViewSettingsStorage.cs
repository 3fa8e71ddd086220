// Stand-in for the Quirco WPF library: where grid column layouts are kept, keyed by grid and
// then by column.
using Quirco.Common.Infrastructure;

namespace Quirco.Common.WPF.TelerikExtensions
{
    public interface IRadGridViewSettingsStorage
    {
        SerializableDictionary<string, SerializableDictionary<string, bool>> ColumnVisibilityStorage { get; set; }

        SerializableDictionary<string, SerializableDictionary<string, double>> ColumnWidthStorage { get; set; }

        SerializableDictionary<string, SerializableDictionary<string, int>> ColumnOrderStorage { get; set; }
    }
}
