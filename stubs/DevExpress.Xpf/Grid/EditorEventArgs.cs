// Stand-in for the DevExpress WPF grid's EditorEventArgs (commercial control): a cell editor was shown.
using System;

namespace DevExpress.Xpf.Grid
{
    public class EditorEventArgs : EventArgs
    {
    }
}
