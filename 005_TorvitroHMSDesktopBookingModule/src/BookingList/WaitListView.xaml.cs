/*
 * Code-behind for a MEF-exported user control excluded from coverage; its constructor only loads
 * the XAML through InitializeComponent, nothing more.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    /// <summary>
    /// Interaction logic for WaitListView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export]
    public partial class WaitListView : ActivatableUserControl {
        public WaitListView() {
            InitializeComponent();
        }
    }
}
