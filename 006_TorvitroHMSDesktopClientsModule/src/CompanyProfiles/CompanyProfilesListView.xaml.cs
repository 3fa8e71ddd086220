/*
 * Code-behind for the company profiles list view; its constructor only builds the XAML-declared
 * layout.
 */
using Quirco.Common.Mvvm.Confirmations;


namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public partial class CompanyProfilesListView
    {
        public CompanyProfilesListView()
        {
            InitializeComponent();
        }
    }
}
