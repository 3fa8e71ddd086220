/*
 * Lists the value kinds of a custom field. GetValueBasedOnFieldType maps each kind to the stored
 * member it reads. Numbering is implicit from 0, so order matters.
 */
namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Kind of value a custom field holds.
    /// </summary>
    public enum CustomFieldType
    {
        Text,
        String,
        Number,
        Decimal,
        Int,
        Date,
        DateTime,
        Logical,
        Bool,
        List,
        Code,
        Hyperlink,
        Period,
        DateBased,
        SingleSelectText,
        MultiSelectText,
        MultiSelectWithPrices,
        Reference,
        ExternalValue
    }
}
