/*
 * Code-behind for the custom field details card. Its constructor only loads the XAML-defined
 * layout, and the class is excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    [ExcludeFromCodeCoverage]
    public partial class CustomFieldDetailsView : CardUserControl

    {
        public CustomFieldDetailsView()
        {
            InitializeComponent();
        }
    }
}
