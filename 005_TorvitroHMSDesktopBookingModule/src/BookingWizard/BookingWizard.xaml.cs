/*
 * Code-behind of the booking wizard card; it only loads the layout defined in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.BookingWizard
{
    [ExcludeFromCodeCoverage]
    public partial class BookingWizard : CardUserControl
    {
        public BookingWizard()
        {
            InitializeComponent();
        }
    }
}
