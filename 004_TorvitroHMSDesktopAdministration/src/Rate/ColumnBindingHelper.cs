/*
 * Lets XAML give a DevExpress grid column its binding path as a plain string attached property.
 * Whenever that property changes, the callback builds a new two-way Binding on the new path and
 * assigns it to the column.
 */
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate {
    public class ColumnBindingHelper {
        public static readonly DependencyProperty BindingPathProperty = DependencyProperty.RegisterAttached("BindingPath", typeof(string), typeof(ColumnBindingHelper), new UIPropertyMetadata(propertyChangedCallback:OnBindingPathChanged));

        public static string GetBindingPath(DependencyObject target) {
            return (string)target.GetValue(BindingPathProperty);
        }

        public static void SetBindingPath(DependencyObject target, string value) {
            target.SetValue(BindingPathProperty, value);
        }

        private static void OnBindingPathChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            OnBindingPathChanged(o, (string)e.OldValue, (string)e.NewValue);
        }

        private static void OnBindingPathChanged(DependencyObject o, string oldValue, string newValue) {
            // The old value is not used, so each change replaces the column's binding outright.
            GridColumn column = o as GridColumn;
            column.Binding = new Binding(newValue) { Mode = BindingMode.TwoWay};
        }
    }
}
