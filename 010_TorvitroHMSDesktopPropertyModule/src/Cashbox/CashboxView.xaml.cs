using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.Cashbox
{
    /// <summary>
    /// Section view of the cashbox: the workstation's fiscal printers and the commands of the one
    /// picked.
    /// </summary>
    public partial class CashboxView : ActivatableUserControl
    {
        public CashboxView()
        {
            InitializeComponent();
        }
    }
}
