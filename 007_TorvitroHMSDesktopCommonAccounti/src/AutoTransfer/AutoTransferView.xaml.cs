namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AutoTransferView.xaml
    /// </summary>
    public partial class AutoTransferView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoTransferView" /> class.
        /// </summary>
        public AutoTransferView()
        {
            // Loads the XAML and assigns dgMain, so nothing may touch the grid before this call
            // returns.
            this.InitializeComponent();
        }
    }
}
