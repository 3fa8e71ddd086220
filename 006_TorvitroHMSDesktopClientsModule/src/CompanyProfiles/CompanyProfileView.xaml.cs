/*
 * Code-behind for the company profile view; its constructor only builds the XAML-declared
 * component tree.
 */
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.WPF;


namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public partial class CompanyProfileView
    {
        public CompanyProfileView()
        {
            InitializeComponent();
        }
    }
}
