/*
 * Code-behind for the credit limit details card; it only loads the XAML, and the data comes from
 * the attached view model.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Interaction logic for CreditLimitDetailsView.xaml
    /// </summary>
    public partial class CreditLimitDetailsView : CardUserControl
    {
        public CreditLimitDetailsView()
        {
            InitializeComponent();
        }
    }
}
