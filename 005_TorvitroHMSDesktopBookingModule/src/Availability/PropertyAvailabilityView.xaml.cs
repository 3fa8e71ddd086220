/*
 * Code-behind for the property availability view: its constructor only loads the XAML markup, and
 * activation behaviour comes from the ActivatableUserControl base.
 */
using System.Windows;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Prism.Navigation.Controls;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    /// <summary>
    /// Interaction logic for PropertyAvailabilityView.xaml
    /// </summary>
    public partial class PropertyAvailabilityView : ActivatableUserControl
    {
        public PropertyAvailabilityView()
        {
            InitializeComponent();
        }
    }
}
