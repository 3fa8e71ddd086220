/*
 * Code-behind for an activatable user control that only builds its XAML-defined content in the
 * constructor.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue
{
    /// <summary>
    /// Interaction logic for FiscalizationQueueView.xaml
    /// </summary>
    public partial class FiscalizationQueueView : ActivatableUserControl
    {
        public FiscalizationQueueView()
        {
            InitializeComponent();
        }
    }
}
