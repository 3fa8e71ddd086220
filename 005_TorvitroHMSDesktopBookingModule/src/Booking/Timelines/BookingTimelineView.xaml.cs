/*
 * Code-behind for a WPF user control that only loads its XAML-declared layout on construction.
 */
using DevExpress.Xpf.Grid;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Timelines
{
    [ExcludeFromCodeCoverage]
    public partial class BookingTimelineView : UserControl
    {
        public BookingTimelineView()
        {
            // Without this call, the control renders empty.
            InitializeComponent();
        }
    }
}
