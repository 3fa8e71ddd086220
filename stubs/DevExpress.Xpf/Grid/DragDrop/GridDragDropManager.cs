// Stand-in for the DevExpress WPF GridDragDropManager (commercial control): the behavior that
// raises drag-and-drop events for a GridControl's rows. The stand-in does no dragging itself.
using System;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Xpf.Grid.DragDrop
{
    public class GridDragDropManager : Behavior<GridControl>
    {
        public event EventHandler<GridStartDragEventArgs> StartDrag;

        public event EventHandler<GridDragOverEventArgs> DragOver;

        public event EventHandler<GridDropEventArgs> Drop;
    }
}
