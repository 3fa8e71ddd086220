/*
 * Code-behind for a MEF-exported activatable user control, whose constructor only loads the layout
 * defined in XAML.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList
{
    [Export]

    [ExcludeFromCodeCoverage]
    public partial class SearchListView : ActivatableUserControl
    {
        public SearchListView()
        {
            InitializeComponent();
        }
    }
}
