/*
 * Code-behind of the shared booking wizard card; it only loads the layout defined in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.BookingWizard.Shared
{
    [ExcludeFromCodeCoverage]
    public partial class SharedBookingWizard : CardUserControl
    {
        public SharedBookingWizard()
        {
            InitializeComponent();
        }
    }
}
