/*
 * Code-behind of the group booking card; it only loads the layout defined in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
    [ExcludeFromCodeCoverage]
    public partial class GroupBookingView : CardUserControl
    {
        public GroupBookingView()
        {
            InitializeComponent();
        }
    }
}
