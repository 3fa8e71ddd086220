/*
 * Code-behind for a card-style view whose constructor only loads its XAML layout; excluded from
 * coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    [ExcludeFromCodeCoverage]
    public partial class CurrencyDetailsView : CardUserControl
    {
        public CurrencyDetailsView()
        {
            InitializeComponent();
        }
    }
}
