/*
 * WPF user control with no logic of its own; its constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer {
    /// <summary>
    /// Interaction logic for AutoTransferInstructionView.xaml
    /// </summary>
    public partial class AutoTransferInstructionView : UserControl {
        public AutoTransferInstructionView() {
            // Named XAML elements stay unset until this call builds the visual tree.
            InitializeComponent();
        }
    }
}
