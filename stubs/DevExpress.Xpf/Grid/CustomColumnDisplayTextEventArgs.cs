// Stand-in for the DevExpress WPF grid's CustomColumnDisplayTextEventArgs (commercial control):
// lets a handler replace the text a cell shows.
using System;

namespace DevExpress.Xpf.Grid
{
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public GridColumn Column { get; }

        public object Row { get; }

        public string DisplayText { get; set; }
    }
}
