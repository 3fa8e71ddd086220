/*
 * Code-behind for a WPF user control whose only logic is loading its XAML layout.
 */
namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{    
    using System.Windows.Controls;
    
    public partial class SetOnHoldDialog : UserControl
    {
        public SetOnHoldDialog()
        {
            // Builds the elements declared in the paired XAML; without it the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
