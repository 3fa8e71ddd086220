/*
 * Empty subclasses of DictionaryListView, each marked to drop out of code coverage. None declares
 * a constructor, so each gets the default one, which chains to DictionaryListView's parameterless
 * constructor and its InitializeComponent call. Every one therefore shows the same list layout,
 * and its type name is all that tells it apart.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    // The list views of the dictionaries: each is the plain dictionary list, registered and
    // navigated to under its own name.

    [ExcludeFromCodeCoverage]
    public class AccessAreaListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class CleaningRefusalTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class CleaningTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class CountryListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class CreditLimitListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class CurrencyExchangeRateListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class CurrencyListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class CustomFieldListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class DiscountListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class EntryGoalListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class EventTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class GeoCodeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class GuaranteeKindListView : DictionaryListView
    {
    }

    /// <summary>
    /// Invoice types, load segments, properties, rooms, service item prices and transaction codes
    /// also have a details card in DictionaryDetailsViews; the other lists in this file have none
    /// there.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InvoiceTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class LoadSegmentListView : DictionaryListView
    {
    }

    /// <summary>
    /// This class adds nothing of its own for the parent/child location rows built by
    /// LocationListViewModelEx; it is the same list type as the rest.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class LocationListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class PointOfSalesListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class PrintableFormListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class PropertyListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class RepairTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class ReportListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class RoomListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class RoomTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class ServiceGroupListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class ServiceItemListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class ServiceItemPriceListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class StandardFolioPocketListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class TagGroupListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class TaskTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class TransactionCodeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class TransactionTypeListView : DictionaryListView
    {
    }

    [ExcludeFromCodeCoverage]
    public class VisaTypeListView : DictionaryListView
    {
    }

    /// <summary>
    /// A further dictionary gets its list view the same way: one more empty subclass here, with a
    /// name not yet used, since two classes of one name in this namespace will not compile.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class WaitListListView : DictionaryListView
    {
    }
}
