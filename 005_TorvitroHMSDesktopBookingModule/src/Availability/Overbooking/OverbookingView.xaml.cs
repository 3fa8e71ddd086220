/*
 * Code-behind for the overbooking card view, which only loads its XAML-defined layout when
 * constructed.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Overbooking
{
    /// <summary>
    /// Interaction logic for OverbookingView.xaml
    /// </summary>
    public partial class OverbookingView : CardUserControl
    {
        public OverbookingView()
        {
            InitializeComponent();
        }

    }
}
