using Quirco.Common.Prism.Navigation.Controls;
using DevExpress.Data;

namespace Torvitro.HMS.Desktop.PropertyModule.ServiceControl
{
    /// <summary>
    /// Totals for a grid group, using the same completeness rule as the item rows.
    /// </summary>
    public class ReleaseSummary
    {
        public decimal ReleasedCount { get; set; }

        public decimal Count { get; set; }

        public bool IsCompleted
        {
            // An empty group, 0 of 0, counts as completed.
            get { return ReleasedCount >= Count; }
        }
    }

    public partial class ServiceControlListView : ActivatableUserControl
    {
        private ReleaseSummary _summary;

        public ServiceControlListView()
        {
            InitializeComponent();
        }
    }
}
