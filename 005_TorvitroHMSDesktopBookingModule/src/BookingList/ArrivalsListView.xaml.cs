/*
 * Code-behind for a MEF-exported user control excluded from coverage; its constructor only loads
 * the XAML markup through InitializeComponent and adds no logic.
 */
using Unity;
using Quirco.Common.Prism.Navigation.Controls;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {

    /// <summary>
    /// Interaction logic for ArrivalsListView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export]
    public partial class ArrivalsListView : ActivatableUserControl {

        public ArrivalsListView() {
            InitializeComponent();
        }
    }
}
