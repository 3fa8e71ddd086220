/*
 * WPF code-behind for a card-style booking view whose layout is defined in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Booking
{
    [ExcludeFromCodeCoverage]
    public partial class BookingView : CardUserControl
    {
        public BookingView()
        {
            // Loads the XAML markup, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
