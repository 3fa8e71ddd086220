using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;

namespace Torvitro.HMS.Desktop.Infrastructure.CustomFields
{
    /// <summary>
    /// A card whose entity carries custom field values (profiles, bookings, users); printable
    /// forms read them from here.
    /// </summary>
    public interface IHasCustomFieldValueCollection
    {
        NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> CustomFieldValues { get; }
    }
}
