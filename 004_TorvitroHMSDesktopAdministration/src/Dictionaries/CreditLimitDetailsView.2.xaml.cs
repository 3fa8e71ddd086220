/*
 * Code-behind for the credit limit details view: its constructor only calls InitializeComponent to
 * build the controls declared in XAML, and it is excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Interaction logic for CreditLimitDetailsView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class CreditLimitDetailsView 
    {
        public CreditLimitDetailsView()
        {
            InitializeComponent();
        }
    }
}
