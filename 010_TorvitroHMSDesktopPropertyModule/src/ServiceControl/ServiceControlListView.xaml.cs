/*
 * Code-behind for the service-control list, supplying a custom group summary for its grid. The
 * grid raises the summary handler once to start, once per row, and once to finish. The _summary
 * field carries the running totals between those calls, so Start must come before any Calculate.
 */
using Quirco.Common.Prism.Navigation.Controls;
using DevExpress.Data;

namespace Torvitro.HMS.Desktop.PropertyModule.ServiceControl
{
    public class ReleaseSummary
    {
        public decimal ReleasedCount { get; set; }

        public decimal Count { get; set; }

        public bool IsCompleted
        {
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

        /// <summary>
        /// A group's summary is the ReleaseSummary of its rows: the released and due counts added
        /// up.
        /// </summary>
        private void DgResults_OnCustomSummary(object sender, CustomSummaryEventArgs e)
        {
            switch (e.SummaryProcess)
            {
                case CustomSummaryProcess.Start:
                    // A fresh instance per group keeps one group's totals from leaking into the
                    // next.
                    _summary = new ReleaseSummary();
                    break;
                case CustomSummaryProcess.Calculate:
                    // Assumes every row is a ServiceControlItemViewModel.
                    var item = (ServiceControlItemViewModel)e.Row;
                    _summary.ReleasedCount += item.ReleasedCount;
                    _summary.Count += item.Count;
                    break;
                case CustomSummaryProcess.Finalize:
                    // Rows of 2 of 3 and 1 of 1 give 3 of 4, so IsCompleted is false.
                    e.TotalValue = _summary;
                    break;
            }
        }
    }
}
