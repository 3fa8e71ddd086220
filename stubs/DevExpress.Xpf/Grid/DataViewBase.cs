// Stand-in for the DevExpress WPF grid views (commercial control): the view a GridControl shows
// its rows in. The stand-in edits no cells, so it has no active editor.
using System;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataViewBase : Control
    {
        public event EventHandler<EditorEventArgs> ShownEditor;

        public BaseEdit ActiveEditor { get; protected set; }
    }
}
