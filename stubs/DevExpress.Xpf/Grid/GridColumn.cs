// Stand-in for the DevExpress WPF GridColumn (commercial control): the settings of one grid column.
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    public class GridColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(GridColumn), new PropertyMetadata(true));

        public static readonly DependencyProperty VisibleIndexProperty =
            DependencyProperty.Register("VisibleIndex", typeof(int), typeof(GridColumn), new PropertyMetadata(-1));

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public int VisibleIndex
        {
            get { return (int)GetValue(VisibleIndexProperty); }
            set { SetValue(VisibleIndexProperty, value); }
        }

        public BindingBase Binding { get; set; }
    }
}
