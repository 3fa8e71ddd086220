/*
 * Code-behind for the night audit card; the constructor only loads its XAML-defined content.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule
{
    public partial class NightAuditView : CardUserControl
    {
        public NightAuditView()
        {
            InitializeComponent();
        }
    }
}
