/*
 * Code-behind for the property calendar list view. The constructor only loads the XAML markup
 * through InitializeComponent and has no other logic.
 */
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Prism.Navigation.Controls;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Calendar
{
    public partial class PropertyCalendarListView : ActivatableUserControl
    {
        public PropertyCalendarListView()
        {
            InitializeComponent();
        }
    }
}
