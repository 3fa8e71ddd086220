// Stand-in for the DevExpress WPF grid's RowFilterEventArgs (commercial control): a handler that
// sets Handled decides with Visible whether the row at ListSourceRowIndex is shown.
using System;

namespace DevExpress.Xpf.Grid
{
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRowIndex)
        {
            ListSourceRowIndex = listSourceRowIndex;
            Visible = true;
        }

        public int ListSourceRowIndex { get; }

        public bool Visible { get; set; }

        public bool Handled { get; set; }
    }
}
