using System.Collections.Generic;

namespace Torvitro.HMS.Entities.Dictionaries.Interfaces
{
    /// <summary>
    /// Object that carries values of the custom fields placed on it.
    /// </summary>
    public interface IHasCustomFieldValues
    {
        long Id { get; }

        List<CustomFieldValue> CustomFieldValues { get; set; }
    }
}
