/*
 * Code-behind for a MEF-exported user control, excluded from coverage; the constructor just loads
 * the XAML through InitializeComponent and holds no logic.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {

    /// <summary>
    /// Interaction logic for DeparturesListView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export]
    public partial class DeparturesListView : ActivatableUserControl {
        public DeparturesListView() {
            InitializeComponent();
        }
    }
}
