/*
 * Empty CardUserControl subclasses. None adds a member, so all share the card behaviour of the
 * base and differ only in type name. ExcludeFromCodeCoverage keeps them out of coverage figures.
 */
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    // The details cards of the dictionaries that show the selected entry in the card itself,
    // registered and navigated to under their own names.

    [ExcludeFromCodeCoverage]
    public class InvoiceTypeDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class LoadSegmentDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class PackageDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class PropertyDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class RoomDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class ServiceItemPriceDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class TaxDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class TransactionCodeDetailsView : CardUserControl
    {
    }

    [ExcludeFromCodeCoverage]
    public class WorkstationDetailsView : CardUserControl
    {
    }

    /// <summary>
    /// To add a details card for another dictionary, declare one more empty subclass in the same
    /// form; the type name is the only thing that sets it apart.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ExternalDeviceInterfaceDetailsView : CardUserControl
    {
    }
}
