/*
 * Code-behind for the business unit details card, which only loads its XAML layout; binding and
 * behaviour come from the view model passed when the card opens.
 */
using Quirco.Common.Prism.Navigation.Controls;
using System.Windows;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Interaction logic for BusinessUnitDetailsView.xaml
    /// </summary>
    public partial class BusinessUnitDetailsView : CardUserControl
    {

        public BusinessUnitDetailsView()
        {
            InitializeComponent();
        }
    }
}
