// Stand-in for Prism 6 (Prism.Wpf): Prism.Common.ObservableObject<T>, a value holder that tells
// when its Value changes.
using System.ComponentModel;
using System.Windows;

namespace Prism.Common
{
    public class ObservableObject<T> : DependencyObject, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(T), typeof(ObservableObject<T>), new PropertyMetadata(OnValueChanged));

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var observable = (ObservableObject<T>)d;
            observable.PropertyChanged?.Invoke(observable, new PropertyChangedEventArgs(nameof(Value)));
        }
    }
}
