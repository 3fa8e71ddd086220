// Stand-in for the DevExpress WPF grid drag-and-drop event data (commercial control): the grid
// under the mouse, the control the rows come from and the rows dragged.
using System.Collections;
using System.Windows;

namespace DevExpress.Xpf.Grid.DragDrop
{
    public abstract class GridDragDropEventArgsBase : RoutedEventArgs
    {
        public GridControl GridControl { get; set; }

        public FrameworkElement SourceControl { get; set; }

        public IList DraggedRows { get; set; }
    }
}
