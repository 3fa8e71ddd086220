/*
 * Attached to a DevExpress GridControl, this behavior renumbers column visible indexes whenever
 * the bound ChangeDetector value changes. Visible columns get consecutive indexes in collection
 * order and hidden ones get -1, so the on-screen order follows the Columns collection.
 */
using System.Windows;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using System.Windows.Interactivity;

using Quirco.Common.Mvvm;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    /// <summary>
    /// Устанавливает видимость и порядок колонок таблицы 
    /// </summary>
    public class PreserveColumnOrderBehavior : Behavior<GridControl>
    {
        /// <summary>
        /// Any new value of this property triggers ChangeDetected. The value itself is never read.
        /// </summary>
        public static readonly DependencyProperty ChangeDetectorProperty =
            DependencyProperty.Register("ChangeDetector", typeof(object), typeof(PreserveColumnOrderBehavior), new PropertyMetadata(null, ChangeDetected));
        public object ChangeDetector
        {
            get { return base.GetValue(ChangeDetectorProperty); }
            set { base.SetValue(ChangeDetectorProperty, value); }
        }

        public static void ChangeDetected(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var That = d as PreserveColumnOrderBehavior;

            var Grid = That.AssociatedObject;
            // Nothing happens before the behavior is attached or while the grid has no columns.
            if (Grid == null || Grid.Columns.Count == 0) return;

            var Visible = 0;

            ((FrameworkElement)Grid).BeginInit();

            foreach (var column in Grid.Columns)
            {
                if (column.Visible)
                {
                    // Example: columns A (visible), B (hidden) and C (visible) get indexes 0, -1
                    // and 1.
                    column.VisibleIndex = Visible;
                    Visible++;
                }
                else
                {
                    column.VisibleIndex = -1;
                }
            }

            ((FrameworkElement)Grid).EndInit();
        }

    }
}
