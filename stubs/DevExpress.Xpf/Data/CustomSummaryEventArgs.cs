// Stand-in for the DevExpress CustomSummaryEventArgs (commercial control): one step of a custom
// summary over a grid's rows.
using System;

namespace DevExpress.Data
{
    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryProcess SummaryProcess { get; set; }

        public object Row { get; set; }

        public object TotalValue { get; set; }
    }
}
